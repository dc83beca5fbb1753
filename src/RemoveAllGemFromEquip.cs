/*
 * On click, and only when the VIP flag allows removing gems, sends one unload request for each
 * socket of the current equipment whose GetEquipItem value is non-zero. Sockets are numbered 0 to
 * cells.Length − 1, and the weapon cell must hold an item.
 */
using UnityEngine;

public class RemoveAllGemFromEquip : MonoBehaviour {
	public LayInItemCell[] cells;
    public ItemCell WeaponItemCell;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	void OnClick()
	{
        if (!Client.VipMgr.Vip.CanGemdemount)
        {
            return;
        }
        if (WeaponItemCell.GetItem() != null)
        {
            CItem parentItem = null;
            Client.ItemCollector.FindItem(Client.GemStoneMgr.CurEqipItemID, out parentItem);
           
            for (int i = 0; i < cells.Length; ++i)
            {

                if (parentItem != null && Client.GemStoneMgr.GetEquipItem(Client.GemStoneMgr.CurEqipItemID, i) != 0)
                {
                    CClientSendMessage.SendGemUnLoad(Client.GemStoneMgr.CurEqipItemID, i);
                }
            }
        }
	}
}
