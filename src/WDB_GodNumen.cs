/*
 * Looks up the god numen table's ID, MinNum, MaxNum, Quality, Quality1 and Percent field numbers
 * by column name once, on first use of the class; if CDataMgr.GodNumen is null then, all stay 0.
 */
using System.Xml.Serialization;

//神力表
//Client_Data/WDB_GodNumen.xml
public class WDB_GodNumen
{
    public static readonly int ID;
    public static readonly int MinNum;
    public static readonly int MaxNum;
    public static readonly int Quality;
    public static readonly int Quality1;
    public static readonly int Percent;

    static WDB_GodNumen()
    {
        WDBData _data = CDataMgr.GodNumen;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("MinNum", out MinNum);
            _data.GetFieldByName("MaxNum", out MaxNum);
            _data.GetFieldByName("Quality", out Quality);
            _data.GetFieldByName("Quality1", out Quality1);
            _data.GetFieldByName("Percent", out Percent);
        }
    }
}
