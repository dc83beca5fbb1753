/*
 * Watches the client's item and bag-size events while enabled. It calls SetCount on load, on a
 * bag-size change, and when a created, deleted or moved item touches the bag whose id is
 * UIBagEnum. RuneBagPageController checks the same UIBagEnum id to tell rune bag slots from
 * others.
 */
using UnityEngine;

public class RuneBagUIController : MonoBehaviour
{

    public static readonly int UIBagEnum = 3;

    void OnEnable()
    {
        // SetCount runs once immediately, so the count is current before any event arrives.
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.EnterResp += OnItemLoaded;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.GemBagSizeChanged += OnGemBagSizeChanged;
    }

    void SetCount(CItem item)
    {
        int btype = InventoryFormula.GetBag(item.m_nSlot);
        if (btype == UIBagEnum)
        {
            SetCount();
        }
    }

    void OnItemCreated(CItem item)
    {
        SetCount(item);
    }

    void OnItemDeleted(CItem item, int slot)
    {
        int btype = InventoryFormula.GetBag(slot);
        if (btype == UIBagEnum)
        {
            SetCount();
        }
    }

    void OnItemSet(CItem item, int src_slot)
    {
        int btype = InventoryFormula.GetBag(src_slot);
        // A move counts if either its source slot or its destination slot is in this bag.
        int btype2 = InventoryFormula.GetBag(item.m_nSlot);
        if (btype == UIBagEnum || btype2 == UIBagEnum)
        {
            SetCount();
        }
    }

    void OnItemLoaded()
    {
        SetCount();
    }
    void OnGemBagSizeChanged()
    {
        SetCount();
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.EnterResp -= OnItemLoaded;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.GemBagSizeChanged -= OnGemBagSizeChanged;
    }

    private void SetCount()
    {
    }
}
