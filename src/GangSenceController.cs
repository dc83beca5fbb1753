/*
 * Switches between the guild scene's sub-panels in response to Client events. While enabled it
 * subscribes to six events, tells the server the player entered the guild and sets
 * GangManager.AtGang; disabling undoes both. Every handler except the shop one closes all panels
 * first, so only one stays open.
 */
using UnityEngine;

public class GangSenceController : MonoBehaviour
{
    /// <summary>
    /// The values index GangUIs, so the array in the scene must list the panels in this order.
    /// </summary>
    public enum eGangUI
    {
        GangEnter = 0,
        GangMain = 1,
        GangFight = 2,
        GangContibute = 3,
        GangPray     = 4,
        GangShop = 5,
        GangBuilding = 6,
    }

    public GameObject[] GangUIs;

    //无帮派进入主界面|有帮派进入|退出界面|进入界面
    private void OnDo_NoGang()
    {
        OpenGangUI(eGangUI.GangEnter);
    }

    private void OnDo_HaveGang()
    {
        OpenGangUI(eGangUI.GangMain);
    }

    private void OnDo_EnterContributeUI()
    {
        OpenGangUI(eGangUI.GangContibute);
        Client.DoGangRefreshBasicInfo();
    }
   
    private void OnDo_EnterPrayUI()
    {
        OpenGangUI(eGangUI.GangPray);
    }

    private void OnDo_EnterGangShopUI()
    {
        // The shop opens on top of the current panel without closing the others.
        GangUIs[(int) eGangUI.GangShop].SetActiveRecursively(true);
    }

    private void OnDo_EnterGangBuildingUI()
    {
        // After the building panel opens, its first page tab is marked active through
        // GangSkillController.DoInitPage, if that component is present.
        OpenGangUI(eGangUI.GangBuilding);
        GangSkillController controller = GangUIs[(int)eGangUI.GangBuilding].GetComponent<GangSkillController>();
        if (controller != null)
        {
            controller.DoInitPage();
        }
    }



    void OnEnable()
    {
        // Panels are closed before subscribing and sending the enter request, so the server's
        // reply decides which panel opens.
        CloseAllGangUI();
        Singleton<Client>.Instance.GangList += OnDo_NoGang;
        Singleton<Client>.Instance.GangGet += OnDo_HaveGang;
        Singleton<Client>.Instance.GangEnterContriBute += OnDo_EnterContributeUI;
        Singleton<Client>.Instance.EnterPray += OnDo_EnterPrayUI;
        Singleton<Client>.Instance.EnterGangShop += OnDo_EnterGangShopUI;
        Singleton<Client>.Instance.EnterGangBuilding += OnDo_EnterGangBuildingUI;
        CClientSendMessage.SendEnterGang();
        Client.gangManager.AtGang = true;
    }

  

    void OnDisable()
    {
        Singleton<Client>.Instance.GangList -= OnDo_NoGang;
        Singleton<Client>.Instance.GangGet -= OnDo_HaveGang;
        Singleton<Client>.Instance.GangEnterContriBute -= OnDo_EnterContributeUI;
        Singleton<Client>.Instance.EnterPray -= OnDo_EnterPrayUI;
        Singleton<Client>.Instance.EnterGangShop -= OnDo_EnterGangShopUI;
        Singleton<Client>.Instance.EnterGangBuilding -= OnDo_EnterGangBuildingUI;
        Client.gangManager.AtGang = false;
    }

    private void OpenGangUI(eGangUI num)
    {
        this.CloseAllGangUI();
        this.GangUIs[(int)num].SetActiveRecursively(true);
    }

    private void CloseAllGangUI()
    {
        foreach (GameObject go in this.GangUIs)
        {
            go.SetActiveRecursively(false);
        }
    }

}
