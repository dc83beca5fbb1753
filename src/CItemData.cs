/*
 * Holds one inventory item's runtime state on top of its item-table row: quantity, an expiry
 * value, a raw data string, rune slots from the server, and one group of attribute objects chosen
 * by the row's Function field (equipment, gem, god power, rune or function 800). Items are built
 * either from a server ItemData message or from the '\r'-separated string that PackString writes.
 * Both paths reset the object, load the table row and then let InitData create the matching group.
 * UpdateData feeds a new data string into whichever group exists, and the tooltip and panel
 * builders read those groups to emit rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Games.ItemPart;
using net_protocol;

public class CItemData : CItemProto
{
    /// <summary>
    /// Shared tooltip label colours with components in the 0-1 range, so byte values are divided by
    /// 255, e.g. 133f / 255.0f.
    /// </summary>
    public static readonly Color AttributeColor = new Color(1.0f, 0.392f, 0.0f, 1.0f);
    public static readonly Color DisableColor = new Color(0.4f, 0.4f, 0.4f, 1.0f);
    public static readonly Color ActiveColor = new Color(0.0f, 1.0f, 0.0f, 1.0f);
    public static readonly Color WhiteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static readonly Color GoldColor = new Color(1.0f, 0.5f, 0.25f, 1.0f);
    public static readonly Color PurpleColor = new Color(133f / 255.0f, 49f / 255.0f, 186f / 255.0f, 1.0f);
    public static readonly Color BlueColor = new Color(0.0f, 96f / 255.0f, 1.0f, 1.0f);
    public static readonly Color GoldColorX = new Color(1.0f, 210f / 255.0f, 0.0f, 1.0f);

    /// <summary>
    /// Set by Init or ParseString and written back by PackString; UnInit resets both to 0.
    /// </summary>
    public int m_nQuantity = 0;
    public int m_nDieTime = 0;
    /// <summary>
    /// UpdateData stores this string and hands it to every existing mutable attribute group to
    /// parse.
    /// </summary>
    public string m_sData = string.Empty;
    /// <summary>
    /// Both tooltip builders read this when ConstRune is set. Only ParseMessage fills it; Init and
    /// ParseString go through UnInit, which leaves it null.
    /// </summary>
    public List<net_protocol.PBRuneSlot> Rune_slots = null;
    // 装备数据
    MutableEquipAttrib m_EquipMutable = null;
    ConstantEquipAttrib m_EquipConst = null;

    #region  装备数据
    /// <summary>
    /// Null unless the Function is ITEM_STR_TOOL or ITEM_STR_EQUIP; InitData creates Mutable and
    /// Const together.
    /// </summary>
    public MutableEquipAttrib Mutable
    {
        get { return m_EquipMutable; }
    }

    public ConstantEquipAttrib Const
    {
		get { return m_EquipConst; }
	}
    #endregion
    // 宝石数据
    private ConstantGemAttrib m_GemConst = null;
    private MutableGemAttrib m_GemMutable = null;
    
    #region 宝石数据
	/// <summary>
	/// Both are set only for ITEM_USE_FUN_MATERIAL items.
	/// </summary>
	public ConstantGemAttrib GemConst
    {
		get { return m_GemConst; }
	}

    public MutableGemAttrib GemMutable
    {
		get { return m_GemMutable; }
	}
    #endregion
    // 神力数据
    GodPower m_GodPower = null;
    MutableGodGold m_MutableGodGold = null;

    #region  神力数据
    /// <summary>
    /// Set for ITEM_USE_GOD_POWER items. UpdateData calls GodPowerData.Update whenever
    /// GodGold_Mutable is non-null, so code that uses the setter must keep GodPowerData set as
    /// well.
    /// </summary>
    public GodPower GodPowerData
    {
        get { return m_GodPower; }
    }
    public MutableGodGold GodGold_Mutable
    {
        get { return m_MutableGodGold; }
        set { m_MutableGodGold = value; }
    }
    #endregion

    private ConstRuneAttribute m_ConstRune = null;
    private MutableRuneAttrib m_MutableRune = null;
    #region 符文属性
    /// <summary>
    /// Set for ITEM_USE_RUNE items. A non-null ConstRune switches the tooltips to the rune rows and
    /// the Price_1 price.
    /// </summary>
    public ConstRuneAttribute ConstRune
    {
        get { return m_ConstRune; }
    }
    public MutableRuneAttrib MutableRune
    {
        get { return m_MutableRune; }
        set { m_MutableRune = value; }
    }
    #endregion

    private ConstGhostAttribute m_ConstGhost = null;
    private MutableGhostAttrib m_MutableGhost = null;
    #region  幽灵船属性
    /// <summary>
    /// Set for function 800. UpdateData(int, string) can replace ConstGhost with one built from
    /// another id.
    /// </summary>
    public ConstGhostAttribute ConstGhost
    {
        get { return m_ConstGhost; }
    }
    public MutableGhostAttrib MutableGhost
    {
        get { return m_MutableGhost; }
        set { m_MutableGhost = value; }
    }
    #endregion

    /// <summary>
    /// Set by the caller; nothing in this class reads it.
    /// </summary>
    private bool isInFairy = false;
    public bool InFairy
    {
        get { return isInFairy; }
        set { isInFairy = value; }
    }

    /// <summary>
    /// Clears per-instance state so the same object can be reused for another item; InFairy is
    /// left as it is.
    /// </summary>
    public override void UnInit()
    {
        base.UnInit();
        m_nQuantity = 0;
        m_nDieTime = 0;
        m_sData = string.Empty;

        m_EquipMutable = null;
        m_EquipConst = null;
        m_GodPower = null;
        m_MutableGodGold = null;
        m_ConstGhost = null;
        m_MutableGhost = null;
        m_GemConst = null;
        m_GemMutable = null;
        m_ConstRune = null;
        m_MutableRune = null;

        Rune_slots = null;
    }

    /// <summary>
    /// Returns false and leaves the object uninitialised when the table lookup for index fails.
    /// Quantity, expiry and data are applied only after the row loads, because InitData reads the
    /// row's Function field to decide which attribute group to create.
    /// </summary>
    public bool Init(int index, int quantity, int dietime, string data)
    {
        UnInit();		
        if (Init(index))
        {
			m_nQuantity = quantity;
			m_nDieTime = dietime;
			InitData(data);
            return true;
        }
		
        return false; 
    }

    /// <summary>
    /// Rune_slots is assigned after Init because Init's UnInit would clear it. The list reference
    /// from the message is stored as is.
    /// </summary>
    public void ParseMessage(ItemData data)
    {
        Init(data.item_index, data.quantity, data.dietime, data.data);
        Rune_slots = data.rune_slots;
    }

	/// <summary>
	/// Order inside each group matters: the mutable part parses m_sData first, then the constant
	/// part is updated with the level that parse produced (StrLevel or Level). Groups that are null
	/// are skipped, so on an item with no matching function this only stores the string.
	/// </summary>
	public void UpdateData(string data)
	{
        m_sData = data;

		if (m_EquipMutable != null
            && m_EquipConst != null)
		{
			m_EquipMutable.Init(m_sData);
			m_EquipConst.Update(m_EquipMutable.StrLevel);
		}

        // Only the mutable god-gold object is checked here, yet m_GodPower is dereferenced;
        // InitData always creates the two together.
        if (null != m_MutableGodGold)
        {
            m_MutableGodGold.Init(m_sData, this);
            m_GodPower.Update(m_MutableGodGold.Level);
        }

		// Gem and rune constants are refreshed with a fixed level of 1 rather than a parsed one.
		if (m_GemConst != null)
		{
			m_GemConst.Update(1);
		}

        if (null != m_ConstRune)
        {
            m_ConstRune.Update(1);
        }

        // The ghost group has only a mutable parse step here; its constant part is not updated.
        if (null != m_MutableGhost)
        {
            m_MutableGhost.Init(m_sData, this);
        }

	}

    /// <summary>
    /// Only function 800 uses constID: it rebuilds the constant ghost attributes from that id
    /// before the data is reapplied. Every other function, listed or not, goes straight to
    /// UpdateData(data).
    /// </summary>
    public void UpdateData(int constID,string data)
    {
        switch ((int)GetData(CItemTableField.Function))
        {
            case (int)ItemFunction.ITEM_STR_TOOL:
            case (int)ItemFunction.ITEM_STR_EQUIP:
            case (int)ItemFunction.ITEM_USE_GOD_POWER:
            case (int)ItemFunction.ITEM_USE_FUN_MATERIAL:
            case (int)ItemFunction.ITEM_USE_RUNE:
                break;
            case 800:
                {
                    m_ConstGhost = new ConstGhostAttribute(constID);
                }
                break;
            default:
                break;
        }
        
        UpdateData(data);

    }

	/// <summary>
	/// Must run after the row is loaded and after UnInit, since it only assigns the fields of one
	/// group and never clears the others. Functions not listed get no group, so their tooltips
	/// carry only the base and common rows.
	/// </summary>
	void InitData(string data)
	{
        switch ((int)GetData(CItemTableField.Function))
		{
			case (int)ItemFunction.ITEM_STR_TOOL:
			case (int)ItemFunction.ITEM_STR_EQUIP:
				{
					m_EquipMutable = new MutableEquipAttrib();
					m_EquipConst = new ConstantEquipAttrib(GetID());
				}
                break;
            case (int)ItemFunction.ITEM_USE_GOD_POWER:
                {                    
                    m_GodPower = new GodPower();
                    m_GodPower.Init(GetID());
                    m_MutableGodGold = new MutableGodGold();
                }
                break;
            case (int)ItemFunction.ITEM_USE_FUN_MATERIAL:
				{
					m_GemConst = new ConstantGemAttrib(GetID());
					m_GemMutable = new MutableGemAttrib();
				}
				break;
            case (int)ItemFunction.ITEM_USE_RUNE:
                {
                    m_ConstRune = new ConstRuneAttribute(GetID());
                    m_MutableRune = new MutableRuneAttrib();
                }
                break;
            case 800:
                {
                    m_ConstGhost = new ConstGhostAttribute(GetID());
                    m_MutableGhost = new MutableGhostAttrib();
                }
                break;
            default:
				break;
		}

		UpdateData(data);
	}

    /// <summary>
    /// True only for the two strengthen functions, and only when the mutable equipment data exists
    /// and itself allows strengthening. Any other function returns false without looking further.
    /// </summary>
    public bool CanStrEquip()
    {
        int function = GetFunction();

        if ((int)ItemFunction.ITEM_STR_TOOL == function
            || (int)ItemFunction.ITEM_STR_EQUIP == function)
        {
            return m_EquipMutable != null && m_EquipMutable.CanStrEquip();
        }

        return false;
    }

    /// <summary>
    /// Appends quantity, expiry and data to the base ID with '\r' between the fields. For example,
    /// ID 1001, quantity 3, dietime 0 and data "abc" give "1001\r3\r0\rabc"; ParseString reads this
    /// back.
    /// </summary>
    public override string PackString()
	{
		string str = string.Format("{0:d}\r{1:d}\r{2}", m_nQuantity, m_nDieTime, m_sData);
		string tmpStr = base.PackString() + "\r" + str;

		return tmpStr;
	}

    /// <summary>
    /// Inverse of PackString. Returns false unless the split yields exactly four fields, so a data
    /// string that itself contains '\r' cannot be read back.
    /// </summary>
    public bool ParseString(string str)
    {
        UnInit();
        char[] spliteSeprator = { '\r' };
        // Empty entries are kept so that an item packed with empty data still gives four entries.
        string[] strList = str.Split(spliteSeprator, StringSplitOptions.None);
        if (strList.Length == 4)
        {
            try
            {
                Init(Convert.ToInt32(strList[0]));
                m_nQuantity = Convert.ToInt32(strList[1]);
                m_nDieTime = Convert.ToInt32(strList[2]);
                InitData(strList[3]);

                return true;
            }
            catch (System.Exception)
            { }
        }

        return false;
    }
    
    /// <summary>
    /// Builds a temporary CItem for itemid with zero quantity, zero expiry and empty data.
    /// Concatenates the display string of each of its GemConst attributes with no separator, or
    /// returns an empty string when that item has no gem constants.
    /// </summary>
    public string GetGemAttr(int itemid)
    {
        string text = string.Empty;
        CItem item = new CItem();
        item.Init(itemid, 0, 0, string.Empty);

        if (null != item.GemConst)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in item.GemConst.Attribute)
            {
                text += attr.PackDisplayString();
            }
        }

        return text;
    }
    /// <summary>
    /// Appends rows after the base name and description in a fixed order: strengthen level,
    /// equipment attributes and socketed gems, gem attributes, god-power attributes, god-gold level
    /// and exp, rune slots and suit, use level and profession, then sell price. Each section
    /// appears only when its group exists or its check passes.
    /// </summary>
    protected override string ImplTooltipsBase()
    {
        string tooltip = base.ImplTooltipsBase();

        if (m_EquipMutable != null)
        {
            string attrLevelTxt = m_EquipMutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(attrLevelTxt))
            {
                // The level row is skipped when the level text is null or empty.
                tooltip += MakeXMLLable(Color.white, 20, m_EquipMutable.GetStrLevelString());
            }
        }

        if (m_EquipConst != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_EquipConst.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
            if (null != Mutable)
            {
                if (Mutable.Slots.Length >= 1)
                {
                    bool has_hole = false;
                    bool has_gem = false;
                    // A slot counts only when it is open and holds an item id above 0. The first
                    // such slot emits a size-5 separator row and the header text E_CT_10005 once,
                    // and every such slot then adds its gem's attribute text. has_hole and has_gem
                    // are always set together, so the closing separator appears only after at
                    // least one gem row.
                    for (int i = 0; i < Mutable.Slots.Length; ++i)
                    {
                        STR_SLOT_INFO info = Mutable.Slots[i];
                        if (info.Open && info.ItemID > 0)
                        {
                            if (!has_hole)
                            {
                                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1);
                                string hleText = CDataMgr.GetText(EClientText.E_CT_10005);
                                tooltip += MakeXMLLable(GoldColorX, 20, hleText);
                                 has_hole = true;
                                 has_gem = true;
                            }
                            tooltip += MakeXMLLable(GoldColorX, 20, GetGemAttr(info.ItemID));
                        }
                    }
                    if (has_gem)
                    {
                        tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1);
                    }
                }
            } 
        }

        if (m_GemConst != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_GemConst.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
        }

        if (m_GodPower != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_GodPower.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
        }
        if (m_MutableGodGold != null)
        {
            tooltip += MakeXMLLable(Color.white, 20, m_MutableGodGold.GetStrLevelString());
            tooltip += MakeXMLLable(Color.white, 20, m_MutableGodGold.GetStrExpString());
        }

        if (m_ConstRune != null)
        {     
            // Only attributes with a non-zero locked value are listed, as the effect name followed
            // by +value. RuneMgr picks the colour from item quality, effect type and value, and
            // appends text E_CT_8007 when isGold agrees. These rows pass Compose 1.
            for (int i = 0; i < Rune_slots.Count; ++i)
            {
                for (int j = 0; j < Rune_slots[i].rune_attrs.Count; ++j)
                {
                    if (Rune_slots[i].rune_attrs[j].locked != 0)
                    {
                        int e_type = Rune_slots[i].rune_attrs[j].effect;
                        int effect = Rune_slots[i].rune_attrs[j].value;
                        string displayText = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(e_type), effect);
                        Color ccolor = Client.RuneMgr.GetColor(GetQuality(), e_type, Rune_slots[i].rune_attrs[j].value);
                        if (Client.RuneMgr.isGold(GetQuality(), e_type, Rune_slots[i].rune_attrs[j].value))
                        {
                            string goldsfx = CDataMgr.GetText(EClientText.E_CT_8007);
                            displayText += goldsfx;
                        }

                        tooltip += MakeXMLLable(ccolor, 20, displayText, 0, 1);
                    }
                }
            }

            //装备符文属性
            if (Client.RuneMgr.GetSuitID(GetID()) != -1)
            {
                // Suit section, shown only when RuneMgr returns a suit id other than -1: a
                // separator, the suit name, then tier rows. E_CT_8012 is a format string, filled
                // with 2, 4 and 6 to build the prefix of each tier row.
                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1, 0);
                tooltip += MakeXMLLable(ActiveColor, 20, m_ConstRune.GetSuitName(), 0, 0);
                string shengyu = CDataMgr.GetText(EClientText.E_CT_8012);
                string effect2Count = string.Format(shengyu, 2);
                string effect4Count = string.Format(shengyu, 4);
                string effect6Count = string.Format(shengyu, 6);

                // For the equip tooltip type, the number from GetEquipEffect decides which tiers
                // show their real attributes in ActiveColor; tiers not reached show the prefix
                // plus "?" in DisableColor. For example, 5 lists the Attribute2 and Attribute4
                // rows as active with a grey "?" for the 6 tier, while 0 or 1 gives three grey "?"
                // rows.
                if (null != MutableRune && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip)
                {
                    ArrayList StrList = Client.RuneMgr.GetSuitString(GetID(), true);
                    for ( int i = 0; i < StrList.Count; i++ )
                    {
                        string buffName = StrList[i] as string;
                        tooltip += MakeXMLLable(ActiveColor, 20, buffName, 0, 0);
                    }

                    int effect_num = Client.RuneMgr.GetEquipEffect(GetID());
                    if (effect_num == 2 || effect_num == 3)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        tooltip += MakeXMLLable(DisableColor, 20, effect4Count + "?", 0, 1);
                        tooltip += MakeXMLLable(DisableColor, 20, effect6Count + "?", 0, 1);
                    }
                    else if (effect_num == 4 || effect_num == 5)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        tooltip += MakeXMLLable(DisableColor, 20, effect6Count + "?", 0, 1);
                    }
                    else if (effect_num == 6)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                        }
                    }
                    else
                    {
                        tooltip += MakeXMLLable(DisableColor, 20, effect2Count + "?", 0, 1);
                        tooltip += MakeXMLLable(DisableColor, 20, effect4Count + "?", 0, 1);
                        tooltip += MakeXMLLable(DisableColor, 20, effect6Count + "?", 0, 1);
                    }
                }
                else
                {
                    // Any other tooltip type, or a null MutableRune, greys the suit strings and
                    // shows "?" for every tier.
                    ArrayList StrList = Client.RuneMgr.GetSuitString(GetID(),false);
                    for (int i = 0; i < StrList.Count; i++)
                    {
                        string buffName = StrList[i] as string;
                        tooltip += MakeXMLLable(DisableColor, 20, buffName, 0, 0);
                    }
                    tooltip += MakeXMLLable(DisableColor, 20, effect2Count + "?", 0, 1);
                    tooltip += MakeXMLLable(DisableColor, 20, effect4Count + "?", 0, 1);
                    tooltip += MakeXMLLable(DisableColor, 20, effect6Count + "?", 0, 1);
                }
                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1, 0);
            }
        }

        // Use level and profession rows appear only for functions in m_UseableFunction.
        if (FunctionIsUsable())
        {
            tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_107), GetUseLevel()));
            string professionText = string.Empty;
            int profectionFlag = GetUseProfession();
            // A flag equal to Bit(4) - 1 or to -1 shows the single text E_CT_1106. Any other flag
            // lists text id 1006 + i for each i from 0 to 3 whose Bit(i) is set, so i = 0 and i =
            // 2 give texts 1006 and 1008. If no such bit is set, the text stays empty and the
            // profession row is skipped.
            if (profectionFlag != (GemFormula.Bit(4) - 1)
                && profectionFlag != -1)
            {
                for (int i = 0; i < 4; ++i)
                {
                    if (GemFormula.CheckBitFlag(GemFormula.Bit(i), profectionFlag) != 0)
                    {
                        professionText += " " + CDataMgr.GetText(1006 + i);
                    }
                }
            }
            else
            {
                professionText += " " + CDataMgr.GetText(EClientText.E_CT_1106);
            }

            if (!string.IsNullOrEmpty(professionText))
            {
                tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_108), professionText));
            }

        }

        // IsSold is true when its table field is 0. Rune items show Price_1 with text E_CT_111;
        // all others show Price with E_CT_109.
        if (IsSold())
        {  
            if (null != m_ConstRune)
            {
                int num = (int)GetPrice_1();
                tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_111), num));   
            }
            else
            {
                int n = (int)GetPrice();
                tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_109), n));        
            }
        }

        return tooltip;
    }

	/// <summary>
	/// Shop variant with the same sections up to profession, but with no sell-price row. Its rune
	/// suit part never lists RuneMgr suit strings; every tier shows its real attributes, active or
	/// greyed, instead of "?".
	/// </summary>
	protected override string ImplShopTooltipsBase()
	{
		string tooltip = base.ImplTooltipsBase();

        if (m_EquipMutable != null)
        {
            string attrLevelTxt = m_EquipMutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(attrLevelTxt))
            {
                tooltip += MakeXMLLable(Color.white, 20, m_EquipMutable.GetStrLevelString());
            }
        }

        if (m_EquipConst != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_EquipConst.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
            if (null != Mutable)
            {
                if (Mutable.Slots.Length >= 1)
                {
                    bool has_hole = false;
                    bool has_gem = false;
                    for (int i = 0; i < Mutable.Slots.Length; ++i)
                    {
                        STR_SLOT_INFO info = Mutable.Slots[i];
                        if (info.Open && info.ItemID > 0)
                        {
                            if (!has_hole)
                            {
                                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1);
                                string hleText = CDataMgr.GetText(EClientText.E_CT_10005);
                                tooltip += MakeXMLLable(GoldColorX, 20, hleText);
                                has_hole = true;
                                has_gem = true;
                            }
                            tooltip += MakeXMLLable(GoldColorX, 20, GetGemAttr(info.ItemID));
                        }
                    }
                    if (has_gem)
                    {
                        tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1);
                    }
                }
            } 
        }

        if (m_GemConst != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_GemConst.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
        }

        if (m_GodPower != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_GodPower.Attribute)
            {
                tooltip += MakeXMLLable(AttributeColor, 20, attr.PackDisplayString());
            }
        }
        if (m_MutableGodGold != null)
        {
            tooltip += MakeXMLLable(Color.white, 20, m_MutableGodGold.GetStrLevelString());
            tooltip += MakeXMLLable(Color.white, 20, m_MutableGodGold.GetStrExpString());
        }

        if (m_ConstRune != null)
        {
            // Same locked-attribute rune rows as the inventory tooltip.
            for (int i = 0; i < Rune_slots.Count; ++i)
            {
                for (int j = 0; j < Rune_slots[i].rune_attrs.Count; ++j)
                {
                    if (Rune_slots[i].rune_attrs[j].locked != 0)
                    {
                        int e_type = Rune_slots[i].rune_attrs[j].effect;
                        int effect = Rune_slots[i].rune_attrs[j].value;
                        string displayText = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(e_type), effect);
                        Color ccolor = Client.RuneMgr.GetColor(GetQuality(), e_type, Rune_slots[i].rune_attrs[j].value);
                        if (Client.RuneMgr.isGold(GetQuality(), e_type, Rune_slots[i].rune_attrs[j].value))
                        {
                            string goldsfx = CDataMgr.GetText(EClientText.E_CT_8007);
                            displayText += goldsfx;
                        }
                        tooltip += MakeXMLLable(ccolor, 20, displayText, 0, 1);
                    }
                }
            }

            //装备符文属性
            if (Client.RuneMgr.GetSuitID(GetID()) != -1)
            {
                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1, 0);
                tooltip += MakeXMLLable(ActiveColor, 20, m_ConstRune.GetSuitName(), 0, 0);
                string shengyu = CDataMgr.GetText(EClientText.E_CT_8012);
                string effect2Count = string.Format(shengyu, 2);
                string effect4Count = string.Format(shengyu, 4);
                string effect6Count = string.Format(shengyu, 6);

                // With the equip tooltip type, GetEquipEffect decides the active tiers: 2-3 makes
                // the first active, 4-5 the first two and 6 all three. Anything else, or another
                // tooltip type, greys all three tiers but still lists their attributes.
                if (null != MutableRune && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip)
                {
                    int effect_num = Client.RuneMgr.GetEquipEffect(GetID());
                    if (effect_num == 2 || effect_num == 3)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                        }
                    }
                    else if (effect_num == 4 || effect_num == 5)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                        }
                    }
                    else if (effect_num == 6)
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                        {
                            tooltip += MakeXMLLable(ActiveColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                        }
                    }
                    else
                    {
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                        }
                        foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                        {
                            tooltip += MakeXMLLable(DisableColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                        }
                    }
                }
                else
                {
                    foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute2)
                    {
                        tooltip += MakeXMLLable(DisableColor, 20, effect2Count + Effect.PackDisplayString(), 0, 1);
                    }
                    foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute4)
                    {
                        tooltip += MakeXMLLable(DisableColor, 20, effect4Count + Effect.PackDisplayString(), 0, 1);
                    }
                    foreach (Games.ItemPart.ConstantEquipAttribOne Effect in m_ConstRune.Attribute6)
                    {
                        tooltip += MakeXMLLable(DisableColor, 20, effect6Count + Effect.PackDisplayString(), 0, 1);
                    }
                }
                tooltip += MakeXMLLable(DisableColor, 5, string.Empty, 1, 0);
            }
        }

        if (FunctionIsUsable())
        {
            tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_107), GetUseLevel()));
            string professionText = string.Empty;
            int profectionFlag = GetUseProfession();
            if (profectionFlag != (GemFormula.Bit(4) - 1)
                && profectionFlag != -1)
            {
                for (int i = 0; i < 4; ++i)
                {
                    if (GemFormula.CheckBitFlag(GemFormula.Bit(i), profectionFlag) != 0)
                    {
                        professionText += " " + CDataMgr.GetText(1006 + i);
                    }
                }
            }
            else
            {
                professionText += " " + CDataMgr.GetText(EClientText.E_CT_1106);
            }

            if (!string.IsNullOrEmpty(professionText))
            {
                tooltip += MakeXMLLable(Color.white, 20, string.Format(CDataMgr.GetText(EClientText.E_CT_108), professionText));
            }

        }

		return tooltip;
	}

    /// <summary>
    /// Strengthen panel text using bracketed hex colour tags closed by [-]. It holds the level
    /// string, each equipment attribute on its own line, then the next strengthen cost from text
    /// E_CT_302. The cost shows [ff0000] when it exceeds the role's money and [ff6000] otherwise.
    /// Empty unless both equipment groups exist.
    /// </summary>
    public string GetStrEquipUIAttrbute()
    {
        string txt = string.Empty;
        if (m_EquipMutable != null
            && m_EquipConst != null)
        {
            txt += m_EquipMutable.GetStrLevelString();
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_EquipConst.Attribute)
            {
                txt += string.Format("\n[ff6000]{0}[-]", attr.PackDisplayString());
            }

            txt += "\n";

            // The cost depends on the equipment part ID from the constant data together with the
            // current mutable level.
            int cost = m_EquipMutable.GetNextStrMoney(m_EquipConst.GetPartID());
            string costtxt = string.Format(CDataMgr.GetText(EClientText.E_CT_302),cost);
            if (cost > Client.ClientRole.money)
            {
                txt += string.Format("[ff0000]{0}[-]",costtxt);
            }
            else
            {
                txt += string.Format("[ff6000]{0}[-]",costtxt);
            }
        }

        return txt;
    }

    /// <summary>
    /// Coloured item name, then on new lines the strengthen level when it is non-empty and each
    /// equipment attribute. Unlike GetStrEquipUIAttrbute, each part needs only its own group.
    /// </summary>
    public string GetEquipCraftDataDesc()
    {
        string txt = GetColorName();

        if (m_EquipMutable != null)
        {
            string attrLevelTxt = m_EquipMutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(attrLevelTxt))
            {
                txt += "\n" + attrLevelTxt;
            }
        }

        if (m_EquipConst != null)
        {
            foreach (Games.ItemPart.ConstantEquipAttribOne attr in m_EquipConst.Attribute)
            {
                txt += string.Format("\n[ff6000]{0}[-]", attr.PackDisplayString());
            }
        }

        return txt;
    }


    /// <summary>
    /// Returns an empty string when there is no mutable equipment data or its level text is null or
    /// empty.
    /// </summary>
    public string GetEquipCraftDataLevelString()
    {
        if (m_EquipMutable != null)
        {
            string attrLevelTxt = m_EquipMutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(attrLevelTxt))
            {
                return attrLevelTxt;
            }
        }

        return string.Empty;
    }


}
