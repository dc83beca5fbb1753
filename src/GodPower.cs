/*
 * Wraps one row of the GodPower table. Init loads the row by ID and collects its non -1 effect
 * columns as entries tagged with their column index. Update sets each entry's Value from that
 * column's parameters, and the getters read name, experience, effect name, color sequence and
 * speed. Unlike the equipment and gem versions, the level step is applied to level - 1.
 */
using System.Collections;
using Games.ItemPart;

public class GodPower : DBProtoBase
{
    private ArrayList m_Atribute = new ArrayList(CGodPowerTableField.MAX_EFFECT);

    public ArrayList Attribute
    {
        get { return this.m_Atribute; }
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

    /// <summary>
    /// Appends to m_Atribute without clearing it, so call it once per instance, before Update.
    /// </summary>
    public void Init(int id)
    {
        this.InitDB(id, CDataMgr.GodPower);
        for (int index = 0; index < CGodPowerTableField.MAX_EFFECT; index++)
        {
            int val = 0;
            val = (int)base.GetData(CGodPowerTableField.Effect[index]);
            if (val != -1)
            {
                ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                this.m_Atribute.Add(at);
            }
        }
    }

    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute)
        {
            int val = 0, level1 = 0;
            val = (int)base.GetData(CGodPowerTableField.EffectParam[oneAttrib.ParamID, 0]);
            level1 = (int)base.GetData(CGodPowerTableField.EffectParam[oneAttrib.ParamID, 1]);
            oneAttrib.Value = GodPower.GetConstEquipValue(val, level1, level);
        }
    }

    /// <summary>
    /// Level 1 yields the base value alone; base 10, step 3 and level 4 give 10 + 3 * 3 = 19.
    /// </summary>
    public static int GetConstEquipValue(int val, int trans, int level)
    {
        return val + trans * (level - 1);
    }

    public int GetID()
    {
        return (int)base.GetData(CGodPowerTableField.ID);
    }

    public string GetName()
    {
        return (string)base.GetData(CGodPowerTableField.Name);
    }

    public int GetExp()
    {
        return (int)base.GetData(CGodPowerTableField.Exp);
    }

    public string GetEffectName()
    {
        return (string)base.GetData(CGodPowerTableField.EffectName);
    }

    public int GetColorSeq()
    {
        return (int)base.GetData(CGodPowerTableField.ColorSeqID);
    }

    public int GetSpeed()
    {
        return (int)base.GetData(CGodPowerTableField.Speed);
    }
}
