/*
 * Looks up the field number of every column of the gang tower table by name in a static
 * constructor that runs once, on first use of the class. Each field is looked up under the string
 * that matches its own name. If CDataMgr.GangTower is null when that happens, every field number
 * stays at the default 0 and is never filled in later, so the table has to be available before any
 * of these fields is first read.
 */
using System.Xml.Serialization;

//门派竞技
//Client_Data/WDB_GangTower.xml
public class WDB_GangTower
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int UnLockLevel;
    public static readonly int Icon_UnActive;
    public static readonly int Icon_Active;
    /// <summary>
    /// PosX and Posy are looked up with exactly these spellings, including the lowercase y, so the
    /// column headers must be spelled the same way for GetFieldByName to find them.
    /// </summary>
    public static readonly int PosX;
    public static readonly int Posy;
    public static readonly int A_Pos_X;
    public static readonly int A_Pos_Y;
    public static readonly int A_Range;
    public static readonly int B_Pos_X;
    public static readonly int B_Pos_Y;
    public static readonly int B_Range;
    public static readonly int Real_Range;
    public static readonly int BattleTime;
    public static readonly int BattleTimeS;
    public static readonly int EnterSeconds;
    public static readonly int BackGround;
    public static readonly int SceneID;
    public static readonly int Level;
    public static readonly int Dendfit;
    public static readonly int MoneyTime;
    public static readonly int Money;
    public static readonly int Hour;
    public static readonly int Minute;
    public static readonly int ReadyTime;
    public static readonly int Money_1;

    static WDB_GangTower()
    {
        WDBData _data = CDataMgr.GangTower;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("UnLockLevel", out UnLockLevel);
            _data.GetFieldByName("Icon_UnActive", out Icon_UnActive);
            _data.GetFieldByName("Icon_Active", out Icon_Active);
            _data.GetFieldByName("PosX", out PosX);
            _data.GetFieldByName("Posy", out Posy);
            // The A_ and B_ groups each look up an X, a Y and a range column; Real_Range is a
            // separate column.
            _data.GetFieldByName("A_Pos_X", out A_Pos_X);
            _data.GetFieldByName("A_Pos_Y", out A_Pos_Y);
            _data.GetFieldByName("A_Range", out A_Range);
            _data.GetFieldByName("B_Pos_X", out B_Pos_X);
            _data.GetFieldByName("B_Pos_Y", out B_Pos_Y);
            _data.GetFieldByName("B_Range", out B_Range);
            _data.GetFieldByName("Real_Range", out Real_Range);
            _data.GetFieldByName("BattleTime", out BattleTime);
            _data.GetFieldByName("BattleTimeS", out BattleTimeS);
            _data.GetFieldByName("EnterSeconds", out EnterSeconds);
            _data.GetFieldByName("BackGround", out BackGround);
            _data.GetFieldByName("SceneID", out SceneID);
            _data.GetFieldByName("Level", out Level);
            _data.GetFieldByName("Dendfit", out Dendfit);
            _data.GetFieldByName("MoneyTime", out MoneyTime);
            _data.GetFieldByName("Money", out Money);
            _data.GetFieldByName("Hour", out Hour);
            _data.GetFieldByName("Minute", out Minute);
            _data.GetFieldByName("ReadyTime", out ReadyTime);
            _data.GetFieldByName("Money_1", out Money_1);
        }
    }
}
