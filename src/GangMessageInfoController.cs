/*
 * One join-request row: SetData keeps the requester's role id, and the OK and reject buttons send
 * approve or reject for that id, each hiding only its own button afterwards.
 */
using net_protocol;
using UnityEngine;

public class GangMessageInfoController : MonoBehaviour
{
    public GameObject BtnOk;
    public GameObject BtnReject;
    public UILabel lblname;
    public UILabel lblLevel;
    private long mID = 0;
    private void OnEnable()
    {
        Button.SetDelegateToButton(BtnOk, delegate() { OnclickOk(); }); ;
        Button.SetDelegateToButton(BtnReject, delegate() { OnReject(); });
    }

    public void  SetData(PBGangMember member)
    {
        mID = member.member_role_id;
        lblname.text = member.member_role_name;
        lblLevel.text = "Lvl. " + member.member_level.ToString();
    }

    void OnclickOk()
    {
        CClientSendMessage.SendGangApprove(mID);
        Helper.SetGameObjVisible(BtnOk, false);
    }

    void OnReject()
    {
        CClientSendMessage.SendReject(mID);
        Helper.SetGameObjVisible(BtnReject, false);
    }
}
