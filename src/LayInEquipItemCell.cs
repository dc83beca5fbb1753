/*
 * Cell in the equipment list of the gem page. Clicking a cell with an item passes it to
 * GemStoneMgr.GemLayInWeapon and then Client.DoSelectGemEquip.
 */
using UnityEngine;

public class LayInEquipItemCell : ItemCellData {
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public CItem GetItem()
    {
        // Returns null when the stored item is not a CItem.
        return m_item as CItem;
    }

    public void SetItem(CItem item)
    {
        SetItemData(item);
    }

    void OnClick(System.Object o)
    {
        CItem item = GetItem();
        if (item != null)
        {
            Client.GemStoneMgr.GemLayInWeapon(item);
            Client.DoSelectGemEquip(item);
        }
    }
}
