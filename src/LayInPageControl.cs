/*
 * Main lay-in page: shows the equipment in GemStoneMgr.CurEqipItemID and its sockets, and at Start
 * adds one page per fairy to the weapon page controller. While enabled it reacts to selection,
 * socket-opening, embed and unload events. GemLayIn picks the first open empty socket and sends
 * the embed request; the cells are redrawn only when the GemEmbed event arrives.
 */
using UnityEngine;
using System.Collections;

public class LayInPageControl : MonoBehaviour {
	public UIPageController WeaponPageControler;

    public ItemCell WeaponItemCell;
	public LayInItemCell[] GemItemCells;
    public GameObject DeleteBtn;
    public AudioClip LayInClip;

	// Use this for initialization
	void Start () {
		AddSpritesUI ();
		RefreshGemEquip ();
	}

    void OnEnable()
    {
        // The delete button's visibility follows the VIP CanGemdemount flag, checked on each
        // enable.
        if (Client.VipMgr.Vip.CanGemdemount)
        {
            DeleteBtn.SetActiveRecursively(true);
        }
        else
        {
            DeleteBtn.SetActiveRecursively(false);
        }

        RefreshGemEquip();
        Client.Instance.SelectGemEquip +=OnSelectGemEquip;
        Client.Instance.GemMakeSlot +=OnGemMakeSlot;
        Client.Instance.GemEmbed +=OnGemEmbed;
        Client.Instance.GemUnLoad +=OnGemUnLoad;
        // LayinIndex is -1 while this page is open and 0 after it closes.
        Client.GemStoneMgr.LayinIndex = -1;     
    }

    void OnDisable()
    {
        Client.GemStoneMgr.LayinIndex = 0;
        Client.Instance.SelectGemEquip -= OnSelectGemEquip;
        Client.Instance.GemMakeSlot -= OnGemMakeSlot;
        Client.Instance.GemEmbed -= OnGemEmbed;
        Client.Instance.GemUnLoad -= OnGemUnLoad;
    }

    void AddSpritesUI()
    {
        // Pages are added in the order GetFairyOrdeyByBag returns.
        System.Collections.ArrayList arry = Client.FairyMgr.GetFairyOrdeyByBag();

        foreach (CFairy it in arry)
        {
            AddSpriteUI(it);
        }
    }

    void AddSpriteUI(CFairy fiary)
    {
        GameObject page = (GameObject)Resources.Load("Prefab/UI/GemSpritePage", typeof(GameObject));
        if (page == null)
        {
            return;
        }

        GameObject newpage = UIAddPage.AddOnePage(WeaponPageControler, page, 300);
        if (newpage != null)
        {
            GemSpritePageControl cnt = newpage.GetComponent<GemSpritePageControl>();
            // Setting Fairy creates the page's GemPartEquipControl.
            cnt.Fairy = fiary;
        }
    }

    void RefreshGemEquip()
    {
        CItem item = null;
        Client.ItemCollector.FindItem(Client.GemStoneMgr.CurEqipItemID, out item);
        SelectGemEquip(item);
    }

    /// <summary>
    /// Empties every cell first, so a null item or one outside the allowed bags leaves the page
    /// blank.
    /// </summary>
    void SelectGemEquip(CItem item)
    {
        WeaponItemCell.SetItemProto(null);
        for (int i = 0; i < GemItemCells.Length; ++i)
        {
            GemItemCells[i].SetItemProto(null);
        }

        bool IsWuQi = false;
        if (item != null)
        {
            int bag = InventoryFormula.GetBag(item.m_nSlot);
            // Only the character equipment bag and the fairy ride bags from FAIRY1_RIDE to
            // FAIRY4_RIDE (an inclusive enum range) are accepted.
            if (bag == (int)EnumBagType.BAG_HUMAN_EQUIP || ((bag >= (int)EnumBagType.BAG_FAIRY1_RIDE) && (bag <= (int)EnumBagType.BAG_FAIRY4_RIDE)))
            {
                IsWuQi = true;
            }
        }

        if (item != null && IsWuQi)
        {
            CItem clone = item.Clone();
            // The large weapon cell shows a clone with LayInType NONE, while the sockets are drawn
            // from the real item's Slots.
            clone.Mutable.LayInType = EquipEnumPos.EquipEnumPos_NONE;
            WeaponItemCell.SetItemProto(clone);
            SetGemItem(item.Mutable.Slots);

        }
    }

