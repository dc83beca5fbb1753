/*
 * Mirrors one equipment bag into the LayInEquipItemCell children of an owner object. Enable fills
 * the cells and then subscribes to inventory and gem events; Disable removes the same handlers.
 * Each handler either redraws one cell by equipment part or refreshes the whole bag. Cells show
 * clones marked LAYINBOTTOM.
 */
using UnityEngine;

public class GemPartEquipControl
{
    /// <summary>
    /// Filled by OnItemLoaded; it stays null until Enable has run once, and RefreshOneEquip reads
    /// its Length.
    /// </summary>
    LayInEquipItemCell[] Cells;
    GameObject mOwer;
    int m_nEquipBag;

    public GemPartEquipControl( GameObject ower , int bag)
    {
        mOwer = ower;
        m_nEquipBag = bag;
    }

    public void Enable()
    {
        // Runs before the subscriptions, so Cells exists before any handler can use it.
        OnItemLoaded();
        Client.Instance.EnterResp += OnItemLoaded;
        Client.Instance.ItemSet += OnItemSet;
        Client.Instance.ItemDeleted += OnItemDeleted;
        Client.Instance.ItemCreated += OnItemCreated;

        Client.Instance.GemEmbed += OnGemEmbed;
        Client.Instance.GemUnLoad += OnGemUnLoad;
    }

    public void Disable()
    {
        Client.Instance.EnterResp -= OnItemLoaded;
        Client.Instance.ItemSet -= OnItemSet;
        Client.Instance.ItemDeleted -= OnItemDeleted;
        Client.Instance.ItemCreated -= OnItemCreated;

        Client.Instance.GemEmbed -= OnGemEmbed;
        Client.Instance.GemUnLoad -= OnGemUnLoad;
    }

    public void RefreshEquips()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);

        // Visits each slot up to the container's capability, and uses the slot index directly as
        // the cell index.
        for (int n = container.GetCapability(), i = 0; i < n; ++i)
        {
            RefreshOneEquip(i, container.LookItem(i));
        }
    }

    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        // Slots beyond the number of child cells are ignored.
        if (bagslot >= 0 && bagslot < Cells.Length)
        {
            if (equip != null && equip.Const != null)
            {
                CItem item = equip.Clone();
                item.Mutable.LayInType = EquipEnumPos.EquipEnumPos_LAYINBOTTOM;
                Cells[bagslot].SetItemData(item);
            }
            else
            {
                Cells[bagslot].SetItemData(null);
            }
        }
    }

    void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
    }

    /// <summary>
    /// Handles an item moving from src_slot to item.m_nSlot. Its part's cell is emptied if the item
    /// left this bag and redrawn if it landed here; a move inside the bag does both. The cell is
    /// chosen by the equip table's PartID.
    /// </summary>
    void OnItemSet(CItem item, int src_slot)
    {
        if (null != item.Const)
        {
            int part = (int)item.Const.GetData(CEquipTableField.PartID);

            int bag = InventoryFormula.GetBag(src_slot);
            if (bag == m_nEquipBag)
            {
                SetItemData(null, part);
            }

            int dst_bag = InventoryFormula.GetBag(item.m_nSlot);
            if (dst_bag == m_nEquipBag)
            {
                CItem clone = item.Clone();
                clone.Mutable.LayInType = EquipEnumPos.EquipEnumPos_LAYINBOTTOM;
                SetItemData(clone, part);
            }
        }
    }

    /// <summary>
    /// Ignores deletions from other bags and items without Const data.
    /// </summary>
    void OnItemDeleted(CItem item, int slot)
    {
        if (null != item.Const)
        {
            int bag = InventoryFormula.GetBag(slot);
            if (bag == m_nEquipBag)
            {
                int part = (int)item.Const.GetData(CEquipTableField.PartID);
                SetItemData(null, part);
            }
        }
    }

    void OnItemCreated(CItem item)
    {
    }

    void OnItemLoaded()
    {
        // The cells are looked up again on each enter response, so the array tracks the owner's
        // current children.
        Cells = mOwer.GetComponentsInChildren<LayInEquipItemCell>();
        RefreshEquips();
    }

    /// <summary>
    /// Gem changes redraw the whole bag, whichever equipment changed.
    /// </summary>
    void OnGemEmbed(long eqipid, long itemid, int slot)
    {
        RefreshEquips();
    }

    void OnGemUnLoad(long eqipid, int slot)
    {
        RefreshEquips();
    }
}
