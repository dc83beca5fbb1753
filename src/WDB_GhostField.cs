/*
 * Looks up the field numbers of the ghost table's thirteen columns by name through CDataMgr.Ghost
 * in a static constructor, which runs once when the class is first used. Each field is looked up
 * under its own name. If CDataMgr.Ghost is null at that point, none are found and all keep the
 * default 0, since the constructor is not run again.
 */
using System.Xml.Serialization;

//鬼怪图鉴表
//Client_Data/WDB_Ghost.xml
public class WDB_GhostField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int CardID;
    public static readonly int Quality;
    public static readonly int MonsterID;
    public static readonly int MaxQuality;
    public static readonly int Skill;
    public static readonly int GroupID;
    public static readonly int AbilityID;
    public static readonly int Zoom;
    public static readonly int Show;
    public static readonly int Height;
    public static readonly int OtherMonster;
    static WDB_GhostField()
	{
        WDBData _data = CDataMgr.Ghost;
        if (_data != null)
		{
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("CardID", out CardID);
            _data.GetFieldByName("Quality", out Quality);
            _data.GetFieldByName("MonsterID", out MonsterID);
            _data.GetFieldByName("MaxQuality", out MaxQuality);
            _data.GetFieldByName("Skill", out Skill);
            _data.GetFieldByName("GroupID", out GroupID);
            _data.GetFieldByName("AbilityID", out AbilityID);
            _data.GetFieldByName("Zoom", out Zoom);
            _data.GetFieldByName("Show", out Show);
            _data.GetFieldByName("Height", out Height);
            _data.GetFieldByName("OtherMonster", out OtherMonster);
        }
    }
}
