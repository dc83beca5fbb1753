/*
 * Builds a horizontally paged map of opened battles. Awake creates one page per opened battle id
 * and binds only the current battle's BattleUI. LoadBattleMap then binds at most one more page per
 * call once that page nears the viewport; it runs from Update each frame and before each page
 * turn. MapIndex and m_BattleUIs record which pages are bound. m_MapObj's order is the page order,
 * so page numbers from the turn-page calls and OnTurnStop index into it. ShouldCellVisible
 * activates pages that overlap the clip area and deactivates the rest, and a cache of claimed
 * star-award flags is parsed on enable and cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameBattleMap : MonoBehaviour
{
    public UIPageController m_UIPageController;

    public GameObject m_BattleUIPrefab;

    public GameObject m_SceneUI;

    public GameObject m_PreButton;

    public GameObject m_NextButton;

    public GameObject PlayerName;

    /// <summary>
    /// Guide instance created lazily by GetGuideOb and destroyed in OnDisable, so all callers share
    /// one object for as long as the map stays enabled.
    /// </summary>
    GameObject m_Guide = null;
    

    /// <summary>
    /// Stays -1 until Awake picks either the guide scene's battle type or the last battle; page
    /// turns and NextMap/PreMap update it afterwards.
    /// </summary>
    private int m_CurrentBattleId = -1;
    /// <summary>
    /// Awake overwrites this with the number of opened battles, so the initial 9 holds only before
    /// Awake runs.
    /// </summary>
    int mMaxMapSize = 9;
    public int currentbattle
    {
        get{return m_CurrentBattleId;}
    }

    public int MaxMapSize
    {
        get { return mMaxMapSize; }
        set { mMaxMapSize = value; }
    }

    public UIPanel m_BattlePagePanel;
    List<BattleUI> m_BattleUIs = new List<BattleUI>();
    /// <summary>
    /// CellWidth feeds the clip-border test in LoadBattleMap and ShouldCellVisible, and a third of
    /// it is the minimum offset for lazy binding.
    /// </summary>
    public float CellHeight = 640.0f;
    public float CellWidth = 960.0f;

    /// <summary>
    /// ShowSceneUI is raised with true from both OnEnable and OnDisable; BattleMapActive is a plain
    /// delegate field invoked at the end of OnEnable.
    /// </summary>
    public delegate void OnShowScene(bool bShow);
    public event OnShowScene ShowSceneUI;
    public delegate void OnBattleMapActive();
    public OnBattleMapActive BattleMapActive;

    /// <summary>
    /// Copy of the panel clip rect; after Awake its z holds the widened clip width, which is also
    /// passed when adding pages and used as the load distance limit.
    /// </summary>
    Vector4 range;

    /// <summary>
    /// Battle ids already bound to a BattleUI; LoadBattleMap compares its count with the
    /// opened-battle count to know when nothing is left to bind.
    /// </summary>
    List<int> MapIndex = new List<int>();

    /// <summary>
    /// Pairs a page object with the battle id it shows.
    /// </summary>
    class tmpMapObj
    {
        public GameObject m_GameMap;
        public int MapIdx;
    }
    List<tmpMapObj> m_MapObj = new List<tmpMapObj>();
    
	void Awake ()
	{
        // A guide scene id other than -1 takes priority, and the current battle becomes that
        // scene's battle type from game-scene data.
        if (Client.BattleMgr.GuideScene != -1)
        {
            m_CurrentBattleId = (int)CDataMgr.GameScene.GetData(Client.BattleMgr.GuideScene, WDB_GameSceneField.BattleType);
        }
        else
        {
            m_CurrentBattleId = Client.BattleMgr.LastBattle;
        }
        range = m_BattlePagePanel.clipRange;

        // The clip width keeps a 960-wide page at a 3:2 ratio and grows in proportion on wider
        // screens; for example 1920x1080 gives 1.778, so z = 960*1.778/1.5 + 2 ≈ 1139.8, while
        // narrower screens keep 962.
        float targetWHRate = 1.5f;
        float currrentWHRate = (float)(Screen.width)/(Screen.height);
        if (currrentWHRate >= targetWHRate)
        {
            range.z = 960.0f * (currrentWHRate/targetWHRate) + 2f;
        }
        else
        {
            range.z = (960.0f + 2f) ;
        }
        m_BattlePagePanel.clipRange = range;

        mMaxMapSize = Client.BattleMgr.OpenedBattles.Count;

        foreach (int key in Client.BattleMgr.OpenedBattles)
        {
            tmpMapObj obj = new tmpMapObj();
            // Pages are added in OpenedBattles order, so m_MapObj[i] is page i.
            obj.m_GameMap = UIAddPage.AddOnePage(m_UIPageController, m_BattleUIPrefab, (int)range.z);
            obj.MapIdx = key;
            m_MapObj.Add(obj);

            if (key == m_CurrentBattleId)
            {
                BattleUI battle = obj.m_GameMap.GetComponent<BattleUI>();
                battle.m_BattleID = obj.MapIdx;
                battle.m_GameBattleMap = this;
                // Deactivating and then reactivating makes the page's components run
                // OnDisable/OnEnable again after m_BattleID has been set.
                obj.m_GameMap.SetActiveRecursively(false);
                obj.m_GameMap.SetActiveRecursively(true);
                m_BattleUIs.Add(battle);
                MapIndex.Add(m_CurrentBattleId);
            }
        }
    }

    void OnEnable()
    {
        if(ShowSceneUI != null)
        {
            ShowSceneUI(true);
        }

        // Award flags are loaded first; the call returns at once if the cache is already filled.
        InitClientRoleBattleAwardInfo();
        if (Client.BattleMgr.GuideScene != -1)
        {
            m_CurrentBattleId = (int)CDataMgr.GameScene.GetData(Client.BattleMgr.GuideScene, WDB_GameSceneField.BattleType);
        }
        else
        {
            m_CurrentBattleId = Client.BattleMgr.LastBattle;
        }
        // page counts positions up to the match; if the loop ends without break it equals
        // m_MapObj.Count, which triggers the append below.
        int page = 0;
        foreach (tmpMapObj _obj in m_MapObj)
        {
            if (_obj.MapIdx == m_CurrentBattleId)
            {
                BattleUI battle = _obj.m_GameMap.GetComponent<BattleUI>();
                // A different id means this page exists but was never bound (Awake binds only one
                // page), so it is bound now.
                if (battle.m_BattleID != _obj.MapIdx)
                {
                    battle.m_BattleID = _obj.MapIdx;
                    battle.m_GameBattleMap = this;
                    m_BattleUIs.Add(battle);
                    MapIndex.Add(battle.m_BattleID);
                    //强制刷新地图
                    battle.gameObject.SetActiveRecursively(false);
                    battle.gameObject.SetActiveRecursively(true);
                }
                m_UIPageController.SimulatorOnClickTurnPageImmediately(page);
                break;
            }
            ++page;
        }
        //刷新最近新地图
        if (page == m_MapObj.Count)
        {
            // The current battle id matches no page, so a new page is appended at the end and
            // bound; no page turn is issued for it.
            tmpMapObj _obj = new tmpMapObj();
            _obj.m_GameMap = UIAddPage.AddOnePage(m_UIPageController, m_BattleUIPrefab, (int)range.z);
            _obj.MapIdx = m_CurrentBattleId;
            m_MapObj.Add(_obj);
            BattleUI battle = _obj.m_GameMap.GetComponent<BattleUI>();
            battle.m_BattleID = _obj.MapIdx;
            battle.m_GameBattleMap = this;
            _obj.m_GameMap.SetActiveRecursively(false);
            _obj.m_GameMap.SetActiveRecursively(true);
            m_BattleUIs.Add(battle);
            MapIndex.Add(m_CurrentBattleId);
        }

        if (PlayerName != null && PlayerName.active)
        {
            PlayerName.SetActiveRecursively(false);
        }

        if (BattleMapActive != null)
        {
            BattleMapActive();
        }
    }

    void OnDisable()
    {
        Client.BattleMgr.RefreshStarScene = -1;
        // Clearing the cache lets InitClientRoleBattleAwardInfo parse the award string again on
        // the next enable.
        BattleStarAwardDic.Clear();

        if (m_Guide != null)
        {
            Destroy(m_Guide);
            m_Guide = null;
        }

        if (null != ShowSceneUI)
        {
            ShowSceneUI(true);
        }
    }

    public void LoadBattleMap()
    {
        // Loading stops once as many ids are bound as there are opened battles.
        if (MapIndex.Count == Client.BattleMgr.OpenedBattles.Count)
        {
            return;
        }
        foreach (tmpMapObj _obj in m_MapObj)
        {
            // Page local x plus the controller's local x gives the page's offset after scrolling.
            // Pages nearer than a third of a cell or farther than the clip width minus 2 are
            // skipped.
            float disX = Mathf.Abs(_obj.m_GameMap.transform.localPosition.x + m_UIPageController.transform.localPosition.x);
            float distBorder = 0.0f;
            if(disX < ((int)range.z - 2) && disX > CellWidth /3.0f)
            {
                // Gap between the page's near edge and the clip edge in panel space: |x| -
                // CellWidth/2 - clipWidth/2. For example, x=1000 with widths 960 and 962 gives
                // 1000-480-481 = 39 > 0, so the page does not overlap.
                distBorder = Mathf.Abs(m_BattlePagePanel.transform.InverseTransformPoint(_obj.m_GameMap.transform.position).x) - CellWidth / 2.0f - m_BattlePagePanel.clipRange.z / 2.0f;
                // A page that does not overlap is still accepted when its local x exceeds the
                // controller's absolute offset; otherwise it is skipped.
                if(distBorder <= 0 || _obj.m_GameMap.transform.localPosition.x > Mathf.Abs(m_UIPageController.transform.localPosition.x))
                {
                    ;
                }
                else
                {
                    continue;
                }
                bool loaded = false;
                foreach (int value in MapIndex)
                {
                    if (value == _obj.MapIdx)
                    {
                        // An already-loaded map in range is skipped, so a later unloaded one can
                        // still be bound this frame.
                        loaded = true;
                        break;
                    }
                }
                if (loaded)
                {
                    continue;
                }
                BattleUI battle = _obj.m_GameMap.GetComponent<BattleUI>();
                battle.m_BattleID = _obj.MapIdx;
                battle.m_GameBattleMap = this;
                _obj.m_GameMap.SetActiveRecursively(false);
                _obj.m_GameMap.SetActiveRecursively(true);
                m_BattleUIs.Add(battle);
                MapIndex.Add(_obj.MapIdx);
                // Only one page is bound per call, which spreads the binding cost over frames.
                break;
            }
        }
    }

    void Update()
    {
        LoadBattleMap();
        ShouldCellVisible();
    }

    public void NextMap()
    {
        LoadBattleMap();
        // Only the next consecutive id is tried, and nothing happens if it is not opened; its page
        // is found by searching m_MapObj, because ids and page positions are matched by value.
        int nextBattle = m_CurrentBattleId + 1;
        if (Client.BattleMgr.BattleOpened(nextBattle))
        {
            m_CurrentBattleId = nextBattle;

            for (int i = 0; i < m_MapObj.Count;i++)
            {
                if (m_MapObj[i].MapIdx == m_CurrentBattleId)
                {
                    m_UIPageController.SimulatorOnClickTurnPageWithoutButton(i);
                    break;
                }
            }
        }
    }

    public void PreMap()
    {
        LoadBattleMap();
        // Same as NextMap but one id lower.
        int nextBattle = m_CurrentBattleId - 1;
        if (Client.BattleMgr.BattleOpened(nextBattle))
        {
            m_CurrentBattleId = nextBattle;

            for (int i = 0; i < m_MapObj.Count; i++)
            {
                if (m_MapObj[i].MapIdx == m_CurrentBattleId)
                {
                    m_UIPageController.SimulatorOnClickTurnPageWithoutButton(i);
                    break;
                }
            }
        }
    }

    //翻页完成时会调用这里
    public void OnTurnStop(int page)
    {
        // page must be a valid index into m_MapObj, or this throws.
        tmpMapObj obj = m_MapObj[page];
        
        m_CurrentBattleId = obj.MapIdx;        

        // Each arrow button is shown only when the neighbouring id is opened.
        m_PreButton.SetActiveRecursively(Client.BattleMgr.BattleOpened(m_CurrentBattleId - 1));
        m_NextButton.SetActiveRecursively(Client.BattleMgr.BattleOpened(m_CurrentBattleId + 1));

        Client.BattleMgr.RefreshStarScene = -1;
    }
    /// <summary>
    /// 切换显示状态
    /// </summary>
    public void ShouldCellVisible()
    {
        float distBorder = 0.0f;
        foreach (tmpMapObj _obj in m_MapObj)
        {
            // Uses the same edge-gap formula as LoadBattleMap; zero or less means the page
            // overlaps the clip area and must be active.
            distBorder = Mathf.Abs(m_BattlePagePanel.transform.InverseTransformPoint(_obj.m_GameMap.transform.position).x) - CellWidth / 2.0f - m_BattlePagePanel.clipRange.z / 2.0f;

            if (distBorder <= 0)
            {
                if (!_obj.m_GameMap.active)
                {
                    _obj.m_GameMap.SetActiveRecursively(true);
                }
            }
            else
            {
                //隐藏的时候,地图0的，地图2不隐藏 ; 地图9的，地图10不隐藏
                if ((m_UIPageController.GetLastPage() == 0 && _obj.MapIdx == 1)
                    ||
                    (m_UIPageController.GetLastPage() == m_MapObj.Count - 1 && _obj.MapIdx == m_MapObj.Count))
                {
                    continue;
                }
                if (_obj.m_GameMap.active)
                {
                    _obj.m_GameMap.SetActiveRecursively(false);
                }
            }
        }
    }

    #region 副本奖励
    /// <summary>
    /// Maps each opened battle id to whether its star award is claimed; it is filled only while
    /// empty.
    /// </summary>
    public Dictionary<int, bool> BattleStarAwardDic = new Dictionary<int, bool>();
    void InitClientRoleBattleAwardInfo()
    {
        if (BattleStarAwardDic.Keys.Count > 0)
        {
            return;
        }

        string battle_award = Client.ClientRole.battle_award;
        char c = ',';
        string[] split = null;
        // Parsing happens only when the string starts with a comma; otherwise the cache stays
        // empty and every lookup returns false.
        if (battle_award.StartsWith(","))
        {
            split = battle_award.Split(c);
            if (split != null)
            {
                // Keying opened ids by their decimal string lets each token be matched exactly,
                // and tokens that name no opened battle are ignored; for example ",3,5" with
                // opened {3,4} marks 3 claimed and 4 unclaimed.
                Dictionary<string, int> BattleIDDic = new Dictionary<string, int>();
                foreach (int key in Client.BattleMgr.OpenedBattles)
                {
                    BattleIDDic.Add(key.ToString(), key);
                }
                List<int> IDs = new List<int>();
                foreach (string str in split)
                {
                    if (str != null && BattleIDDic.ContainsKey(str))
                    {
                        int ID = 0;
                        BattleIDDic.TryGetValue(str, out ID);
                        IDs.Add(ID);
                    }
                }
                foreach (int id in Client.BattleMgr.OpenedBattles)
                {
                    bool bFlag = false;
                    foreach (int lock_id in IDs)
                    {
                        if (lock_id == id)
                        {
                            bFlag = true;
                        }
                    }
                    BattleStarAwardDic.Add(id, bFlag);
                    bFlag = false;
                }
            }
            else
            {
                foreach (int key in Client.BattleMgr.OpenedBattles)
                {  
                    BattleStarAwardDic.Add(key, false);
                }
            }

        }
    }

    /// <summary>
    /// Ids missing from the cache, including every id before it is filled, read as false.
    /// </summary>
    public bool ReadClientRoleBattleAwardInfo(int battleID)
    {
        bool bRet = false;
        BattleStarAwardDic.TryGetValue(battleID, out bRet);
        return bRet;
    }

    void GetedStarAward(int idx)
    {
        // The id is marked claimed whether or not it was already present, and the box sprite is updated.
        BattleStarAwardDic[idx] = true;
        // Every page showing this battle id gets the claimed box sprite.
        foreach (tmpMapObj _obj in m_MapObj)
        {
            if (_obj.MapIdx == idx)
            {
                BattleUI battle = _obj.m_GameMap.GetComponent<BattleUI>();
                battle.StarAwardBox.spriteName = "goodbox_no";
            }
        }
    }

    #endregion

    public GameObject GetGuideOb(GameObject m_GuidePrefab)
    {
        GameObject retObj = null;
        // The prefab is used only while no guide exists; later calls return the existing instance
        // whatever prefab is passed.
        if( null == m_Guide )
        {
            m_Guide = Instantiate( m_GuidePrefab ) as GameObject;
        }
        retObj = m_Guide;
        return retObj;
    }
}
