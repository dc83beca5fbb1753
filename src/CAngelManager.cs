/*
 * Holds client-side data for angels, god-power equipment and god-power items. Angel wraps one row
 * of the angel table and adds an active flag. AngelSystemManger builds one Angel per record in
 * Init, and InitFlag then sets their flags from server values and rebuilds the item list.
 * InitPowerEqip turns server equipment messages into GodPowerEquip groups of CItem objects and
 * sums their exp into a total, and ChangeOpenSize later patches open sizes by group. GetGroup maps
 * the last-opened page to a group, and GetColor maps an index to one of eight fixed colors.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using System.Collections;

public class Angel : DBProtoBase
{
    private int mbActive = 0;

    public Angel()
    {

    }

    public int Active
    {
        get { return mbActive; }
        set { mbActive = value; }
    }

    /// <summary>
    /// Clears the active flag before loading table row id; the return value is InitDB's result.
    /// </summary>
    public bool Init(int id)
    {
        mbActive = 0;
        return InitDB(id, CDataMgr.Angel);
    }

    public int GetID()
    {
        return (int)GetData(CAngelTableField.ID);
    }

    public string GetName()
    {
        return (string)GetData(CAngelTableField.Name);
    }

    public string GetActiveImage()
    {
        return (string)GetData(CAngelTableField.ActiveImage);
    }

    public string GetUnActiveImage()
    {
        return (string)GetData(CAngelTableField.UnActiveImage);
    }

    public int GetMoney()
    {
        return (int)GetData(CAngelTableField.Money);
    }
}

/// <summary>
/// One equipped group: OpenSize and Group come from the server, and m_ItemList holds the CItem
/// objects built for it in InitPowerEqip.
/// </summary>
public class GodPowerEquip
{
    public int OpenSize;
    public int Group;
    public ArrayList m_ItemList;

    public GodPowerEquip()
    {
        OpenSize = 0;
        Group = 0;
        m_ItemList = new ArrayList();
    }
}

public class AngelSystemManger
{
    private int mLastPage = 0;
    private long mToalGodPower = 0;
    private bool m_OpenGodBag = false;
    private bool mOpenByCultivateFairy = false;

    /// <summary>
    /// Angels in table order: index 0 holds record 1, so GetAngel(id) returns record id + 1.
    /// </summary>
    private ArrayList m_AngelList = new ArrayList();
    /// <summary>
    /// CItemData objects built from the god-power ids passed to InitFlag.
    /// </summary>
    private ArrayList m_ItemList = new ArrayList();
    private ArrayList m_PowerEquipList = new ArrayList();

    /// <summary>
    /// All of these colors have alpha 0.8, and their order in m_ColorList sets the index that
    /// GetColor uses.
    /// </summary>
    static Color WHITECOLOR = new Color(1f, 1f, 1f, 0.8f);
    static Color REDCOLOR = new Color(0.8117647f, 0.16862746f, 0.019607844f, 0.8f);
    static Color BULECOLOR = new Color(0.08627451f, 0.47843137f, 0.9647059f, 0.8f);
    static Color CYANCOLOR = new Color(0f, 0.7254902f, 0.8117647f, 0.8f);
    static Color GREENCOLOR = new Color(0.4745098f, 0.8980392f, 0.22352941f, 0.8f);
    static Color GOLDCOLOR = new Color(1f, 0.5921569f, 0.21176471f, 0.8f);
    static Color ORANGECOLOR = new Color(0.9411765f, 0.85490197f, 0.078431375f, 0.8f);
    static Color PURPLECOLOR = new Color(0.78431374f, 0.13333334f, 0.8784314f, 0.8f);

    /// <summary>
    /// Index 0 is white, and GetColor also returns white for any index outside 0 to 7.
    /// </summary>
    private ArrayList m_ColorList;

    public AngelSystemManger()
    {
        m_ColorList = new ArrayList();
        m_ColorList.Add(WHITECOLOR);
        m_ColorList.Add(REDCOLOR);
        m_ColorList.Add(BULECOLOR);
        m_ColorList.Add(CYANCOLOR);
        m_ColorList.Add(GREENCOLOR);
        m_ColorList.Add(GOLDCOLOR);
        m_ColorList.Add(ORANGECOLOR);
        m_ColorList.Add(PURPLECOLOR);
    }

    public int RecordCount
    {
        get { return CDataMgr.Angel.GetRecordCount(); }
    }

    public int GetLastPage()
    {
        return mLastPage;
    }

    public void SetLastPage(int page)
    {
        mLastPage = page;
    }

    public ArrayList GetGodPowerList()
    {
        return m_PowerEquipList;
    }

    public long GetToalGodPower()
    {
        return mToalGodPower;
    }

    public bool IsOpenGodBag
    {
        get { return m_OpenGodBag; }
        set { m_OpenGodBag = value; }
    }

    public bool OpenByCultivateFairy
    {
        get { return mOpenByCultivateFairy; }
        set { mOpenByCultivateFairy = value; }
    }
    /// <summary>
    /// Page 0:飞升页面 1:仙女页面 2:圣物页面
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public int GetGroup(int page)
    {
        // Returns -1 when no group applies: page 1 with no fairy, page 2 with no equipped item, or
        // any other page. Every call also clears the god-bag flag.
        int groupindex = -1;
        m_OpenGodBag = false;

        if (page == 0)
        {
            groupindex = 0;
        }
        else if (page == 1)
        {
            CFairy fairy = Client.FairyMgr.GetFairy();
            if (fairy != null)
            {
                groupindex = fairy.BagID;
            }
        }
        else if (page == 2)
        {
            // Page 2 maps to group 1 only while CurEquipItemID is positive.
            if (Client.GhostMar.CurEquipItemID > 0)
            {
                groupindex = 1;
            }
        }
        return groupindex;
    }

    public int GetGroup()
    {
        return GetGroup(mLastPage);
    }

    public Color GetColor(int id)
    {
        if(id<0 || id>=m_ColorList.Count)
        {
            return WHITECOLOR;
        }
        return (Color)m_ColorList[id];
    }

    /// <summary>
    /// Creates one Angel for each table record, ids 1 through RecordCount, then applies the flags.
    /// A second call appends another full set.
    /// </summary>
    public void Init(List<int> npcFlags, List<int> Power)
    {
        for (int i = 1; i <= RecordCount; i++)
        {
            Angel angel = new Angel();
            angel.Init(i);
            m_AngelList.Add(angel);
        }

        //部分天使会开放，加载配置表
        InitFlag(npcFlags,Power);
    }

    /// <summary>
    /// Rebuilds the equipment list from scratch. Each attribute becomes a CItem whose max exp comes
    /// from its god-power data, and its exp is added to the running total.
    /// </summary>
    public void InitPowerEqip(List<net_protocol.PBGodPowerEquip> equips)
    {
        int count = 0;
        long totalpower = 0;

        m_PowerEquipList.Clear();
        foreach (net_protocol.PBGodPowerEquip equip in equips)
        {
            GodPowerEquip gpe = new GodPowerEquip();
            gpe.OpenSize = equip.open_size;
            gpe.Group = equip.group;
            foreach (net_protocol.PBGodPowerAttribute attr in equip.godPowerAttr)
            {
                CItem item = new CItem();
                item.Init(attr.powerId, 0, 0, string.Empty);
                long maxexp = item.GodPowerData.GetExp();
                item.GodGold_Mutable.Init(attr.powerId, attr.exp, maxexp, attr.level, attr.group, attr.pos, true);
                item.GodPowerData.Update(attr.level);

                gpe.m_ItemList.Add(item);
                count += 1;
                totalpower += item.GodGold_Mutable.Exp;
            }
            m_PowerEquipList.Add(gpe);
        }
        // Summed exp is divided by 10 with integer truncation; for example, exp 25 and 18 give 43
        // / 10 = 4.
        mToalGodPower = totalpower / 10;
        
        // A single item whose total truncates to 0 (exp under 10) is shown as 1. With two or more
        // items the total can still stay 0.
        if(count == 1 && mToalGodPower == 0)
            mToalGodPower = 1; 

    }

    /// <summary>
    /// For each size message, every equipment entry with the same Group takes its open_size.
    /// Unmatched groups keep their size, and if several messages name one group the last one wins.
    /// </summary>
    public void ChangeOpenSize(List<net_protocol.PBGodPowerEquipOpenSize> list)
    {
        foreach (net_protocol.PBGodPowerEquipOpenSize size in list)
        {
            foreach (GodPowerEquip equip in m_PowerEquipList)
            {
                if(equip.Group == size.group)
                {
                    equip.OpenSize = size.open_size;
                }
            }
        }
    }

    public Angel GetAngel(int id)
    {
        if (id < 0 || id >= RecordCount)
            return null;

        return m_AngelList[id] as Angel;
    }

    /// <summary>
    /// Copies flags by position, npcFlags[i] onto the angel at index i, then replaces the item list
    /// with one CItemData per power id.
    /// </summary>
    public void InitFlag(List<int> npcFlags,List<int> Powers)
    {
        for(int i=0; i<npcFlags.Count; ++i)
        {
            Angel angel = m_AngelList[i] as Angel;
            if (angel != null)
            {
                angel.Active = npcFlags[i];
            }
        }

        m_ItemList.Clear();
        for(int i = 0; i<Powers.Count; ++i)
        {
            CItemData data = new CItemData();
            data.Init(Powers[i],1, 0, string.Empty);
            m_ItemList.Add(data);
        }
    }

    /// <summary>
    /// Returns null for any index outside the item list.
    /// </summary>
    public CItemData GetItem(int iSeqID)
    {
        if (iSeqID < 0 || iSeqID >= m_ItemList.Count)
            return null;
        return m_ItemList[iSeqID] as CItemData;
    }

    public int GodPowerRecord
    {
        get { return m_ItemList.Count; }
    }

}
