
/// <summary>
/// Adds to the item data a long item ID, a lock flag, a shop type and a packed inventory slot that
/// CInventory.SetItem keeps current. MakeXMLButton picks an operation-code list from the slot's bag
/// or from the item's gem, rune or power state, and a shop type of 1 to 6 replaces that pick. The
/// codes that ItemOperator accepts are then turned into button XML. Clone copies the table data,
/// quantity, die time, item ID, slot and Rune_slots into a new item; the lock flag and shop type
/// keep their defaults.
/// </summary>
public class CItem : CItemData
{
	public long m_lItemID;

	public bool m_bLock;

	public int m_shopType;

	public int m_nSlot = CContainer.INVAILD_SLOT;

	public int GetSlot()
	{
		return m_nSlot;
	}

	public void Init(net_protocol.ItemData data, long itemID)
	{
		ParseMessage(data);
		m_lItemID = itemID;
	}

	/// <summary>
	/// Leaves the item unplaced and unlocked, with item ID 0, after the base reset.
	/// </summary>
	public override void UnInit()
	{
		base.UnInit();
		m_nSlot = CContainer.INVAILD_SLOT;
		m_lItemID = 0L;
		m_bLock = false;
	}

	protected override string MakeXMLButton()
	{
		string strRst = string.Empty;
		object[] array = null;
		// An equipment-bag slot with a LayInType other than the two handled below leaves array
		// null, so no buttons are made.
		int bag = InventoryFormula.GetBag(m_nSlot);
		if (bag == 0)
		{
			if (!InFairy)
			{
				array = Singleton<ItemOperCodeRelation>.Instance.FindBag(GetFunction());
			}
			else
			{
				array = Singleton<ItemOperCodeRelation>.Instance.FindFairyFreed(GetFunction());
			}
		}
		else if (bag == 8 || (bag >= 16 && bag <= 23))
		{
			if (Mutable.LayInType == EquipEnumPos.EquipEnumPos_Equip)
			{
				array = Singleton<ItemOperCodeRelation>.Instance.FindEquip(GetFunction());
			}
			else if (Mutable.LayInType == EquipEnumPos.EquipEnumPos_LAYINBOTTOM)
			{
				array = Singleton<ItemOperCodeRelation>.Instance.FindEquipLayInBottom(GetFunction());
			}
		}
		else if (bag == 4)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindPowerBag(GetFunction());
		}
		else if (GodGold_Mutable != null && GodGold_Mutable.IsEqip)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindPowerEquip(GetFunction());
		}
		else if (GemMutable != null && GemMutable.ToolTipType == EnmGem_ToolTip.EnmGem_ToolTip_Gem)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindGem(GetFunction());
		}
		else if (GemMutable != null && GemMutable.ToolTipType == EnmGem_ToolTip.EnmGem_ToolTip_ComposeMaterial)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindGemMaterial(GetFunction());
		}
		else if (ConstRune != null && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Bag)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindRune(GetFunction());
		}
		else if (ConstRune != null && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindRuneEqip(GetFunction());
		}
		// Shop types are checked after the bag rules and overwrite their result.
		if (m_shopType == 1 || m_shopType == 2 || m_shopType == 3)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindShop(GetFunction());
		}
		if (m_shopType == 4)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindGemBusiness(GetFunction());
		}
		if (m_shopType == 5)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindLimitMarket(GetFunction());
		}
		if (m_shopType == 6)
		{
			array = Singleton<ItemOperCodeRelation>.Instance.FindPresent(GetFunction());
		}
		if (array != null)
		{
			string text = string.Empty;
			for (int i = 0; i < array.Length; i++)
			{
				int num = (int)array[i];
				if (ItemOperator.FitItemOperCodeSp(this, num))
				{
					// Each label comes from text ID 200 plus the code, so code 5 reads text 205.
					text += string.Format("<Btn str=\"{0}\" id=\"{1:d}\" />\n", CDataMgr.GetText(200 + num), num);
				}
			}
			strRst = $"<Btns>\n{text}</Btns>\n";
		}
		return strRst;
	}

	protected override string ImplTooltipsBase()
	{
		return base.ImplTooltipsBase();
	}

	public CItem Clone()
	{
		CItem cItem = new CItem();
		cItem.Init(GetID(), m_nQuantity, m_nDieTime, m_sData);
		cItem.m_lItemID = m_lItemID;
		cItem.m_nSlot = m_nSlot;
		cItem.Rune_slots = Rune_slots;
		return cItem;
	}
}
