/// <summary>
/// The privileges of one VIP level, read from its row of the Vip table (row number = level).
/// </summary>
public class VipInfo
{
    public int Level;
    /// <summary>Diamonds that must have been recharged to reach this level.</summary>
    public int Cost;
    public int Alchemy;
    public int Sinew;
    public int Pvp;
    public int Vocation;
    public int SceneBuy;
    public int Fairy;
    public int Gambling;
    public bool CanTaskFull;
    public bool CanTaskDone;
    public bool CanEquipCompose;
    public bool CanSummon;
    public bool CanRefine;
    public bool CanAutoRide;
    public bool CanAutoRideTen;
    public bool CanGemdemount;
    public bool CanSignbaptize;

    public VipInfo(int level)
    {
        Level = level;
        WDBData table = CDataMgr.Vip;
        // With no table or an out-of-range level, only Level is set and every other field stays 0
        // or false. For example, level 5 in a 5-row table is out of range.
        if (table == null || level < 0 || level >= table.GetRecordCount())
        {
            return;
        }
        Cost = Read(table, level, WDB_VipField.Cost);
        Alchemy = Read(table, level, WDB_VipField.Alchemy);
        Sinew = Read(table, level, WDB_VipField.Sinew);
        Pvp = Read(table, level, WDB_VipField.Pvp);
        Vocation = Read(table, level, WDB_VipField.Vocation);
        SceneBuy = Read(table, level, WDB_VipField.SceneBuy);
        // Fairy comes from the Fairys column.
        Fairy = Read(table, level, WDB_VipField.Fairys);
        Gambling = Read(table, level, WDB_VipField.Gambling);
        // A flag is true only when its cell parses to a positive int. A value of 0, a negative
        // number or text that is not a number gives false.
        CanTaskFull = Read(table, level, WDB_VipField.TaskFull) > 0;
        CanTaskDone = Read(table, level, WDB_VipField.TaskDone) > 0;
        CanEquipCompose = Read(table, level, WDB_VipField.EquipCompose) > 0;
        CanSummon = Read(table, level, WDB_VipField.Summon) > 0;
        CanRefine = Read(table, level, WDB_VipField.Refine) > 0;
        // CanAutoRide and CanAutoRideTen are read from the Storehouse and Storehouseseries columns
        // respectively.
        CanAutoRide = Read(table, level, WDB_VipField.Storehouse) > 0;
        CanAutoRideTen = Read(table, level, WDB_VipField.Storehouseseries) > 0;
        CanGemdemount = Read(table, level, WDB_VipField.Gemdemount) > 0;
        CanSignbaptize = Read(table, level, WDB_VipField.Signbaptize) > 0;
    }

    /// <summary>
    /// Reads one cell by row and column number and parses its text. A null cell, or text such as
    /// "1.5" or "abc", gives 0 instead of throwing.
    /// </summary>
    private static int Read(WDBData table, int row, int col)
    {
        object value = table.GetDataByNumber(row, col);
        int result;
        if (value == null || !int.TryParse(value.ToString(), out result))
        {
            return 0;
        }
        return result;
    }
}
