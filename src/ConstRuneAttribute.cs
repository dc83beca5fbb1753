/*
 * Builds a rune's suit effects from two tables. The rune row gives a suit ID, and the suit row
 * lists up to MAX_EFFECT effect IDs in each of three column sets, which fill Attribute2,
 * Attribute4 and Attribute6. Every entry keeps its column index as ParamID, which Update uses to
 * read the matching base and per-level pair and set Value to base + perLevel * level. Values stay
 * 0 until Update runs, and ImplAttributes then formats the three lists in order.
 */
using System.Collections;
using Games.ItemPart;

public class ConstRuneAttribute : DBProtoBase
{
    private ArrayList m_Atribute2 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);
    private ArrayList m_Atribute4 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);
    private ArrayList m_Atribute6 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);

    public ArrayList Attribute2
    {
        get { return this.m_Atribute2; }
    }

    public ArrayList Attribute4
    {
        get { return this.m_Atribute4; }
    }

    public ArrayList Attribute6
    {
        get { return this.m_Atribute6; }
    }

    public ConstRuneAttribute(int runeID)
    {
        this.InitDB(runeID, CDataMgr.Rune);
        int suitID = (int)base.GetData(CRuneTableField.SuitID);
        WDBSheetLine resinfo = CDataMgr.RuneSuit.GetData(suitID);
        // With no suit row all three lists stay empty, so Update and ImplAttributes do nothing.
        if (resinfo != null)
        {
            for (int index = 0; index < CRuneSuitTableField.MAX_EFFECT; index++)
            {
                int val = 0;
                val = (int)resinfo.GetData(CRuneSuitTableField.OneEffect[index]);
                // A -1 effect ID marks an unused column and is skipped. A list can therefore be
                // shorter than MAX_EFFECT, and list positions need not match column indices.
                if (val != -1)
                {
                    ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                    this.m_Atribute2.Add(at);
                }
                val = (int)resinfo.GetData(CRuneSuitTableField.TwoEffect[index]);
                if (val != -1)
                {
                    ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                    this.m_Atribute4.Add(at);
                }
                val = (int)resinfo.GetData(CRuneSuitTableField.ThreeEffect[index]);
                if (val != -1)
                {
                    ConstantEquipAttribOne at = new ConstantEquipAttribOne(val, index);
                    this.m_Atribute6.Add(at);
                }
            }
        }
    }

    /// <summary>
    /// Reads the suit row again rather than keeping it. With base 10, per-level 3 and level 4, an
    /// entry gets 10 + 3 * 4 = 22. A missing suit row leaves Values unchanged.
    /// </summary>
    public void Update(int level)
    {
        int suitID = (int)base.GetData(CRuneTableField.SuitID);
        WDBSheetLine resinfo = CDataMgr.RuneSuit.GetData(suitID);
        if (resinfo != null)
        {
            foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute2)
            {
                int val = 0, level1 = 0;
                val = (int)resinfo.GetData(CRuneSuitTableField.OneEffectParam[oneAttrib.ParamID, 0]);
                level1 = (int)resinfo.GetData(CRuneSuitTableField.OneEffectParam[oneAttrib.ParamID, 1]);
                oneAttrib.Value = ConstRuneAttribute.GetConstValue(val, level1, level);
            }
            foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute4)
            {
                int val = 0, level1 = 0;
                val = (int)resinfo.GetData(CRuneSuitTableField.TwoEffectParam[oneAttrib.ParamID, 0]);
                level1 = (int)resinfo.GetData(CRuneSuitTableField.TwoEffectParam[oneAttrib.ParamID, 1]);
                oneAttrib.Value = ConstRuneAttribute.GetConstValue(val, level1, level);
            }
            foreach (ConstantEquipAttribOne oneAttrib in this.m_Atribute6)
            {
                int val = 0, level1 = 0;
                val = (int)resinfo.GetData(CRuneSuitTableField.ThreeEffectParam[oneAttrib.ParamID, 0]);
                level1 = (int)resinfo.GetData(CRuneSuitTableField.ThreeEffectParam[oneAttrib.ParamID, 1]);
                oneAttrib.Value = ConstRuneAttribute.GetConstValue(val, level1, level);
            }
        }
    }

    public static bool HasRuneAttrib(int RuneID)
    {
        WDBSheetLine resinfo = null;
        resinfo = CDataMgr.Rune.GetData(RuneID);
        return resinfo != null;
    }

    public static int GetConstValue(int val, int trans, int level)
    {
        return val + trans * level;
    }

    public string ImplAttributes()
    {
		string strRst = string.Empty;
		foreach (ConstantEquipAttribOne one in this.m_Atribute2)
		{
			strRst += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(one.Effect), one.Value);
		}
		foreach (ConstantEquipAttribOne one2 in this.m_Atribute4)
		{
			strRst += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(one2.Effect), one2.Value);
		}
		foreach (ConstantEquipAttribOne one3 in this.m_Atribute6)
		{
			strRst += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(one3.Effect), one3.Value);
		}
        return strRst;
    }

    /// <summary>
    /// Empty string when the suit row is missing.
    /// </summary>
    public string GetSuitName()
    {
        string strRst = string.Empty;
        int suit = (int)GetData(CRuneTableField.SuitID);
        WDBSheetLine resinfo = CDataMgr.RuneSuit.GetData(suit);
        if (resinfo != null)
        {
            strRst = (string)resinfo.GetData(CRuneSuitTableField.Name);
        }
        return strRst;
    }
}
