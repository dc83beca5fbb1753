/*
 * Runs the gem merge page: picking a gem fills two material cells and a result cell, and the
 * chosen items live in Client.GemStoneMgr, so they survive while the page is hidden. GemCompose
 * fills the materials through SetCompseMaterialItem, looks up the next gem with GetCompseItem, and
 * shows the result's name and attributes. OnCompose checks that both materials share a gem ID and
 * that a next gem exists, then sends the merge request and empties the materials. OnGemMerge is
 * subscribed only while the page is enabled; it empties the material cells again and plays the
 * merge effect.
 */
using UnityEngine;

public class ComposePageControl : MonoBehaviour
{
    public GemItemCell ItemCell1;
    public GemItemCell ItemCell2;
    public GemItemCell ComposeItemCell;
    public UILabel lbl_Name;
    public UILabel lbl_attr;
    public AudioClip ComposeClip;
    /// <summary>
    /// Text colour for the attribute label: RGB 231, 190, 146 out of 255, fully opaque.
    /// </summary>
    Color INOFCOLOR = new Color(231 / 255f, 190 / 255f, 146 / 255f, 1);

    /// <summary>
    /// Subscribes, then redraws all three cells from the selection stored in the manager; the
    /// labels are blanked only when no result item is stored.
    /// </summary>
    void OnEnable()
    {
        Client.Instance.GemMerge += OnGemMerge;

        ItemCell1.SetItemData(Client.GemStoneMgr.ComposeItem1);
        ItemCell2.SetItemData(Client.GemStoneMgr.ComposeItem2);
        ComposeItemCell.SetItemData(Client.GemStoneMgr.ComposeItem);

        if (Client.GemStoneMgr.ComposeItem == null)
        {
            lbl_Name.text = string.Empty;
            lbl_attr.text = string.Empty;
        }
    }

    void OnDisable()
    {
        // Matches the subscription in OnEnable, so each enable adds exactly one GemMerge handler.
        Client.Instance.GemMerge -= OnGemMerge;
    }

    public void SetCompseMaterialItem(CItem item)
    {
        // Quantity 1 and the compose tooltip type are set on the object Clone returns, and that
        // object is what the manager and cells receive.
        CItem clonetem = item.Clone();
        clonetem.m_nQuantity = 1;
        clonetem.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_ComposeGem;

        // Fills only the second slot when the first holds a different item instance (m_lItemID
        // differs) of the same gem (GetID equal); e.g. slot one holds item 500 of gem 10, so
        // picking item 501 of gem 10 fills slot two.
        if ( Client.GemStoneMgr.ComposeItem1 != null && Client.GemStoneMgr.ComposeItem2 == null && Client.GemStoneMgr.ComposeItem1.m_lItemID != item.m_lItemID && Client.GemStoneMgr.ComposeItem1.GetID() == item.GetID() )
        {           
            Client.GemStoneMgr.ComposeItem2 = clonetem;
            ItemCell2.SetItemProto(clonetem);
        }
        else
        {
            // Every other pick restarts the selection from empty cells.
            ItemCell1.SetItemData(null);
            ItemCell2.SetItemData(null); 

            // A stack of one fills only slot one. With a quantity below 1 neither branch runs, so
            // the cells stay empty and the manager keeps its earlier materials.
            if (item.m_nQuantity == 1)
            {
                Client.GemStoneMgr.ComposeItem1 = clonetem;
                Client.GemStoneMgr.ComposeItem2 = null;
                ItemCell1.SetItemProto(clonetem);
            }
            else if (item.m_nQuantity >= 2)
            {
                // A stack of two or more supplies both materials from one item: both slots hold
                // the same clone, so OnCompose later sends the same m_lItemID twice.
                ItemCell1.SetItemProto(clonetem);
                ItemCell2.SetItemProto(clonetem);
                Client.GemStoneMgr.ComposeItem1 = clonetem;
                Client.GemStoneMgr.ComposeItem2 = clonetem;
            }
        }
    }

    /// <summary>
    /// Scans the gem table for the first row whose LvID column equals the given gem's ID, and
    /// returns a new CItem built from that row's ID. Returns null when no row matches.
    /// </summary>
    public CItem GetCompseItem(CItem item)
    {
        CItem gemItem = null;
        for (int i = 0; i < CDataMgr.Gem.GetRecordCount(); ++i)
        {
            WDBSheetLine line = CDataMgr.Gem.GetDataByNumber(i);

            if (line == null)
                continue;

            int lvId = (int)(line.GetData(CGemTableField.LvID));
            int id = (int)(line.GetData(CGemTableField.ID));

            if (lvId == item.GetID())
            {
                gemItem = new CItem();
                gemItem.Init(id, 0, 0, string.Empty);          
                break;
            }
        }

        return gemItem;
    }

