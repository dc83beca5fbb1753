/*
 * Keeps an owner's equipment item cells, avatar and decraft cells in step with one equipment
 * container. Enable does a full refresh and then subscribes to client events, and Disable removes
 * the same handlers, so the two calls must be paired. Set and delete events update only the
 * affected part and play the on or off sound. Set, delete and create events for an item whose
 * function is craft container re-scan every decraft cell.
 */
using UnityEngine;


public class EquipPartController
{
    IEquipPartOwner m_Owner = null;
    int m_nEquipBag;
    
    /// <summary>
    /// 装备音效
    /// </summary>
    AudioClip equipOnSound;
    /// <summary>
    /// 卸装音效
    /// </summary>
    AudioClip equipOffSound;
    public EquipPartController(IEquipPartOwner owner, int equipBag)
    {
        m_Owner = owner;
        m_nEquipBag = equipBag;
    }

    private void RefreshOneCraft(int bagslot, CItem equip)
    {
        EquipDeCraftCellController[] cells = m_Owner.GetCraftCells();
        // Slot indices outside the owner's cell array are ignored. A cell is shown only when its
        // slot holds an item with a matching decraft item, and the cell is given that item and
        // this equipment bag.
        if (bagslot >= 0 && bagslot < cells.Length)
        {
            if (equip != null)
            {
                CItem craftItem = ItemOperator.EquipCraftOperator.FindEquipDeCraft(equip.GetID());
                if (craftItem != null)
                {
                    cells[bagslot].gameObject.SetActiveRecursively(true);
                    cells[bagslot].SetData(craftItem, m_nEquipBag);               
                }
                else
                {
                    cells[bagslot].gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                cells[bagslot].gameObject.SetActiveRecursively(false);
            }
        }

    }

    private void RefreshCraft()
    {
        CContainer _bag = Client.Inventory.GetContainerEx(m_nEquipBag);
        for(int i = 0; i < _bag.GetCapability(); i++)
        {
            RefreshOneCraft(i, _bag.LookItem(i));
        }
    }

    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        ItemCell[] cells = m_Owner.GetItemCells();
        if (bagslot >= 0 && bagslot < cells.Length)
        {
            // An item without table data is treated like an empty slot, which clears both the cell
            // and the avatar part for that slot.
            if (equip != null && equip.Const != null)
            {
                cells[bagslot].SetItemData(equip);
                m_Owner.SetEquipAvatar(equip);
            }
            else
            {             
                cells[bagslot].SetItemData(null);
                m_Owner.ClearEquipAvator(bagslot);               
            }
        }
    }

    public void RefreshEquips()
    {
        CContainer _bag = Client.Inventory.GetContainerEx(m_nEquipBag);
        for (int i = 0; i < _bag.GetCapability(); i++)
        {
            RefreshOneEquip(i, _bag.LookItem(i));
        }
    }

    private void OnItemDoCraft(CItem item)
    {
        if (item.GetFunction() == (int)ItemTableConst.Function.CRAFT_CONTAINER)
            RefreshCraft();
    }

    public void Enable()
    {
        // Refreshes once before subscribing, so the view is filled immediately rather than only on
        // the next enter response.
        OnItemLoaded();
        Client.Instance.EnterResp += OnItemLoaded;
        Client.Instance.ItemSet += OnItemSet;
        Client.Instance.ItemDeleted += OnItemDeleted;
        Client.Instance.ItemCreated += OnItemCreated;
    }
    /// <summary>
    /// 设置装备时播放的音效
    /// </summary>
    /// <param name="on">装备穿戴时的音效</param>
    /// <param name="off">装备脱下时的音效</param>
    public void SetSoundEffect(AudioClip on, AudioClip off)
    {
        equipOnSound = on;
        equipOffSound = off;
    }
    public void Disable()
    {
        Client.Instance.EnterResp -= OnItemLoaded;
        Client.Instance.ItemSet -= OnItemSet;
        Client.Instance.ItemDeleted -= OnItemDeleted;
        Client.Instance.ItemCreated -= OnItemCreated;
    }

    private void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
        RefreshOneCraft(part, equip);
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        if (item.Const != null)
        {                  
            // The cell index is the part id from the equipment table, not the slot. A move out of
            // the bag clears that part and a move into the bag fills it, so a move that both
            // starts and ends in this bag does both and plays both sounds.
            int part = item.Const.GetData<int>(CEquipTableField.PartID);
            int src_bag = InventoryFormula.GetBag(src_slot);
            if (src_bag == m_nEquipBag)
            {
                SetItemData(null, part);
                NGUITools.PlaySound(equipOffSound, Helper.GetMusicEffectVal());
            }
            int target_bag = InventoryFormula.GetBag(item.m_nSlot);
            if (target_bag == m_nEquipBag)
            {
                SetItemData(item, part);
                NGUITools.PlaySound(equipOnSound, Helper.GetMusicEffectVal());
            }
        }
        // Runs for every set item, including items without table data.
        OnItemDoCraft(item);
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {            
            int src_bag = InventoryFormula.GetBag(slot);
            if (src_bag == m_nEquipBag)
            {
                // Deleting from the equipment bag clears the part taken from the item's table
                // data.
                SetItemData(null, item.Const.GetData<int>(CEquipTableField.PartID));
            }
        }
        OnItemDoCraft(item);
    }

    private void OnItemCreated(CItem item)
    {
        // Created items matter here only when they are craft containers.
        OnItemDoCraft(item);
    }

    private void OnItemLoaded()
    {
        RefreshEquips();
        RefreshCraft();
    }
}
