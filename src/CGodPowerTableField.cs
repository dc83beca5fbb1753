/*
 * Looks up the god power table's field numbers by column name once, when the class is first used,
 * for the single columns and for three effects with three parameters each. If CDataMgr.GodPower is
 * null then, all field numbers remain 0 because the static constructor never runs again.
 */
using System;
using System.Xml.Serialization;

public class CGodPowerTableField
{
    //表格相关
    public static readonly int MAX_EFFECT;
    public static readonly int MAX_EFFECT_PARAM_COUNT;

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Exp;
    public static readonly int EffectName;
    public static readonly int ColorSeqID;
    public static readonly int Speed;
    public static readonly int[] Effect;
    public static readonly int[,] EffectParam;

    //构造初始化
    static CGodPowerTableField()
    {
        // The sizes must be set before the arrays are allocated from them; raising either makes
        // the loops below look up names up to the new size, such as Effect_4.
        MAX_EFFECT = 3;
        MAX_EFFECT_PARAM_COUNT = 3;
        Effect = new int[MAX_EFFECT];
        EffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];

        WDBData _data = CDataMgr.GodPower;
        if (null != _data)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("Exp", out Exp);
            _data.GetFieldByName("EffectName", out EffectName);
            _data.GetFieldByName("ColorSeqID", out ColorSeqID);
            _data.GetFieldByName("Speed", out Speed);

            for (int i = 0; i < MAX_EFFECT; ++i)
            {
                _data.GetFieldByName(String.Format("Effect_{0:d}", i + 1), out Effect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    _data.GetFieldByName(String.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out EffectParam[i, j]);
                }
            }
        }
    }
}
