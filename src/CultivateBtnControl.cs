/*
 * Sends a fairy training request for the option chosen through OnOptionChange, after checking that
 * the player can pay for it. Option 1 is checked against money and options 2 to 4 against coin,
 * each with its own cost from ClientValueConfig. A failed check shows a system text and sends
 * nothing.
 */
using UnityEngine;

public class CultivateBtnControl : MonoBehaviour {

    /// <summary>
    /// -1 means no option has been chosen yet, and SelectedBtn reports whether any value has been
    /// set.
    /// </summary>
    int m_iOption = -1;
	void OnClick()   
    {
        CFairy fairy = Client.FairyMgr.GetFairy();

        if ( fairy!= null)
        {
            if (m_iOption == 1 && Client.ClientRole.money < ClientValueConfig.Cultivate_GoldCost)
            {
                Client.ShowSystemText(EClientText.E_CT_1102);//对不起，金币不足
                return;
            }
            if (m_iOption == 2)
            {
                // Recorded before the balance check, so it holds the cost even when the request is
                // refused.
                m_diamondForShow = ClientValueConfig.Cultivate_Enhance;
                if (Client.ClientRole.coin < ClientValueConfig.Cultivate_Enhance)
                {
                    Client.ShowSystemText(EClientText.E_CT_5205);
                    return; 
                }
            }
            if (m_iOption == 3)
            {
                m_diamondForShow = ClientValueConfig.Cultivate_Platinum;
                if (Client.ClientRole.coin < ClientValueConfig.Cultivate_Platinum)
                {
                    Client.ShowSystemText(EClientText.E_CT_5205);
                    return;
                }
            }
            if (m_iOption == 4)
            {
                m_diamondForShow = ClientValueConfig.Cultivate_Extreme;
                if (Client.ClientRole.coin < ClientValueConfig.Cultivate_Extreme)
                {
                    Client.ShowSystemText(EClientText.E_CT_5205);
                    return;
                }
            }
            // Values other than 1 to 4 reach here with no cost check.
            CClientSendMessage.SendRequestSpriteTraining(fairy.ID, m_iOption);
        }
            

    }
    /// <summary>
    /// Holds the coin cost of the last option 2, 3 or 4 that was clicked; option 1 leaves it
    /// unchanged.
    /// </summary>
    public int m_diamondForShow = 0;
    public void OnOptionChange(int option)
    {
        m_iOption = option;
    }
    public bool SelectedBtn
    {
        get { return m_iOption != -1; }
    }
}
