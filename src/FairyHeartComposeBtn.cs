/*
 * On click, requests the advance of the current fairy by ID. While the fairy's level is below its
 * level limit, it shows a level warning instead.
 */
using UnityEngine;

public class FairyHeartComposeBtn : MonoBehaviour
{
    private void OnClick()
    {
        CFairy Fairy = Client.FairyMgr.GetFairy();
        if (Fairy != null)
        {
            if (Fairy.Level < Fairy.LevelLimit)
            {
                Client.ShowSystemText(EClientText.E_CT_1100);
            }
            else
            {
                CClientSendMessage.SendRequstSprite_advance(Fairy.ID);
            }
           
        }
    }
}
