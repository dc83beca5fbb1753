/*
 * Wraps one row of the item table, loaded through DBProtoBase from CDataMgr.Item, and exposes its
 * columns as typed getters. It also checks whether the local role can use the item and builds
 * tooltip XML. TooltipsXML and ShopTooltipsXML wrap the virtual Impl*TooltipsBase rows plus
 * MakeXMLButton in a root element, so derived classes add rows by overriding those methods.
 */
using System;
using UnityEngine;
using Games.ItemPart;

public class CItemProto : DBProtoBase
{
	/// <summary>
	/// FunctionIsUsable is true for these Function values; only membership is tested, so order does
	/// not matter.
	/// </summary>
	public static readonly int[] m_UseableFunction = { 20, 21, 90, 40, 41, 500, 502, 503,508, 509, 506, 511, 512, 600, 700 };

    /// <summary>
    /// The buff, treasure-map and compose functions all map to ItemType_Item. Any function not
    /// listed, runes included, gives ItemType_None.
    /// </summary>
    static public int FunctionTypeToItemType(int funtype)
    {
        if (funtype == (int)ItemFunction.ITEM_STR_TOOL)
        {
            return (int)(ItemType.ItemType_Compose);
        }
        else if (funtype == (int)ItemFunction.ITEM_STR_EQUIP)
        {
            return (int)ItemType.ItemType_Equip;
        }
        else if (funtype == (int)ItemFunction.ITEM_USE_MUL_DROP)
        {
            return (int)ItemType.ItemType_MulDrop;
        }
        else if (funtype == (int)ItemFunction.ITEM_USE_BUFF1 ||
            funtype == (int)ItemFunction.ITEM_USE_BUFF2 ||
            funtype == (int)ItemFunction.ITEM_USE_GF_TREASURYMAP ||
            funtype == (int)ItemFunction.ITEM_USE_COMPOSE)
        {
            return (int)ItemType.ItemType_Item;
        }
        else if (funtype == (int)ItemFunction.ITEM_OHTER)
        {
            return (int)ItemType.ItemType_Other;
        }
        else if ( funtype == (int)ItemFunction.ITEM_USE_GOD_POWER)
        {
            return (int)ItemType.ItemType_God;
        }
        else if (funtype == (int)ItemFunction.ITEM_USE_FUN_MATERIAL)
        {
            return (int)ItemType.ItemType_Gem;
        }
        return (int)ItemType.ItemType_None;
    }
    

    /// <summary>
    /// Indexed by quality 0-8; a quality outside that range makes GetColorName and GetQuatityColor
    /// throw an index exception.
    /// </summary>
    static public readonly Color[] QualityColor = new Color[9];
	static public readonly string[] QuanlityColorString = new string[9];

    

	static CItemProto()
	{
		QualityColor[0] = Color.clear;
		QualityColor[1] = new Color(0.67f, 0.67f, 0.67f);
		QualityColor[2] = Color.white;
		QualityColor[3] = Color.green;
		QualityColor[4] = new Color(0.0f, 0.44f, 0.87f);
		QualityColor[5] = new Color(0.64f, 0.207f, 0.933f);
		QualityColor[6] = new Color(1.0f, 0.608f, 0.0f);
		QualityColor[7] = Color.red;
        QualityColor[8] = Color.yellow;

		QuanlityColorString[0] = "000000";
		QuanlityColorString[1] = "a9a9a9";
		QuanlityColorString[2] = "ffffff";
		QuanlityColorString[3] = "00ff00";
		QuanlityColorString[4] = "0070dd";
		QuanlityColorString[5] = "a335ee";
		QuanlityColorString[6] = "ff9b00";
		QuanlityColorString[7] = "ff0000";
        QuanlityColorString[8] = "ffff00";
	}

	/// <summary>
	/// Every getter below reads the loaded row, so they assume this returned true.
	/// </summary>
	public bool Init(int id)
	{
        return InitDB(id, CDataMgr.Item);     
	}

	public virtual void UnInit()
	{
		UnInitDB();
	}

    public int GetID()
    {
        return (int)GetData(CItemTableField.ItemID);
    }

	public virtual string PackString()
	{
		return string.Format("{0:d}", GetID());
	}

	public bool FitRole()
	{
		return (CheckRoleType() && CheckRoleLevel());
	}

    /// <summary>
    /// The role's occupation selects a bit through GemFormula.Bit, and the item fits only if that
    /// bit is set in UseProfession.
    /// </summary>
    public bool CheckRoleType()
    {
        int roleOccupation = Client.ClientRole.occupation;

        int useProfession = (int)GetUseProfession();

        if (0 == (GemFormula.CheckBitFlag(
                                            GemFormula.Bit(roleOccupation),
                                            useProfession)))
        {
            return false;
        }
        return true;
    }

