/*
 * A click sends the PVP quit request to the server.
 */
using UnityEngine;
using net_protocol;

public class PVPQuit : MonoBehaviour
{
    void OnClick()
    {
        CClientSendMessage.SendPvpQuit();
    }
}
