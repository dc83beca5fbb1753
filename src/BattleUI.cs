/*
 * Builds one battle's map screen. LoadMap sets the background, then places a flag and a dotted
 * path for each passed scene and for the first opened scene of each matching quest, adds up the
 * stars and updates the star-award box. Flag and path objects sit in slot dictionaries keyed from
 * 1 that survive reloads and are reused, while m_Flags maps scene ids to their SceneFlag and is
 * cleared on each load. AddFlag prepares a slot and AddFlagPos fills it, so the two slot counters
 * move together. A client event marks the award as claimed, and a button handler opens the award
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

//战役界面
public class BattleUI : MonoBehaviour
{
    public UITexture m_BattleMap;
    public GameObject m_FlagObject;
    public GameObject m_FlagPrefab;
    public GameObject m_FlagBossPrefab;
    public GameObject m_AltaOsbj;

    public UILabel m_Title;

    public BattleAwardSubController m_BattleAwardCtr;

    public UISlicedSprite StarAwardBox; // 领取奖励Box

    /// <summary>
    /// Summed in AddFlagPos from each placed flag's star count and reset by LoadMap.
    /// </summary>
    int mCurrentGetStarNum = 0; // 已获得的总星数
    /// <summary>
    /// Set only by the BattleStarAward event and never reset here, so it stays true across later
    /// reloads.
    /// </summary>
    bool bAddAward = false;     // 是否已领取该战役奖励
    /// <summary>
    /// Lets GetGuideType give a guide type to only the first matching scene in each LoadMap.
    /// </summary>
    bool displayFlag = false;

    /// <summary>
    /// Slot numbers start at 1: mFlagIdx is the next slot AddFlag prepares and mPosIdx the next
    /// slot AddFlagPos fills, and LoadMap resets both.
    /// </summary>
    private int mFlagIdx = 1;
    private int mPosIdx = 1;
    public GameBattleMap m_GameBattleMap;

    /// <summary>
    /// Maps a scene id to its placed SceneFlag; used to skip duplicates and cleared on every load.
    /// </summary>
    Dictionary<int, SceneFlag> m_Flags = new Dictionary<int, SceneFlag>();
    /// <summary>
    /// Slot number to flag object, and slot number to that flag's path sprites (point index to
    /// sprite); neither is cleared, so later loads reuse them.
    /// </summary>
    Dictionary<int, GameObject> FlagList = new Dictionary<int, GameObject>();
    Dictionary<int, Dictionary<int, GameObject>> pathDic = new Dictionary<int, Dictionary<int, GameObject>>();

    public int m_BattleID = 0;
    UIAtlas m_Atlas;
    BattleMapAsset m_BattleMapAsset;

    void Awake()
    {
        // The atlas supplies the linepoint sprite used for path points.
        m_Atlas = m_AltaOsbj.GetComponent<UIAtlas>();
    }

    // Use this for initialization
    void OnEnable()
    {
        // The map is rebuilt every time the screen is shown.
        LoadMap();

        // Subscribed only while enabled; OnDisable removes the handler.
        Singleton<Client>.Instance.BattleStarAward += OnBattleStarAward;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.BattleStarAward -= OnBattleStarAward;
    }

    /// <summary>
    /// Returns the pending guide type for at most one scene per load, and SGT_None in every other
    /// case or when GuideScene is -1. With isOpenScene true the first caller gets it whatever its
    /// id. Otherwise the scene must be GuideScene itself or, when GuideScene has difficulty 2, the
    /// scene named by its Connect field. Example: GuideScene 105 with difficulty 2 and Connect 5
    /// gives the guide to scene 5's flag.
    /// </summary>
    SceneGuideType GetGuideType(int sceneId, bool isOpenScene)
    {
        if (displayFlag) // 检测当前地图是否已经显示了将要提示的关卡
            return SceneGuideType.SGT_None;

        if (Client.BattleMgr.GuideScene != -1)
        {
            if (isOpenScene)
            {
                displayFlag = true;
                return Client.BattleMgr.GuideType;
            }
            else if (sceneId == Client.BattleMgr.GuideScene)
            {
                displayFlag = true;
                return Client.BattleMgr.GuideType;
            }
            else
            {
                // 有英雄模式的关卡，在普通模式的关卡上显示红点提示信息
                int heroScene = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Connect);
                int difficulty = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty);
                if (difficulty == 2 && sceneId == heroScene)
                {
                    displayFlag = true;
                    return Client.BattleMgr.GuideType;
                }
                else
                    return SceneGuideType.SGT_None;
            }
        }
        else
            return SceneGuideType.SGT_None;
    }

    public void LoadMap()
    {
        displayFlag = false;
        // A battle id of 0 leaves the screen empty.
        if (m_BattleID == 0)
            return;

        // Loaded only the first time; later calls reuse the cached asset and title.
        if (m_BattleMapAsset == null)
        {
            m_BattleMapAsset = CDataMgr.GetBattleAsset("BattleMap/Battle" + m_BattleID);
            m_Title.text = (string)CDataMgr.Battle.GetData(m_BattleID, WDB_BattleField.Name);
        }

        m_BattleMap.material.mainTexture = Resources.Load("Textures/BattleMap/Battle" + m_BattleID) as Texture2D;
        // The counters restart so slots are reused from 1 and the stars are summed again.
        mCurrentGetStarNum = 0;
        mPosIdx = 1;
        mFlagIdx = 1;
        // Only the scene-to-flag map is emptied; the slot objects stay for reuse.
        ClearFlags();
        // 添加已经通关的关卡
        List<int> scenes = Client.BattleMgr.PassedScenes(m_BattleID);
        if (scenes != null)
        {
            foreach (int id in scenes)
            {
                SceneData sceneData = m_BattleMapAsset.GetData(id);
                if (sceneData == null)
                    continue;
                GameScene gameScene = Client.BattleMgr.GetScene(id);
                // The fire flag ends up off only for a scene whose hero counterpart is already
                // passed. AddFlagPos forces it on when there is no hero scene, and the last branch
                // passes true when the hero scene exists but is not passed.
                if (Client.BattleMgr.QueryHeroSceneByCommonSceneID(sceneData.sceneId) == -1)
                    AddFlag(sceneData, gameScene.Star, false, false, GetGuideType(sceneData.sceneId, false));
                else if (Client.BattleMgr.ContainsPassedScene(Client.BattleMgr.QueryHeroSceneByCommonSceneID(sceneData.sceneId)))
                    AddFlag(sceneData, gameScene.Star, false, false, GetGuideType(sceneData.sceneId, false));
                else
                    AddFlag(sceneData, gameScene.Star, true, false, GetGuideType(sceneData.sceneId, false));
            }
        }
        // 添加已经开放的带英雄的关卡
        List<int> scenes2 = Client.BattleMgr.OpenedScenes(m_BattleID);
        // The opened-scene list only gates this block. The flags come from accepted quests whose
        // Direct id is above 1000 and whose BattleType is this battle, using the scene
        // GetFirstOpenedScene returns for it.
        if (scenes2 != null)
        {
            foreach (int id in Client.QuestMgr.AcceptedQuests)
            {
                Quest q = Client.QuestMgr.GetQuest(id);
                if (q.Direct <= 1000) continue;
                if (m_BattleID != (int)CDataMgr.GameScene.GetData(q.Direct, WDB_GameSceneField.BattleType)) continue;

                int sceneId = Client.BattleMgr.GetFirstOpenedScene(q.Direct);
                if (sceneId == -1) continue;
                SceneData sceneData = m_BattleMapAsset.GetData(sceneId);
                if (sceneData == null)
                    continue;
                // These flags have no stars, fire on and the new mark, so SceneFlag animates their
                // path; the guide check uses isOpenScene true.
                AddFlag(sceneData, 0, true, true, GetGuideType(sceneData.sceneId, true));
            }

            // 接的任务都完成了， 这时候就不应该显示新增的关卡
            foreach (int id in Client.QuestMgr.FinishableQuests)
            {
                Quest q = Client.QuestMgr.GetQuest(id);
                if (q.Direct <= 1000) continue;
                if (m_BattleID != (int)CDataMgr.GameScene.GetData(q.Direct, WDB_GameSceneField.BattleType)) continue;

                int sceneId = Client.BattleMgr.GetFirstOpenedScene(q.Direct);
                if (sceneId == -1) continue;
                // Skipped once the slot count reaches the number of scenes in the map asset.
                if (FlagList.Count == m_BattleMapAsset.m_Data.Count) continue;
                SceneData sceneData = m_BattleMapAsset.GetData(sceneId);
                if (sceneData == null)
                    continue;
                AddFlag(sceneData, 0, true, true, GetGuideType(sceneData.sceneId, true));
            }
        }
        bool _IsShowFlag = false;
        // 显示宝箱特效
        m_BattleAwardCtr.StarNumLable.text = string.Format("{0:d}", mCurrentGetStarNum) + "/" + string.Format("{0:d}", m_BattleMapAsset.m_Data.Count * 3);
        if (mCurrentGetStarNum == (m_BattleMapAsset.m_Data.Count * 3))
            _IsShowFlag = true;
        else _IsShowFlag = false;

        // A coroutine can only start on an active GameObject.
        if (gameObject.active == true)
        {
            StartCoroutine(ChooseStarBoxSp(_IsShowFlag));
        }
    }

    //宝箱显示特效
    IEnumerator ChooseStarBoxSp(bool _IsShowFlag)
    {
        // Yielding a plain value waits one frame before the sprite is chosen.
        yield return 0.1f;

        // goodbox_on shows only when the id is in the map range, every star is collected and the
        // award is not claimed, either by the stored record or by this session's event.
        if ((m_BattleID < 0) || (m_BattleID > m_GameBattleMap.MaxMapSize))
        {
            StarAwardBox.spriteName = "goodbox_no";
        }
        else
        {
            if (_IsShowFlag == true)
            {
                if (m_GameBattleMap.ReadClientRoleBattleAwardInfo(m_BattleID) || bAddAward == true)
                {
                    StarAwardBox.spriteName = "goodbox_no";
                }
                else
                {
                    StarAwardBox.spriteName = "goodbox_on";
                }
            }
            else
            {
                StarAwardBox.spriteName = "goodbox_no";
            }
        }
    }

    void ClearFlags()
    {
        m_Flags.Clear();
    }

    /// <summary>
    /// A duplicate scene id only refreshes the guide marker. Otherwise it makes sure the current
    /// slot has a flag object (the boss prefab when the scene has a hero counterpart) and exactly
    /// one path sprite per point in data.path, destroying an old set whose size differs. It then
    /// advances mFlagIdx and lets AddFlagPos fill the slot. A reused slot keeps its prefab type
    /// even when the new scene would pick the other one.
    /// </summary>
    void AddFlag(SceneData data, int star, bool bFire, bool bNew, SceneGuideType guideType)
    {
        if(m_Flags.ContainsKey(data.sceneId))
        {
            if (guideType != SceneGuideType.SGT_None)
                m_Flags[data.sceneId].SetGuideVisible(guideType);
            return;
        }
        if (FlagList.ContainsKey(mFlagIdx) == false)
        {
            GameObject flag = null;
            if (Client.BattleMgr.QueryHeroSceneByCommonSceneID(data.sceneId) != -1)
                flag = Instantiate(m_FlagBossPrefab) as GameObject;
            else
                flag = Instantiate(m_FlagPrefab) as GameObject;
            FlagList.Add(mFlagIdx, flag);
        }
        if (!pathDic.ContainsKey(mFlagIdx) || (pathDic[mFlagIdx].Values.Count != data.path.Count))
        {
            Dictionary<int, GameObject> path = new Dictionary<int, GameObject>();
            for (int i = 0; i < data.path.Count; i++)
            {
                UISprite point = NGUITools.AddSprite(m_FlagObject, m_Atlas, "linepoint");
                path.Add(i, point.gameObject);
            }
            if(!pathDic.ContainsKey(mFlagIdx))
                pathDic.Add(mFlagIdx, path);
            else
            {
                foreach (GameObject old in pathDic[mFlagIdx].Values)
                    Destroy(old);
                pathDic[mFlagIdx] = path;
            }
        }

        mFlagIdx++;

        AddFlagPos(FlagList, pathDic, data, star, bFire, bNew,guideType);
    }

    /// <summary>
    /// Fills slot mPosIdx, which is the slot AddFlag just prepared, because both counters start at
    /// 1 and move once per flag. Map coordinates become x - 480 and 320 - y, so data (500, 100)
    /// lands at local (20, 220). Path points get the same mapping, depth 1 and scale 8.
    /// </summary>
    void AddFlagPos(Dictionary<int, GameObject> FlagList, Dictionary<int, Dictionary<int, GameObject>> pathDic,
        SceneData data, int star, bool bFire, bool bNew, SceneGuideType guideType)
    {
        mCurrentGetStarNum += star;
        if (Client.BattleMgr.QueryHeroSceneByCommonSceneID(data.sceneId) == -1)
            bFire = true;

        GameObject obj = FlagList[mPosIdx];
        // The object is renamed after its scene because a reused slot would otherwise keep an
        // earlier scene's name.
        obj.name = "Flag" + data.sceneId.ToString();
        Transform trans = obj.transform;
        trans.parent = m_FlagObject.transform;
        Vector3 localpos = trans.localPosition;
        localpos.x = data.flag.x - 480;
        localpos.y = 320 - data.flag.y;
        localpos.z = 0;
        trans.localPosition = localpos;
        Vector3 localscale = trans.localScale;
        localscale.x = 1;
        localscale.y = 1;
        localscale.z = 1;
        trans.localScale = localscale;

        List<GameObject> list = new List<GameObject>();

        // The loop bound is the slot's sprite count, which AddFlag matched to data.path.
        for (int i = 0; i < pathDic[mPosIdx].Keys.Count; i++)
        {
            Vector2 pos = data.path[i];
            UISprite point = pathDic[mPosIdx][i].GetComponent<UISprite>();
            point.depth = 1;
            Transform trans2 = point.transform;
            Vector3 localpos2 = trans2.localPosition;
            localpos2.x = pos.x - 480;
            localpos2.y = 320 - pos.y;
            trans2.localPosition = localpos2;
            Vector3 localscale2 = trans2.localScale;
            localscale2.x = 8;
            localscale2.y = 8;
            trans2.localScale = localscale2;
            list.Add(point.gameObject);

        }

        mPosIdx++;

        SceneFlag flag = obj.GetComponent<SceneFlag>();
        // The path-point list is passed so a new flag can reveal its points one by one.
        flag.Init(m_GameBattleMap, data, m_GameBattleMap.m_SceneUI, list, star, bFire, bNew, guideType);
        // AddFlag has already turned away duplicate ids, so Add never meets an existing key.
        m_Flags.Add(data.sceneId, flag);

    }

    void OnBattleStarAwardBtn()
    {
        // Ids outside 1..MaxMapSize get no award popup.
        if ((m_BattleID < 1) || (m_BattleID > m_GameBattleMap.MaxMapSize)) //活动
            return;

        // The session flag and the stored award record each block a second claim with the same
        // notice, text 7031.
        if (bAddAward) //判断是否已领取当前战役奖励
        {
            Client.DoTishiCentre( 0, CDataMgr.GetText(7031),2  );
            return;
        }
        if (m_GameBattleMap.ReadClientRoleBattleAwardInfo(m_BattleID)) //判断是否已领取当前战役奖励
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7031), 2);
            return;
        }
        ShowStarAward();
    }

    void ShowStarAward()
    {
        // The popup prefab is loaded on every click, added under this screen and moved to z -5.
        GameObject obj = (GameObject)Resources.Load("Prefab/UI/BattleStarAward", typeof(GameObject));
        GameObject obj2 = NGUITools.AddChild(gameObject, obj);
        Vector3 pos = obj2.transform.localPosition;
        pos.z = -5;
        obj2.transform.localPosition = pos;
        BattleStarAwardContorller ctrl = obj2.GetComponent<BattleStarAwardContorller>();
        // The controller is told whether all stars are collected, using the total from the last
        // LoadMap.
        if (mCurrentGetStarNum == (m_BattleMapAsset.m_Data.Count * 3))
        {
            ctrl.Init(m_BattleID, m_GameBattleMap, true);
        }
        else
        {
            ctrl.Init(m_BattleID, m_GameBattleMap, false);
        }
    }

    /// <summary>
    /// Any battle's award event marks this screen's award as claimed; battleId and awardList are
    /// not read.
    /// </summary>
    void OnBattleStarAward(int battleId, List<PBAward> awardList)
    {
        bAddAward = true;
    }
}
