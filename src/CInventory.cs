/*
 * Holds items in 24 containers indexed by bag number, and maps packed slot numbers to a bag and a
 * position through InventoryFormula. Bag 8 and bags 16 to 23 are sized to EquipSlot.MAX at
 * construction, and bags 0 to 5 can grow through the Set...MagSize methods. Bag 0 is the default
 * for the counting and search helpers. Bag lookups go through GetContainerEx and packed-slot
 * lookups through GetContainer. Both give null for an out-of-range index, which the public helpers
 * turn into null, 0, an empty list or INVAILD_SLOT.
 */
using System;
using System.Collections;
using net_protocol;

public class CInventory
{
	/// <summary>
	/// A bag's number is its position in this list. The order of the Add calls in the constructor
	/// fixes those positions, and the accessors below hard-code them.
	/// </summary>
	private ArrayList m_Bags = new ArrayList(24);

	public CInventory()
	{
		for (int i = 0; i < 24; i++)
		{
			CContainer cContainer = new CContainer();
			m_Bags.Add(cContainer);
		}
		((CContainer)m_Bags[8]).IncreaseCapability(EquipSlot.MAX);
		for (int j = 16; j <= 23; j++)
		{
			((CContainer)m_Bags[j]).IncreaseCapability(EquipSlot.MAX);
		}
	}

	public CContainer GetMainBag()
	{
		return (CContainer)m_Bags[0];
	}

	public CContainer GetBank()
	{
		return (CContainer)m_Bags[1];
	}

	public CContainer GetEquipBag()
	{
		return (CContainer)m_Bags[8];
	}

	public CContainer GetAngleBag()
	{
		return (CContainer)m_Bags[4];
	}

	public CContainer GetGemBag()
	{
		return (CContainer)m_Bags[2];
	}

	public CContainer GetRuneBag()
	{
		return (CContainer)m_Bags[3];
	}

	public CContainer GetSpriteBag()
	{
		return (CContainer)m_Bags[16];
	}

	public CContainer GetGhostBag()
	{
		return (CContainer)m_Bags[5];
	}

	/// <summary>
	/// Slot 8197 is (2 &lt;&lt; 12) | 5, so GetBag returns 2 and this yields bag 2's container.
	/// Negative slots and bag numbers past the last bag give null, and the position part is not
	/// checked here.
	/// </summary>
	private CContainer GetContainer(int slot)
	{
		if (slot < 0)
		{
			return null;
		}
		int bag = InventoryFormula.GetBag(slot);
		if (bag >= m_Bags.Count)
		{
			return null;
		}
		return (CContainer)m_Bags[bag];
	}

	public CContainer GetContainerEx(int bag)
	{
		if (bag >= 0 && bag < m_Bags.Count)
		{
			return (CContainer)m_Bags[bag];
		}
		return null;
	}

