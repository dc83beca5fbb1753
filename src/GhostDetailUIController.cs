using UnityEngine;

/// <summary>
/// The ghost detail window (GhostUI's GhostDetailUI, opened for the ghost that GhostMar.ViewItemID
/// names): GhostInfoUI's red button (idx 0) wears the ghost, its blue button (idx 1) releases it.
/// </summary>
public class GhostDetailUIController : MonoBehaviour
{
    void BtnClick(int idx)
    {
        if (idx == 0)
        {
            CClientSendMessage.SendSoulEquip(Client.GhostMar.ViewItemID);
        }
        else if (idx == 1)
        {
            CClientSendMessage.SendSoulDelete(Client.GhostMar.ViewItemID);
        }
    }
}
