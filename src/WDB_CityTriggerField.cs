/*
 * Looks up the city trigger table's field numbers by column name when the class is first used,
 * covering two map and position groups (MapID1 with Pos1_X and Pos1_Y, MapID2 with Pos2_X and
 * Pos2_Y) plus the remaining columns. The static constructor runs only once, so if
 * CDataMgr.CityTrigger is null at that moment every field number stays 0.
 */
using System;
using System.Xml.Serialization;

public class WDB_CityTriggerField
{
    public static readonly int TriggerID;
    public static readonly int Name;
    public static readonly int Type;
    public static readonly int MapID1;
    public static readonly int Pos1_X;
    public static readonly int Pos1_Y;
    public static readonly int MapID2;
    public static readonly int Pos2_X;
    public static readonly int Pos2_Y;
    public static readonly int Effect;
    public static readonly int SearchPath;

    static WDB_CityTriggerField()
    {
        WDBData _data = CDataMgr.CityTrigger;
        if (_data != null)
        {
            _data.GetFieldByName("TriggerID", out TriggerID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("Type", out Type);
            _data.GetFieldByName("MapID1", out MapID1);
            _data.GetFieldByName("Pos1_X", out Pos1_X);
            _data.GetFieldByName("Pos1_Y", out Pos1_Y);
            _data.GetFieldByName("MapID2", out MapID2);
            _data.GetFieldByName("Pos2_X", out Pos2_X);
            _data.GetFieldByName("Pos2_Y", out Pos2_Y);
            _data.GetFieldByName("Effect", out Effect);
            _data.GetFieldByName("SearchPath", out SearchPath);
        }
    }
}
