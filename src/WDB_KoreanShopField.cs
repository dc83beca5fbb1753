/// <summary>
/// Data reading specifications and Welfare hall:CName
/// </summary>
public class WDB_KoreanShopField
{
    #region something important will use
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// These are column indices into CDataMgr.ShopHG. Apart from StackSum, they match
    /// WDB_ShopField's set, but they are resolved against a different table.
    /// </summary>
    public static readonly int Name;
    public static readonly int StackSum;
    public static readonly int ShopType;

    /// <summary>
    /// vip level
    /// </summary>
    public static readonly int VIPLv;

    /// <summary>
    /// level
    /// </summary>
    public static readonly int RoleLv;

    /// <summary>
    /// Expenditures type
    /// </summary>
    public static readonly int CostType;

    /// <summary>
    /// goodsID
    /// </summary>
    public static readonly int ItemID;
    public static readonly int Expend;

    /// <summary>
    /// icon
    /// </summary>
    public static readonly int Icon;
    #endregion
    /// <summary>
    /// This runs once, on first use. If CDataMgr.ShopHG is null then, every index stays 0, since
    /// readonly fields cannot be set afterwards.
    /// </summary>
    static WDB_KoreanShopField()
    {
        WDBData table = CDataMgr.ShopHG;
        if (null == table)
        {
            return;
        }
        table.GetFieldByName("ID", out WDB_KoreanShopField.ID);
        table.GetFieldByName("Name", out WDB_KoreanShopField.Name);
        table.GetFieldByName("StackSum", out WDB_KoreanShopField.StackSum);
        // The columns for ShopType and VIPLv are spelled "shopType" and "vipLv", so the strings
        // here must keep that lowercase start.
        table.GetFieldByName("shopType", out WDB_KoreanShopField.ShopType);
        table.GetFieldByName("vipLv", out WDB_KoreanShopField.VIPLv);
        table.GetFieldByName("RoleLv", out WDB_KoreanShopField.RoleLv);
        table.GetFieldByName("CostType", out WDB_KoreanShopField.CostType);
        table.GetFieldByName("ItemID", out WDB_KoreanShopField.ItemID);
        table.GetFieldByName("Expend", out WDB_KoreanShopField.Expend);
        table.GetFieldByName("Icon", out WDB_KoreanShopField.Icon);
    }
}
