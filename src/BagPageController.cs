using UnityEngine;

/// <summary>
/// The pages of the main bag (or of the bag set, the gem bag's page); slot n of the bag is cell
/// n % perPageSize of page n / perPageSize (the cells are named ItemCell00, ItemCell01 ...). A
/// cell past the bag's size stays locked, so a tap on it offers to buy a slot; the page is drawn
/// again whenever its bag changes.
/// </summary>
public class BagPageController : MonoBehaviour
{
    public static readonly int perPageSize = 16;//单页的显示数目
    public int page;
    public int bag = (int)EBagSection.E_BS_INVENTORY;
    private ItemCell[] m_Items;

    void OnEnable()
    {
        RefreshItem();
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
        Singleton<Client>.Instance.EnterResp += RefreshItem;
        Singleton<Client>.Instance.BagSizeChanged += RefreshItem;
        Singleton<Client>.Instance.GemBagSizeChanged += RefreshItem;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
        Singleton<Client>.Instance.EnterResp -= RefreshItem;
        Singleton<Client>.Instance.BagSizeChanged -= RefreshItem;
        Singleton<Client>.Instance.GemBagSizeChanged -= RefreshItem;
    }

    bool InBag(int slot)
    {
        return slot != CContainer.INVAILD_SLOT && InventoryFormula.GetBag(slot) == bag;
    }

    void OnItemSet(CItem item, int src_slot)
    {
        if (InBag(src_slot) || InBag(item.m_nSlot))
        {
            RefreshItem();
        }
    }

    void OnItemCreated(CItem item)
    {
        OnItemSet(item, CContainer.INVAILD_SLOT);
    }

    void OnItemDeleted(CItem item, int slot)
    {
        OnItemSet(item, slot);
    }

    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        OnItemSet(item, CContainer.INVAILD_SLOT);
    }

    void RefreshItem()
    {
        if (m_Items == null)
        {
            m_Items = GetComponentsInChildren<ItemCell>();
        }
        CContainer container = Client.Inventory.GetContainerEx(bag);
        for (int i = 0; i < m_Items.Length; i++)
        {
            int slot = page * perPageSize + i;
            if (slot < container.GetCapability())
            {
                m_Items[i].SetItem(container.LookItem(slot));
            }
            else
            {
                m_Items[i].Clear();
            }
        }
    }
}
