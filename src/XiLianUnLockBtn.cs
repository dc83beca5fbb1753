/*
 * Sends a rune attribute lock request for Attr.Index on the current refine item and slot with the
 * value 1.
 */
using UnityEngine;
using net_protocol;
public class XiLianUnLockBtn : MonoBehaviour {
    public XiLianAttrib Attr;
    /// <summary>
    /// 解锁按钮点击触发函数
    /// </summary>
    void OnClick()
    {
     CClientSendMessage.SendRuneLockAttr(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot, Attr.Index,1, (int)Client.RuneMgr.XiLianType);
    }
}
