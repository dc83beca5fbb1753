/*
 * Drives the quest-guide button, showing an NPC portrait or a scene target for the current guide
 * quest. Clicking it leads the player to that NPC, a discussion view or a battle. RefreshUI
 * subscribes to quest and guide events in Awake and is called once directly. OnDestroy removes
 * those handlers and unloads the texture it last loaded.
 */
using System;
using UnityEngine;

public class QuestGuide : MonoBehaviour 
{
    public GuideViewController m_GuideViewController;
    /// <summary>
    /// Both widgets are taken from the children in Awake and must exist there.
    /// </summary>
    UILabel m_Label;
    UITexture m_Texture;

    // Use this for initialization
    void Awake()
    {
        m_Texture = GetComponentInChildren<UITexture>();
        m_Label = GetComponentInChildren<UILabel>();

        Client.Instance.QuestAccepted += RefreshUI;
        Client.Instance.QuestFinished += RefreshUI;
        Client.Instance.QuestFinishbale += RefreshUI;

        Client.Instance.GuideUpdate += OnGuideUpdate;
        Client.Instance.ConditionUpdate += OnGuideUpdate;

        // Initial fill, since no event may arrive before the button is first shown.
        RefreshUI();
    }

    void OnDestroy()
    {

        Client.Instance.QuestAccepted -= RefreshUI;
        Client.Instance.QuestFinished -= RefreshUI;
        Client.Instance.QuestFinishbale -= RefreshUI;

        Client.Instance.GuideUpdate -= OnGuideUpdate;
        Client.Instance.ConditionUpdate -= OnGuideUpdate;

        // The last loaded portrait is unloaded and cleared before the references are dropped.
        Resources.UnloadAsset(m_Texture.material.mainTexture);
        m_Texture.material.mainTexture = null;

        m_Texture = null;
        m_Label = null;
    }

    void OnGuideUpdate()
    {
        RefreshUI();
    }

    /// <summary>
    /// Adapter so quest events that carry an id can share the same refresh.
    /// </summary>
    void RefreshUI(int questId)
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // A guide quest id of 0 means there is none: the default quest's accepting NPC portrait is
        // shown with an empty label.
        if (Client.QuestMgr.GuideQuestId == 0)
        {
            Quest q = Client.QuestMgr.GetQuest(CPlayerConfig.DefaultQuest);

            String npcTexture = (String)CDataMgr.NPC.GetData((int)q.AccecptNPC, WDB_NpcField.Image_1);
            //显示NPC的头像
            m_Label.text = String.Empty;
            //default
            Texture2D texture = Resources.Load(npcTexture) as Texture2D;
            // Each branch unloads the old texture before assigning the new one, so only one loaded
            // portrait is held at a time.
            Resources.UnloadAsset(m_Texture.material.mainTexture);
            m_Texture.material.mainTexture = texture;
            m_Texture.MakePixelPerfect();
            return;
        }

        Quest quest = Client.QuestMgr.GetQuest(Client.QuestMgr.GuideQuestId);