    public bool CheckRoleLevel()
    {
        int roleLevel = Client.ClientRole.level;
        return (roleLevel >= GetUseLevel());
    }

	public bool FunctionIsUsable()
	{
		// The instance method passed as predicate compares each listed value with this item's
		// Function column.
		return (Array.FindIndex(m_UseableFunction, FindUseableFuction) >= 0);
	}

	bool FindUseableFuction(int function)
	{
		return (function == (int)GetData(CItemTableField.Function));
	}
	/// <summary>
	/// Tests GemFormula.Bit(2) in the UsableField column.
	/// </summary>
	public bool IsFieldEnable()
	{
		int UsableField = (int)GetData(CItemTableField.UsableField);
		return  (0 != (GemFormula.CheckBitFlag(
												GemFormula.Bit(2),
												UsableField)));
	}

	public bool CanUseItem()
	{
		return FitRole() && FunctionIsUsable() && IsFieldEnable();
	}


    public string GetName()
    {
        return (string)GetData(CItemTableField.ItemName);
    }

    /// <summary>
    /// Wraps the name in a tag built from the quality's hex string, e.g. quality 3 gives
    /// "[00ff00]name[-]".
    /// </summary>
    public string GetColorName()
    {
        return string.Format("[{0}]{1}[-]", QuanlityColorString[GetQuality()], GetName());
    }

    public string GetDesc()
    {
        return (string)GetData(CItemTableField.ItemDesc);
    }

    public int GetFunction()
    {
        return (int)GetData(CItemTableField.Function);
    }

    public string GetIcon()
    {
        return (string)GetData(CItemTableField.Icon);
    }

    public int GetQuality()
    {
        return (int)GetData(CItemTableField.Quality);
    }

    public Color GetQuatityColor()
    {
        return QualityColor[GetQuality()];
    }

    public int GetUseLevel()
    {
        return (int)GetData(CItemTableField.UseLevel);
    }

    public int GetUseProfession()
    {
        return (int)GetData(CItemTableField.UseProfession);
    }

    /// <summary>
    /// A column value of 0 means the item can be deleted.
    /// </summary>
    public bool CanDelete()
    {
		return ((int)GetData(CItemTableField.IsDesert) == 0);
    }

	public int GetPrice()
	{
		return (int)GetData(CItemTableField.Price);
	}

	public int GetPrice_1()
	{
		return (int)GetData(CItemTableField.Price_1);
	}

	public int GetCostType()
	{
		return (int)GetData(CItemTableField.CostType);
	}

	public int GetExpend()
	{
		return (int)GetData(CItemTableField.Expend);
	}

	public int GetExpend_1()
	{
		return (int)GetData(CItemTableField.Expend_1);
	}

	public int GetExpend_2()
	{
		return (int)GetData(CItemTableField.Expend_2);
	}

	public int GetExpend_3()
	{
		return (int)GetData(CItemTableField.Expend_3);
	}

	/// <summary>
	/// Returns true when the column is 0.
	/// </summary>
	public bool IsSold()
	{
		return ((int)GetData(CItemTableField.IsSold) == 0);
	}
		
	
	/// <summary>
	/// Builds one self-closing Lable element per tooltip row, holding the font size, the colour
	/// channels as floats, and Separator and Compose flags that default to 0.
	/// </summary>
	protected string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
            fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    protected string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }

	protected virtual string MakeXMLButton()
	{
		return (string.Empty);
	}

	/// <summary>
	/// Base rows: the name at size 24 in the quality colour, then the description at size 20 in
	/// white.
	/// </summary>
	protected virtual string ImplTooltipsBase()
	{
        string tooltip = MakeXMLLable(GetQuatityColor(), 24, GetName());
        tooltip += MakeXMLLable(Color.white, 20, GetDesc());
		return tooltip;
	}

	protected virtual string ImplShopTooltipsBase()
	{
		string tooltip = MakeXMLLable(GetQuatityColor(), 24, GetName());
		tooltip += MakeXMLLable(Color.white, 20, GetDesc());
		return tooltip;
	}

	public virtual string TooltipsXML()
	{
		return MakeXMLLast(ImplTooltipsBase() + MakeXMLButton());
	}

	public virtual string ShopTooltipsXML()
	{
		return MakeXMLLast(ImplShopTooltipsBase() + MakeXMLButton());
	}
}
