/*
 * Sends a single power-sell request with index -1 when the button is clicked.
 */
using UnityEngine;

/// <summary>
/// AngelMain界面内的sellbtn处理。
/// 
/// </summary>
public class AngelMainSellBtn : MonoBehaviour
{
    private void OnClick()
    {
        //方案修改,直接一键出售所有神力
        CClientSendMessage.SendRequestPowerSell(-1);
    }
}