        // An unknown guide quest clears the label but keeps the current texture.
        if (quest != null)
        {
            if (quest.State == QuestState.QS_Acceptable)
            {
                string image = CDataMgr.NPC.GetData<string>(quest.AccecptNPC, WDB_NpcField.Image_1);
                Texture2D texture = Resources.Load(image) as Texture2D;
                Resources.UnloadAsset(m_Texture.material.mainTexture);
                m_Texture.material.mainTexture = texture;
                m_Texture.MakePixelPerfect();
                m_Label.text = quest.Name;
            }
            else if (quest.State == QuestState.QS_Finishable)
            {
                string image = CDataMgr.NPC.GetData<string>(quest.FinishNPC, WDB_NpcField.Image_1);
                Texture2D texture = Resources.Load(image) as Texture2D;
                Resources.UnloadAsset(m_Texture.material.mainTexture);
                m_Texture.material.mainTexture = texture;
                m_Texture.MakePixelPerfect();
                m_Label.text = quest.Name;
            }
            else if (quest.State == QuestState.QS_Accepted)
            {
                //显示任务描述  
                if (quest.Direct == (int)SoulNpcId.Npc_AccecptNpc)
                {
                    string image = CDataMgr.NPC.GetData<string>(quest.AccecptNPC, WDB_NpcField.Image_1);
                    Texture2D texture = Resources.Load(image) as Texture2D;
                    Resources.UnloadAsset(m_Texture.material.mainTexture);
                    m_Texture.material.mainTexture = texture;
                    m_Texture.MakePixelPerfect();
                    m_Label.text = quest.Name;
                }
                else if (quest.Direct != (int)SoulNpcId.Npc_Buttel && quest.Direct != (int)SoulNpcId.Npc_Activity)
                {
                    if (quest.Direct < 1000)
                    {
                        m_Label.text = quest.Name;
                    }
                    else
                    {
                        String textureStr = "Textures/Guide/fireplace";
                        Texture2D texture = Resources.Load(textureStr) as Texture2D;
                        Resources.UnloadAsset(m_Texture.material.mainTexture);
                        m_Texture.material.mainTexture = texture;
                        m_Texture.MakePixelPerfect();

                        bool useElite = false;
                        object arg = CDataMgr.GameScene.GetData(quest.Direct, "Difficulty");
                        // A missing Difficulty entry leaves useElite false.
                        if (arg != null)
                        {
                            useElite = (int)arg == ESceneLevel.E_ELITE;
                        }

                        // Non-elite branch quests add a second line with the monster-kill text
                        // under the scene name.
                        if (quest.Type == QuestType.QT_Branch && !useElite)
                        {
                            m_Label.text = CDataMgr.GameScene.GetData<string>(quest.Direct, "SceneName") + "\r\n" + quest.KillMonster;
                        }
                        else
                        {
                            m_Label.text = CDataMgr.GameScene.GetData<string>(quest.Direct, "SceneName");
                        }
                    }
                }
            }
        }
        else
        {
            m_Label.text = String.Empty;
        }
    }

    void OnClick()
    {
        CityControl sceneController = CityControl.GetCitySceneControl();
        // Clicks do nothing outside the city scene.
        if (sceneController != null)
        {
            if (Client.QuestMgr.GuideQuestId == 0)
            {
                // With no guide quest, tells the player when the next main quest becomes available
                // instead.
                NextAcceptableQuestsInfo();
                return;
            }

            Quest q = Client.QuestMgr.GetQuest(Client.QuestMgr.GuideQuestId);
            if (q == null)
            {
                return;
            }
            switch (q.State)
            {
                case QuestState.QS_Acceptable:
                    CityControl.GetCitySceneControl().GoToNpc(q.AccecptNPC);
                    break;
                case QuestState.QS_Finishable:
                    CityControl.GetCitySceneControl().GoToNpc(q.FinishNPC);
                    break;
                case QuestState.QS_Accepted:
                    // These Direct values have no click action.
                    if (q.Direct == (int)SoulNpcId.Npc_Buttel || q.Direct == (int)SoulNpcId.Npc_Activity || q.Direct == (int)SoulNpcId.Npc_AccecptNpc)
                    {
                        break;
                    }
                    else
                    {
                        if (q.Direct < 1000)
                        {
                            m_GuideViewController.OpenDiscussCenter(q.Direct);
                        }
                        else
                        {
                            // The guide quest is stored as the battle target before the scene
                            // changes to battle.
                            Client.QuestMgr.BattleMapGuid = Client.QuestMgr.GuideQuestId;

                            CityControl.GetCitySceneControl().GoToBattle();

                        }
                    }
					break;
				default:
					UnityEngine.Debug.Log("error");
                    break;
            }
        }
    }

    void NextAcceptableQuestsInfo()
    {
        // Int32.MaxValue marks that no level was found. Zero levels are skipped, and only a
        // strictly smaller level replaces the current one, so ties keep the first quest; e.g.
        // levels 12, 0 and 9 give 9.
        int lv = Int32.MaxValue;
        string name = String.Empty;
        foreach (int questId in Client.QuestMgr.CannotAcceptQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (quest.Type == QuestType.QT_Main)
            {
                int nextLv = quest.GetNextAcceptableLv();
                if (nextLv != 0)
                {
                    if (nextLv < lv)
                    {
                        lv = nextLv;
                        name = quest.Name;
                    }
                }
            }
        }

        if (lv == Int32.MaxValue)
        {
            Client.ShowSystemText(EClientText.E_CT_3025);
        }
        else
        {
            Client.ShowSystemText(EClientText.E_CT_3024,lv , name);
        }
    }
}
