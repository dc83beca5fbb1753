/*
 * Defines the equipment slot numbers and looks up the field numbers of the equipment table's
 * columns by name in a static constructor. Effects come as three Effect_N columns, each with three
 * Eff_N_M parameter columns, read into a one-dimensional and a two-dimensional array indexed from
 * 0. A null CDataMgr.Equip leaves every field number at 0 for good, because the static constructor
 * runs only once.
 */
using System;
using System.Xml.Serialization;

//装备部位
public class EquipSlot
{
    public static readonly int BODY = 1;
    public static readonly int WEAPON = 0;
    public static readonly int HEAD = 2;
    public static readonly int SHOE = 3;
    public static readonly int NECKLACE = 4;//项链位置
    public static readonly int RING = 5;
    /// <summary>
    /// MAX is one past the highest slot, so it equals the slot count: WEAPON 0 through RING 5 make
    /// six.
    /// </summary>
    public static readonly int MAX = 6;
}
//玩家装备基本表
//Client_Data/WDB_Equip.xml
public class CEquipTableField
{
    public static readonly int MAX_EFFECT;
    public static readonly int MAX_EFFECT_PARAM_COUNT;

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int PartID;
    public static readonly int Strengthen;
    public static readonly int Inlay;
    public static readonly int Model;
    public static readonly int[] Effect;
    public static readonly int[,] EffectParam;
    public static readonly int WeaponBigICon;
    static CEquipTableField()
    {
        MAX_EFFECT = 3;
        MAX_EFFECT_PARAM_COUNT = 3;
        Effect = new int[MAX_EFFECT];
        EffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];

        WDBData _data = CDataMgr.Equip;
        if (null != _data)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("PartID", out PartID);
            _data.GetFieldByName("Strengthen", out Strengthen);
            _data.GetFieldByName("Inlay", out Inlay);
            _data.GetFieldByName("Model", out Model);

            for (int i = 0; i < MAX_EFFECT; ++i)
            {
                _data.GetFieldByName(String.Format("Effect_{0:d}", i + 1), out Effect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    // i = 1, j = 2 looks up Eff_2_3 and stores it at EffectParam[1, 2].
                    _data.GetFieldByName(String.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out EffectParam[i, j]);
                }
            }
            _data.GetFieldByName("WeaponBigICon", out WeaponBigICon);
        }
    }
}
