/*
 * Looks up the game scene table's field numbers by column name once, on first use of the class.
 * Several fields use a column name that differs from their own: Id reads SceneID, Name reads
 * SceneName and Desc reads Dec. If CDataMgr.GameScene is null at that moment, all remain 0.
 */
using System;
using System.Xml.Serialization;

public class WDB_GameSceneField
{
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int UnLockLevel;
    public static readonly int Connect;
    public static readonly int Difficulty;
    public static readonly int BattleType;
    public static readonly int GateType;
    public static readonly int SceneType;
    public static readonly int TurnOn;
    public static readonly int Number;
    public static readonly int MaxItemNum;
    public static readonly int[] Items;
    public static readonly int Desc;

    static WDB_GameSceneField()
    {
        // MaxItemNum is a count, not a field number, and it must be set before Items is sized from
        // it.
        MaxItemNum = 3;
        Items = new int[MaxItemNum];

        WDBData _data = CDataMgr.GameScene;
        if (_data != null)
        {
            _data.GetFieldByName("SceneID", out Id);
            _data.GetFieldByName("SceneName", out Name);
            _data.GetFieldByName("UnLockLevel", out UnLockLevel);
            _data.GetFieldByName("Connect", out Connect);
            _data.GetFieldByName("BattleType", out BattleType);
            _data.GetFieldByName("GateType", out GateType);
            _data.GetFieldByName("SceneType", out SceneType);
            _data.GetFieldByName("TurnOn", out TurnOn);
            _data.GetFieldByName("Number", out Number);
            _data.GetFieldByName("Difficulty", out Difficulty);
            for (int i = 0; i < MaxItemNum; ++i)
            {
                // i = 0 looks up Item_1 into Items[0].
                _data.GetFieldByName(String.Format("Item_{0}", i + 1), out Items[i]);
            }
            _data.GetFieldByName("Dec", out Desc);
        }
    }
}
