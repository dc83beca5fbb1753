/*
 * Fills a fixed array of slot controllers from one inventory bag and selects the first slot that
 * holds an item. OnChoosedBag sets the bag index, which starts at -1, and reloads it. Enabling the
 * list and EnterResp also reload it, and ItemDataChanged updates only the single slot of a changed
 * item in the current bag.
 */
using UnityEngine;

public class StrEquipListController : MonoBehaviour
{
    public StrEquipSlotController[] Items;

    private int m_nCurrentBag = -1;

    void OnEnable() {
        OnEnterResp();

        Client.Instance.EnterResp += OnEnterResp;
        Client.Instance.ItemDataChanged += OnItemDataChanged;
    }

    void OnDisable() {
        Client.Instance.EnterResp -= OnEnterResp;
        Client.Instance.ItemDataChanged -= OnItemDataChanged;
    }

    public void OnChoosedBag(int user_data) {
        m_nCurrentBag = user_data;

        OnEnterResp();
    }

    void OnEnterResp() {
        RefreshItems();
        AutoSelect();
    }

    /// <summary>
    /// Sends OnChooseButton to the first slot holding an item. When the last slot is reached with
    /// no item found, every slot is sent OnReset instead. An empty array does neither.
    /// </summary>
    void AutoSelect() {
        for (int nIndex = 0; nIndex < Items.Length; nIndex++) {
            StrEquipSlotController control = Items[nIndex];
            if (control.GetItem() != null) {
                control.gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);

                break;
            }

            if (nIndex == Items.Length - 1) {
                foreach (StrEquipSlotController com in Items) {
                    com.gameObject.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Slots are written only when the container exists and its capacity equals the slot count;
    /// otherwise they keep their previous contents.
    /// </summary>
    void RefreshItems() {
        CContainer container = Client.Inventory.GetContainerEx(m_nCurrentBag);

        if ((container != null) && 
            (container.GetCapability() == Items.Length)) {
            for (int nIndex = 0; nIndex < container.GetCapability(); nIndex++) {
                Items[nIndex].SetItem(container.LookItem(nIndex));
            }
        }
    }

    void OnItemDataChanged(CItem item) {
        // The item's packed slot value is split into a bag index and a position within that bag.
        int bag = InventoryFormula.GetBag(item.m_nSlot);
        if (bag == m_nCurrentBag) {
            int pos = InventoryFormula.GetBagSlot(item.m_nSlot);

            StrEquipSlotController control = Items[pos];
            control.SetItem(item);
        }
    }
}
