/*
 * Checks a rune heritage request when clicked and, if it passes, shows a confirmation box;
 * OnMessageBoxClickOK sends the heritage message. Checks run in order: at least 200 coin, a
 * non-negative right item id, then equal locked-attribute counts and equal quality between the
 * current slot's rune and the right item's first slot. When no source slot is found, the lock and
 * quality checks are skipped and the box is shown directly.
 */
using UnityEngine;

public class HeritageBtn : MonoBehaviour
{
    void OnClick()
    {
        if (Client.ClientRole.coin < 200)
        {
            Client.ShowSystemText(EClientText.E_CT_5205);
            return;
        }

        if (Client.RuneMgr.HeritageRightItemID < 0)
        {
            return;
        }
        net_protocol.PBRuneSlot leftData = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurHerirageItemID, Client.RuneMgr.CurHeritageSlot);
        if (leftData != null)
        {
            // lockCount counts locked attributes on the source slot; lockCount2 stays 0 when the
            // right item is not found, so the counts then match only if the source has no locks.
            int lockCount = 0;
            int lockCount2 = 0;
            for (int i = 0; i < leftData.rune_attrs.Count; i++)
            {
                net_protocol.PBRuneAttr rd = leftData.rune_attrs[i];
                if (rd.locked != 0) lockCount++;
            }

            CItem item2 = null;
            Client.ItemCollector.FindItem(Client.RuneMgr.HeritageRightItemID, out item2);
            if (item2 != null)
            {
                net_protocol.PBRuneSlot rightData = item2.Rune_slots[0];
                for (int i = 0; i < rightData.rune_attrs.Count; i++)
                {
                    net_protocol.PBRuneAttr rd = rightData.rune_attrs[i];
                    if (rd.locked != 0) lockCount2++;
                }
            }

            if (lockCount != lockCount2)
            {
                Client.ShowSystemText(EClientText.E_CT_8019);
                return;
            }


            // A throwaway item is built from the source rune id only to read its quality.
            CItem tempItem = new CItem();
            tempItem.Init(leftData.rune_id, 0, 0, string.Empty);
            
            // Source and target rune quality must match; the check is made only when
            // FindItem found the right item.
            if (item2 != null && tempItem.GetQuality() != item2.GetQuality())
            {
                Client.ShowSystemText(EClientText.E_CT_10008);
                return;
            }


        }
        string info = Client.GetText(8010);

        info = string.Format(info, 100);
        MessageBox msg = new MessageBox();
        msg.Show(info, gameObject.transform.parent.gameObject, gameObject, -100);
    }

    /// <summary>
    /// The three ids are read again from RuneMgr at confirm time, so they are the values current
    /// when OK is pressed.
    /// </summary>
    void OnMessageBoxClickOK()
    {
        CClientSendMessage.SendRuneHeritage(Client.RuneMgr.CurHerirageItemID, Client.RuneMgr.CurHeritageSlot, Client.RuneMgr.HeritageRightItemID);
    }

}