    /// <summary>
    /// Sets the materials before looking up the result. SetItemProto runs even with a null result,
    /// which empties the result cell, while SetComposeInfo then leaves the labels as they were. The
    /// sound plays on every call.
    /// </summary>
    public void GemCompose(CItem item)
    {
        SetCompseMaterialItem(item);

        Client.GemStoneMgr.ComposeItem = GetCompseItem(item);

        if (Client.GemStoneMgr.ComposeItem != null)
        {
            Client.GemStoneMgr.ComposeItem.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_ComposeGem;
        }
        ComposeItemCell.SetItemProto(Client.GemStoneMgr.ComposeItem);

        SetComposeInfo(Client.GemStoneMgr.ComposeItem);

        NGUITools.PlaySound(ComposeClip, Helper.GetMusicEffectVal());
    }

    /// <summary>
    /// Does nothing when the item or its GemConst is null, so the labels keep their previous text.
    /// </summary>
    public void SetComposeInfo(CItem item)
    {
        if (item == null)
        {
            return;
        }

        if (item.GemConst != null)
        {
            lbl_Name.text = (string)item.GemConst.GetData(CGemTableField.Name);
            lbl_Name.color = item.GetQuatityColor();

            lbl_attr.text = item.GemConst.ImplAttributes();
            lbl_attr.color = INOFCOLOR;
        }
    }

    /// <summary>
    /// Uses the same LvID lookup as GetCompseItem, so it returns true exactly when GetCompseItem
    /// would find no next gem for this ID.
    /// </summary>
    bool isMaxGemLevel(int id)
    {
        bool ret = true;
        for (int i = 0; i < CDataMgr.Gem.GetRecordCount(); ++i)
        {
            WDBSheetLine line = CDataMgr.Gem.GetDataByNumber(i);

            if (line == null)
                continue;

            int lvId = (int)(line.GetData(CGemTableField.LvID));
            if (lvId == id)
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Shows one of three messages: E_CT_1104 when a material is missing, E_CT_8022 when the gems
    /// differ, E_CT_8021 when no next gem exists.
    /// </summary>
    void OnCompose()
    {
        CItem item1 = Client.GemStoneMgr.ComposeItem1;
        CItem item2 = Client.GemStoneMgr.ComposeItem2;

        if (item1 != null && item2 != null)
        {
            if ( item1.GetID() == item2.GetID())
            {
                if (isMaxGemLevel(item1.GetID()))
                {
                    Client.ShowSystemText(EClientText.E_CT_8021);
                    return;
                }

                // The material cells are emptied right after sending, without waiting for a reply;
                // OnGemMerge empties them again when the merge event arrives.
                CClientSendMessage.SendGemMerge(Client.GemStoneMgr.ComposeItem1.m_lItemID, Client.GemStoneMgr.ComposeItem2.m_lItemID);
                Client.GemStoneMgr.ComposeItem1 = null;
                Client.GemStoneMgr.ComposeItem2 = null;
                ItemCell1.SetItemProto(Client.GemStoneMgr.ComposeItem1);
                ItemCell2.SetItemProto(Client.GemStoneMgr.ComposeItem2);
            }
            else
            {
                Client.ShowSystemText(EClientText.E_CT_8022);
            }
        }
        else
        {
            Client.ShowSystemText(EClientText.E_CT_1104);
        }

        
    }

    public void OnGemMerge()
    {
        Client.GemStoneMgr.ComposeItem1 = null;
        Client.GemStoneMgr.ComposeItem2 = null;
        ItemCell1.SetItemData(Client.GemStoneMgr.ComposeItem1);
        ItemCell2.SetItemData(Client.GemStoneMgr.ComposeItem2);
        PlayEffect();
    }

    public void PlayEffect()
    {
        // Loads the effect prefab and creates a copy of it next to the result cell. The copy gets
        // the cell's parent, unit scale and the cell's local position.
        GameObject go = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
        Transform pos = go.transform;
        GameObject effect = (GameObject)GameObject.Instantiate(go, pos.position, pos.rotation);
        effect.transform.parent = ComposeItemCell.gameObject.transform.parent;
        effect.transform.localScale = new Vector3(1, 1, 1);
        effect.transform.localPosition = ComposeItemCell.transform.localPosition;
    }
}
