/*
 * Fills the member management page, skipping the viewer and the Master, and gives each row its
 * main controller and index. While this is enabled, member-list refreshes call
 * page.PushPrefabInPage.
 */
using UnityEngine;

public class GangGroupInfosGetController : MonoBehaviour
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
        if(Client.gangManager == null || Client.gangManager.CurGangMembers == null)
        {
            return ;
        }

        page = upage;

		Helper.SetGameObjVisible(page.chooseFrame,false);

        int index = 0;
        foreach (var member in  Client.gangManager.CurGangMembers.member)
        {           
            if (member.member_role_id == Client.ClientRole.role_id)
                continue;
            if (member.gang_position == (int)GangGroupInfoController.GangPosition.Master)
                continue;

            GameObject obj = page.SetPrefabIntoPage(index++);
            GangGroupInfoController controller = obj.GetComponent<GangGroupInfoController>();
            controller.setData(member);
            controller.GroupMainUI = GoupMainUI;

            // Index is set after the increment, so the row in slot 0 gets 1. After the loop, index
            // equals the number of rows placed, and that value goes to SetChooseFrame.
            controller.Index = index;
        }
        page.SetChooseFrame(index);
    }
}
