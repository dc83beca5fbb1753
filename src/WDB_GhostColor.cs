/*
 * Looks up the ghost color table's field numbers once, then answers lookups by scanning rows in
 * order for the first one whose Quality column equals the given value. Each lookup uses the field
 * numbers found here, so they mean something only if CDataMgr.GhostColor was non-null when the
 * class was first used. Where no row matches, the skill name and color fall back to row 0's values
 * while the attaches count falls back to 0.
 */
using System.Xml.Serialization;

//鬼怪颜色表
//Client_Data/WDB_GhostColor.xml
public class WDB_GhostColor
{
    public static readonly int ID;
    public static readonly int Quality;
    public static readonly int MinQuality;
    public static readonly int MaxQuality;
    public static readonly int Colour;
    public static readonly int SkillName;
    public static readonly int Attaches;
    public static readonly int QaItem;

    static WDB_GhostColor()
    {
        WDBData _data = CDataMgr.GhostColor;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Quality", out Quality);
            _data.GetFieldByName("MinQuality", out MinQuality);
            _data.GetFieldByName("MaxQuality", out MaxQuality);
            _data.GetFieldByName("Colour", out Colour);
            _data.GetFieldByName("SkillName", out SkillName);
            _data.GetFieldByName("Attaches", out Attaches);
            _data.GetFieldByName("QaItem", out QaItem);
        }
    }

    /// <summary>
    /// 通过资质值读取技能名称
    /// </summary>
    /// <param name="QualityLv">资质值</param>
    public static string GetSkillColorName(int QualityLv)
    {
        // Returns the SkillName of the first row whose Quality equals QualityLv; without a match
        // it returns row 0's SkillName, which assumes the table has at least one row.
        int _record_count = CDataMgr.GhostColor.GetRecordCount();
        for (int i = 0; i < _record_count; ++i)
        {
            int _quality = CDataMgr.GhostColor.GetDataByNumber<int>(i, Quality);
            if (QualityLv == _quality)
            {
                return CDataMgr.GhostColor.GetDataByNumber<string>(i, SkillName);
            }
        }
        return CDataMgr.GhostColor.GetDataByNumber<string>(0, SkillName);
    }

    /// <summary>
    /// 根据资质取得资质的颜色值
    /// </summary>
    /// <param name="QualityNum">资质值</param>
    public static string GetGhostTameColor(int QualityNum)
    {
        // The literal default is returned only if no non-null row is read; otherwise row 0's
        // Colour replaces it as the fallback, and a matching row overwrites that and ends the
        // scan, e.g. a match at row 3 returns row 3's Colour.
        string tameColorStr = "ffffff";
        for (int i = 0; i < CDataMgr.GhostColor.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostColor.GetDataByNumber(i);
            if (line != null)
            {
                if (i == 0)
                {
                    tameColorStr = line.GetData<string>(WDB_GhostColor.Colour);
                }
                if (QualityNum == line.GetData<int>(WDB_GhostColor.Quality))
                {
                    tameColorStr = line.GetData<string>(WDB_GhostColor.Colour);
                    break;
                }
            }
        }
        return tameColorStr;
    }

    /// <summary>
    /// 根据品质取得品质的附加次数
    /// </summary>
    public static int GetGhostAccretaTotleTimes(int quality)
    {
        int AccretaTotleTimes = 0;
        for (int i = 0; i < CDataMgr.GhostColor.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostColor.GetDataByNumber(i);
            if (line != null && quality == line.GetData<int>(WDB_GhostColor.Quality))
            {
                AccretaTotleTimes = line.GetData<int>(WDB_GhostColor.Attaches);
                break;
            }
        }
        return AccretaTotleTimes;
    }
}
