/*
 * Looks up the ghost level table's field numbers once on first use and turns an experience amount
 * into a number of levels gained by adding up each row's Explvlup within one group. GetLevel
 * depends on a group's rows appearing in ascending level order, because it sums the costs in row
 * order.
 */
using System.Xml.Serialization;

//鬼怪成长表
//Client_Data/WDB_GhostLevel.xml
public class WDB_GhostLevelField
{
    public static readonly int ID;
    public static readonly int GroupID;
    public static readonly int Level;
    public static readonly int Explvlup;
    public static readonly int Expfusion;
    public static readonly int GodCord;
    public static readonly int Life;
    public static readonly int Physics_Attack;
    public static readonly int Physics_Defence;
    public static readonly int Magic_Attack;
    public static readonly int Magic_Defence;
    public static readonly int Stunt_Attack;
    public static readonly int Stunt_Defence;
    public static readonly int GetMoney;

    static WDB_GhostLevelField()
    {
        WDBData _data = CDataMgr.GhostLevel;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("GroupID", out GroupID);
            _data.GetFieldByName("Level", out Level);
            _data.GetFieldByName("Explvlup", out Explvlup);
            _data.GetFieldByName("Expfusion", out Expfusion);
            _data.GetFieldByName("GodCord", out GodCord);
            _data.GetFieldByName("Life", out Life);
            _data.GetFieldByName("Physics_Attack", out Physics_Attack);
            _data.GetFieldByName("Physics_Defence", out Physics_Defence);
            _data.GetFieldByName("Magic_Attack", out Magic_Attack);
            _data.GetFieldByName("Magic_Defence", out Magic_Defence);
            _data.GetFieldByName("Stunt_Attack", out Stunt_Attack);
            _data.GetFieldByName("Stunt_Defence", out Stunt_Defence);
            _data.GetFieldByName("GetMoney", out GetMoney);
        }
    }

    /// <summary>
    /// 根据经验值取得等级
    /// </summary>
    public static int GetLevel(int exp, int abilityID, int curLv)
    {
        // Running total of Explvlup from the row at curLv up to the current row; exp is compared
        // with it, so exp counts experience gained since the start of curLv.
        int nextLvExp = 0;
        // Highest level row of the group seen so far.
        int _groupLastLv = int.MinValue;

        int _totalCount = CDataMgr.GhostLevel.GetRecordCount();
        for (int i = 0; i < _totalCount; i++)
        {
            int _abilityID = CDataMgr.GhostLevel.GetDataByNumber<int>(i, GroupID);
            int _levelLv = CDataMgr.GhostLevel.GetDataByNumber<int>(i, Level);
            
            // abilityID is matched against the GroupID column, and rows below curLv are skipped.
            // Example: with curLv 5 and group rows at levels 5, 6 and 7 costing 100, 150 and 200,
            // exp 50 returns 0; exp 180 fails at 100 and passes at 250 to return 1; exp 500
            // exceeds 450 and falls through to return 7 - 5 = 2.
            if (abilityID == _abilityID && _levelLv >= curLv)
            {
                int _Explvlup = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Explvlup);
                nextLvExp += _Explvlup;
                _groupLastLv = _levelLv;
                if (exp < nextLvExp)
                {
                    return _levelLv - curLv;
                }
            }
        }

        // If exp covers every row of the group, the group's last row's level is used; with no
        // matching row, the table's last row is used.
        if (_groupLastLv != int.MinValue)
            return _groupLastLv - curLv;
        return CDataMgr.GhostLevel.GetDataByNumber<int>(_totalCount - 1, Level) - curLv;
    }
}
