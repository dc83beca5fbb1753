/*
 * Sets the invite label text in Awake; a click does nothing.
 */
using UnityEngine;
using net_protocol;

public class PVPInvite : MonoBehaviour
{
    public UILabel m_InviteLabel;

    void Awake()
    {
        m_InviteLabel.text = CDataMgr.GetText(EClientText.E_CT_4017);
    }

    void OnClick()
    {
    }
}
