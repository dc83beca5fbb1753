/*
 * Looks up the city table's field numbers for CityID, CityName, UnLock, Battle and BackGround by
 * column name in a static constructor; a null CDataMgr.City at first use leaves them all 0
 * permanently.
 */
using System.Xml.Serialization;

public class WDB_CityField
{
    public static readonly int CityID;
    public static readonly int CityName;
    public static readonly int UnLock;
    public static readonly int Battle;
    public static readonly int BackGround;

    static WDB_CityField()
    {
        WDBData _data = CDataMgr.City;
        if (_data != null)
        {
            _data.GetFieldByName("CityID", out CityID);
            _data.GetFieldByName("CityName", out CityName);
            _data.GetFieldByName("UnLock", out UnLock);
            _data.GetFieldByName("Battle", out Battle);
            _data.GetFieldByName("BackGround", out BackGround);
        }
    }
}
