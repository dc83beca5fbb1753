/*
 * Fills the slider page with join-request rows from GangManager.GangMessageList and hides the
 * page's selection frame.
 */
using net_protocol;
using UnityEngine;

public class GangMessageInfosGetController : MonoBehaviour
{
    public UISliderPage page;
    public void OnMessageDataInSliderPage(UISliderPage upage)
    {

        if (Client.gangManager == null || Client.gangManager.GangMessageList == null)
            return;

        this.page = upage;
        Helper.SetGameObjVisible(this.page.chooseFrame, false);
        int num = 0;
        foreach (PBGangMember Member in Client.gangManager.GangMessageList.member)
        {
            GameObject GO = this.page.SetPrefabIntoPage(num++);
            GO.GetComponent<GangMessageInfoController>().SetData(Member);
			// num has already been incremented here, so the loop stops after the 50th row.
			if(num >= 50)
				return;
        }
    }
}
