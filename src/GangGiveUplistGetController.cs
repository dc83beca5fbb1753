/*
 * Fills a slider page with every other gang member for handing over the leadership, and only when
 * the viewer is the Master. While this is enabled, member-list refreshes call
 * page.PushPrefabInPage.
 */
using UnityEngine;

public class GangGiveUplistGetController : MonoBehaviour
{
    public UISliderPage page;
    public GangGroupmainUIController GoupMainUI;
    
    void OnEnable()
    {
        Singleton<Client>.Instance.GangRefreshMemberList += new Client.OnGangRefreshMemberList(page.PushPrefabInPage);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangRefreshMemberList -= new Client.OnGangRefreshMemberList(page.PushPrefabInPage);
    }

    public void OnGangDataInSliderPage(UISliderPage upage)
    {
        if (Client.gangManager == null || Client.gangManager.CurGangMembers == null || Client.gangManager.Me == null)
        {
            return;
        }

        // Non-Masters get an empty page.
        if (Client.gangManager.Me.gang_position != (int)GangGroupInfoController.GangPosition.Master)
        {
            return;
        }

        page = upage;

        int index = 0;
        foreach (var member in Client.gangManager.CurGangMembers.member)
        {
            // The viewer is skipped, so a gang of five shows four rows.
            if (member.member_role_id == Client.ClientRole.role_id)
                continue;
            GameObject obj = page.SetPrefabIntoPage(index++);
            GangGiveupInfoController controller = obj.GetComponent<GangGiveupInfoController>();
            controller.setData(member);
        }
    }
}
