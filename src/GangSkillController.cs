/*
 * Drives the guild building panel, with one GangSkillPageController per building category. On
 * enable it subscribes to building-list, building-upgrade and skill-upgrade events, requests the
 * building list from the server, gives each page its category and draws whatever is already
 * cached. Later events refresh the page or skill concerned from GangManager's cached BuildingList.
 */
using UnityEngine;
using net_protocol;

public class GangSkillController : MonoBehaviour
{

    public GangSkillPageController[] pages;
    public UIPageController pageController;

	void OnEnable()
	{
        Singleton<Client>.Instance.RefreshBuildingList += RefreshBuildingList;
        Singleton<Client>.Instance.UpgradeGangBuilding += UpdateBuildingPage;
        Singleton<Client>.Instance.UpgradeGangSkill += UpdateSkill;

        CClientSendMessage.SendGangBuildingList();

        for (int i = 0; i < pages.Length; ++i )
        {
            GangSkillPageController ctrl = pages[i];

            // Page i serves category i + 1, so pages[0] is category 1.
            ctrl.SetCategory(i + 1);
            ctrl.loadNdbs();
            ctrl.SelectBuilding();
        }

        // Draws the cached list right away; the server reply triggers this method again through
        // the RefreshBuildingList event.
        RefreshBuildingList();
	}

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshBuildingList -= RefreshBuildingList;
        Singleton<Client>.Instance.UpgradeGangBuilding -= UpdateBuildingPage;
        Singleton<Client>.Instance.UpgradeGangSkill -= UpdateSkill;
    }


    public void DoInitPage()
    {
        // Marks the first tab button as the starting active one and gives its label the active
        // colour.
        UIRadioLableButton lableBtn = pageController.pageBtns[0].GetComponent<UIRadioLableButton>();
        if (lableBtn != null)
        {
            lableBtn.StartActive = true;
            lableBtn.lable.color = lableBtn.ActiveColor;
        }
    }
    
    void RefreshBuildingList()   //刷新几种建筑物
    {
        if (Client.gangManager.BuildingList == null)
            return;
        foreach (S2CGangBuilding building in  Client.gangManager.BuildingList.building)
        {
            int category = building.building_category;//1,2,3,4
            // Categories beyond the number of pages are skipped; category 3 maps to pages[2].
            if (category > pages.Length)
                continue;
             
            GangSkillPageController ctrl = pages[category - 1];

            ctrl.RefreshAll(building, 
                Client.gangManager.BuildingList.skills);
        }
    }
    
    void UpdateBuildingPage(int category)
    {
        if (Client.gangManager.BuildingList == null)
            return;
        
        if (category > pages.Length)  //建筑物类型
            return;

        // Only the page of the upgraded category is refreshed, using the cached building of that
        // category; nothing happens if that building is not cached.
        GangSkillPageController ctrl = pages[category - 1];
        S2CGangBuilding building = null;
        foreach (S2CGangBuilding ngBuilding in Client.gangManager.BuildingList.building)
        {
            if (ngBuilding.building_category == category)
            {
                building = ngBuilding;
                break;
            }
        }
        if (building == null)
            return;

        ctrl.RefreshBuilding(building);
    }

    void UpdateSkill(int skillid)
    {
        if (Client.gangManager.BuildingList == null)
            return;

        Skill eskill = null;
        foreach (Skill skill in Client.gangManager.BuildingList.skills)
        {
            if (skill.skill_id == skillid)
            {
                eskill = skill;
                break;
            }
        }
        if (eskill == null)
            return;

        // Every page receives the changed skill, since the controller does not track which page
        // shows it.
        foreach (GangSkillPageController ctrl in pages)
        {
            ctrl.RefreshSkill(eskill);
        }
    }
}
