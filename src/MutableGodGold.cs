/*
 * Holds one item's level, power ID, experience and its cap, group, position, lock value and two
 * flags. State arrives in one of two ways: an Init that takes a '#'-separated key=value string
 * plus the CItemData that supplies base experience, or an Init with explicit values. The string
 * getters build display text from that state. GetStrExpString also recomputes MaxExp on every call
 * from the item data and the level.
 */
using System;

public class MutableGodGold
{
    private CItemData m_Item = null;

    private int m_nLevel = 0;
    public int Level
    {
        get
        {
            return m_nLevel;
        }
        set
        {
            m_nLevel = value;
        }
    }

    private int m_nPowerId = 0;
    public int PowerID
    {
        get
        {
            return m_nPowerId;
        }
        set
        {
            m_nPowerId = value;
        }
    }

    private long m_nExp = 0;
    public long Exp
    {
        get
        {
            return m_nExp;
        }
        set
        {
            m_nExp = value;
        }
    }

    private long m_nMaxExp = 0;
    public long MaxExp
    {
        get
        {
            return m_nMaxExp;
        }
        set
        {
            m_nMaxExp = value;
        }
    }

    private int m_nGroup = 0;
    public int Group
    {
        get
        {
            return m_nGroup;
        }
        set
        {
            m_nGroup = value;
        }
    }

    private int m_nPos = 0;
    public int Pos
    {
        get
        {
            return m_nPos;
        }
        set
        {
            m_nPos = value;
        }
    }


    private int m_nLock = 0;
    public int Lock
    {
        get
        {
            return m_nLock;
        }
        set
        {
            m_nLock = value;
        }
    }

    private bool m_bLeft = false;
    public bool isLeft()
    {
        return m_bLeft;
    }
    public void SetLeft(bool bLeft)
    {
        m_bLeft = bLeft;
    }

    private bool m_bEquip = false;
    public bool IsEqip
    {
        get
        {
            return m_bEquip;
        }
        set
        {
            m_bEquip = value;
        }
    }

    public void Init(string data, CItemData item)
    {
        // clear resets only the level, so exp, group, power ID and lock keep their earlier values
        // unless the string sets them.
        clear();
        m_Item = item;
        ParseString(data);
    }

    public void Init(int powerId, long exp, long maxExp, int level, int Group, int pos, bool bEquip)
    {

        m_nPowerId = powerId;
        m_nLevel = level;
        m_nExp = exp;
        m_nMaxExp = maxExp;
        m_nGroup = Group;
        m_nPos = pos;
        // This path marks the object as left and does not touch m_Item, so GetStrExpString still
        // depends on an item set by an earlier string Init.
        m_bLeft = true;
        m_bEquip = bEquip;
    }

    public void clear()
    {
        m_nLevel = 0;
    }

    private void ParseString(string data)
    {
        // Null data throws here, and empty data changes nothing. Tokens are split on '#' with
        // empty ones dropped, unknown keys are ignored and a repeated key keeps its last value;
        // for example, "exp=5##lvl=3#lvl=4" gives exp 5 and level 4.
        if (data.Length > 0)
        {
            char[] delimiter = { '#' };
            string[] array = data.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in array)
            {
                if (s.StartsWith("exp="))
                {
                    string sub = s.Substring(4);
                    if (sub.Length > 0)
                    {
						// Convert.ToInt32 throws FormatException on non-numeric text and
						// OverflowException outside the int range, and the same holds for every
						// key below.
						m_nExp=Convert.ToInt32(sub);
                    }
                }
                if (s.StartsWith("lvl="))
                {
                    string sub = s.Substring(4);
                    if (sub.Length > 0)
                    {
                        m_nLevel = Convert.ToInt32(sub);
                    }
                }
                if (s.StartsWith("grp="))
                {
                    string sub = s.Substring(4);
                    if (sub.Length > 0)
                    {
                        m_nGroup = Convert.ToInt32(sub);
                    }
                }
                if (s.StartsWith("pid="))
                {
                    string sub = s.Substring(4);
                    if (sub.Length > 0)
                    {
                        m_nPowerId = Convert.ToInt32(sub);
                    }
                }
                if (s.StartsWith("lck="))
                {
                    string sub = s.Substring(4);
                    if (sub.Length > 0)
                    {
                        m_nLock = Convert.ToInt32(sub);
                    }
                }
            }
        }
    }

    public string GetStrLevelString()
    {
        string str = String.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_4107), m_nLevel);
        return String.Format("[fff8e7]{0}[-]", str);
    }

    private long GetExp(long exp)
    {
        // The loop doubles the base once per level above 1, so level 4 gives a factor of 2^3 = 8
        // and a base of 100 yields 800. Level 0 or 1 leaves the base unchanged.
        long gen = 1;
        for (int i = 1; i < m_nLevel; i++)
        {
            gen = 2 * gen;
        }
        return gen * exp;
    }

    public string GetStrExpString()
    {
        if (m_Item == null)
        {
            return string.Empty;
        }

        // MaxExp is overwritten on every call with an item, replacing any value set through the
        // property or Init.
        m_nMaxExp = (long)m_Item.GodPowerData.GetExp();
        m_nMaxExp = GetExp(m_nMaxExp);

        string str;
        // From level 10 up, the text shows the cap followed by 0 instead of the current
        // experience.
        if (Level < 10)
        {
            str = String.Format("{0:d} {1:d}/{2:d}", CDataMgr.GetText(EClientText.E_CT_4108), m_nExp, m_nMaxExp);
        }
        else
        {
            str = String.Format("{0:d} {1:d}/{2:d}", CDataMgr.GetText(EClientText.E_CT_4108), m_nMaxExp, 0);
        }

        return String.Format("[fff8e7]{0}[-]", str);
    }

    //append the transfromed variable to gameitem
    public string PackString()
    {
        // Emits only the level, under the key sl, so level 3 gives "sl=3#".
        return String.Format("sl={0:d}#", m_nLevel);
    }
}
