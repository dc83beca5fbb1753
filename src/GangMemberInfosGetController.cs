/*
 * Rebuilds the member list page: it sorts the cached members, clears the slider page and
 * instantiates one info row per member, stacking the rows downward from moveStartOffset by
 * ItemHeight. It returns early when no member list is cached.
 */
using net_protocol;
using UnityEngine;

public class GangMemberInfosGetController : MonoBehaviour
{
    private UISliderPage mPage;


    private void GetMemberDataInSliderPage(UISliderPage upage)
    {
        if (Client.gangManager.CurGangMembers == null)
            return;
        this.mPage = upage;
        int num = 0;
        Helper.SetGameObjVisible(this.mPage.chooseFrame, true);

        this.mPage.ClearItems();
        Client.gangManager.SortCurGangMember();

        foreach (PBGangMember Member in Client.gangManager.CurGangMembers.member)
        {
            
            GameObject go = (GameObject)Object.Instantiate(this.mPage.m_InfoPrefab);
            go.transform.parent = this.mPage.SlideNodeParent.transform;
            go.transform.localScale = Vector3.one;
            // Row n sits n item heights below the start, so with offset 0 and height 80 the third
            // row is at y -160.
            go.transform.localPosition = new Vector3(0, this.mPage.moveStartOffset - num * this.mPage.ItemHeight, 0);
            // Dragging a row moves the shared parent, so the whole list scrolls together.
            go.GetComponentInChildren<UIDragObject>().target = this.mPage.SlideNodeParent.transform;
            GangMemberInfoController mController = go.GetComponent<GangMemberInfoController>();
            mController.SetData(Member);
            num++;
        }
    }
}
