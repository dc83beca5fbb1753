/*
 * One row of the member management list, showing a member's name and job and, for a viewing Master
 * only, a button to raise the member to Master_Son or lower them to Member. setData stores the
 * member and sets the buttons, and OnEnable re-wires them and, once data is set, recomputes their
 * visibility. Clicking the row records the role id in GangGroupmainUIController.ChooseId and moves
 * the page's choose frame.
 */
using UnityEngine;

public class GangGroupInfoController : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblJob;
    public GameObject BtnUp;
    public GameObject BtnDown;
    
    long mRoleId;
    int mRolePosition;
    int mIndex;

    bool mInit;
    public GangGroupmainUIController GroupMainUI;

    /// <summary>
    /// Values compared against PBGangMember.gang_position.
    /// </summary>
    public enum GangPosition
    {
        Master = 9,
        Master_Son = 8,
        p7 = 9,
        p6 = 10,
        p5 = 11,
        p4 = 12,
        p3 = 13,
        p2 = 14,
        p1 = 15,
        Member = 0,
    }
         
    public int Index
    {
        set
        {
            mIndex = value;
        }
    }

    public void setData(net_protocol.PBGangMember member)
    {
        mRoleId = member.member_role_id;

        lblName.text = member.member_role_name;
        lblJob.text = Client.gangManager.GetJob(member.gang_position);
        mRolePosition = member.gang_position;
        Helper.SetGameObjVisible(BtnUp, false);
        Helper.SetGameObjVisible(BtnDown, false);

        SetButsVis();

        mInit = true;
    }

    void OnClick()
    {
        GroupMainUI.ChooseId = mRoleId;

        GroupMainUI.GetComponentInChildren<UISliderPage>().SetChooseFrame(mIndex);
    }

    void OnEnable()
    {
        Button.SetDelegateToButton(BtnUp, () =>
        {
            OnUp();
        });

        Button.SetDelegateToButton(BtnDown, () =>
        {
            OnDown();
        });

        // mInit keeps a row that has no member data yet from computing its buttons.
        if (mInit)
        {
            SetButsVis();
        }
    }

    void OnUp()
    {
        // Positions 8 and above are refused here without sending anything.
        if (mRolePosition >= (int)GangPosition.Master_Son)
        {
            Debug.Log("cant not UPUPUPUPUPUPUPUPUP");
            return;
        }

        CClientSendMessage.SendGangApoint(new net_protocol.C2SGangAppoint() { position = (int)GangPosition.Master_Son, role_id = mRoleId });
    }

    void OnDown()
    {
        // Master and plain Member cannot be lowered.
        if (mRolePosition == (int)GangPosition.Master || mRolePosition == (int)GangPosition.Member)
        {
            Debug.Log(CDataMgr.GetText(9014));
            return;
        }

        CClientSendMessage.SendGangApoint(new net_protocol.C2SGangAppoint() { position = (int)GangPosition.Member, role_id = mRoleId , gang_id = Client.gangManager.CurGang.gang_id});
    }

    void SetButsVis()
    {
        Helper.SetGameObjVisible(BtnUp, false);
        Helper.SetGameObjVisible(BtnDown, false);

        if (Client.gangManager.Me == null)
        {
            return;
        }

        if (Client.gangManager.Me.gang_position == (int)GangPosition.Master)
        {
            bool bHaveSon = false;
            // Only one Master_Son is offered: while any member holds position 8, no row shows the
            // raise button.
            foreach (var member in Client.gangManager.CurGangMembers.member)
            {
                if (member.gang_position == (int)GangPosition.Master_Son)
                {
                    bHaveSon = true;
                    break;
                }
            } 
            // A Member (0) row shows the raise button when no Master_Son exists, and a row at 8 or
            // above shows the lower button.
            if (mRolePosition < (int)GangPosition.Master_Son)
            {
                if(!bHaveSon)
                {
                    Helper.SetGameObjVisible(BtnUp, true);
                }
            }
            else 
            {
                Helper.SetGameObjVisible(BtnDown, true);
            }
        }
    }
}
