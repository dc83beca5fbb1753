/*
 * Fills one row of the guild member list from a PBGang member: name, position text from
 * GangManager.GetJob, level and total contribution. It then colours the row by online state.
 */
using net_protocol;
using UnityEngine;

public class GangMemberInfoController : MonoBehaviour
{
    public UILabel lblname;
    public UILabel lblJob; 
    public UILabel lblLevel;
    public UILabel lblContribute;
    public UILabel lblTime;

    private Color mColorWhite = new Color(255,248,231);

    public void SetData(PBGangMember member)
    {
        lblname.text = member.member_role_name;
        lblJob.text = Client.gangManager.GetJob(member.gang_position);
        lblLevel.text = "Lvl. " + member.member_level.ToString();
        lblContribute.text = member.gang_contribution_aggregate.ToString();

      
        // Online members get the online text in green; offline rows are greyed and show how long
        // ago the member logged out.
        if (member.online == 1)
        {
            lblTime.text = CDataMgr.GetText(9020);
            lblTime.color = Color.green;
            lblname.color = mColorWhite;
            lblJob.color = mColorWhite;
            lblLevel.color = mColorWhite;
            lblContribute.color = mColorWhite;
        }
        else
        {
            // Elapsed seconds since logout are shown in the largest whole unit: 7200 seconds gives
            // 0 days, so the label reads 2 hours, and anything under a minute reads as 1 minute.
            long now = Client.GetServerTimeMills() / 1000;
            long tmp = now - member.member_last_logout_time;
            long days = tmp / (60 * 60 * 24);
            lblTime.text = days.ToString() + CDataMgr.GetText(9024);
            if (days <= 0)
            {
                long hours = tmp / 3600;
                lblTime.text = hours.ToString() + CDataMgr.GetText(9025);
                if (hours <= 0)
                {
                    long minitus = tmp / 60;

                    lblTime.text = minitus.ToString() + CDataMgr.GetText(9026);

                    if (minitus <= 0)
                    {
                        lblTime.text = "1" + CDataMgr.GetText(9026);
                    }
                }
            }
            lblTime.color = Color.gray;
            lblname.color = Color.gray;
            lblJob.color = Color.gray;
            lblLevel.color = Color.gray;
            lblContribute.color = Color.gray;
        }


        

        
    }


}
