/*
 * Keeps one page of rune bag cells in step with the client's inventory. Page p covers bag slots
 * p*perPageSize through (p+1)*perPageSize-1, and a slot maps to cell slot % perPageSize; with page
 * 1 and 9 cells that is slots 9 to 17, so slot 13 lands in cell 4. While enabled it listens to the
 * client's item and bag-size events and updates only cells whose slot lies on this page. A full
 * RefreshItem runs on enable (delayed briefly when no "BundleManagerObj" object exists), on Start
 * and on EnterResp.
 */
using System.Collections;
using UnityEngine;

public class RuneBagPageController : MonoBehaviour
{
    public int page;
    public int perPageSize = 9;
    public UIPageController pageMain;
    private RuneItemCell[] m_Items;

    public int GetStartID()
    {
        return page*perPageSize;
    }
    public int GetEndID()
    {
        return (page + 1)*perPageSize - 1;
    }

    /// <summary>
    /// Cells are found once, in hierarchy order, and reused; that order decides which cell shows
    /// which slot.
    /// </summary>
    RuneItemCell[] GetItemIconSells()
    {
        if (m_Items == null)
        {
            m_Items = gameObject.transform.GetComponentsInChildren<RuneItemCell>();
        }
        return m_Items;
    }

    IEnumerator LateRefreshItem()
    {
        yield return new WaitForSeconds(0.1f);
        RefreshItem();
    }

    void OnEnable()
    {
        var bundle = GameObject.Find("BundleManagerObj");
        bool inload = (bundle != null);
        if (inload)
        {
            RefreshItem();
        }
        else
        {
            StartCoroutine(LateRefreshItem());
        }
        // Handlers are added here and removed in OnDisable, so a hidden page gets no updates and
        // relies on the refresh above when it is shown again.
        Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.EnterResp += OnItemLoaded;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.RuneBagSizeChanged += OnRuneBagSizeChanged;
        Singleton<Client>.Instance.ItemChanged += OnItemChanged;

    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.EnterResp -= OnItemLoaded;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.RuneBagSizeChanged -= OnRuneBagSizeChanged;
        Singleton<Client>.Instance.ItemChanged -= OnItemChanged;

    }

    void Start()
    {
        OnItemLoaded();
    }


    /// <summary>
    /// Turns a packed slot into a rune bag slot on this page, or returns INVAILD_SLOT when the slot
    /// is in another bag or on another page.
    /// </summary>
    int GetValidBagSlot(int slot)
    {
        int bagtype = InventoryFormula.GetBag(slot);
        if (bagtype == RuneBagUIController.UIBagEnum)
        {
            int oslot = InventoryFormula.GetBagSlot(slot);
            if (oslot >= GetStartID() && oslot <= GetEndID())
            {
                return oslot;
            }
        }
        return CContainer.INVAILD_SLOT;
    }

    void OnItemCreated(CItem item)
    {
        int pslot = GetValidBagSlot(item.m_nSlot);
        if (pslot != CContainer.INVAILD_SLOT)
        {
            RuneItemCell[] items = GetItemIconSells();
            items[pslot%perPageSize].SetItem(item);
        }
    }

    //背包的格子索引slot = 背包类型 + 原始slot
    void OnItemDeleted(CItem item, int slot)
    {
        int pslot = GetValidBagSlot(slot);
        if (pslot != CContainer.INVAILD_SLOT)
        {
            RuneItemCell[] items = GetItemIconSells();
            items[pslot%perPageSize].SetItem(null);
        }
    }

    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        int src_slot = GetValidBagSlot(item.m_nSlot);
        if (src_slot != CContainer.INVAILD_SLOT)
        {
            var items = GetItemIconSells();
            items[src_slot%perPageSize].SetItemCount();
        }
    }

    /// <summary>
    /// Handles a move. The cell at the old slot is emptied only if it still shows the moved item,
    /// then the item is drawn at its new slot; either side may be off this page.
    /// </summary>
    void OnItemSet(CItem item, int src_slot)
    {
        var items = GetItemIconSells();
        int pslot = GetValidBagSlot(src_slot);
        if (pslot != CContainer.INVAILD_SLOT)
        {
            var oitem = items[pslot%perPageSize];
            if (oitem.GetItem().m_lItemID == item.m_lItemID)
            {
                oitem.SetItem(null);
            }
        }
        int src_slot_b = GetValidBagSlot(item.m_nSlot);
        if (src_slot_b != CContainer.INVAILD_SLOT)
        {
            var pitem = items[src_slot_b%perPageSize];
            pitem.SetItem(item);
        }
    }

    void OnItemLoaded()
    {
        RefreshItem();
    }

    void OnRuneBagSizeChanged()
    {
        // rune_bag_size - 1 is the newest slot. Only the page holding it clears that cell and,
        // when pageMain is set, simulates a turn to this page.
        int slot = Client.ClientRole.rune_bag_size - 1;
        if (slot >= GetStartID() && slot <= GetEndID())
        {
            RuneItemCell[] items = GetItemIconSells();
            items[slot%perPageSize].SetItem(null);

            if (pageMain != null)
            {
                pageMain.SimulatorOnClickTurnPage(page);
            }
        }
    }

    private void RefreshItem()
    {
        RuneItemCell[] items = GetItemIconSells();
        foreach (var item in items)
        {
            item.Clear();
        }
        CContainer bag = Client.Inventory.GetRuneBag();
        int startSlot = GetStartID();
        int endSlot = GetEndID();
        int i = startSlot;
        // Stops at the bag's capacity: with capacity 12 on page 1, only cells 0 to 2 get items and
        // the rest stay cleared.
        int endindex = System.Math.Min(endSlot, bag.GetCapability() - 1);
        while (i <= endindex)
        {
            items[i%perPageSize].SetItem(bag.LookItem(i));
            ++i;
        }
    }

    void OnItemChanged(CItem item)
    {
        // Matches by item id, so every cell showing the changed item is redrawn, wherever it sits.
        for (int i = 0; i < m_Items.Length; i++)
        {
            CItem it = m_Items[i].GetItem();
            if (it != null && it.m_lItemID == item.m_lItemID)
            {
                m_Items[i].SetItem(item);
            }
        }
    }

}
