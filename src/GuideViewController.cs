/*
 * Connects Client.GuideMgr to this scene's guide UI and ticks the manager every frame. Awake
 * subscribes the dialog, click and icon handlers, then has the manager initialise its opened
 * buttons; OnDestroy removes the same handlers under the same null checks. Other methods let guide
 * steps reach specific areas: passing a button name to the button bars, opening the discuss centre
 * for an NPC, or opening the battle map set to a guide scene. When the target window is closed,
 * they briefly activate its hall entry object, send it the click message and deactivate it again.
 */
using UnityEngine;

public class GuideViewController : MonoBehaviour
{
    public GuideDialog guideDialog;
    public GuideClick guideClick;

    public MainFunctionButtonController m_BottomHorizontal;
    public MainFunctionButtonController m_BottomHorizontal2;
    public MainFunctionButtonController m_BottomVertical;
    public SimpleButtonController m_TopRightHorizontal;
    public GameHallBgTouch m_GameHallBgTouch;

    public GameObject m_GameHallDiscuss;
    public GameObject m_GameHallOutDoor;
    public GameObject m_DiscussCenter;
    public GameObject m_BattleMap;

    public NpcDialog m_NpcDialog;

    void Awake()
    {
        if (guideDialog != null)
        {
            Client.GuideMgr.OpenGuideDialog += guideDialog.Open;
            Client.GuideMgr.OpenGuideDialog += guideClick.Open;
        }
        if (guideClick != null)
        {
            Client.GuideMgr.OpenGuideIcon += guideClick.Open;
            Client.GuideMgr.OpenGameHallBGGuideIcon += OpenGameHallBGIcon;
            Client.GuideMgr.OpenPVPMainGuideIcon += guideClick.OpenPVPMainUI;
            Client.GuideMgr.GuideSectionOver += guideClick.OnGuideSectionOver;
        }

        // Called after the subscriptions, so any events it raises reach the handlers above.
        Client.GuideMgr.InitOpenedButton();
    }

    void OnDestroy()
    {
        // Unsubscribing checks for null the same way Awake does.
        if (guideDialog != null)
        {
            Client.GuideMgr.OpenGuideDialog -= guideDialog.Open;
            Client.GuideMgr.OpenGuideDialog -= guideClick.Open;
        }
        if (guideClick != null)
        {
            Client.GuideMgr.OpenGuideIcon -= guideClick.Open;
            Client.GuideMgr.OpenGameHallBGGuideIcon -= OpenGameHallBGIcon;
            Client.GuideMgr.OpenPVPMainGuideIcon -= guideClick.OpenPVPMainUI;
            Client.GuideMgr.GuideSectionOver -= guideClick.OnGuideSectionOver;
        }
    }

    void OpenBottomHorizontal(string strBtn)
    {
        // Each bar is null-checked, so a scene without one of them just skips it.
        if (m_BottomHorizontal != null)
            m_BottomHorizontal.GuideOpen(strBtn);
        if (m_BottomHorizontal2 != null)
            m_BottomHorizontal2.GuideOpen(strBtn);
    }

    void OpenBottomVertical(string strBtn)
    {
        if (m_BottomVertical != null)
            m_BottomVertical.GuideOpen(strBtn);
    }

    void OpenTopRightHorizontal(string strBtn)
    {
        if (m_TopRightHorizontal != null)
            m_TopRightHorizontal.GuideOpen(strBtn);
    }

    void OpenGameHallBgBtn(string strBtn)
    {
        if (m_GameHallBgTouch != null)
            m_GameHallBgTouch.GuideOpen(strBtn);
    }

    public void OpenDiscussCenter(int npcId)
    {
        if (m_DiscussCenter == null)
            return;

        // If the discuss centre is already open, the NPC dialog is opened directly. Otherwise the
        // hall button is activated only for the SendMessage call, because Unity does not deliver
        // messages to inactive objects.
        if (m_DiscussCenter.active)
        {
            m_NpcDialog.OnOpen(npcId);
        }
        else
        {
            m_GameHallDiscuss.active = true;
            m_GameHallDiscuss.SendMessage("OnClickWithData", npcId);
            m_GameHallDiscuss.active = false;
        }
    }

    public void OpenBattle(int sceneId)
    {
        if (m_GameHallOutDoor == null)
            return;

        // The guide scene and type are set before the map opens, so the map can read them as it
        // starts.
        Client.BattleMgr.GuideScene = sceneId;
        Client.BattleMgr.GuideType = SceneGuideType.SGT_Quest;

        if (m_BattleMap.active)
        {
            // An open map is turned off and on again to reload with the new guide scene.
            m_BattleMap.SetActiveRecursively(false);
            Client.BattleMgr.GuideScene = sceneId;
            m_BattleMap.SetActiveRecursively(true);
        }
        else
        {
            m_GameHallOutDoor.active = true;
            m_GameHallOutDoor.SendMessage("OnClick");
            m_GameHallOutDoor.active = false;
        }
    }

    public bool OpenMatBattle(int sceneId)
    {
        if (m_GameHallOutDoor == null)
            return false;

        // The loop runs once and serves as a block that can be left with break. A passed scene
        // goes ahead; an unopened scene returns false; an opened but unpassed scene goes ahead
        // only if some main quest with Direct > 1000 has an opened scene.
        while (true)
        {
            if (Client.BattleMgr.ContainsPassedScene(sceneId))
                break;

            if (Client.BattleMgr.ContainsOpenedScene(sceneId))
            {
                bool canReplace = true;
                foreach (int questid in Client.QuestMgr.AcceptedQuests)
                {
                    Quest quest = Client.QuestMgr.GetQuest(questid);
                    // Example: an accepted main quest with Direct 1005 whose first opened scene is
                    // 12 sets canReplace false, so the map opens.
                    if (quest.Direct > 1000 && quest.Type == QuestType.QT_Main)
                    {
                        int scene = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                        if (scene != -1)
                        {
                            canReplace = false;
                            break;
                        }
                    }
                }

                if (canReplace)
                {
                    // Finishable quests are checked only when no accepted quest blocked
                    // replacement.
                    foreach (int questid in Client.QuestMgr.FinishableQuests)
                    {
                        Quest quest = Client.QuestMgr.GetQuest(questid);
                        if (quest.Direct > 1000 && quest.Type == QuestType.QT_Main)
                        {
                            int scene = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                            if (scene != -1)
                            {
                                canReplace = false;
                                break;
                            }
                        }
                    }
                }

                if (canReplace)
                    return false;
            }
            else
            {
                return false;
            }
            break;
        }
        

        Client.BattleMgr.GuideScene = sceneId;
        Client.BattleMgr.GuideType = SceneGuideType.SGT_Mat;
        if (m_BattleMap.active)
        {
            m_BattleMap.SetActiveRecursively(false);
            Client.BattleMgr.GuideScene = sceneId;
            m_BattleMap.SetActiveRecursively(true);
        }
        else
        {
            m_GameHallOutDoor.active = true;
            m_GameHallOutDoor.SendMessage("OnClick");
            m_GameHallOutDoor.active = false;
        }
        return true;
    }

    void OpenGameHallBGIcon(PopUp pop)
    {
        if (m_GameHallBgTouch == null)
            return;

        // The button whose target name equals pop.WindowName is used; only the first match counts.
        foreach (GameHallBtn btn in m_GameHallBgTouch.Btns)
        {
            if (btn.Target.name == pop.WindowName)
            {
                guideClick.OpenGameHallBG(pop, btn);
                break;
            }
        }
    }

    void Update()
    {
        // The manager is ticked only while this component is active and enabled.
        Client.GuideMgr.Update();
    }

}
