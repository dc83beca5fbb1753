/*
 * Sends a single power-collect request with index -1 when the button is clicked.
 */
using UnityEngine;

/// <summary>
/// AngelMain界面内的pickupbtn处理。
/// </summary>
public class AngelmainPickupBtn : MonoBehaviour
{

    private void OnClick()
    {
        //方案修改,直接一键收取所有神力
        CClientSendMessage.SendRequestPowerCollect(-1);
    }
}
