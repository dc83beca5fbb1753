/*
 * One row of the leadership-transfer list. Clicking its button asks for confirmation with text
 * 9046 and the member's name, and only on confirm sends the give-up request for the stored role
 * id.
 */
using UnityEngine;

public class GangGiveupInfoController : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblJob;
    public GameObject BtnGiveUp;
    long mRoleId;
    int mIndex;

    public void setData(net_protocol.PBGangMember member)
    {
        mRoleId = member.member_role_id;

        lblName.text = member.member_role_name;
        lblJob.text = Client.gangManager.GetJob(member.gang_position);
    }

    void OnEnable()
    {
        Button.SetDelegateToButton(BtnGiveUp, () =>
        {
            OnGiveUp();
        });
    }

    void OnGiveUp()
    {
		MessageBox msgbox = new MessageBox();
		msgbox.Show( string.Format(CDataMgr.GetText(9046),lblName.text),gameObject,()=>{
			CClientSendMessage.SendGangGiveUp(mRoleId);
			Debug.Log("give up the gang to"+lblName.text);
		},null);
    }
}
