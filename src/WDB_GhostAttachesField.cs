/*
 * Looks up the ghost attaches table's field numbers (ID, MinLevel, MaxLevel, AttachesID, Attaches,
 * AttachesSence) by column name once, on first use of the class; a null CDataMgr.GhostAttaches at
 * that point leaves all of them 0 permanently.
 */
using System.Xml.Serialization;

//鬼怪属性表 Client_Data/WDB_GhostAttaches.xml
public class WDB_GhostAttachesField
{
    public static readonly int ID;
    public static readonly int MinLevel;
    public static readonly int MaxLevel;
    public static readonly int AttachesID;
    public static readonly int Attaches;
    public static readonly int AttachesSence;
    static WDB_GhostAttachesField()
	{
        WDBData _data = CDataMgr.GhostAttaches;
        if (_data != null)
		{
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("MinLevel", out MinLevel);
            _data.GetFieldByName("MaxLevel", out MaxLevel);
            _data.GetFieldByName("AttachesID", out AttachesID);
            _data.GetFieldByName("Attaches", out Attaches);
            _data.GetFieldByName("AttachesSence", out AttachesSence);
        }
    }
}
