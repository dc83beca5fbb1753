/*
 * Runs a loading screen: before the next scene is entered, it builds a list of asset paths that
 * scene will need, hands that list to the bundle manager to download, and only then loads the
 * scene asynchronously. Start first drops old bundles and frees memory. It then calls LoadAsset,
 * which picks what to gather from Client.NextScene and the current scene type and walks data
 * tables from players, monsters and crosses down through actors, attacks, skills, emitters,
 * bullets and effects, so every gathered path ends up in m_assetList. Download progress arrives
 * through per-item callbacks and the WWW objects kept in prow, and Update shows either that
 * progress or the AsyncOperation progress of the scene load, as m_isLoadingScene chooses. A
 * watchdog shows a retry dialog that returns to login when the summed download progress stops
 * moving for more than 50 seconds, and a heartbeat goes to the server every 5 seconds while the
 * loader lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using net_protocol;

/// <summary>
/// All loader state lives in instance fields, so every gathering method below adds to the same
/// m_assetList, and all of them must finish before LoadAsset hands the list to the bundle manager.
/// </summary>
public class LoaderControl : MonoBehaviour {

    /// <summary>
    /// Scene-load operation created by the Loading coroutine; it is null until that coroutine has
    /// run, so Update checks it before reading its progress.
    /// </summary>
    private AsyncOperation async = null;
    /// <summary>
    /// Progress bar; each frame it gets either m_fJinDu or async.progress, depending on
    /// m_isLoadingScene.
    /// </summary>
    public UISlider UIJingDu;
    /// <summary>
    /// Receives a random tip line from SetText; the side sprites are placed around its printed
    /// width.
    /// </summary>
    public UILabel UIText;
    public UILabel LoadingText;
    public UISprite SpriteLeft;
    public UISprite SpriteRight;
    /// <summary>
    /// Marker that SetStarSlider slides along the bar to match the bar value.
    /// </summary>
    public UISprite SpriteStar;
    /// <summary>
    /// Fraction of bundle items already finished, set by LoadGameHallCallback as index divided by
    /// listCount, so it stays between 0 and 1.
    /// </summary>
    float m_fJinDu;
    /// <summary>
    /// Selects the progress source in Update: true shows scene-load progress only, false shows the
    /// bundle download fraction and rewrites the status text.
    /// </summary>
    bool m_isLoadingScene = false;

	/// <summary>
	/// Every asset path to fetch before the scene switch; the Load methods fill it and LoadAsset
	/// passes it to the bundle manager.
	/// </summary>
	List<string> m_assetList = new List<string>();
	/// <summary>
	/// Cleared only in the battle-scene branch of LoadAsset; LoadAssetHandler sets it again and
	/// CheckLoadAssetEnd reports it.
	/// </summary>
	bool m_bLoadAssetEnd = true;
    /// <summary>
    /// Actor ids that LoadActorAsset checks before parsing an actor row; the list is created on
    /// first use.
    /// </summary>
    List<int> m_LoadedActorList;

    /// <summary>
    /// Local x range of the star marker: 0 percent sits at XLEFT and 100 percent at XRIGHT.
    /// </summary>
    float XLEFT = 14.0F;
    float XRIGHT = 598.0F;
    //新加载
    public WWW curw = null;
    /// <summary>
    /// Every WWW the bundle manager reported for this load; their summed progress feeds the stall
    /// watchdog in checkepro.
    /// </summary>
    public List<WWW> prow = new List<WWW>();
    /// <summary>
    /// Set by the download completion callback; while it is set, Update shows text 6310 instead of
    /// a percentage.
    /// </summary>
    bool mallisok = false;
    public string progresstxt = string.Empty;
    /// <summary>
    /// Base loading message from text id 8353; Update adds the tracked download's percentage after
    /// it.
    /// </summary>
    public string showtxt = string.Empty;
    /// <summary>
    /// Moves the star linearly along the bar and keeps its y and z; for example 0.5 gives 14 + 584
    /// * 0.5 = 306.
    /// </summary>
    private void SetStarSlider(float fPercent)
    {
        float y = SpriteStar.transform.localPosition.y;
        float z = SpriteStar.transform.localPosition.z;
        float x = XLEFT + (XRIGHT - XLEFT) * fPercent;
        SpriteStar.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// Fills the random tip in Awake, so it is already in place when Start runs.
    /// </summary>
    void Awake()
    {
        SetText();
    }

    void Start()
    {
        // Heartbeat: SayAlive fires at once and then every 5 seconds until OnDestroy cancels it.
        InvokeRepeating("SayAlive", 0, 5.0f);

        // Drops every loaded bundle, then unused assets and managed garbage, so the new downloads
        // start with the old scene's memory released; this has to come before LoadAsset, which
        // starts those downloads.
        Singleton<Client>.Instance.BundleManager.DestoryAllBundle(true);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
		
        // Gathers the paths, then starts either the bundle download or, when nothing needs
        // fetching, the scene load itself.
        LoadAsset();

        // Runs after LoadAsset, so when nothing was downloaded it replaces the 6310 text LoadAsset
        // set; Update leaves the label alone in scene-load mode, so this text stays.
        showtxt = Client.GetText(8353);
        LoadingText.text = showtxt;
    }

    void OnDestroy()
    {
        GameObject.Destroy(gameObject);
        // Cancels the heartbeat, so SayAlive is not invoked after the loader is gone.
        CancelInvoke("SayAlive");
    }

    void SayAlive()
    {
        // The alive message is an empty message with only its opcode.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE);
    }
    /// <summary>
    /// 随机加载部分数据
    /// </summary>
    void SetText()
    {
        // With no tip label assigned, the tip and the side-sprite layout are both skipped.
        if (UIText != null)
        {
            int nDialogIndex = 0;
            int nRecordCount = CDataMgr.LoadingText.GetRecordCount();
            // The integer overload of Random.Range leaves out its upper bound, so the row index
            // runs from 1 to nRecordCount - 1.
            int nIndex = UnityEngine.Random.Range(1, nRecordCount);
            WDBSheetLine pLine = CDataMgr.LoadingText.GetData(nIndex);
            // The Dialog column is found by name; a missing row or column leaves the label
            // unchanged.
            if (pLine != null && CDataMgr.LoadingText.GetFieldByName("Dialog", out nDialogIndex))
            {
                string descText = pLine.GetData(nDialogIndex).ToString();
                if (descText != null)
                {
                    UIText.text = descText;
                    // Measures the rendered tip so the side sprites can frame it; the printed size
                    // is multiplied by the font size before the width is used.
                    Vector2 sz = UIText.font.CalculatePrintedSize(UIText.processedText, UIText.lineSpacingY, UIText.supportEncoding) * UIText.font.size;
                    Vector3 pos = Vector3.zero;
                    if (SpriteLeft != null)
                    {
                        pos = SpriteLeft.transform.localPosition;
                        // Treats the label x as the centre of the text and places the left sprite
                        // 20 units past its left edge: a label at x 0 that is 200 wide puts the
                        // sprite at -120.
                        pos.x = UIText.transform.localPosition.x - sz.x * 0.5f - 20.0f; ;
                        SpriteLeft.transform.localPosition = pos;
                    }
                    if (SpriteRight != null)
                    {
                        pos = SpriteRight.transform.localPosition;
                        // Mirrors the left sprite; the same example puts the right sprite at 120.
                        pos.x = UIText.transform.localPosition.x + sz.x * 0.5f + 20.0f;
                        SpriteRight.transform.localPosition = pos;
                    }

                }
            }
        }
    }
	void Update()
    {
        // Scene-load mode moves only the bar and the star; the label keeps the last text that was
        // set.
        if (m_isLoadingScene)
        {
            // async stays null until the Loading coroutine has called LoadLevelAsync, so the first
            // frames after the switch may move nothing.
            if (async != null)
            {
                UIJingDu.sliderValue = async.progress;
                SetStarSlider(async.progress);
            }
        }
        else
        {
            UIJingDu.sliderValue = m_fJinDu;
            SetStarSlider(m_fJinDu);
            // Picks a new tracked download only when there is none or the current one has reached
            // 1, taking the lowest progress below 1: with 1, 0.4 and 0.7 it picks 0.4. If every
            // entry is done, curw keeps its old value.
            if (curw == null || curw.progress == 1)
            {
                float pro = 1;
                foreach (WWW w in prow)
                {
                    if (w != null && w.progress < pro)
                    {
                        curw = w;
                        pro = w.progress;
                    }
                }
            }
            // Sums progress over all non-null downloads, so the total can pass 1: three downloads
            // at 0.5 give 1.5.
            float progressMatch = 0;
            bool getprogress = false;
            foreach (WWW w in prow)
            {
                if (w != null)
                {
                    getprogress = true;
                    progressMatch = progressMatch + w.progress;
                }
            }
            // The watchdog runs only while at least one download is tracked; once ShowloadError
            // has cleared prow, it gets no more values.
            if (getprogress)
            {
                checkepro(progressMatch);
            }
            // Label priority: finished text 6310 first, then the base text with the tracked
            // download's percentage, then the base text alone.
            if (mallisok)
            {
                if (LoadingText != null)
                {
                    LoadingText.text = Client.GetText(6310);
                }
            }
            else if (curw != null)
            {
                // Drops the fraction of a percent: progress 0.456 shows (45%).
                LoadingText.text = showtxt + "(" + ((int)(curw.progress * 100)).ToString() + "%)";
            }
            else
            {
                LoadingText.text = showtxt;
            }
        }
		
    }
    /// <summary>
    /// Gives up on a stalled load: forgets all tracked downloads, resets the bundle manager and
    /// shows a one-button box whose Retry button loads the LoginUI level in the login client state.
    /// </summary>
    void ShowloadError()
    {

        Debug.Log(".....................loading errorEEEEEEEEEEEEEEEEEEE");
        curw = null;
        prow.Clear();
        MessageBox pMessageBox = new MessageBox();
        Singleton<Client>.Instance.BundleManager.Reset();
        pMessageBox.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", string.Empty),
             GameObject.Find("Camera"), delegate()
         {
             Singleton<Client>.Instance.LoadLevel("LoginUI", EClientState.E_CS_Login);
         }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
    }
    /// <summary>
    /// Summed download progress as last seen changing; it is compared at hundredth precision.
    /// </summary>
    float lastProTotal = 0;
    /// <summary>
    /// Seconds passed since that total last changed.
    /// </summary>
    float difftime = 0;
    /// <summary>
    /// Stall watchdog: it compares whole hundredths of the total, so 1.234 and 1.238 both give 123
    /// and count as no change. Each unchanged frame adds Time.deltaTime, and once more than 50
    /// seconds have built up, ShowloadError runs. Any change resets the timer and stores the new
    /// total.
    /// </summary>
    void checkepro(float val)
    {
        if ((int)(lastProTotal * 100) == (int)(val * 100))
        {
            difftime += Time.deltaTime;
            // Time.deltaTime is in seconds, so this limit is 50 seconds without a visible change.
            if (difftime > 50)
            {
                ShowloadError();
            }
        }
        else
        {
            difftime = 0;
            lastProTotal = val;
        }
    }
    /// <summary>
    /// Gathers the three player models that CityControl builds for ids 1 to 3: their run and stand
    /// clips with node effects, body and weapon, then the local role's equipped weapon and body.
    /// These paths go into m_assetList through Add directly, so no duplicate check is made here,
    /// unlike AddLoadAssetList.
    /// </summary>
    void LoadPlayerAsset()//加载主角资源
    {
        for (int i = 1; i <= 3; i++)
        {
            // The Actor id of each model selects the Run and Stand columns in the Actor table.
            ModelPlayer model = CityControl.CreatePlayerModel(i);
			//动画
			string ani = CDataMgr.Actor.GetData(model.Actor, "Run") as string;
			ani = BundleManager.GetDownLoadAssetPath(ani);
			//特效
			List<string> strIds = new List<string>();
			CityControl.GetActorNodeEffect(model.Actor, "Run", strIds);

			string ani2 = CDataMgr.Actor.GetData(model.Actor, "Stand") as string;
			ani2 = BundleManager.GetDownLoadAssetPath(ani2);
			CityControl.GetActorNodeEffect(model.Actor, "Stand", strIds);
			string body = model.Body;
			body = BundleManager.GetDownLoadAssetPath(body);
			string weapon = model.Weapon;
			weapon = BundleManager.GetDownLoadAssetPath(weapon);
			// Each converted path is added only when it is not empty.
			if (ani != string.Empty)
			{
				m_assetList.Add(ani);
			}
			if (ani2 != string.Empty)
			{
				m_assetList.Add(ani2);
			}
			if (body != string.Empty)
			{
				m_assetList.Add(body);
			}
			if (weapon != string.Empty)
			{
				m_assetList.Add(weapon);
			}
			foreach (string assetName in strIds)
			{
				if (assetName != string.Empty)
				{
					m_assetList.Add(assetName);
				}
			}

        }
        string strWeapon = string.Empty;
        string strBody = string.Empty;
        // An empty equip slot, or an item with no Const data, keeps the model name empty, and it
        // is then skipped below.
        CItem pItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (pItem != null && pItem.Const != null)
        {
            strWeapon = pItem.Const.GetEquipModel();

        }
        CItem pItemBody = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (pItemBody != null && pItemBody.Const != null)
        {
            strBody = pItemBody.Const.GetEquipModel();
        }
        strWeapon = BundleManager.GetDownLoadAssetPath(strWeapon);
        strBody = BundleManager.GetDownLoadAssetPath(strBody);

        if (strWeapon != string.Empty)
        {
            m_assetList.Add(strWeapon);
        }
        if (strBody != string.Empty)
        {
            m_assetList.Add(strBody);
        }
    }
	/// <summary>
	/// Chooses what to gather from the lower-cased next scene name, then starts the download or the
	/// scene load. The battle branch picks by current scene type and adds the map, two summary
	/// sounds and the skill icons; the city-like scenes add UI effects, a background prefab, map
	/// trigger effects and player models; the ghost scene adds the equipped ghost's monster clip
	/// and models. Any other scene name gathers nothing and goes straight to loading the scene.
	/// </summary>
	void LoadAsset()
	{
		// ToLower makes the checks below ignore case, so PvpScene matches pvpscene.
		string sceneName = Client.NextScene.ToLower();
		if (sceneName == "pvpscene")
		{
			m_bLoadAssetEnd = false;
			if (Client.CurrentScene.Type == (int)ESceneType.E_PVE_ONE)
            {
                LoadAssetPveOne();
            }
            else if (Client.CurrentScene.Type == (int)ESceneType.E_PVE_MORE)
            {
                LoadAssetPveMore();
            }
            else if (Client.CurrentScene.Type == (int)ESceneType.E_PVPAsync || Client.CurrentScene.Type == (int)ESceneType.E_PVP)
            {
                LoadAssetPvp();
            }
			else if (Client.CurrentScene.Type == (int)ESceneType.E_PVSole)
			{
				LoadAssetSole();
			}
			// The map prefab of the current scene is added in the battle branch whichever scene
			// type matched, or even if none did.
			LoadMap();
			// The two summary sounds are full paths and are added without a duplicate check.
			string itemOffPath = "Assets/Resources/Music/Summary/item_down.wav";
			m_assetList.Add(itemOffPath);
			itemOffPath = "Assets/Resources/Music/Summary/light_short.wav";
			m_assetList.Add(itemOffPath);

            // Each usable skill adds its icon as a .png under the skill icon folder, with no
            // duplicate check.
            ArrayList skillDatas = Client.RoleSkills.GetUsableSkillsToGame();
            foreach (GameUseableSkill skill in skillDatas)
            {
                m_assetList.Add("Assets/Resources/Textures/UI/SkillIcon/" + skill.skill.GetIcon() + ".png");
            }

		}
        else if (sceneName == "gamehall" || sceneName == "gangbattle" || sceneName == "soul")
        {
			// Four UI effect assets are shared by all three city-like scenes.
			string effect = "Assets/Resources/Effects/UI/mouse_effect.asset";
			string progress = "Assets/Resources/Effects/UI/fx_ui_quest_01.asset";
			string progress2 = "Assets/Resources/Effects/UI/fx_ui_quest_02.asset";
			string up = "Assets/Resources/Effects/UI/fx_ui_up_01.asset";
			string map = string.Empty;
			if (sceneName == "gamehall")
			{

				// The background prefab comes from the City row of the current map; gangbattle
				// uses the tower row for the guild id and soul uses the soul city row.
				string strGameHallModel = CDataMgr.City.GetData<string>(Client.CurrentMapID, WDB_CityField.BackGround);
				map = "Assets/Resources/" + strGameHallModel + ".prefab";
				
			}
			else if (sceneName == "gangbattle")
			{
				string strGameHallModel = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.BackGround);
				map = "Assets/Resources/" + strGameHallModel + ".prefab";
			}
            else if (sceneName == "soul")
            {
                string strGameHallModel = CDataMgr.SoulCity.GetData<string>(Client.SoulManager.City, WDB_SoulCityField.BackGround);
                map = "Assets/Resources/" + strGameHallModel + ".prefab";
                // Only the soul scene also adds these two scene effects.
                string trigger = "Assets/Resources/Effects/Scene/fx_mohun_shuaxin.asset";
                m_assetList.Add(trigger);
                trigger = "Assets/Resources/Effects/Scene/fx_mohun_fz.asset";
                m_assetList.Add(trigger);
            }
            
			m_assetList.Add(effect);
			// Trigger effects are added for the current map id in all three city-like scenes.
			GetTriggerAssets(Client.CurrentMapID);
			m_assetList.Add(progress);
			m_assetList.Add(progress2);
			m_assetList.Add(up);
			m_assetList.Add(map);
			// The player models and equipment are added after the map.
			LoadPlayerAsset();
			
		 
        }
        else if (sceneName == "ghost")
        {
            CItem pItem = null;
            // Only an equipped ghost item whose monster has a model adds anything; otherwise the
            // ghost scene gathers nothing and loads the scene straight away.
            pItem = Client.GhostMar.GetEquipGhostItem();
            if (pItem != null)
            {
                int MonsterID = pItem.ConstGhost.GetMonsterID();
                ModelPlayer model = Client.GhostMar.GetMonsterModel(MonsterID);
                if (model != null)
                {
                    string ani = Client.GhostMar.GetActorClipByID(model.Actor);
                    // The clip and both models are converted to download paths and added with no
                    // duplicate check.
                    string aniAniamtor = BundleManager.GetDownLoadAssetPath(ani);

                    string strPlayerBefore = BundleManager.GetDownLoadAssetPath(model.Before);
                    string strPlayerAfter = BundleManager.GetDownLoadAssetPath(model.After);

                    m_assetList.Add(aniAniamtor);
                    m_assetList.Add(strPlayerBefore);
                    m_assetList.Add(strPlayerAfter);
                }
            }
        }
		// An empty list means nothing to download, so the else branch enters scene-load mode at
		// once.
		if (m_assetList.Count > 0)
		{
            mallisok = false;
            // Arguments are the path list, the completion callback, the per-item progress
            // callback, a null, and a callback that passes each WWW so Update can track it.
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependencyPerCallback(m_assetList, (object o) =>
            {
                // On completion the scene load starts, and m_isLoadingScene is set to false here,
                // so Update stays in download mode and, with mallisok now true, shows the finished
                // text.
                StartCoroutine(Loading());
                m_isLoadingScene = false;
                mallisok = true;
            }, LoadGameHallCallback, null, (WWW bconnect) =>
            {
                // Null WWW values are dropped, so prow holds only real download objects.
                if (bconnect != null)
                {
                    prow.Add(bconnect);
                }
            });
		}
		else
		{
            m_isLoadingScene = true;
			// This path starts the coroutine by its name, while the completion callback passes the
			// enumerator.
			StartCoroutine("Loading");
			m_fJinDu = 0;
            if (LoadingText != null)
            {
                LoadingText.text = Client.GetText(6310);
            }
		}
	}

	/// <summary>
	/// Adds the effect of each trigger row whose first map is MapID and whose second map is a
	/// different map. For MapID 5, a row from 5 to 7 is kept, while rows from 5 to 5 and from 6 to
	/// 5 are skipped.
	/// </summary>
	void GetTriggerAssets(int MapID)
	{
		for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
		{
			WDBSheetLine city = CDataMgr.CityTrigger.GetDataByNumber(i);
			int id1 = (int)city.GetData(WDB_CityTriggerField.MapID1);
			int id2 = (int)city.GetData(WDB_CityTriggerField.MapID2);
			if (MapID != id1)
			{
				continue;
			}
			if (id1 == MapID && id2 == MapID)
			{
				continue;
			}
			string trigger = (string)city.GetData(WDB_CityTriggerField.Effect);
			// Effect names become .asset paths under Assets/Resources and are added with no
			// duplicate check.
			trigger = "Assets/Resources/" + trigger + ".asset";
			m_assetList.Add(trigger);
		}
	}

	/// <summary>
	/// Per-item progress from the bundle manager, with index items of listCount finished. 3 of 12
	/// sets m_fJinDu to 0.25; when index reaches listCount, the screen switches to scene-load mode,
	/// clears the fraction and shows the finished text.
	/// </summary>
	void LoadGameHallCallback(object userData, int listCount, int index)
	{
        if (gameObject == null)
        {
            return;
        }
		m_fJinDu = (float)index / (float)listCount;
		// Items before the last one only update the fraction.
		if (index < listCount)
		{
			return;
		}
        m_isLoadingScene = true;
		m_fJinDu = 0;
        if (LoadingText != null)
        {
            LoadingText.text = Client.GetText(6310);
        }
    }

	/// <summary>
	/// Adds the effect named by ReadyEffect.m_effectName, with the usual path conversion and
	/// duplicate check.
	/// </summary>
	void LoadAssetReady()
    {
        AddLoadAssetList(ReadyEffect.m_effectName);
    }

    /// <summary>
    /// Single-player battle: the local role's class, its equipped gear, the scene's monsters and
    /// linked crosses, cross 100 and its chain, the ready effect and, if there is one, the local
    /// fairy.
    /// </summary>
    void LoadAssetPveOne()
    {
        LoadPlayerAsset(Client.ClientRole.occupation);
        LoadRoleEquiping();
        LoadMonsterAsset();
        // Cross id 100 is fixed here; LoadCrossAsset adds nothing if MCross has no row for it.
        LoadCrossAsset(100);
        //加载必要资源
        LoadAssetReady();
        if (Client.FairyMgr != null && Client.FairyMgr.GetFairy() != null)
        {
            LoadFairyAsset(Client.FairyMgr.GetFairy().ID);
        }
    }

    /// <summary>
    /// Multi-player battle: each entry in Client.PlayerList adds its class, body, weapon and first
    /// sprite, followed by the scene's monsters, the ready effect and cross 100. The local role is
    /// not gathered separately in this path.
    /// </summary>
    void LoadAssetPveMore()
    {
        if(Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
			foreach (PlayerAttr attr in Client.PlayerList)
            {
                if (attr != null)
                {
                    LoadPlayerAsset(attr.occupation);
                    LoadEquipAsset(attr.body, attr.weapon);
                    // Only the first sprite id of each player is used.
                    if(attr.sprites.Count > 0)
                    {
                        LoadFairyAsset(attr.sprites[0]);
                    }
                }
            }
        }
        LoadMonsterAsset();
        LoadAssetReady();
        LoadCrossAsset(100);
    }
	/// <summary>
	/// Adds the local role first when the scene type is E_PVSole, then the SoulManager's own soul
	/// monster and each monster in its list.
	/// </summary>
	void LoadAssetSole()
	{
		if (Client.CurrentScene.Type == (int)ESceneType.E_PVSole)
		{
			LoadPlayerAsset(Client.ClientRole.occupation);
			LoadRoleEquiping();
			if (Client.FairyMgr != null && Client.FairyMgr.GetFairy() != null)
			{
				LoadFairyAsset(Client.FairyMgr.GetFairy().ID);
			}
		}
		// LoadMonsterAsset ignores monster ids of 0 or below.
		LoadMonsterAsset(Client.SoulManager.SoulID);
		for (int i = 0; i < Client.SoulManager.MonsterList.Count; i++)
		{
			LoadMonsterAsset(Client.SoulManager.MonsterList[i].MonsterID);
		}
	}
    /// <summary>
    /// The local role is added only for E_PVP; for E_PVPAsync only the players in PlayerList are
    /// gathered.
    /// </summary>
    void LoadAssetPvp()
    {
        if (Client.CurrentScene.Type == (int)ESceneType.E_PVP)
        {
            LoadPlayerAsset(Client.ClientRole.occupation);
            LoadRoleEquiping();
            if (Client.FairyMgr != null && Client.FairyMgr.GetFairy() != null)
            {
                LoadFairyAsset(Client.FairyMgr.GetFairy().ID);
            }
        }
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            foreach (net_protocol.PlayerAttr attr in Client.PlayerList)
            {
                if (attr != null)
                {
                    LoadPlayerAsset(attr.occupation);
                    LoadEquipAsset(attr.body, attr.weapon);
                    if (attr.sprites.Count > 0)
                    {
                        LoadFairyAsset(attr.sprites[0]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ids of 0 or below count as empty slots and are skipped; GetEquipName can still return null,
    /// which AddLoadAssetList ignores.
    /// </summary>
    void LoadEquipAsset(int body, int swepon)
    {
        if (body > 0)
        {
            AddLoadAssetList(GetEquipName(body));
        }
        if (swepon > 0)
        {
            AddLoadAssetList(GetEquipName(swepon));
        }
    }

    /// <summary>
    /// Returns the Model column of the Equip row as text, or null when the id is not positive, the
    /// table is missing or it has no Model column.
    /// </summary>
    public string GetEquipName(int equipId)
    {
        if (equipId > 0 && CDataMgr.Equip != null)
        {
            int col = 0;
            if (CDataMgr.Equip.GetFieldByName("Model", out col))
            {
                return CDataMgr.Equip.GetData(equipId).GetData(col).ToString();
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the local role's equipped weapon and body models; empty slots and items with no Const
    /// data add nothing.
    /// </summary>
    void LoadRoleEquiping()
    {
        CItem pItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (pItem != null && pItem.Const != null)
        {
            AddLoadAssetList(pItem.Const.GetEquipModel());
        }
        CItem pItemBody = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (pItemBody != null && pItemBody.Const != null)
        {
            AddLoadAssetList(pItemBody.Const.GetEquipModel());
        }
    }

    /// <summary>
    /// Actor ids of 0 or below are ignored, and an id already in m_LoadedActorList is not parsed
    /// again.
    /// </summary>
    void LoadActorAsset(int actor)
    {
        if (actor > 0)
        {
            if (m_LoadedActorList == null)
            {
                m_LoadedActorList = new List<int>();
            }
            if (!m_LoadedActorList.Contains(actor))
            {
                LoadParseActorAsset(actor);
            }
        }
    }

    /// <summary>
    /// Looks up the monster lists for the current scene, passing its id as both arguments; each
    /// entry of the first list is loaded as a monster and each entry of the second as a cross. A
    /// false return adds nothing.
    /// </summary>
    void LoadMonsterAsset()
    {
        List<MonsterInfo> currrs;
        List<MonsterInfo> nextrs;
        if (Client.FetchMonsterListBySceneID(Client.CurrentScene.ID, Client.CurrentScene.ID, out currrs, out nextrs))
        {
            for (int i = 0; i < currrs.Count; ++i )
            {
                MonsterInfo mon = currrs[i];
                if (mon != null)
                {
                	LoadMonsterAsset(mon.ID);
                }
            }
            if (nextrs != null)
            {
                for (int i = 0; i < nextrs.Count; ++i)
                {
                    MonsterInfo cross = nextrs[i];
                    if (cross != null)
                    {
                        LoadCrossAsset(cross.ID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows one Monsters row: its actor, skills and attacks, the Before and After assets, and an
    /// optional sound made into a .wav path under Assets/Resources. Each missing column is skipped
    /// on its own.
    /// </summary>
    void LoadMonsterAsset(int monster)
    {
        if (monster > 0)
        {
            int textAddr = 0;
            WDBSheetLine mon = CDataMgr.Monsters.GetData(monster);
            if(mon != null)
            {
                if(CDataMgr.Monsters.GetFieldByName("Actor", out textAddr))
                {
                    LoadActorAsset(mon.GetData<int>(textAddr));
                }
                if(CDataMgr.Monsters.GetFieldByName("Skill_Ids", out textAddr))
                {
                    LoadSkillsAsset(mon.GetData<string>(textAddr));
                }
                if(CDataMgr.Monsters.GetFieldByName("Attack_Ids", out textAddr))
                {
                    LoadAttacksAsset(mon.GetData<string>(textAddr));
                }
                if (CDataMgr.Monsters.GetFieldByName("Before", out textAddr))
                {
                    AddLoadAssetList(mon.GetData<string>(textAddr));
                }
                if (CDataMgr.Monsters.GetFieldByName("After", out textAddr))
                {
                    AddLoadAssetList(mon.GetData<string>(textAddr));
                }
				if (CDataMgr.Monsters.GetFieldByName("down", out textAddr))
				{
					string itemOffPath = mon.GetData<string>(textAddr);
					// An empty down value adds no sound; the path is already complete, so
					// AddAssetToList is used and no download-path conversion is done.
					if (itemOffPath.Length > 0)
					{
						AddAssetToList("Assets/Resources/" + itemOffPath + ".wav");
					}
				}
            }
        }
    }

    /// <summary>
    /// Follows one MCross row: the model actor, the effect, the Before and After assets, then up to
    /// three outgoing links, each a type and a target id. A missing row stops it here.
    /// </summary>
    void LoadCrossAsset(int id)
    {
        if (id > 0)
        {
            int textAddr = 0;
            WDBSheetLine cross = CDataMgr.MCross.GetData(id);
            if (cross == null)
            {
                return;
            }
            if (CDataMgr.MCross.GetFieldByName("Model", out textAddr))
            {
                LoadActorAsset(int.Parse(cross.GetData(textAddr).ToString()));
            }
            if (CDataMgr.MCross.GetFieldByName("Effect", out textAddr))
            {
                LoadEffectAsset(int.Parse(cross.GetData(textAddr).ToString()));
            }
            if (CDataMgr.MCross.GetFieldByName("Before", out textAddr))
            {
                AddLoadAssetList(cross.GetData(textAddr).ToString());
            }
            if (CDataMgr.MCross.GetFieldByName("After", out textAddr))
            {
                AddLoadAssetList(cross.GetData(textAddr).ToString());
            }
            int type = 0;
            int nexid = 0;
            // If an OutType column exists but its Out column does not, nexid stays 0 and
            // LoadCrossNextAsset does nothing.
            if (CDataMgr.MCross.GetFieldByName("OutType_1", out textAddr))
            {
                type = int.Parse(cross.GetData(textAddr).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_1", out textAddr))
                {
                    nexid = int.Parse(cross.GetData(textAddr).ToString());
                }
                LoadCrossNextAsset(type, nexid);
            }
            // Reset so that values from one link never carry over into the next.
            type = 0;
            nexid = 0;
            if (CDataMgr.MCross.GetFieldByName("OutType_2", out textAddr))
            {
                type = int.Parse(cross.GetData(textAddr).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_2", out textAddr))
                {
                    nexid = int.Parse(cross.GetData(textAddr).ToString());
                }
                LoadCrossNextAsset(type, nexid); 
            }
            type = 0;
            nexid = 0;
            if (CDataMgr.MCross.GetFieldByName("OutType_3", out textAddr))
            {
                type = int.Parse(cross.GetData(textAddr).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_3", out textAddr))
                {
                    nexid = int.Parse(cross.GetData(textAddr).ToString());
                }
                LoadCrossNextAsset(type, nexid);
            }
        }
    }

    /// <summary>
    /// Follows a cross link by type: 1 loads another cross and 2 a monster. Any other type, or a
    /// type or id of 0 or below, ends the chain; cross links recurse back through LoadCrossAsset.
    /// </summary>
    void LoadCrossNextAsset(int type, int id)
    {
        if (type > 0 && id > 0)
        {
            if (type == 1)
            {
                LoadCrossAsset(id); 
            }
            else if (type == 2)
            {
                LoadMonsterAsset(id);
            }
        }
    }

    /// <summary>
    /// Reads every clip column of one Actor row and the effect ids beside each. Clip names go
    /// through AddLoadAssetList and effect ids through LoadEffectAsset, and each Attack and Cast
    /// clip also brings in the bullets named in its clip XML through LoadActionEmitter. Each column
    /// has its own name lookup, so a table without that column just skips it.
    /// </summary>
    void LoadParseActorAsset(int actor)
    {
        if (actor > 0 && CDataMgr.Actor != null)
        {
            int textAddr = 0;
            WDBSheetLine pActor = CDataMgr.Actor.GetData(actor);
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Win", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            // Effect columns are read with int.Parse, so they must hold whole numbers;
            // LoadEffectAsset ignores a value of 0.
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Win_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Swim", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Swim_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Enter", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Enter_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Interim", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Interim_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Ready", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Ready_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Stand", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Stand_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Intermission", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Intermission_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Walk", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Walk_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Run", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Run_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Flash", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Flash_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Fast", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Fast_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Dead", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Dead_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Fly", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Fly_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Wound", out textAddr))
            {
                AddLoadAssetList(pActor.GetData(textAddr).ToString());
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Wound_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            // Attack and Cast clips have three effect slots each and may fire bullets, so their
            // clip names also go to LoadActionEmitter.
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_01", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_01_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_01_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_01_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_02", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_02_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_02_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_02_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_03", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_03_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_03_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_03_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_04", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_04_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_04_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Attack_04_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_01", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_01_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_01_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_01_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_02", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_02_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_02_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_02_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_03", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_03_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_03_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_03_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_04", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_04_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_04_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_04_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_05", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_05_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_05_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_05_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_06", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_06_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_06_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_06_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_07", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_07_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_07_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_07_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_08", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_08_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_08_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_08_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }

            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_09", out textAddr))
            {
                string action = pActor.GetData(textAddr).ToString();
                AddLoadAssetList(action);
                LoadActionEmitter(action);
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_09_Effect_01", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_09_Effect_02", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
            if (pActor != null && CDataMgr.Actor.GetFieldByName("Cast_09_Effect_03", out textAddr))
            {
                LoadEffectAsset(int.Parse(pActor.GetData(textAddr).ToString()));
            }
        }
    }

    /// <summary>
    /// Finds the clip by name in the XClipBullet clip map. Null, empty and "0" names are skipped,
    /// and a node is used only when it is a Clip element whose name attribute matches the key.
    /// </summary>
    void LoadActionEmitter(string actionName)
    {
        if(actionName != null && actionName != string.Empty && actionName != "0")
        {
            if(CXmlDataMgr.XClipBullet != null && CXmlDataMgr.XClipBullet.ClipNodes != null
                 && CXmlDataMgr.XClipBullet.ClipNodes.ContainsKey(actionName))
            {
                XmlNode xnode = CXmlDataMgr.XClipBullet.ClipNodes[actionName];
                if (xnode != null && xnode.Name == "Clip")
                {
                    string name = xnode.Attributes["name"].Value;
                    if (name == actionName)
                    {
                        LoadActionEmitterByClipNode(xnode);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each direct Bullet child of the clip passes its id attribute to LoadEmitterAsset; other
    /// child elements are ignored.
    /// </summary>
    void LoadActionEmitterByClipNode(XmlNode xclip)
    {
        foreach (XmlNode node in xclip.ChildNodes)
        {
            if (node != null && node.Name == "Bullet")
            {
                LoadEmitterAsset(int.Parse(node.Attributes["id"].Value));
            }
        }
    }

    /// <summary>
    /// Maps a profession to a Players row through Client.GetPlayerByProfession, then follows that
    /// row: actor, attacks, skills, weapon and body models, and an optional .wav sound.
    /// </summary>
    void LoadPlayerAsset(int profession)
    {
        int occ = Client.GetPlayerByProfession(profession);
        if (occ > 0)
        {
            int col = 0;
            WDBSheetLine pPlayer = CDataMgr.Players.GetData(occ);
            if (pPlayer != null)
            {
                if(CDataMgr.Players.GetFieldByName("Actor", out col))
                {
                    LoadActorAsset(pPlayer.GetData<int>(col));
                }
                if(CDataMgr.Players.GetFieldByName("Attack_Ids", out col))
                {
                    LoadAttacksAsset(pPlayer.GetData<string>(col));
                }
                if(CDataMgr.Players.GetFieldByName("Skill_Ids", out col))
                {
                    LoadSkillsAsset(pPlayer.GetData<string>(col));
                }
                if(CDataMgr.Players.GetFieldByName("Weapon", out col))
                {
					AddLoadAssetList(pPlayer.GetData<string>(col));
                }
                if(CDataMgr.Players.GetFieldByName("Body", out col))
                {
					AddLoadAssetList(pPlayer.GetData<string>(col));
                }

				if (CDataMgr.Players.GetFieldByName("down", out col))
				{
					string itemOffPath = pPlayer.GetData<string>(col);
					if (itemOffPath.Length > 0)
					{
						AddAssetToList("Assets/Resources/" + itemOffPath + ".wav");
					}
				}
            }
        }
    }

    /// <summary>
    /// Splits a ';' list and loads each attack; LoadAttackAsset ignores the zeros that empty
    /// segments produce.
    /// </summary>
    void LoadAttacksAsset(string attackIds)
    {
        if (attackIds != null)
        {
            int[] ids = ParseIds(attackIds);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    LoadAttackAsset(id);
                }
            }
        }
    }

    /// <summary>
    /// Follows one Attacks row to its emitter.
    /// </summary>
    void LoadAttackAsset(int attack)
    {
        if (attack > 0)
        {
            int col = 0;
            WDBSheetLine attacks = CDataMgr.Attacks.GetData(attack);
            if (attacks != null)
            {
                if(CDataMgr.Attacks.GetFieldByName("Emitter_Id", out col))
                {
                    LoadEmitterAsset(int.Parse(attacks.GetData(col).ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Follows one MEmitters row to its two bullet slots; a 0 in a slot is ignored.
    /// </summary>
    void LoadEmitterAsset(int emitter)
    {
        if (emitter > 0)
        {
            int col = 0;
            WDBSheetLine emitters = CDataMgr.MEmitters.GetData(emitter);
            if (emitters != null)
            {
                if(CDataMgr.MEmitters.GetFieldByName("Bullet_Id_1", out col))
                {
                    LoadBulletAsset(int.Parse(emitters.GetData(col).ToString()));
                }
                if(CDataMgr.MEmitters.GetFieldByName("Bullet_Id_2", out col))
                {
                    LoadBulletAsset(int.Parse(emitters.GetData(col).ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Splits a ';' list and loads each skill, ignoring zeros as LoadAttacksAsset does.
    /// </summary>
    void LoadSkillsAsset(string skillIds)
    {
        if (skillIds != null)
        {
            int[] ids = ParseIds(skillIds);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    LoadSkillAsset(id);
                }
            }
        }
    }

    /// <summary>
    /// Follows one SkillInitiatives row: the end effect, the emitter, then the buffer scan.
    /// </summary>
    void LoadSkillAsset(int skill)
    {
        if (skill > 0)
        {
            int paramVal = 0;
            int col = 0;
            int buffKnd = 0;
            WDBSheetLine pData = CDataMgr.SkillInitiatives.GetData(skill);
            if (pData != null)
            {
                if(CDataMgr.SkillInitiatives.GetFieldByName("EndEffect_Id", out col))
                {
                    LoadEffectAsset(int.Parse(pData.GetData(col).ToString()));
                }               
                if(CDataMgr.SkillInitiatives.GetFieldByName("Emitter_Id", out col))
                {
                    LoadEmitterAsset(int.Parse(pData.GetData(col).ToString()));
                }
            }
            // Reads Buffer_1 to Buffer_3 in order until one equals 10000, and each read also takes
            // Param_1_2, which is the same column for all three. With Buffer_1 = 5 and Buffer_2 =
            // 10000, the scan stops after Buffer_2 and loads Param_1_2 as an effect id; if no
            // buffer is 10000, nothing more is added.
            if (buffKnd != 10000 && pData != null
                    && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_1", out col))
            {
                buffKnd = int.Parse(pData.GetData(col).ToString());
                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(pData.GetData(col).ToString());
                }
            }
            if (buffKnd != 10000 && pData != null
                           && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_2", out col))
            {
                buffKnd = int.Parse(pData.GetData(col).ToString());
                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(pData.GetData(col).ToString());
                }
            }
            if (buffKnd != 10000 && pData != null
                           && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_3", out col))
            {
                buffKnd = int.Parse(pData.GetData(col).ToString());
                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(pData.GetData(col).ToString());
                }
            }
            if (buffKnd == 10000)
            {
                LoadEffectAsset(paramVal);
            }
        }
    }

    /// <summary>
    /// Follows one MBullets row: three effect ids, the Next emitter, and the same 10000 buffer scan
    /// as LoadSkillAsset.
    /// </summary>
    void LoadBulletAsset(int bullet)
    {
        if (bullet > 0)
        {
            int paramVal = 0;
            int col = 0;
            int buffKnd = 0;
            WDBSheetLine bullets = CDataMgr.MBullets.GetData(bullet);
            if (bullets != null)
            {
                if(CDataMgr.MBullets.GetFieldByName("Effect_Id", out col))
                {
                    LoadEffectAsset(int.Parse(bullets.GetData(col).ToString()));
                }
                if(CDataMgr.MBullets.GetFieldByName("UA_Effect_Id", out col))
                {
                    LoadEffectAsset(int.Parse(bullets.GetData(col).ToString()));
                }
                if(CDataMgr.MBullets.GetFieldByName("End_Effect_Id", out col))
                {
                    LoadEffectAsset(int.Parse(bullets.GetData(col).ToString()));
                }
                // Next is read as an emitter id, so emitter and bullet rows can chain through each
                // other.
                if(CDataMgr.MBullets.GetFieldByName("Next", out col))
                {
                    LoadEmitterAsset(int.Parse(bullets.GetData(col).ToString()));
                }
            }
            if (buffKnd != 10000 && bullets != null
                && CDataMgr.MBullets.GetFieldByName("Buffer_1", out col))
            {
                buffKnd = int.Parse(bullets.GetData(col).ToString());
                if (CDataMgr.MBullets.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(bullets.GetData(col).ToString());
                }
            }
            if (buffKnd != 10000 && bullets != null
                  && CDataMgr.MBullets.GetFieldByName("Buffer_2", out col))
            {
                buffKnd = int.Parse(bullets.GetData(col).ToString());
                if (CDataMgr.MBullets.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(bullets.GetData(col).ToString());
                }
            }
            if (buffKnd != 10000 && bullets != null
                           && CDataMgr.MBullets.GetFieldByName("Buffer_3", out col))
            {
                buffKnd = int.Parse(bullets.GetData(col).ToString());
                if (CDataMgr.MBullets.GetFieldByName("Param_1_2", out col))
                {
                    paramVal = int.Parse(bullets.GetData(col).ToString());
                }
            }
            if (buffKnd == 10000)
            {
                LoadEffectAsset(paramVal);
            }
        }
    }

    /// <summary>
    /// Follows one MFairys row: its effect id and its Stand, Run and Action clips.
    /// </summary>
    void LoadFairyAsset(int id)
    {
        if (id > 0)
        {
            int textAddr = 0;
            WDBSheetLine fairy = CDataMgr.MFairys.GetData(id);
            if (fairy != null)
            {
                if(CDataMgr.MFairys.GetFieldByName("Effect", out textAddr))
                {
                    LoadEffectAsset(int.Parse(fairy.GetData(textAddr).ToString()));
                }
                if(CDataMgr.MFairys.GetFieldByName("Stand", out textAddr))
                {
                    AddLoadAssetList(fairy.GetData(textAddr).ToString());
                }
                if(CDataMgr.MFairys.GetFieldByName("Run", out textAddr))
                {
                    AddLoadAssetList(fairy.GetData(textAddr).ToString());
                }
                if(CDataMgr.MFairys.GetFieldByName("Action", out textAddr))
                {
                    AddLoadAssetList(fairy.GetData(textAddr).ToString());
                }
            }
        }
    }

    /// <summary>
    /// Turns an Effects row id into its Name column and adds it to the list; ids of 0 or below and
    /// missing rows add nothing.
    /// </summary>
    void LoadEffectAsset(int effect)
    {
        if (effect > 0)
        {
            int textAddr = 0;
            WDBSheetLine effects = CDataMgr.Effects.GetData(effect);
            if (effects != null)
            {
                if(CDataMgr.Effects.GetFieldByName("Name", out textAddr))
                {
                    AddLoadAssetList(effects.GetData(textAddr).ToString());
                }
            }
        }
    }

    /// <summary>
    /// Main adder for names from the tables: it skips null and "0", converts the name to a download
    /// path, and adds it only if no existing entry matches without regard to case, so Effects/Fx
    /// and effects/fx count as one. The check scans the whole list for each add.
    /// </summary>
    void AddLoadAssetList(string asset)
    {
        if (asset != null && asset != "0")
        {
            asset = BundleManager.GetDownLoadAssetPath(asset);
            bool isHas = false;
            foreach (string assetData in m_assetList)
            {
                if (assetData.ToLower() == asset.ToLower())
                {
                    isHas = true;
                    break;
                }
            }
            if (!isHas)
            {
                m_assetList.Add(asset);
            }
        }
    }
	/// <summary>
	/// For paths the caller has already built: no conversion, empty strings are skipped, and
	/// duplicates are checked without regard to case, as in AddLoadAssetList.
	/// </summary>
	void AddAssetToList(string asset)
	{
		if (asset.Length > 0)
		{
			bool isHas = false;
			foreach (string assetData in m_assetList)
			{
				if (assetData.ToLower() == asset.ToLower())
				{
					isHas = true;
					break;
				}
			}
			if (!isHas)
			{
				m_assetList.Add(asset);
			}
		}
	}

    /// <summary>
    /// Wraps a map name as a .prefab path under Assets/Resources; unlike the two adders above, its
    /// duplicate check is case-sensitive.
    /// </summary>
    void AddLoadMapAssetList(string asset)
    {
        if (asset != null && asset != string.Empty && asset != "0")
        {
            asset = "Assets/Resources/" + asset + ".prefab";
            if (!m_assetList.Contains(asset))
            {
                m_assetList.Add(asset);
            }
        }
    }

    /// <summary>
    /// Adds the Map prefab from the GameScene row of the current scene.
    /// </summary>
    void LoadMap()
    {
        if (CDataMgr.GameScene != null)
        {
            int col = 0;
            WDBSheetLine map = CDataMgr.GameScene.GetData(Client.CurrentScene.ID);
            if (map != null && CDataMgr.GameScene.GetFieldByName("Map", out col))
            {
                // name here is the inherited UnityEngine.Object.name, so this assignment also
                // renames the loader's GameObject to the map name.
                name = map.GetData(col).ToString();
                if (name != null && name != string.Empty)
                {
                    AddLoadMapAssetList(name);
                }
            }
        }
    }

    /// <summary>
    /// Overload that takes the map name directly.
    /// </summary>
    void LoadMap(string name)
    {
        if (name != null && name != string.Empty)
        {
            AddLoadMapAssetList(name);
        }
    }

    /// <summary>
    /// Splits on ';' into ints. Empty segments stay 0, so "101;;205" gives 101, 0, 205, and an
    /// empty string gives a single 0; a segment that is not a number makes int.Parse throw.
    /// </summary>
    int[] ParseIds(string values)
    {
        char[] chs = new char[] { ';' };
        if (values != null)
        {
            string[] datas = values.Split(chs);
            if (datas != null && datas.Length > 0)
            {
                int[] rs = new int[datas.Length];
                for (int i = 0; i < datas.Length; i++)
                {
                    string val = datas[i];
                    if (val != null && val != string.Empty)
                    {
                        rs[i] = int.Parse(val);
                    }
                }
                return rs;
            }
        }
        return null;
    }

    /// <summary>
    /// Completion handler that sets the flag CheckLoadAssetEnd reports.
    /// </summary>
    void LoadAssetHandler(object obj)
    {
        m_bLoadAssetEnd = true;
    }

    bool CheckLoadAssetEnd()
    {
        return m_bLoadAssetEnd;
    }

    /// <summary>
    /// Starts the async load of Client.NextScene and keeps the operation in async so Update can
    /// show its progress; with no scene name it ends without loading anything.
    /// </summary>
    IEnumerator Loading()
    {
        if (Client.NextScene != null && Client.NextScene != string.Empty)
        {
            async = Application.LoadLevelAsync(Client.NextScene);
            yield return async;
        }
    }

	/// <summary>
	/// 载入PVP怪物动作
	/// </summary>
	void LoadSoleAnim(int MonsterID)
	{
		// Adds only the Stand clip of the monster's actor; a missing monster row returns at once.
		WDBSheetLine pMonsterLine = CDataMgr.Monsters.GetData(MonsterID);
		if (pMonsterLine == null)
		{
			return;
		}
		int ActorID = -1;
		string strName = string.Empty;
		string strAnimStand = string.Empty;
		string strEffect0 = string.Empty;
		string strEffect1 = string.Empty;
		int iIndex = 0;
		if (CDataMgr.Monsters.GetFieldByName("Name", out iIndex))
		{
			strName = pMonsterLine.GetData<string>(iIndex);		
		}
		if (CDataMgr.Monsters.GetFieldByName("Actor", out iIndex))
		{
			ActorID = pMonsterLine.GetData<int>(iIndex);
			WDBSheetLine pPlayLine = CDataMgr.Actor.GetData(ActorID);
			if (pPlayLine != null)
			{
				if (CDataMgr.Actor.GetFieldByName("Stand", out iIndex))
				{
					strAnimStand = pPlayLine.GetData<string>(iIndex);
				}
			
				AddLoadAssetList(strAnimStand);
			}
		}
		
	}
	/// <summary>
	/// 载入所有pvp怪物动作
	/// </summary>
	void LoadAllSoleAnim()
	{
		// Walks every Ghost row by position and loads the full monster assets for its MonsterID,
		// not only the stand clip.
		int totalCount = CDataMgr.Ghost.GetRecordCount();
		for (int i = 0; i < totalCount; i++)
		{
			WDBSheetLine pGhostLine = CDataMgr.Ghost.GetDataByNumber(i);
			if (pGhostLine != null)
			{
				int nMonsterID = pGhostLine.GetData<int>(WDB_GhostField.MonsterID);
				LoadMonsterAsset(nMonsterID);
			}
		}
	}

}
