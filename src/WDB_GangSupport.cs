/*
 * Looks up the field numbers of the support table's Id, Levelup, Leveldown, ItemID and Win_1_1
 * columns through CDataMgr.Support when the class is first used; all stay 0 if it is null then.
 */
using System.Xml.Serialization;

//战斗支援
//Client_Data/WDB_GangSupport.xml
public class WDB_GangSupport
{
    public static readonly int Id;
    public static readonly int Levelup;
    public static readonly int Leveldown;
    public static readonly int ItemID;
    public static readonly int Win_1_1;

    static WDB_GangSupport()
    {
        WDBData _data = CDataMgr.Support;
        if (_data != null)
        {
            _data.GetFieldByName("Id", out Id);
            _data.GetFieldByName("Levelup", out Levelup);
            _data.GetFieldByName("Leveldown", out Leveldown);
            _data.GetFieldByName("ItemID", out ItemID);
            _data.GetFieldByName("Win_1_1", out Win_1_1);
        }
    }
}
