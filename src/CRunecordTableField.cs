/// <summary>
/// The access order of five elements field
/// </summary>
public class CRunecordTableField
{

    #region Field Name
    /// <summary>
    /// Each field is the column index of the same-named column in CDataMgr.Runecord, and it stays 0
    /// when that table is absent.
    /// </summary>
    public static readonly int ID;
    public static readonly int RuneCord1;
    public static readonly int Quality;
    public static readonly int LockNum;
    public static readonly int Rune;
    public static readonly int Diamond;
    public static readonly int Money;
    #endregion

    /// <summary>
    /// This runs once, on first access to the class, so CDataMgr.Runecord must already be loaded. A
    /// later load cannot change these readonly values.
    /// </summary>
    static CRunecordTableField()
    {
        WDBData table = CDataMgr.Runecord;
        // With no table, the early return leaves every index at 0.
        if (null == table)
        {
            return;
        }
        table.GetFieldByName("ID", out CRunecordTableField.ID);
        table.GetFieldByName("RuneCord1", out CRunecordTableField.RuneCord1);
        table.GetFieldByName("Quality", out CRunecordTableField.Quality);
        table.GetFieldByName("LockNum", out CRunecordTableField.LockNum);
        table.GetFieldByName("Rune", out CRunecordTableField.Rune);
        table.GetFieldByName("Diamond", out CRunecordTableField.Diamond);
        table.GetFieldByName("Money", out CRunecordTableField.Money);
    }

}
