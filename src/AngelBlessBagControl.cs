/*
 * Shows one page of the god-power bag (bag enum 4) in its child AngelBlessItemCell controls and
 * keeps them current from client inventory events. OnEnable redraws the page and subscribes seven
 * handlers; OnDisable removes the same seven. GetGodPowerItemBagSlot splits each event's full slot
 * into a bag and an in-bag slot. It returns that in-bag slot only when it lies in this bag and on
 * the current page. Cells are addressed by slot modulo perPageSize.
 */
using UnityEngine;

//神力背包的控制体，用来刷新物品列表等操作
public class AngelBlessBagControl : MonoBehaviour 
{
	public int page = 0; //具体面版
	
	public static readonly int perPageSize = 16;//单页的显示数目
	public static readonly int UIBagEnum = 4;//神力背包的背包Enum
	
	AngelBlessItemCell[] m_Items = null;//每个单元格
	
	
	// Use this for initialization
	void Awake ()
    {
        // Calls each cell's Awake directly, so the cells are set up before this control first
        // redraws them in OnEnable.
        m_Items = GetItemIconSells();

        foreach (AngelBlessItemCell itemSell in m_Items)
		{
			itemSell.Awake();
		}
	}
	
	
	
	public  int GetStartID()
	{
		// Page 2 with 16 per page starts at slot 32, and GetEndID gives 47.
		return page * perPageSize;
	}
	public int GetEndID()
	{
		return (page + 1) * perPageSize - 1;
	}
	
	
	private	AngelBlessItemCell[] GetItemIconSells()
	{
		if(m_Items == null)
			m_Items = GetComponentsInChildren<AngelBlessItemCell>();
		
		return m_Items;
	}
	
	
	//启动条件，首次光就有显示【面版启动后，或者打开包裹界面开始】，
	void OnEnable()
    {
        OnItemLoaded();
        Singleton<Client>.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.EnterResp += new Client.OnEnterResp(OnItemLoaded);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.AngelBagSizeChanged +=new Client.OnAngelBagSizeChanged(OnAngelBagSizeChanged);
		Singleton<Client>.Instance.ItemDataChanged += new Client.OnItemDataChanged(OnItemDataChanged);
    }
    //停止条件
    void OnDisable()
    {
        Singleton<Client>.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.EnterResp -= new Client.OnEnterResp(OnItemLoaded);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(OnItemDeleted);
		Singleton<Client>.Instance.AngelBagSizeChanged -= new Client.OnAngelBagSizeChanged(OnAngelBagSizeChanged);
		Singleton<Client>.Instance.ItemDataChanged -= new Client.OnItemDataChanged(OnItemDataChanged);
    }
	
	int GetGodPowerItemBagSlot(int slot)
	{
		int bag = InventoryFormula.GetBag(slot);
		if(bag == UIBagEnum)
		{
			int bagslot = InventoryFormula.GetBagSlot(slot);
    		// Slots on other pages return INVAILD_SLOT, so events for items off the current page
    		// are ignored.
    		if(bagslot >= GetStartID() && bagslot <= GetEndID())
    		{
				return bagslot;
    		}

		}
		return CContainer.INVAILD_SLOT;
	}

    private void OnItemCreated(CItem item)
    {
        int index = GetGodPowerItemBagSlot(item.m_nSlot);
        if (index != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell[] itemicons = GetItemIconSells();
            // Slot 35 on page 2 lands in cell 35 % 16 = 3.
            itemicons[index % perPageSize].SetItem(item);
        }
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        int index = GetGodPowerItemBagSlot(slot);
		
        if (index != CContainer.INVAILD_SLOT)
        {
		   AngelBlessItemCell[] itemicons = GetItemIconSells();
           itemicons[index % perPageSize].SetItem(null);
        }
    }

	private void OnItemDataChanged(CItem item)
	{
		// Shared item, can't be ptr.
        CItem dataitem;
        // The collector's shared copy is updated with the event's data, and that copy, not the
        // event's item, is shown.
        Client.ItemCollector.FindItem(item.m_lItemID, out dataitem);
        dataitem.UpdateData(item.m_sData);
		
		int index = GetGodPowerItemBagSlot(item.m_nSlot);
        if (index != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell[] itemicons = GetItemIconSells();
            itemicons[index % perPageSize].SetItem(dataitem);
        }
   
	}
	
    private void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        // 通用数量改变
        // 交易,拆分会调用
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        AngelBlessItemCell[] itemcells = GetItemIconSells();

		
        // prev 
        int index = GetGodPowerItemBagSlot(src_slot);
        if (index != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell cell = itemcells[index % perPageSize];
            // The old cell is cleared only if it still shows this item, so a cell already refilled
            // by another item keeps it.
            if (cell.GetItem().m_lItemID == item.m_lItemID)
            {
                cell.SetItem(null);
            }
        }
        // now 
        int now_index = GetGodPowerItemBagSlot(item.m_nSlot);
        if (now_index != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell cell = itemcells[now_index % perPageSize];
            // For a move within the page, the source cell has just been cleared and the
            // destination cell is filled here.
            cell.SetItem(item);
        }
    }

    private void OnItemLoaded()
    {
        RefreshItem();
    }
	
	// 装备插槽大小改变
    void OnAngelBagSizeChanged()
    {
		// A bag size of 20 gives index 19, the last slot under the new size. It is cleared only if
		// it falls on this page.
		int index = Client.ClientRole.godpower_bag_size-1;
        if (index >= GetStartID() && index <= GetEndID())
        {
            AngelBlessItemCell[] itemicons = GetItemIconSells();
            itemicons[index % perPageSize].SetItem(null);
        }
    }
	
	private void RefreshItem()
	{
		if(Client.Inventory == null)
		{
			return;
		}
		
		AngelBlessItemCell[] itemcells = GetItemIconSells();
		
		int index = GetStartID();
        foreach (AngelBlessItemCell itemcell in itemcells)
		{
			// Every cell is locked and given its full slot before items are filled. Cells past the
			// bag's capacity receive no SetItem call below.
			itemcell.Lock();
			// Cell slots start at the first slot of the current page, matching the items shown.
			itemcell.SetSlot(InventoryFormula.MakeSlot(UIBagEnum, index++));
		}
		
		CContainer bag = Client.Inventory.GetAngleBag();
		if(bag == null)
		{
			return ;
		}
		
		int id_from = GetStartID();
		int id_to = GetEndID();
		// Filling stops at the bag's last slot or at the page end, whichever comes first.
		for (int i = id_from, len = Mathf.Min(id_to,bag.GetCapability()-1); i <= len; i ++)
        {
            CItem item = bag.LookItem(i);
            itemcells[i % perPageSize].SetItem(item);
        }
	}
	
}
