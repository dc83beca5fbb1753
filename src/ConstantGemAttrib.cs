/*
 * Builds a gem's effect list: each effect column of the gem row other than -1 becomes an entry
 * tagged with its column index. Update sets Value from that column's base and per-level pair.
 */
using System.Collections;
using Games.ItemPart;

public class ConstantGemAttrib : DBProtoBase
{
    private ArrayList m_Atribute = new ArrayList(CGemTableField.MAX_EFFECT);

    public ArrayList Attribute
    {
        get { return this.m_Atribute; }
    }

    public ConstantGemAttrib(int equipID)
    {
        this.InitDB(equipID, CDataMgr.Gem);
        for (int index = 0; index < CGemTableField.MAX_EFFECT; index++)
        {
            int val = 0;
            val = (int)base.GetData(CGemTableField.Effect[index]);
            if (val != -1)
            {
                ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                this.m_Atribute.Add(at);
            }
        }
    }

    /// <summary>
    /// With base 8, per-level 4 and level 2, an entry gets 8 + 4 * 2 = 16. Values are 0 before the
    /// first call.
    /// </summary>
    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute)
        {
            int val = 0, level1 = 0;
            val = (int)base.GetData(CGemTableField.EffectParam[oneAttrib.ParamID, 0]);
            level1 = (int)base.GetData(CGemTableField.EffectParam[oneAttrib.ParamID, 1]);
            oneAttrib.Value = ConstantGemAttrib.GetConstGemValue(val, level1, level);
        }
    }

    /// <summary>
    /// Only tests whether the gem table holds a row for the ID.
    /// </summary>
    public static bool HasGemAttrib(int GemID)
    {
        WDBSheetLine resinfo = null;
        resinfo = CDataMgr.Gem.GetData(GemID);
        return resinfo != null;
    }

    public static int GetConstGemValue(int val, int trans, int level)
    {
        return val + trans * level;
    }

    public string ImplAttributes()
    {
		string strRst = string.Empty;
		foreach (ConstantEquipAttribOne one in this.m_Atribute)
		{
			strRst += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(one.Effect), one.Value);
		}
        return strRst;
    }
}