	/// <summary>
	/// Scans every position up to the container's capacity and skips empty ones. It keeps items
	/// whose column type, cast to int, equals val, in position order. An unknown bag gives an empty
	/// list, not null.
	/// </summary>
	private ArrayList FindItemInternal(int bag, int type, int val)
	{
		ArrayList arrayList = new ArrayList();
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			for (int i = 0; i < containerEx.GetCapability(); i++)
			{
				CItem cItem = containerEx.LookItem(i);
				if (cItem != null)
				{
					int num = (int)cItem.GetData(type);
					if (num == val)
					{
						arrayList.Add(cItem);
					}
				}
			}
		}
		return arrayList;
	}

	public ArrayList GetItems(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			return containerEx.Items;
		}
		return null;
	}

	public int GetBagSize(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			return containerEx.GetCapability();
		}
		return 0;
	}

	public int GetBagItemCount(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			return containerEx.ItemCount;
		}
		return 0;
	}

	public int GetBagFreeCount(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			return containerEx.GetFreeCount();
		}
		return 0;
	}

	public void SetMainMagSize(int size)
	{
		GetMainBag().IncreaseCapability(size);
	}

	public void SetMainBankMagSize(int size)
	{
		GetBank().IncreaseCapability(size);
	}

	public void SetAngleMagSize(int size)
	{
		GetAngleBag().IncreaseCapability(size);
	}

	public void SetGemBagMagSize(int size)
	{
		GetGemBag().IncreaseCapability(size);
	}

	public void SetRuneBagMagSize(int size)
	{
		GetRuneBag().IncreaseCapability(size);
	}

	public void SetGhostBagMagSize(int size)
	{
		GetGhostBag().IncreaseCapability(size);
	}

	public CItem GetItemBySlot(int slot)
	{
		CContainer container = GetContainer(slot);
		if (container != null)
		{
			int bagSlot = InventoryFormula.GetBagSlot(slot);
			return container.LookItem(bagSlot);
		}
		return null;
	}

	/// <summary>
	/// Sums stack quantities in bag 0 only, while CountInBagSlot counts stacks, so two stacks of 5
	/// give 10 here and 2 there.
	/// </summary>
	public int CountInBagItem(int itemIndex)
	{
		int num = 0;
		ArrayList arrayList = FindItemInternal(0, CItemTableField.ItemID, itemIndex);
		foreach (CItem item in arrayList)
		{
			num += item.m_nQuantity;
		}
		return num;
	}

	public int CountInBagSlot(int itemIndex)
	{
		ArrayList arrayList = FindItemInternal(0, CItemTableField.ItemID, itemIndex);
		return arrayList.Count;
	}

	/// <summary>
	/// Arrays of different length fail at once. Otherwise each required count is checked against
	/// CountInBagItem, so empty arrays pass.
	/// </summary>
	public bool Sufficient(int[] itemIndex, int[] eachCount)
	{
		if (itemIndex.Length == eachCount.Length)
		{
			for (int i = 0; i < itemIndex.Length; i++)
			{
				int num = CountInBagItem(itemIndex[i]);
				if (num < eachCount[i])
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps each item's m_nSlot in step with the position a container holds it at. Returns false
	/// only when the slot's bag is invalid, and a null item empties the slot.
	/// </summary>
	public bool SetItem(int slot, CItem item)
	{
		CContainer container = GetContainer(slot);
		if (container != null)
		{
			int bagSlot = InventoryFormula.GetBagSlot(slot);
			// A position at or past the capacity makes the container grow by calling
			// IncreaseCapability with capacity + 1.
			if (bagSlot >= container.GetCapability())
			{
				container.IncreaseCapability(container.GetCapability() + 1);
			}
			CItem cItem = container.LookItem(bagSlot);
			// The displaced item is marked slotless first. If item already sits in this slot, this
			// also clears its own m_nSlot, so the detach step below is skipped and the item is
			// simply written back.
			if (cItem != null)
			{
				cItem.m_nSlot = CContainer.INVAILD_SLOT;
			}
			if (item != null)
			{
				// An item still recorded at another slot is removed from that container first, so
				// one object is never held at two positions.
				if (item.m_nSlot != CContainer.INVAILD_SLOT)
				{
					GetContainer(item.m_nSlot).SetItem(InventoryFormula.GetBagSlot(item.m_nSlot), null);
				}
				item.m_nSlot = slot;
			}
			container.SetItem(bagSlot, item);
			return true;
		}
		return false;
	}

	public bool IsBagEmpty(int bag)
	{
		return GetBagItemCount(bag) == 0;
	}

	public bool IsBagFull(int bag)
	{
		return GetBagFreeCount(bag) == 0;
	}

	/// <summary>
	/// Returns a packed slot, not a position: a free position 0 in bag 2 gives 8192. A full or
	/// unknown bag gives INVAILD_SLOT.
	/// </summary>
	public int GetBagFirstUnusedSlot(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			for (int i = 0; i < containerEx.GetCapability(); i++)
			{
				if (containerEx.LookItem(i) == null)
				{
					return InventoryFormula.MakeSlot(bag, i);
				}
			}
		}
		return CContainer.INVAILD_SLOT;
	}

	public ArrayList FindItem(int itemIndex)
	{
		return FindItem(0, itemIndex);
	}

	public ArrayList FindItem(int bag, int itemIndex)
	{
		return FindItemInternal(bag, CItemTableField.ItemID, itemIndex);
	}

	public ArrayList FindItemFunction(int function)
	{
		return FindItemFunction(0, function);
	}

	public ArrayList FindItemFunction(int bag, int function)
	{
		return FindItemInternal(bag, CItemTableField.Function, function);
	}

	public void GetSpace(int bag, out int used, out int total)
	{
		int num = 0;
		int num2 = 0;
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			num = containerEx.ItemCount;
			num2 = containerEx.GetCapability();
		}
		used = num;
		total = num2;
	}

	public void GetMainBagSpace(out int used, out int total)
	{
		GetSpace(0, out used, out total);
	}

	public void GetGemBagSpace(out int used, out int total)
	{
		GetSpace(2, out used, out total);
	}

	public CItem FindGem(int gemID)
	{
		ArrayList gemList = Client.Inventory.FindItem(2, gemID);
		if (gemList != null && gemList.Count > 0)
		{
			return (CItem)gemList[0];
		}
		return null;
	}

	public void GetBankSpace(out int used, out int total)
	{
		GetSpace(1, out used, out total);
	}

	public string GetBagInfoTest(int bag)
	{
		string text = string.Empty;
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			for (int i = 0; i < containerEx.GetCapability(); i++)
			{
				CItem cItem = containerEx.LookItem(i);
				if (cItem != null)
				{
					text += string.Format("{0} {1:d}--{2:d}\n", cItem.GetName(), cItem.m_nSlot, cItem.m_nQuantity);
				}
			}
			text += string.Format("Now:{0:d} Total:{1:d}", containerEx.ItemCount, containerEx.GetCapability());
		}
		return text;
	}

	/// <summary>
	/// Searches bag 8, then bags 16 to 23, then bag 0. The first bag 0 match counts only if its
	/// function is 20 or 21, and later bag 0 matches are not tried.
	/// </summary>
	public CItem FindEquip(int equipID)
	{
		ArrayList arrayList = FindItem(8, equipID);
		if (arrayList != null && arrayList.Count > 0)
		{
			return (CItem)arrayList[0];
		}
		for (int i = 16; i <= 23; i++)
		{
			arrayList = FindItem(i, equipID);
			if (arrayList != null && arrayList.Count > 0)
			{
				return (CItem)arrayList[0];
			}
		}
		arrayList = FindItem(equipID);
		if (arrayList != null && arrayList.Count > 0)
		{
			CItem cItem = (CItem)arrayList[0];
			if (cItem.GetFunction() == 20 || cItem.GetFunction() == 21)
			{
				return cItem;
			}
		}
		return null;
	}

	/// <summary>
	/// True when item IDs drop from one position to the next, or an empty position lies below
	/// ItemCount. With capacity 4, ItemCount 2 and items at positions 0 and 2, position 1 is empty
	/// and 1 &lt; 2, so it returns true.
	/// </summary>
	public bool NeedRearrange(int bag)
	{
		CContainer containerEx = GetContainerEx(bag);
		if (containerEx != null)
		{
			int num = 0;
			for (int i = 0; i < containerEx.GetCapability(); i++)
			{
				CItem cItem = containerEx.LookItem(i);
				if (cItem != null)
				{
					int iD = cItem.GetID();
					if (iD < num)
					{
						return true;
					}
					num = iD;
				}
				else if (i < containerEx.ItemCount)
				{
					return true;
				}
			}
		}
		return false;
	}
}
