/*
 * Looks up the daily login award table's field numbers on first use and reads per-level award
 * values by row position.
 */
using System.Xml.Serialization;

public class WDB_Daily
{
    public static readonly int Level;
    public static readonly int Money;
    public static readonly int DailyMoney;
    public static readonly int DailyExp;

    static WDB_Daily()
    {
        WDBData _data = CDataMgr.DialyLoginAward;
        if (_data != null)
        {
            _data.GetFieldByName("Level", out Level);
            _data.GetFieldByName("Money", out Money);
            _data.GetFieldByName("Daily_Money", out DailyMoney);
            _data.GetFieldByName("Daily_Exp", out DailyExp);
        }
    }

    /// <summary>
    /// Reads row lv - 1, so level 1 maps to row 0 and the rows must be listed by level starting at
    /// 1; CDataMgr.DialyLoginAward must be non-null when this is called.
    /// </summary>
    public static int GetDailyMoney(int lv)
    {
        return (int)CDataMgr.DialyLoginAward.GetDataByNumber(lv - 1, DailyMoney);
    }

    public static int GetDailyExp(int lv)
    {
        return (int)CDataMgr.DialyLoginAward.GetDataByNumber(lv - 1, DailyExp);
    }
}
