/*
 * Keeps an owner's equipment appearance in step with one equipment bag. Enable redraws every slot
 * of that bag and subscribes to client item events; Disable removes the same four handlers, so the
 * two calls should be paired. Moves and deletions that touch the bag set or clear the owner's look
 * for the item's part ID. An enter response redraws the whole bag.
 */
using UnityEngine;

public class AngelBelssEquipPart
{
	

    
	// 角色部位装备的管理 【武器，头盔，项链】
    private IAngelBlessEquipPartOwner m_Owner;

    // 对应装备Bag.格内装备 表现 【武器，头盔，项链】
    private int m_nEquipBag;
    
	// Constructor.
    public AngelBelssEquipPart(IAngelBlessEquipPartOwner owner, int equipBag)
    {
        m_Owner = owner;
        m_nEquipBag = equipBag;
    }

    // Change a equip.
    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        // Negative slots are ignored. An empty slot, or an item without table data, restores that
        // slot's default look.
        if (bagslot >= 0)
        {
            if ( equip != null && equip.Const != null)
            {
                // Change to this equip.
				m_Owner.SetEquipAvatar(equip);
            }
            else
            {
                // Clear to default.
			  m_Owner.ClearEquipAvator(bagslot);
            }
        }
    }

	//SlotIndex(在容器中的索引值)，部位ID(装载的部位)
    private void RefreshEquips()
    {
		//装备所在的身上的装备背包
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);
        // Slot index i is passed as the slot both for setting and for clearing.
        for (int i = 0; i < container.GetCapability(); i++)
        {
		    RefreshOneEquip(i,container.LookItem(i));  
        }
    }

	//能力开启
    public void Enable()
    {
        RefreshEquips();
        Singleton<Client>.Instance.EnterResp += new Client.OnEnterResp(OnItemLoaded);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(OnItemCreated);
    }

	//能力关闭
    public void Disable()
    {
        Singleton<Client>.Instance.EnterResp -= new Client.OnEnterResp(OnItemLoaded);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(OnItemCreated);
    }

    // Set item really
    private void SetItemData(CItem equip,int part)
    {
        RefreshOneEquip(part, equip);
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        // Items without table data are skipped. A move within the bag runs both branches, clearing
        // and then setting the same part ID, so the item ends up shown.
        if (item.Const != null)
        {
            int partId = (int)item.Const.GetData(CEquipTableField.PartID);

            int src_bag = InventoryFormula.GetBag(src_slot);
            if (src_bag == m_nEquipBag)
            {
                // Move off
                SetItemData(null, partId);
            }

            // After the move, item.m_nSlot holds the destination slot, while src_slot holds the
            // slot the item left.
            int dest_bag = InventoryFormula.GetBag(item.m_nSlot);
            if (dest_bag == m_nEquipBag)
            {
                // Put on
                SetItemData(item, partId);
            }
        }
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {
            int src_bag = InventoryFormula.GetBag(slot);
            if (src_bag == m_nEquipBag)
            {
                // The part ID from the item's table row picks which look is reset.
                SetItemData(null, (int)item.Const.GetData(CEquipTableField.PartID));
            }
        }
    }

    private void OnItemCreated(CItem item)
    {
    }

    private void OnItemLoaded()
    {
        RefreshEquips();
    }
}
