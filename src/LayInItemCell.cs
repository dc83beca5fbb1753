/*
 * One gem socket of the selected equipment, shown with a closed, open or cleared sprite. A click
 * records the socket index, then shows the gem's tooltip if the socket holds one. Otherwise it
 * offers to open the socket through a confirm dialog that sends SendGemMakeSlot.
 */
using UnityEngine;

public class LayInItemCell : ItemCellData {

    public UISprite ImageData;
    string mStrUnOpenIMG = "close_hole";
    string mStrOpenIMG = "open_hole";
    string mStrClearIMG = "ClearIcon";
    /// <summary>
    /// Socket number: stored as LayinIndex and sent in the open request.
    /// </summary>
    public int index = 0;
    public void UnOpen()
    {
        m_item = null;
        SetImageData(mStrUnOpenIMG);
    }

    public void Open()
    {
        m_item = null;
        SetImageData(mStrOpenIMG);
    }

    public void Clear()
    {
        m_item = null;
        SetImageData(mStrClearIMG);
    }

    /// <summary>
    /// Anchors the tooltip at half the x scale of the icon sprite, or of the child texture when
    /// there is no sprite.
    /// </summary>
    protected bool ToolTips()
    {
        if (m_item != null)
        {
            UISprite spr = m_Image.gameObject.GetComponent<UISprite>();
            UITexture tex = null;

            float width = 0;
            if (spr != null)
            {
                 // sprite
                width = spr.gameObject.transform.localScale.x; 
            }
            else
            {
                // icon
                tex = m_Image.gameObject.GetComponentInChildren<UITexture>();
                width = tex.gameObject.transform.localScale.x;
            }

            Client.DoItemTooltips(m_item, gameObject.transform.position, width / 2);
            return true;
        }

        return false;
    }

    void OnClick()
    {
        // Recorded on every click, including clicks that only show a tooltip.
        Client.GemStoneMgr.LayinIndex = index;
        if (ToolTips())
        {

        }
        else
        {
            CItem item = null;
            Client.ItemCollector.FindItem(Client.GemStoneMgr.CurEqipItemID, out item);
            bool Opened = Client.GemStoneMgr.IsOpen(Client.GemStoneMgr.CurEqipItemID, index);
            if (item != null && !Opened)
            {
                int needcount = (int)ClientValueConfig.GemMakeHole_First;

                // Costs GemMakeHole_First unless exactly two sockets are already open, then
                // GemMakeHole_Second; e.g. 0, 1 or 3 open give First, 2 gives Second.
                if (Client.GemStoneMgr.GetOpenSlotNum(Client.GemStoneMgr.CurEqipItemID) == 2)
                {
                    needcount = (int)ClientValueConfig.GemMakeHole_Second;
                }
                // open slot
                MessageBox mb = new MessageBox();
                // The cost fills the text template, and the request goes out only when the dialog
                // is confirmed, with this cell's index.
                mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_8002), needcount), gameObject, () =>
                {
                    CClientSendMessage.SendGemMakeSlot(Client.GemStoneMgr.CurEqipItemID, index);
                }, null);
             }
        }
    }

    
}
