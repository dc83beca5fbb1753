/// <summary>
/// value the field access order stipulated by WDB_Knight of 
/// </summary>
public class WDB_KnightField
{
    /// <summary>
    /// The three column indices of CDataMgr.Knight stay 0 when that table is null at first access.
    /// </summary>
    public static readonly int Id;                                 // ID
    public static readonly int Knight;                             // knight name
    public static readonly int Prestige;                           // reputation requirements
    static WDB_KnightField()
    {
        WDBData table = CDataMgr.Knight;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_KnightField.Id);
        table.GetFieldByName("Knight", out WDB_KnightField.Knight);
        table.GetFieldByName("Prestige", out WDB_KnightField.Prestige);
    }
    /// <summary>
    /// This walks the records in order and stops at the first one whose Prestige is greater than
    /// the argument. It returns the name of the record before that one, or of the first record if
    /// the first already exceeds it. If no record exceeds it, it returns the last record. For
    /// example, with thresholds 0, 100 and 500: a prestige of 250 returns record 1, 600 returns
    /// record 2, and -5 returns record 0. CDataMgr.Knight must be non-null.
    /// </summary>
    public static string GetKnight(int prestige)
    {
        for (int i = 0; i < CDataMgr.Knight.GetRecordCount(); i++)
        {
            int p = (int)CDataMgr.Knight.GetDataByNumber(i, WDB_KnightField.Prestige);
            if (prestige < p)
            {
                if (i == 0)
                {
                    return (string)CDataMgr.Knight.GetDataByNumber(i, WDB_KnightField.Knight);
                }
                else
                {
                    return (string)CDataMgr.Knight.GetDataByNumber(i - 1, WDB_KnightField.Knight);
                }
            }
        }
        return (string)CDataMgr.Knight.GetDataByNumber(CDataMgr.Knight.GetRecordCount() - 1, WDB_KnightField.Knight);
    }

    /// <summary>
    /// This uses the same search as GetKnight but returns the Id column instead of the name. The
    /// (int) cast requires the stored value to be a boxed int.
    /// </summary>
    public static int GetKnightID(int prestige)
    {
        for (int i = 0; i < CDataMgr.Knight.GetRecordCount(); i++)
        {
            int p = (int)CDataMgr.Knight.GetDataByNumber(i, WDB_KnightField.Prestige);
            if (prestige < p)
            {
                if (i == 0)
                {
                    return (int)CDataMgr.Knight.GetDataByNumber(i, WDB_KnightField.Id);
                }
                else
                {
                    return (int)CDataMgr.Knight.GetDataByNumber(i - 1, WDB_KnightField.Id);
                }
            }
        }
        return (int)CDataMgr.Knight.GetDataByNumber(CDataMgr.Knight.GetRecordCount() - 1, WDB_KnightField.Id);
    }
}
