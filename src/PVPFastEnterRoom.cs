/*
 * A click sends the fast-enter-room request to the server.
 */
using UnityEngine;
using net_protocol;

public class PVPFastEnterRoom : MonoBehaviour
{
    void OnClick()
    {
        CClientSendMessage.SendPvpFastEnterRoom();
    }
}
