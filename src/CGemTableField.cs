/*
 * Looks up the gem table's field numbers by column name in a static constructor that runs once, on
 * first use of the class. Three Effect_N columns and their Eff_N_M parameters fill Effect and
 * EffectParam at positions counted from 0, so Effect_1 lands in Effect[0]. If CDataMgr.Gem is null
 * at that time, every value stays 0.
 */
using System;
using System.Xml.Serialization;

public class CGemTableField
{
    public static readonly int MAX_EFFECT;
    public static readonly int MAX_EFFECT_PARAM_COUNT;

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int LvID;
    public static readonly int[] Effect;
    public static readonly int[,] EffectParam;

    static CGemTableField()
    {
        MAX_EFFECT = 3;
        MAX_EFFECT_PARAM_COUNT = 3;
        Effect = new int[MAX_EFFECT];
        EffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];

        WDBData _data = CDataMgr.Gem;
        if (null != _data)
        {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("Name", out Name);
            _data.GetFieldByName("LvID", out LvID);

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
