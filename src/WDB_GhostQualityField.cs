/*
 * Looks up the ghost quality table's field numbers once on first use and offers lookups keyed by
 * the QualityID column. Every lookup scans the rows in order, skips null lines, stops at the first
 * row whose QualityID equals the argument and returns one other column of that row; if no row
 * matches, a fixed default is returned instead. Because the first match wins, a repeated QualityID
 * hides later rows, and a default of 0 cannot be told apart from a row that stores 0.
 */
using System.Xml.Serialization;

//鬼怪品质表

//Client_Data/WDB_GhostQuality.xml
public class WDB_GhostQualityField
{
    public static readonly int ID;
    public static readonly int QualityID;
    public static readonly int ItemID;
    public static readonly int Quality;
    public static readonly int QualityUp;
    public static readonly int QualityPer;
    public static readonly int QualityFail;
    public static readonly int QualityGod;
    public static readonly int ItemName;
    public static readonly int QaMin;
    public static readonly int QaMax;
    static WDB_GhostQualityField()
	{
        WDBData _data = CDataMgr.GhostQuality;
        if (_data != null)
		{
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("QualityID", out QualityID);
            _data.GetFieldByName("ItemID", out ItemID);
            _data.GetFieldByName("Quality", out Quality);
            _data.GetFieldByName("QualityUp", out QualityUp);
            _data.GetFieldByName("QualityPer", out QualityPer);
            _data.GetFieldByName("QualityFail", out QualityFail);
            _data.GetFieldByName("QualityGod", out QualityGod);
            _data.GetFieldByName("ItemName", out ItemName);
            _data.GetFieldByName("QaMin", out QaMin);
            _data.GetFieldByName("QaMax", out QaMax);
        }
    }
    /// <summary>
    /// Returns the QualityUp column of the first row whose QualityID equals QualityNum, or 0 if
    /// none does; e.g. a match at row 4 yields row 4's QualityUp and the remaining rows are not
    /// read.
    /// </summary>
    public static int GetGhostTameUpValue(int QualityNum)
    {
        int TameUp = 0;
        // The record count is read again on each test of the loop condition rather than kept in a
        // local.
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == QualityNum)
            {
                TameUp = line.GetData<int>(WDB_GhostQualityField.QualityUp);
                break;
            }
        }
        return TameUp;
    }

    /// <summary>
    /// 根据资质取得资质的概率
    /// </summary>
    /// <param name="QualityNum">资质值</param>
    public static int GetGhostTameUpNum(int QualityNum)
    {
        // Returns QualityPer of the row matched by QualityID, not by a column named Quality; 0
        // without a match.
        int TameUpNum = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == QualityNum)
            {
                TameUpNum = line.GetData<int>(WDB_GhostQualityField.QualityPer);
                break;
            }
        }
        return TameUpNum;
    }

    /// <summary>
    /// 根据资质获取领悟名称
    /// </summary>
    /// <param name="QualityNum">资质值</param>
    public static string GetGhostTameQualityName(int QualityNum)
    {
        // Without a match the result is a one-character string holding a space, not null, so
        // callers always get a non-null string; otherwise it is the row's ItemName.
        string TameNameStr = " ";
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == QualityNum)
            {
                TameNameStr = line.GetData<string>(WDB_GhostQualityField.ItemName);
                break;
            }
        }
        return TameNameStr;
    }

    /// <summary>
    /// 通过品质取得道具编号
    /// </summary>
    /// <param name="quality">品质</param>
    public static int GetGhostTameItemID(int quality)
    {
        // Unlike the other lookups this returns from inside the loop, with the same outcome:
        // ItemID of the first match, else 0.
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && quality == line.GetData<int>(WDB_GhostQualityField.QualityID))
            {
                return line.GetData<int>(WDB_GhostQualityField.ItemID);
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据资质获取道具编号
    /// </summary>
    /// <param name="QualityNum">资质值</param>
    public static int GetGhostTameQualityID(int QualityNum)
    {
        // Returns the row's ID column, not its QualityID, for the first row whose QualityID
        // matches; 0 otherwise.
        int tameItemNum = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == QualityNum)
            {
                tameItemNum = line.GetData<int>(WDB_GhostQualityField.ID);
                break;
            }
        }
        return tameItemNum;
    }

    /// <summary>
    /// 根据资质取得甘露消耗点数
    /// </summary>
    /// <param name="QualityNum">资质值</param>
    public static int GetGhostTameUpExtureNum(int QualityNum)
    {
        // Returns the QualityFail column of the matching row; 0 when none matches.
        int tameUpExtureNum = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == QualityNum)
            {
                tameUpExtureNum = line.GetData<int>(WDB_GhostQualityField.QualityFail);
                break;
            }
        }
        return tameUpExtureNum;
    }
    /// <summary>
    /// 根据属性值取得品质成长值
    /// </summary>
    /// <param name="qualityValue">属性值</param>
    public static int GetGhostQualityByQualityValue(int qualityValue)
    {
        // Turns a QualityID value into its row's Quality column; an unknown value yields 0, the
        // same as a row that stores 0.
        int _level = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == qualityValue)
            {
                _level = line.GetData<int>(WDB_GhostQualityField.Quality);
                break;
            }
        }
        return _level;
    }

    /// <summary>
    /// 获取符合要求的品质成长值
    /// </summary>
    public static int GetGodGhostQuality(int qualityValue)
    {
        // Returns QualityGod of the matching row, or 0 when no row carries that QualityID.
        int _god = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == qualityValue)
            {
                _god = line.GetData<int>(WDB_GhostQualityField.QualityGod);
                break;
            }
        }
        return _god;
    }

    /// <summary>
    /// 获取此悟性的资质下限
    /// </summary>
    /// <param name="qualityValue">悟性值</param>
    /// <returns>资质下限</returns>
    public static int GetQaMin(int qualityValue)
    {
        // GetQaMin and GetQaMax read the QaMin and QaMax columns of the same matching row, so both
        // return 0 together when the value is absent.
        int qa = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == qualityValue)
            {
                qa = line.GetData<int>(WDB_GhostQualityField.QaMin);
                break;
            }
        }
        return qa;
    }

    /// <summary>
    /// 获取此悟性的资质上限
    /// </summary>
    /// <param name="qualityValue">悟性值</param>
    /// <returns>资质上限</returns>
    public static int GetQaMax(int qualityValue)
    {
        // Same scan as GetQaMin but reading QaMax; e.g. a QualityID found at row 2 returns row 2's
        // QaMax.
        int qa = 0;
        for (int i = 0; i < CDataMgr.GhostQuality.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostQuality.GetDataByNumber(i);
            if (line != null && line.GetData<int>(WDB_GhostQualityField.QualityID) == qualityValue)
            {
                qa = line.GetData<int>(WDB_GhostQualityField.QaMax);
                break;
            }
        }
        return qa;
    }
}
