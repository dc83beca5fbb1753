/*
 * Loads an equipment row by ID and turns each effect column that is not -1 into an entry that
 * remembers its column index. Update reads that column's base and per-level parameters and sets
 * Value to base + perLevel * level, for example 5 + 2 * 3 = 11. ImplAttributes formats the entries
 * as effect text and +value.
 */
using System.Collections;
using Games.ItemPart;

public class ConstantEquipAttrib : DBProtoBase
{
    private ArrayList m_Atribute = new ArrayList(CEquipTableField.MAX_EFFECT);

    public ArrayList Attribute
    {
        get { return this.m_Atribute; }
    }

    public ConstantEquipAttrib(int equipID)
    {
        this.InitDB(equipID, CDataMgr.Equip);
        for (int index = 0; index < CEquipTableField.MAX_EFFECT; index++)
        {
            int val = 0;
            val = (int)base.GetData(CEquipTableField.Effect[index]);
            if (val != -1)
            {
                ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                this.m_Atribute.Add(at);
            }
        }
    }

    /// <summary>
    /// Values are 0 until this runs. Each call recomputes them from the table, so it can be called
    /// again when the level changes.
    /// </summary>
    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute)
        {
            int val = 0, level1 = 0;
            val = (int)base.GetData(CEquipTableField.EffectParam[oneAttrib.ParamID, 0]);
            level1 = (int)base.GetData(CEquipTableField.EffectParam[oneAttrib.ParamID, 1]);
            oneAttrib.Value = ConstantEquipAttrib.GetConstEquipValue(val, level1, level);
        }
    }

    public static bool HasEquipAttrib(int equipID)
    {
        WDBSheetLine resinfo = null;
        resinfo = CDataMgr.Equip.GetData(equipID);
        return resinfo != null;
    }

    public static int GetConstEquipValue(int val, int trans, int level)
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

    public string GetEquipModel()
    {
        return (string)base.GetData(CEquipTableField.Model);
    }

    public int GetPartID()
    {
        return (int)base.GetData(CEquipTableField.PartID);
    }
}
