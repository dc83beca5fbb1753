/*
 * Drives one battle-map flag that BattleUI sets up through Init: star icons, the fire and
 * difficulty sprites, a guide marker, and opening the scene panel on click. A flag marked new that
 * is not yet in BattleMgr.m_ShowedScenes hides itself and reveals its path points one at a time.
 * Each fade's finish callback calls ShowPath again and the last one calls ShowFlag, then the scene
 * id is recorded so later loads show the flag at once. Update runs only on the flag for
 * BattleMgr.RefreshStarScene and lights its stars after m_fWaitTime. bShowSceneUI follows the
 * map's ShowSceneUI event and lets SetGuideVisible open the panel only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneFlag : MonoBehaviour
{
    public string m_Difficulty = string.Empty;
    public GameObject[] m_Stars;
    public UISprite m_Flag;
    public GameObject m_FireFlag;
    public float m_fWaitTime;

    public GameObject m_GuidePrefab;
    GameObject m_Guide;
    UILabel m_GuideLabel;

    GameObject m_SceneUI;
    SceneData m_SceneData;

    bool m_bRefresh = false;
    float m_fCurrentTime = 0;
    int m_Star = 0;
    int m_CurrentStar = 0;
    int m_CurrentPath = 0;
    List<GameObject> m_PathPoints;
    void OnClick()
    {
        CContainer container = Client.Inventory.GetContainerEx((int)EBagSection.E_BS_INVENTORY);
        // A full inventory only shows a warning; the panel still opens.
        if (container.GetFreeCount() == 0)
        {
            Client.ShowSystemText(EClientText.E_CT_2104);
        }

        Client.CurrentScene.ID = m_SceneData.sceneId;
        //谁都不会设置false，只好先设置false，在设置true;
        if (m_SceneUI.active)
        { m_SceneUI.SetActiveRecursively(false); }

        m_SceneUI.SetActiveRecursively(true);
    }

    GameBattleMap battlemap;

    public bool bShowSceneUI = true;

    public void Init(GameBattleMap map, SceneData data, GameObject sceneUI, List<GameObject> pathPoints,
        int star, bool bFire, bool bNew, SceneGuideType guideType)
    {
        battlemap = map;
        // OnDisable removes this handler; a new delegate for the same method on this object
        // compares equal, so the removal matches.
        battlemap.ShowSceneUI += new GameBattleMap.OnShowScene(OnShowScene);

        m_SceneData = data;
        m_SceneUI = sceneUI;
        // Stars from index star upward are hidden, so a star value of 2 keeps the first two icons.
        for (int i = star; i < m_Stars.Length; ++i)
        {
            m_Stars[i].active = false;
        }
        m_Star = star;

        if (bFire)
        {
            // The difficulty sprite is used only when the scene has a difficulty counterpart.
            if (Client.BattleMgr.QueryDifficultySceneByCommonSceneID(data.sceneId) != -1)
                m_Flag.spriteName = m_Difficulty;
            m_Flag.MakePixelPerfect();
        }

        SetGuideVisible(guideType);

        // Disabling the component stops Update, so only the refresh-star scene's flag runs the
        // delayed ShowStar.
        if (data.sceneId != Client.BattleMgr.RefreshStarScene)
            enabled = false;

        if (bNew == true && !Client.BattleMgr.m_ShowedScenes.Contains(data.sceneId))
        {
            m_PathPoints = pathPoints;
            foreach (GameObject go in m_PathPoints)
            {
                go.SetActiveRecursively(false);
            }
            m_Flag.gameObject.SetActiveRecursively(false);
            Helper.SetGameObjVisible(m_FireFlag,false);
            if (m_Guide != null)
            {
                m_Guide.SetActiveRecursively(false);
            }
            // With no path points the flag appears at once instead of through the path chain.
            if (m_PathPoints.Count > 0)
            {
                ShowPath();
            }
            else
            {
                ShowFlag();
            }
            Client.BattleMgr.m_ShowedScenes.Add(data.sceneId);
        }
        else if(bNew == true && Client.BattleMgr.m_ShowedScenes.Contains(data.sceneId))
        {
            ShowFlagDirect();
        }else
        {
            Helper.SetGameObjVisible(m_FireFlag,false);
        }
    }



    void OnDestroy()
    {
    }

    void OnDisable()
    {
        if (battlemap != null)
            battlemap.ShowSceneUI -= new GameBattleMap.OnShowScene(OnShowScene);
    }

    void OnShowScene(bool bShow)
    {
        bShowSceneUI = bShow;
    }
    // Update is called once per frame
    void Update()
    {
        m_fCurrentTime += Time.deltaTime;
        if (m_fCurrentTime > m_fWaitTime)
        {
            ShowStar();
            FadeFlag();
            enabled = false;
        }
    }

    void InitGuide()
    {
        if (m_Guide != null)
            return;
        // Built once per flag, then parented to it at z -1 with unit scale.
        m_Guide = battlemap.GetGuideOb(m_GuidePrefab);
        Transform trans = m_Guide.transform;
        trans.parent = this.transform;
        Vector3 localpos = trans.localPosition;
        localpos.x = 0;
        localpos.y = 0;
        localpos.z = -1;
        trans.localPosition = localpos;
        Vector3 localscale = trans.localScale;
        localscale.x = 1;
        localscale.y = 1;
        localscale.z = 1;
        trans.localScale = localscale;

        m_GuideLabel = m_Guide.GetComponentInChildren<UILabel>();
    }

    void ShowStar()
    {
        while (m_CurrentStar < m_Star)
        {
            m_Stars[m_CurrentStar].active = true;
            m_CurrentStar++;
        }
    }

    void FadeFlag()
    {
    }

    void ShowPath()
    {
        // m_CurrentPath must be inside the list; Init starts the chain only when the list has
        // points.
        m_PathPoints[m_CurrentPath].active = true;
        TweenColor tc = UITweener.Begin<TweenColor>(m_PathPoints[m_CurrentPath], 0.3f);
        tc.from = new Color(1, 1, 1, 0);
        tc.to = new Color(1, 1, 1, 1);
        tc.style = UITweener.Style.Once;
        tc.eventReceiver = this.gameObject;
        // Each fade's end calls ShowPath for the next point, and the last fade calls ShowFlag by
        // name through eventReceiver.
        if (m_CurrentPath < m_PathPoints.Count - 1)
            tc.callWhenFinished = "ShowPath";
        else
        {
            tc.callWhenFinished = "ShowFlag";
        }
        m_CurrentPath++;
    }


    void ShowFlag()
    {
        m_Flag.gameObject.active = true;
        ShowGuide();
        Helper.SetGameObjVisible(m_Flag.gameObject, false);
        Helper.SetGameObjVisible(m_FireFlag, true);
        // The fire flag fades from clear to opaque over 0.3 seconds; ShowFlagDirect does the same
        // without the fade.
        TweenColor tc = UITweener.Begin<TweenColor>(m_FireFlag.gameObject, 0.3f);
        tc.from = new Color(1, 1, 1, 0);
        tc.to = new Color(1, 1, 1, 1);
        tc.style = UITweener.Style.Once;
    }

    void ShowFlagDirect()
    {
        m_Flag.gameObject.active = true;
        ShowGuide();
        Helper.SetGameObjVisible(m_Flag.gameObject, false);
        Helper.SetGameObjVisible(m_FireFlag, true);
    }

    void ShowGuide()
    {
        if (m_Guide == null)
            return;
        Helper.SetGameObjVisible(m_Guide,true);
    }

    public void SetGuideVisible(SceneGuideType guideType)
    {
        // For SGT_Quest, when the guide scene has difficulty 2 and bShowSceneUI is set, it selects
        // that scene, or the first opened hero scene with a notice if the guide scene is not
        // passed and differs. It then opens the panel and clears bShowSceneUI so the panel opens
        // only once. Both guide kinds then create the marker if needed, set its text and show it;
        // any other type does nothing.
        switch (guideType)
        {
            case SceneGuideType.SGT_Quest:
                // 是日常任务，显示"接受本日任务"的红色标记
                int difficulty = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty);
                if (difficulty == 2 && bShowSceneUI)             // 难度：英雄
                {
                    Client.CurrentScene.ID = Client.BattleMgr.GuideScene;
                    bool isPassed = Client.BattleMgr.ContainsPassedScene(Client.BattleMgr.GuideScene);
                    if (!isPassed)
                    {
                        int firstOpenedHeroScene = Client.BattleMgr.GetFirstOpenedHeroScene();
                        if (firstOpenedHeroScene != Client.CurrentScene.ID)
                        {
                            Client.ShowSystemText(EClientText.E_CT_3108);
                            Client.CurrentScene.ID = firstOpenedHeroScene;
                        }
                    }
                    CContainer container = Client.Inventory.GetContainerEx((int)EBagSection.E_BS_INVENTORY);
                    if (container != null && container.GetFreeCount() == 0)
                    {
                        Client.ShowSystemText(EClientText.E_CT_2104);
                    }
                    m_SceneUI.SetActiveRecursively(true);
                    bShowSceneUI = false;
                }
                InitGuide();
                if (m_GuideLabel != null)
                    m_GuideLabel.text = CDataMgr.GetText(EClientText.E_CT_2016);
                if (m_Guide != null && !m_Guide.active)
                    m_Guide.SetActiveRecursively(true);
                break;
            case SceneGuideType.SGT_Mat:
                InitGuide();
                m_GuideLabel.text = CDataMgr.GetText(EClientText.E_CT_2017);
                if (!m_Guide.active)
                    m_Guide.SetActiveRecursively(true);
                break;
            default:
                break;
        }
    }
}
