/// <summary>
/// Holds column indices for CDataMgr.Shop, which the static constructor fills once and leaves at 0
/// when the table is null. GetIconNameByCostType walks the records in order, skips null lines, and
/// returns the Icon of the first record whose CostType equals the argument. For example, with
/// CostType values 3, 1, 1 and an argument of 1, it returns the second record's icon. If no record
/// matches, it returns a single space. It dereferences CDataMgr.Shop without a null check.
/// </summary>
public class WDB_ShopField
{
    #region Current Field Name
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int ShopType;
    public static readonly int VipLv;
    public static readonly int RoleLv;
    public static readonly int CostType;
    public static readonly int ItemID;
    public static readonly int Expend;
    public static readonly int Icon;
    #endregion


    static WDB_ShopField()
    {
        WDBData table = CDataMgr.Shop;

        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_ShopField.ID);
        table.GetFieldByName("Name", out WDB_ShopField.Name);
        table.GetFieldByName("shopType", out WDB_ShopField.ShopType);
        table.GetFieldByName("vipLv", out WDB_ShopField.VipLv);
        table.GetFieldByName("RoleLv", out WDB_ShopField.RoleLv);
        table.GetFieldByName("CostType", out WDB_ShopField.CostType);
        table.GetFieldByName("ItemID", out WDB_ShopField.ItemID);
        table.GetFieldByName("Expend", out WDB_ShopField.Expend);
        table.GetFieldByName("Icon", out WDB_ShopField.Icon);
    }

    public static string GetIconNameByCostType(int costType)
    {
        for (int record = 0; record < CDataMgr.Shop.GetRecordCount(); record++)
        {
            WDBSheetLine line = CDataMgr.Shop.GetDataByNumber(record);
            if (null == line) { continue; }
            int _costType = line.GetData<int>(WDB_ShopField.CostType);
            if (costType == _costType)
            {
                return line.GetData<string>(WDB_ShopField.Icon);
            }
        }

        return " ";
    }
}
