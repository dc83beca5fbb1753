/// <summary>
/// Value the field access order stipulated by WDB_Vip  of  TABLE_VIP2
/// </summary>
public class WDB_VipField
{
    #region Filed Name
    /// <summary>
    /// Each field holds the column index of the same-named column in CDataMgr.Vip. All of them
    /// remain 0 until the static constructor resolves them.
    /// </summary>
    public static readonly int Level;
    public static readonly int Cost;
    public static readonly int Alchemy;
    public static readonly int Sinew;
    public static readonly int Pvp;
    public static readonly int EquipCD;
    public static readonly int SkillCD;
    public static readonly int StuffCD;
    public static readonly int Vocation;
    public static readonly int Afk;
    public static readonly int SceneBuy;
    public static readonly int SymbolBuy;
    public static readonly int TaskFull;
    public static readonly int TaskDone;
    public static readonly int EquipCompose;
    public static readonly int Summon;
    public static readonly int Fairys;
    public static readonly int Refine;
    public static readonly int Gambling;
    public static readonly int Storehouse;
    public static readonly int Storehouseseries;
    public static readonly int Gemdemount;
    public static readonly int Signbaptize;
    #endregion

    /// <summary>
    /// This runs once, before the first access to any WDB_VipField member, so CDataMgr.Vip must
    /// already be loaded by then. The fields are readonly, so a later load cannot update them.
    /// </summary>
    static WDB_VipField()
    {
        WDBData table = CDataMgr.Vip;
        // A missing table returns early and leaves all indices at 0. Any lookup made with them
        // would then use index 0 for every column.
        if (null == table)
        {
            return;
        }
        // Column names are passed exactly as written here. Renaming a column in the table means
        // updating the string, not the field.
        table.GetFieldByName("Level", out WDB_VipField.Level);
        table.GetFieldByName("Cost", out WDB_VipField.Cost);
        table.GetFieldByName("Alchemy", out WDB_VipField.Alchemy);
        table.GetFieldByName("Sinew", out WDB_VipField.Sinew);
        table.GetFieldByName("Pvp", out WDB_VipField.Pvp);
        table.GetFieldByName("EquipCD", out WDB_VipField.EquipCD);
        table.GetFieldByName("SkillCD", out WDB_VipField.SkillCD);
        table.GetFieldByName("StuffCD", out WDB_VipField.StuffCD);
        table.GetFieldByName("Vocation", out WDB_VipField.Vocation);
        table.GetFieldByName("Afk", out WDB_VipField.Afk);
        table.GetFieldByName("SceneBuy", out WDB_VipField.SceneBuy);
        table.GetFieldByName("SymbolBuy", out WDB_VipField.SymbolBuy);
        table.GetFieldByName("TaskFull", out WDB_VipField.TaskFull);
        table.GetFieldByName("TaskDone", out WDB_VipField.TaskDone);
        table.GetFieldByName("EquipCompose", out WDB_VipField.EquipCompose);
        table.GetFieldByName("Summon", out WDB_VipField.Summon);
        table.GetFieldByName("Fairys", out WDB_VipField.Fairys);
        table.GetFieldByName("Refine", out WDB_VipField.Refine);
        table.GetFieldByName("Gambling", out WDB_VipField.Gambling);
        table.GetFieldByName("Storehouse", out WDB_VipField.Storehouse);
        // Storehouseseries is a separate column from Storehouse and gets its own index.
        table.GetFieldByName("Storehouseseries", out WDB_VipField.Storehouseseries);
        table.GetFieldByName("Gemdemount", out WDB_VipField.Gemdemount);
        table.GetFieldByName("Signbaptize", out WDB_VipField.Signbaptize);

    }
}