    void OnSelectGemEquip(CItem item)
    {
        // Looks the item up again by m_lItemID, so the page shows the collector's copy rather than
        // the object passed in. The sound plays even when item is null.
        if (item != null)
        {
            CItem item1 = null;
            Client.ItemCollector.FindItem(item.m_lItemID, out item1);
            SelectGemEquip(item1);
        }
        NGUITools.PlaySound(LayInClip, Helper.GetMusicEffectVal());
    }

    void OnGemMakeSlot(long itemid, int slot)
    {
        CItem item = null;
        Client.ItemCollector.FindItem(Client.GemStoneMgr.CurEqipItemID, out item);
        // Ignores sockets opened on equipment other than the current one; slot indexes
        // GemItemCells directly.
        if (item != null && item.m_lItemID == itemid)
        {
            GemItemCells[slot].Open();
        }
    }

    /// <summary>
    /// Redraws the weapon and sockets only for the current equipment, without emptying the cells
    /// first; each SetGemItem resets its own socket.
    /// </summary>
    void RefreshSlot(long eqipid)
    {
        CItem item = null;
        Client.ItemCollector.FindItem(eqipid, out item);
        if (item != null && eqipid == Client.GemStoneMgr.CurEqipItemID)
        {
            CItem clone0 = item.Clone();
            clone0.Mutable.LayInType = EquipEnumPos.EquipEnumPos_NONE;
            WeaponItemCell.SetItemProto(clone0);
            SetGemItem(item.Mutable.Slots);
        }
    }

    void OnGemEmbed(long eqipid, long itemid, int slot)
    {
        RefreshSlot(eqipid);
        PlayEffect();
    }

    void OnGemUnLoad( long eqipid, int slot)
    {
        RefreshSlot(eqipid);
        NGUITools.PlaySound(LayInClip, Helper.GetMusicEffectVal());        
    }

    public void PlayEffect()
    {
        GameObject go = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
        Transform pos = go.transform;
        GameObject effect = (GameObject)GameObject.Instantiate(go, pos.position, pos.rotation);
        effect.transform.parent = WeaponItemCell.gameObject.transform.parent;
        effect.transform.localScale = new Vector3(1, 1, 1);
        effect.transform.localPosition = WeaponItemCell.transform.localPosition;
    }

    public void SetGemItem(STR_SLOT_INFO st)
    {
        // Resets the socket to closed, then opens it if the slot is open, then places a gem built
        // from ItemID with the compose-material tooltip. The cell is chosen by st.slot, not by
        // array position.
        GemItemCells[st.slot].UnOpen();

        if (st.Open)
        {
            GemItemCells[st.slot].Open();
            if (st.ItemID > 0)
            {
                CItem item = new CItem();
                item.Init((int)st.ItemID, 0, 0, string.Empty);
                item.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_ComposeMaterial;
                GemItemCells[st.slot].SetItemProto(item);
            }
        }
    }

	public void SetGemItem(STR_SLOT_INFO[] slots)
    {
        for (int i = 0; i < slots.Length; ++i)
        {
            SetGemItem(slots[i]);
        }
    }

    /// <summary>
    /// Returns the slot field of the first socket that is open and empty, or -1 when there is none.
    /// </summary>
    int GetEqipOpenSlot( CItem item)
    {
        int result = -1;
        for (int i = 0; i < item.Mutable.Slots.Length; ++i)
        {
            if (item.Mutable.Slots[i].Open && item.Mutable.Slots[i].ItemID == 0)
            {
                result = item.Mutable.Slots[i].slot;
                break;
            }
        }
        return result;
    }

    public void GemLayIn(CItem item)
    {
        CItem eqip = null;
        Client.ItemCollector.FindItem(Client.GemStoneMgr.CurEqipItemID, out eqip);
        // Does nothing when the gem or the current equipment is missing; E_CT_8004 reports that no
        // socket is free.
        if (item != null && eqip != null)
        {
            int index = GetEqipOpenSlot(eqip);
            if (index != -1)
            {
                CClientSendMessage.SendGemEmbed(Client.GemStoneMgr.CurEqipItemID, item.m_lItemID, index);
            }
            else
            {
                Client.ShowSystemText(EClientText.E_CT_8004);
            }
        }

    }
}
