/// <summary>
///The filed of table Treasure
/// </summary>
public class WDB_TreasureField
{
    #region Field Name
    /// <summary>
    /// These are column indices into CDataMgr.Treasure. They stay 0 when that table is null on
    /// first access.
    /// </summary>
    public static readonly int ID;
    public static readonly int Typename;
    public static readonly int Typename1;
    public static readonly int miaoshu;
    public static readonly int Icon1;
    public static readonly int Icon2;
    public static readonly int Add_a;
    public static readonly int Add_b;
    public static readonly int Add_c;
    public static readonly int Add_d;
    #endregion

    /// <summary>
    /// This runs once, before any member is used. Because the fields are readonly, a table loaded
    /// later cannot refresh them.
    /// </summary>
    static WDB_TreasureField()
    {
        WDBData table = CDataMgr.Treasure;

        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_TreasureField.ID);
        // Typename1 is looked up before Typename, in the reverse of declaration order. Each call
        // fills only its own field.
        table.GetFieldByName("Typename1", out WDB_TreasureField.Typename1);
        table.GetFieldByName("Typename", out WDB_TreasureField.Typename);
        table.GetFieldByName("miaoshu", out WDB_TreasureField.miaoshu);
        table.GetFieldByName("Icon1", out WDB_TreasureField.Icon1);
        table.GetFieldByName("Icon2", out WDB_TreasureField.Icon2);
        // Add_a through Add_d each read the column with exactly their own name.
        table.GetFieldByName("Add_a", out WDB_TreasureField.Add_a);
        table.GetFieldByName("Add_b", out WDB_TreasureField.Add_b);
        table.GetFieldByName("Add_c", out WDB_TreasureField.Add_c);
        table.GetFieldByName("Add_d", out WDB_TreasureField.Add_d);
    }
}
