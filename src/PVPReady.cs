/*
 * Ready/start button for a PVP room. The room master can start only when every player has
 * attributes and is ready; otherwise a centre tip and a system text explain why. Any other player
 * toggles their own ready state.
 */
using UnityEngine;
using net_protocol;

public class PVPReady : MonoBehaviour
{
    public UILabel m_Ready;

    void OnEnable()
    {
        m_Ready.text = CDataMgr.GetText(EClientText.E_CT_4016);
    }

    void OnClick()
    {
        if (Client.Pvp.IsMaster)
        {
            bool start = true;

            foreach (PVPRoomPlayer player in Client.Pvp.Players)
            {
                // A player without attributes stops the check at once, before any ready state is
                // looked at.
                if (player.m_Attr == null)
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_4035), (int)EGlobeButton.eGlobeButton_Sure);
                    Client.ShowUniqueSystemText (CDataMgr.GetText(EClientText.E_CT_4035), (int)EGlobeButton.eGlobeButton_Sure);
                    return;
                }
                // start stays true only if each player is ready; an empty player list leaves it
                // true.
                start &= player.m_bReady;
            }

            if (!start)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_4036), (int)EGlobeButton.eGlobeButton_Sure);
                Client.ShowUniqueSystemText(CDataMgr.GetText(EClientText.E_CT_4036), (int)EGlobeButton.eGlobeButton_Sure);
                return;
            }

            CClientSendMessage.SendPvpStartGame();
        }
        else
        {
            if (Client.Pvp.IsReady)
            {
                CClientSendMessage.SendPvpPlayerUnready();
            }
            else
            {
                CClientSendMessage.SendPvpPlayerReady();
            }
        }
    }
}
