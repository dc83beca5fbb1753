/*
 * Runs the city hall scene. On start it loads the current map's background level, creates the
 * local player, and builds NPCs and map triggers from data tables. Other players and activity
 * monsters are spawned later, once the local player's assets and the bottom-left UI are ready.
 * Most objects start with a default clip from Resources and get their real clips in a callback
 * after BundleManager finishes downloading the bundles; each callback first checks that this
 * component still exists. LateUpdate turns mouse input into a target selection or a direct walk,
 * and on arrival it sends OnClick to the target and raises ReachNPC. Client events subscribed in
 * Awake update equipment, fairies, stats, visibility and the player lists.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CityControl : MonoBehaviour 
{
    public static readonly float touchDiff = 10000;
    /// <summary>
    /// Vertical gap, in scene units, between a target and the point the player walks to. MoveTo
    /// subtracts it from the target's y, and LateUpdate tests arrival against the same offset, so
    /// both change together.
    /// </summary>
    public static readonly float NPCTOPLAYERDIS = 50;
    /// <summary>
    /// Width and height of the click box that InitBtn gives to NPCs, soul NPCs and triggers.
    /// Monsters get BOUNDSIZE-50, which is 150 by 150.
    /// </summary>
    public static readonly float BOUNDSIZE      = 200;

    /// <summary>
    /// Raised from LateUpdate after the player has arrived under the chosen target and OnClick has
    /// been sent to it.
    /// </summary>
    public delegate void OnReachNPC();
    public event OnReachNPC ReachNPC;

    /// <summary>
    /// Other players' objects keyed by role id. InitNetPlayer fills it, and DestroyPlayer,
    /// DestroyNetPlayer and DestroyAllPlayer empty it. The local player is held separately in
    /// m_Player.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_NetPlayers = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// NPC objects keyed by the NPC table id. InitNpcCallback looks NPCs up here to hand them their
    /// downloaded clips.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_Npcs = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Trigger objects keyed by trigger id, filled by InitCityTrigger and emptied only by
    /// DestroyAllPlayer.
    /// </summary>
    private Dictionary<long, ModelGameObject> m_Triggers = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Activity monsters (ModelGameObject entries) added by the CreateMonster coroutine. Emptied
    /// when the battle activity ends and in DestroyAllPlayer.
    /// </summary>
    private ArrayList m_Monster = new ArrayList();
    protected ModelGameObject m_Player;
    /// <summary>
    /// Scale that CreatePlayer sets on every player's action control.
    /// </summary>
    private const float SIZESCALE = 0.9f;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Both static accessors return it, so it is null before
    /// Awake and after the scene object is destroyed.
    /// </summary>
    public static CityControl mSelf;
    public Vector3 m_vInitPosition = Vector3.zero;
    /// <summary>
    /// Lazily created cache of models per profession model id, used by GetPlayerModel.
    /// CreatePlayerModel bypasses it and builds a fresh model on each call.
    /// </summary>
    private Dictionary<int, ModelPlayer> m_dPlayerModels;

    /// <summary>
    /// Model id of the local player's profession. DoStart recomputes it from the role's occupation
    /// before the local player is built.
    /// </summary>
    public int m_iProSessionId = 1;

    private int m_iSceneType = 0;

    /// <summary>
    /// GetEquipName keeps one remembered id/name pair per slot: m_sBody/m_iBodyId for type 0 and
    /// m_sWeapon/m_iWeaponId for other types.
    /// </summary>
    private string m_sBody = string.Empty;
    private string m_sWeapon = string.Empty;
    private int m_iBodyId = 0;
    private int m_iWeaponId = 0;
    
    public Camera mCamera2D;
    public Camera mUICamera;
    public UIPrefabDummy NpcDlg;
    public GameObject NamePrefab;
    public GameObject NpcNamePrefab;
    public GameObject RankVipPrefab;
    public GameObject LeftBottom;
    /// <summary>
    /// Marker placed at the clicked destination by ShowCursorEffect and hidden once the player
    /// stops.
    /// </summary>
    public CityObject MouseEffect;	
	/// <summary>
	/// Walkable rectangle copied from LevelMgr in DoStart. GetValidPos clamps every move target to
	/// it.
	/// </summary>
	protected MoveRange mMoveRange;
    /// <summary>
    /// Set at the end of DoStart. Update consumes it on the next frame to build the local player's
    /// animation tree and resume any pending destination, then clears it.
    /// </summary>
    protected bool m_inited = false;
    /// <summary>
    /// Becomes true once InitBaseAssest has built the local player's tree. Until then LateUpdate
    /// and OnDoCityHideNetPlayer do not spawn other players.
    /// </summary>
    private bool m_assetDownLoadOver = false;
    
    /// <summary>
    /// Hit-test boxes (GameHallBtn) for NPCs, soul NPCs and monsters. m_TriggerBtnList holds the
    /// trigger boxes. Both are cleared in DestroyAllPlayer.
    /// </summary>
    protected ArrayList m_NpcBtnList = new ArrayList();
    protected ArrayList m_TriggerBtnList = new ArrayList();
    /// <summary>
    /// While true and a target is already chosen, a new press keeps that target: SetChoosed returns
    /// at once, and LateUpdate neither clears the choice nor starts a ground move.
    /// </summary>
    private bool m_bDirect = false;
    /// <summary>
    /// True while other players still need spawning. LateUpdate spawns them when LeftBottom is
    /// active and local assets are ready, then clears it; OnDoCityEnterNotify sets it again when
    /// the UI is hidden.
    /// </summary>
    protected bool m_bInitPlayer = true;

    /// <summary>
    /// Makes Update switch to the war music only once per component while the AttackCity activity
    /// runs.
    /// </summary>
    private bool mReplayGWGCMusic = true;

    /// <summary>
    /// Current visibility applied to other players and monsters. SetAllPalyerVisible returns early
    /// when the value is unchanged, and StartInitNetPlayerCallback applies it to players whose
    /// assets arrive later.
    /// </summary>
    protected bool mPlayersShowing = true ;

    public ModelGameObject LocalPlayer 
	{ 
  		get{ 
            return m_Player; 
        }
 	}
    
    /// <summary>
    /// Returns the same static instance as GetCitySceneControl.
    /// </summary>
    public static CityControl CityControlInstance()
    {
        return mSelf;
    }

    public bool Direct
    {
        get
        {
            return m_bDirect;
        }
        set
        {
            m_bDirect = value;
        }
    }

    protected bool m_IsAwake = false;
    public bool IsAwake
    {
        get
        {
            return m_IsAwake;
        }
        set
        {
            m_IsAwake = value;
        }
    }

    /// <summary>
    /// Looks only among other players. GetGameObject also resolves the local role id to m_Player.
    /// </summary>
    private ModelGameObject GetPlayer(long role_id)
    {
        if (m_NetPlayers.ContainsKey(role_id))
        {
            return m_NetPlayers[role_id];
        }
        return null;
    }

    public int SceneType
    {
        get
        {
            return m_iSceneType;
        }
        set
        {
            m_iSceneType = value;
        }
    }
    
    #region  Init

    /// <summary>
    /// Each handler subscribed here is removed in OnDestroy. A handler added here without a
    /// matching removal would leave the Client singleton calling into a destroyed component.
    /// </summary>
    void Awake()
    {
        mSelf = this;
        Singleton<Client>.Instance.SpriteUPdate += OnSpriteUPdate;
        Singleton<Client>.Instance.CityQuit += OnDoCityQuit;
        Singleton<Client>.Instance.CityEnterNotify += OnDoCityEnterNotify;
        Singleton<Client>.Instance.CityEqip += OnCityEquip;
        Singleton<Client>.Instance.CitySprite += OnDoCitySprite;
        Singleton<Client>.Instance.CityHideNetPlayer += OnDoCityHideNetPlayer;
        Singleton<Client>.Instance.NetDisconnect += OnDisconnect;
        Singleton<Client>.Instance.UpdateCityPrestige += UpdatePlayerPrestige;
        Singleton<Client>.Instance.UpdateCityLevel += UpdatePlayerLevel;
        Singleton<Client>.Instance.SpriteAdvanceResp += OnDoSpriteAdvance;
        Singleton<Client>.Instance.ActivityChangeState += OnActivityChangeState;
        Singleton<Client>.Instance.ActivityStart += OnActivityStart;
        Singleton<Client>.Instance.ActivityEnd += OnActivityEnd;
        Singleton<Client>.Instance.GangBattleAward += OnGangBattleAward;

		// Does anything only when GameDefine.m_PidURL is non-empty.
		CustumProdcutDownload();
        ShowCursorEffect(false, null);

		// The three trees are loaded by path before Start runs, so they are requested before
		// DoStart builds any player.
		Singleton<AnimationTreeMgr>.Instance.LoadTree("AnimationTree/FS");
		Singleton<AnimationTreeMgr>.Instance.LoadTree("AnimationTree/ZS");
		Singleton<AnimationTreeMgr>.Instance.LoadTree("AnimationTree/YX");
    }

    void Start()
    {
        // ActivityMgr.RemindActivity runs after the whole city has been set up by DoStart.
        DoStart();
        Client.ActivityMgr.RemindActivity();
    }

	/// <summary>
	/// Gets the platform message controller's object, makes sure it carries a CustomPayDownload
	/// component (adding one if it is absent), and starts the product download.
	/// </summary>
	private void CustumProdcutDownload()
	{
		if(!String.IsNullOrEmpty(GameDefine.m_PidURL))
		{	
			GameObject tempObj = PlatformSdkMessageController.SharedInstance().gameObject;
			// Passes the controller object's name through PlatformCall before the download starts.
			Singleton<PlatformCall>.Instance.Call("U3dSetKakaoMessageObjName", new object[] { tempObj.name });
			CustomPayDownload tempPayDownLoad = tempObj.GetComponent<CustomPayDownload>();
			if(tempPayDownLoad==null)
			{
				tempPayDownLoad=(CustomPayDownload)tempObj.AddComponent(typeof(CustomPayDownload));
			}
			tempPayDownLoad.DownloadProduct();
		}	
	}
   
    void RemindActivity()
    {
        if (Client.ActivityMgr.AttackCity.BDoing)
        {
            Client.DoPrettyTishiCentre(0,CDataMgr.GetText(EClientText.E_CT_10003), 2);
        }
    }
    /// <summary>
    /// Fixed setup order: profession id, background level, local player, NPCs, triggers, messages,
    /// then the move range and the m_inited flag. If LevelMgr.Load fails it returns at once, so no
    /// player, NPC or trigger is built and Update never runs InitBaseAssest.
    /// </summary>
    public virtual void DoStart()
    {
        // Clears the screen position of the last press.
        m_OldPostion = Vector3.zero;

        // Must be set before InitLocalPlayer, which reads it through GetPlayerModel.
        m_iProSessionId = Client.GetPlayerByProfession(Client.ClientRole.occupation);

        {
           //加载背景场景
            string BackGroundPath = CDataMgr.City.GetData<string>(Client.CurrentMapID, WDB_CityField.BackGround);
            // Turns the table's BackGround value into a bundle asset path. For example, "A/B"
            // becomes "Assets/Resources/A/B.prefab".
            string bundlePath1 = "Assets/Resources/" + BackGroundPath + ".prefab";
            GameObject LevelGObj = Singleton<Client>.Instance.BundleManager.
             LoadBundleResource(bundlePath1, string.Empty, true, typeof(UnityEngine.Object)) as GameObject;

            if (!LevelMgr.Load(string.Empty, LevelGObj))
            {
                return;
            }
            
            // The bundle is released only after LevelMgr.Load has used the loaded object.
            Singleton<Client>.Instance.BundleManager.DestroyBundle(bundlePath1, false, false, false);

            //播放背景音乐
            BackMusic.Instance.Play("Assets/Resources/Music/background/background2.mp3", true);
        }

        //选择角色的信息装入游戏
        InitLocalPlayer(true);
        // Both use Client.CurrentMapID, and both register click boxes that SetChoosed tests
        // against.
        InitNpc();
        InitCityTrigger(Client.CurrentMapID);
        Singleton<Client>.Instance.HandleEnterGameHall();
        m_IsAwake = true;
        //发送隐藏玩家人物状态
        CClientSendMessage.SendCityHidden(0);
        CClientSendMessage.SendRequestFairyGet();
        Debug.Log("do start!!!!!!");
        // Must be in place before the first click is handled in LateUpdate, because GetValidPos
        // reads it.
        mMoveRange = LevelMgr.gMoveRange;
        // Picked up by Update on the next frame to finish the local player's setup.
        m_inited = true;

        // Shown only for level 10 or higher, when the Client flag is set and the update text is
        // non-empty. The flag is cleared on the next line whether or not the form was shown.
        if (Client.ClientRole.level >= 10 && Singleton<Client>.Instance.ShowupdateInfoStart && Singleton<Client>.Instance.updateInfo != string.Empty)
        {
            MessageBox tShow = new MessageBox();
            tShow.ShowSingleForm("Prefab/UI/UpdateInfo", GameObject.Find("GameHallUI"));
        }

        Singleton<Client>.Instance.ShowupdateInfoStart = false;

        // The gift UI opens only at level 10 or higher with ShowGiftInfo set and a non-empty
        // charge-activity URL.
        if (Client.ClientRole.level >= 10 && Singleton<Client>.Instance.ShowGiftInfo && !String.IsNullOrEmpty(GameDefine.URL_ChargeActivity))
        {
            Client.DoUINodeShow("GiftUI",true); 
        }

        Client.DoGangBattleAward();
    }

    void Update()
    {
        // Runs once per DoStart. It builds the local player's animation tree, which sets
        // m_assetDownLoadOver, and then continues toward Client.DesNpcID or the next trigger on
        // the stored route.
        if (m_inited)
        {
            InitBaseAssest();
            GotNextTrigger(Client.DesNpcID);
            m_inited = false;
        }

        // mReplayGWGCMusic limits this switch to one time per component lifetime.
        if (Client.ActivityMgr.AttackCity.BDoing && mReplayGWGCMusic)
        {
            mReplayGWGCMusic = false;
            BackMusic.Instance.ReplacePlay("Assets/Resources/Music/background/war1.mp3", true);
        }

        // Escape opens a confirmation box, and the game quits only from the confirm callback.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MessageBox tMsgBox = new MessageBox();
            tMsgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2),
                GameObject.Find("GameHallUI"), delegate
                {
                    Singleton<Client>.Instance.QuitGame();
                },null);
        }
    }

    /// <summary>
    /// Reads up to three Actor columns named nodeName + "_Effect_01" to "_Effect_03"; for nodeName
    /// "Run" the first is "Run_Effect_01". Each non-null value is used as an Effects row id, and
    /// column 1 of that row becomes a download path appended to the list. A passed list is appended
    /// to; null starts a new one. The result may be empty.
    /// </summary>
    public static List<string> GetActorNodeEffect(int actor, string nodeName, List<string> effectClips)
    {
        if(effectClips == null)
        {
            effectClips = new List<string>();
        }
        for (int i = 1; i <= 3; i++)
        {
            object effect = CDataMgr.Actor.GetData(actor, nodeName + "_Effect_0" + i);
            if (effect != null)
            {
                WDBSheetLine effectLine = CDataMgr.Effects.GetData((int)effect);
                if(effectLine != null)
                {
                    string effectClip1 = effectLine.GetData<string>(1);
                    effectClip1 = BundleManager.GetDownLoadAssetPath(effectClip1);
                    effectClips.Add(effectClip1);               
                }
            }        
        }
        return effectClips;
    }

    /// <summary>
    /// Unity compares a destroyed component equal to null, so this guard stops work on a component
    /// that is already gone.
    /// </summary>
    protected void InitBaseAssest()
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        
        //加载动作树资源文件
        string strWeapon = string.Empty;
        string strBody = string.Empty;
        CItem weapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weapon != null && weapon.Const != null)
        {
            strWeapon = weapon.Const.GetEquipModel();
        }
        CItem body = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (body != null && body.Const != null)
        {
            strBody = body.Const.GetEquipModel();
        }
        ModelPlayer model = GetPlayerModel(m_iProSessionId);
        // m_assetDownLoadOver is set only when the local player exists, so a failed CreatePlayer
        // leaves other players unspawned.
        if (m_Player != null)
        {
            m_Player.InitTree(model, strBody, strWeapon, false, 
                new string[] {"Run", "Stand"});
            m_assetDownLoadOver = true;
        }
    }

    /// <summary>
    /// Marks the hall as left. Paired with SendCityHidden(0) in DoStart.
    /// </summary>
    void OnDisable()
    {   
        m_IsAwake = false;
        Client.DoLeaveHall();
        CClientSendMessage.SendCityHidden(1);
    }

    #endregion

    public static CityControl GetCitySceneControl()
    {
        return mSelf;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SpriteUPdate -= OnSpriteUPdate;
        Singleton<Client>.Instance.CityQuit -= OnDoCityQuit;
        Singleton<Client>.Instance.CityEnterNotify -= OnDoCityEnterNotify;
        Singleton<Client>.Instance.CityEqip -= OnCityEquip;
        Singleton<Client>.Instance.CitySprite -= OnDoCitySprite;
        Singleton<Client>.Instance.CityHideNetPlayer -= OnDoCityHideNetPlayer;                
        Singleton<Client>.Instance.NetDisconnect -= OnDisconnect;
        Singleton<Client>.Instance.UpdateCityPrestige -= UpdatePlayerPrestige;
        Singleton<Client>.Instance.UpdateCityLevel -= UpdatePlayerLevel;
        Singleton<Client>.Instance.SpriteAdvanceResp -= OnDoSpriteAdvance;
        Singleton<Client>.Instance.ActivityChangeState -= OnActivityChangeState;
        Singleton<Client>.Instance.ActivityStart -= OnActivityStart;
        Singleton<Client>.Instance.ActivityEnd -= OnActivityEnd;
        Singleton<Client>.Instance.GangBattleAward -= OnGangBattleAward;
        
        // Destroys every object the scene built before the static instance is dropped.
        DestroyAllPlayer();

        mSelf = null;

        // Reset so the next city scene's LateUpdate spawns the activity monsters again if the
        // activity is still running.
        Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;      
    }

    /// <summary>
    /// Re-parses the local role into the cached model. If the model now names a fairy and the local
    /// player has none, the fairy is created and its assets downloaded.
    /// </summary>
    protected void OnSpriteUPdate()
    {
        ModelPlayer model = GetPlayerModel(m_iProSessionId);
        if (Client.ClientRole != null
            && model != null)
        {          
            model.ParsePlayer(Client.ClientRole);

            if(model.Fairy_Id > 0 && m_Player != null && m_Player.CAction != null && m_Player.CFairy == null)
            {
                m_Player.CFairy = AddFairy(model.Fairy_Id, m_Player.GObject.transform, m_Player.CAction);
                if(m_Player.CFairy != null)
                {
                    List<string> effectClips = m_Player.CFairy.GetAllAsset();
                    List<string> effectClips1 = new List<string>();
                    foreach (string effect in effectClips)
                    {
                        effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                    }
                    effectClips.Clear();
                    List<object> tParamList = new List<object>();
                    tParamList.Add(Client.ClientRole.role_id);
                    // -1 tells DownLoadFairyAssetCallback to load assets only, without reloading
                    // the fairy's config row.
                    tParamList.Add(-1);
                    Singleton<Client>.Instance.BundleManager.
                      DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback,tParamList);
                }
            }
        }
    }

    /// <summary>
    /// Builds a new model from the Players table on every call, with no caching. Returns null for
    /// id 0 or below, a missing table, or a missing row.
    /// </summary>
    public static ModelPlayer CreatePlayerModel(int id)
    {
        if(id > 0 && CDataMgr.Players != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(id);
            if (line != null)
            {
                ModelPlayer playerModel = new ModelPlayer();
                playerModel.LoadConfig(CDataMgr.Players, line);
                return playerModel;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Returns the cached model for a positive id, or creates it once and caches it under the
    /// model's own Id. Returns null for id 0 or below, or when the table has no row.
    /// </summary>
    public ModelPlayer GetPlayerModel(int id)
    {
        if(id > 0)
        {
            if(m_dPlayerModels == null)
            {
                m_dPlayerModels = new Dictionary<int, ModelPlayer>();
            }
            
            if(m_dPlayerModels.ContainsKey(id))
            {
                return m_dPlayerModels[id];
            }

            ModelPlayer playerModel = CreatePlayerModel(id);
            if(playerModel != null)
            {
                m_dPlayerModels.Add(playerModel.Id, playerModel);
            }

            return playerModel;
        }

        return null;
    }

    /// <summary>
    /// Loads a GameObject from Resources by name. Returns null when the name is null or empty.
    /// </summary>
    public GameObject GetPrefab(string name)
    {
        if (name != null && name != string.Empty)
        {
            GameObject prefab = (GameObject)UnityEngine.Resources.Load(name, typeof(GameObject));            
            return prefab;
        }

        return null;
    }

    /// <summary>
    /// Instantiates the prefab named in the fairy row's "Prefab" column, from
    /// "Prefab/&lt;name&gt;", at initTrans and wires it to the owner's action control. Returns null
    /// when the id is 0 or below, or when the table, row, column or prefab is missing. Its
    /// animation assets are not loaded here; callers download them and DownLoadFairyAssetCallback
    /// calls LoadAllAsset.
    /// </summary>
    public FairyControl AddFairy(int id, Transform initTrans, ActionControl cAction)
    {
        if(id > 0 && CDataMgr.MFairys != null) 
        {
            WDBSheetLine line = CDataMgr.MFairys.GetData(id);
            if (line == null)
            {
                return null;
            }
            int iPrefabIndex = 0;
            if (CDataMgr.MFairys.GetFieldByName("Prefab", out iPrefabIndex))
            {
                String resName = line.GetData(iPrefabIndex).ToString();
                
                GameObject fairyPrefab = GetPrefab("Prefab/" + resName);
                if (fairyPrefab != null)
                {
                    GameObject fairyObj = (GameObject)(UnityEngine.Object.Instantiate(fairyPrefab,
                                    initTrans.position,
                                    initTrans.rotation));
                    FairyControl tFairy = fairyObj.GetComponent<FairyControl>();
                    tFairy.ActionControl = cAction;
                    tFairy.LoadConfig(CDataMgr.MFairys, line);
                    tFairy.Visible = true;
                    return tFairy;
                }  
            }
        }
        return null;
    }

    /// <summary>
    /// Only for other players (sessionId differs from the local role) that have no fairy yet. The
    /// real fairy id is passed to the callback, so the callback reloads the config before loading
    /// the assets.
    /// </summary>
    public void CreateFairy(ModelPlayer model, ModelGameObject player, long sessionId)
    {
        if (model.Fairy_Id > 0 && player.CAction != null && sessionId != Client.ClientRole.role_id && player.CFairy == null)
        {
            player.CFairy = AddFairy(model.Fairy_Id, player.GObject.transform, player.CAction);
            if (player.CFairy != null)
            {
                List<string> effectClips = player.CFairy.GetAllAsset();
                List<string> effectClips1 = new List<string>();
                foreach (string effect in effectClips)
                {
                    effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                }
                effectClips.Clear();
                List<object> tParamList = new List<object>();
                tParamList.Add(sessionId);
                tParamList.Add(model.Fairy_Id);
                Singleton<Client>.Instance.BundleManager.
                DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback, tParamList);
            }
        }
    }

    /// <summary>
    /// Instantiates the city player prefab at pos and wraps it in an initialized ModelGameObject
    /// with Stand and Run actions. It does not register the object anywhere; callers store it in
    /// m_Player or m_NetPlayers. Returns null for a sessionId of 0 or below, a null model, or a
    /// missing prefab.
    /// </summary>
    public ModelGameObject CreatePlayer(long sessionId, ModelPlayer model, string sbody, string swepon, Vector3 pos,
        bool isTmp, bool bShowAttackCity)
    {
        if (sessionId > 0 && model != null)
        {
            //创建根据sStand和sRun特征动态拼合的角色动作集        
            GameObject playerPrefab = GetPrefab("Prefab/Player/CityPlayer");
            if(playerPrefab == null)
            {
                return null;
            }

            Transform initTrans = playerPrefab.transform;
            // Instantiated with the prefab's own transform, then moved to pos on the next line.
            GameObject playerObj = (GameObject)(UnityEngine.Object.Instantiate(playerPrefab, 
                                initTrans.position,
                                initTrans.rotation));

            playerObj.transform.position = pos;

            //生成playerControl
            ModelGameObject tPlayer = null;            
            tPlayer = new ModelGameObject();
            tPlayer.GObject = playerObj;
            tPlayer.Init(model, sbody, swepon, isTmp, new string[] { "Stand", "Run" });
            
            tPlayer.ModelId = model.Id;
            tPlayer.SessionId = sessionId;          
            
            if(tPlayer.CAction != null)
            {
                tPlayer.CAction.Scale = SIZESCALE;
            }

            tPlayer.Valid = true;

            CityPlayerControl tPlayerControl = playerObj.GetComponent<CityPlayerControl>();
            // Only the local player gets a CameraControl. Other players lose their AudioSource, so
            // only the local player plays movement sound.
            if (sessionId == Client.ClientRole.role_id && tPlayerControl != null)
            {
                playerObj.AddComponent<CameraControl>();
            }
            else if(sessionId != Client.ClientRole.role_id)
            {             
                //屏蔽其它玩家移动声音
                AudioSource tSource = tPlayer.GObject.GetComponent<AudioSource>();
                if(tSource != null)
                {
                    UnityEngine.Object.Destroy(tSource);
                }               
            }

            // bShowAttackCity decides whether the attack-activity effect plays on this player.
            tPlayer.PlayAttackEffect(bShowAttackCity);
            
            return tPlayer;
        }

        return null;
    }

    /// <summary>
    /// userData must be a List&lt;object&gt; holding a boxed long session id and then a boxed int
    /// fairy id. Unboxing to any other type throws. The target is looked up again here, so a player
    /// who left during the download is skipped.
    /// </summary>
    protected virtual void DownLoadFairyAssetCallback(object userData)
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        List<object> userDataList = userData as List<object>;
        if (userDataList.Count < 2)
        {
            return;
        }
        long tSessionId = (long)userDataList[0];
        int tFiryId = (int)userDataList[1];
        ModelGameObject tGameObject = GetGameObject(tSessionId);
        if(tGameObject != null) 
        {
            // -1 means the fairy's config is already loaded and only its assets need loading. Any
            // other id reloads the config from MFairys first.
            if(tFiryId == -1)
            {
                if(tGameObject.CFairy != null)
                {
                    tGameObject.CFairy.LoadAllAsset();
                }
            }
            else
            {
                WDBSheetLine phylum = CDataMgr.MFairys.GetData(tFiryId);
                if (phylum != null)
                {
                    if(tGameObject.CFairy != null)
                    {
                        tGameObject.CFairy.LoadConfig(CDataMgr.MFairys, phylum);
                        tGameObject.CFairy.LoadAllAsset();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits index tenths of a second before doing anything, so several monsters are not created in
    /// the same frame. Any missing clip ("", null or "0") ends the coroutine without creating a
    /// monster.
    /// </summary>
    IEnumerator CreateMonster(CityMonserInfo info,
        string strClip1,string strClip2,string strClip3, float x, float y, float scale, int index)
    {
        yield return new WaitForSeconds(index * 0.1f);

        if (string.IsNullOrEmpty(strClip1) || strClip1 == "0")
        {
            yield break;
        }
        if (string.IsNullOrEmpty(strClip2) || strClip2 == "0")
        {
            yield break;
        }
        if (string.IsNullOrEmpty(strClip3) || strClip3 == "0")
        {
            yield break;
        }
        strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
        strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);
        strClip3 = BundleManager.GetDownLoadAssetPath(strClip3);
        
        // The monster is created first with this default clip in all three slots.
        // InitMonsterCallback later replaces them with the downloaded clips. If the default clip
        // is missing, no monster is made.
        EasyMotion2D.SpriteAnimationClip clip1 = Resources.Load("DefaultAsset/weizhi/weizhi_stand") as EasyMotion2D.SpriteAnimationClip;
        List<string> assets = new List<string>();
        assets.Add(strClip1);
        assets.Add(strClip2);
        assets.Add(strClip3);
        if (clip1 == null)
        {
            yield break;
        }

        ModelGameObject Monster = CreateMonster(info, strClip1, clip1, strClip2, clip1, strClip3, clip1, x, y, scale);
        if (Monster != null)
        {
            m_Monster.Add(Monster);
            CityMonster cm = Monster.GObject.GetComponent<CityMonster>();
            // The CityMonster component travels as the callback's userData, so the callback needs
            // no lookup.
            Singleton<Client>.Instance.BundleManager.
            DownLoadBundlesAndDependency(assets, InitMonsterCallback, cm);
        }
    }

    /// <summary>
    /// Reads the download paths that CityMonster.Init stored. The clips are applied only when all
    /// three load from the bundles; otherwise the default clips stay.
    /// </summary>
    private void InitMonsterCallback(object userData)
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        CityMonster cm = userData as CityMonster;
        string clip1Path = cm.StrClip1;
        string clip2Path = cm.StrClip2;
        string clip3Path = cm.StrClip3;
        float scal = cm.Scale;
        if (clip1Path == string.Empty || clip1Path == "0")
        {
            return;
        }
        if (clip2Path == string.Empty || clip2Path == "0")
        {
            return;
        }
        if (clip3Path == string.Empty || clip3Path == "0")
        {
            return;
        }

        //缓存
        EasyMotion2D.SpriteAnimationClip clip1 =
           Singleton<Client>.Instance.BundleManager.
           LoadBundleResource(clip1Path, string.Empty, true, null) as EasyMotion2D.SpriteAnimationClip;
        EasyMotion2D.SpriteAnimationClip clip2 =
            Singleton<Client>.Instance.BundleManager.
            LoadBundleResource(clip2Path, string.Empty, true, null) as EasyMotion2D.SpriteAnimationClip;
        EasyMotion2D.SpriteAnimationClip clip3 =
            Singleton<Client>.Instance.BundleManager.
            LoadBundleResource(clip3Path, string.Empty, true, null) as EasyMotion2D.SpriteAnimationClip;

        if (cm != null && clip1 != null && clip2 != null && clip3 != null)
        {
            cm.InitClip(clip1, clip2, clip3, scal);
        }
    }

    /// <summary>
    /// Instantiates the monster prefab at (x, y, 0) under the scene object named "Monster", which
    /// must exist. It then sets up the clips, a red name label at info.Height, and a 150 by 150
    /// click box in the NPC list. Returns null for an ID of 0 or below or a missing prefab.
    /// </summary>
    public ModelGameObject CreateMonster(CityMonserInfo info, string strClip1, EasyMotion2D.SpriteAnimationClip clip1,
        string strClip2,EasyMotion2D.SpriteAnimationClip clip2,
        string strClip3, EasyMotion2D.SpriteAnimationClip clip3,
        float x, float y, float scale)
    {
        if (info.ID > 0)
        {
            GameObject MonsterPrefab = GetPrefab("Prefab/Player/CityMonster");
            if (MonsterPrefab == null)
            {
                return null;
            }

            Transform initTrans = MonsterPrefab.transform;
            GameObject MonsterObj = (GameObject)(UnityEngine.Object.Instantiate(MonsterPrefab,
                                initTrans.position,
                                initTrans.rotation));
            ModelGameObject tMonster = new ModelGameObject();
            tMonster.GObject = MonsterObj;
            tMonster.SessionId = info.ID;
            tMonster.Valid = true;
            tMonster.GObject.transform.position = new Vector3(x, y, 0);
            tMonster.Name = info.Name;

            GameObject monsterNode = GameObject.Find("Monster");
            tMonster.GObject.transform.parent = monsterNode.transform;

            CityMonster cm = MonsterObj.GetComponent<CityMonster>();
            if (cm != null)
            {
                cm.Init(info, strClip1, strClip2, strClip3, scale);
                cm.InitClip(clip1, clip2, clip3, scale);
            }
            
            Color color = Color.red;
            NpcName(tMonster, color, info.Height,
                mUICamera, mCamera2D);

            InitBtn(MonsterObj, x, y, BOUNDSIZE-50, BOUNDSIZE-50, true);

            return tMonster;
        }

        return null;
    }
    /// <summary>
    /// Scans the ActivityNpc table for rows on the current map, skipping rows with id 0 or below,
    /// the AttackCity MonsterID, or any missing clip. Each remaining row starts a CreateMonster
    /// coroutine.
    /// </summary>
    private void InitMonster()
    {
        int index = 0;
        for(int i = 0; i < CDataMgr.ActivityNpc.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.ActivityNpc.GetDataByNumber(i);
            int mapid = line.GetData<int>(WDB_ActivityNpcField.MapID);
            if (mapid != Client.CurrentMapID)
            {
                continue;
            }
            int id = line.GetData<int>(WDB_ActivityNpcField.Id);
            string name = line.GetData<string>(WDB_ActivityNpcField.Name);
            if (id <= 0 || id == Client.ActivityMgr.AttackCity.MonsterID)
            {
                continue;
            }
            float pos_x = line.GetData<int>(WDB_ActivityNpcField.Pos_X);
            float pos_y = line.GetData<int>(WDB_ActivityNpcField.Pos_Y);
            float scale = line.GetData<float>(WDB_ActivityNpcField.Scale);
            float height = line.GetData<float>(WDB_ActivityNpcField.Height);
            int sceneid = line.GetData<int>(WDB_ActivityNpcField.SceneId);
            int walk_x = line.GetData<int>(WDB_ActivityNpcField.Walk_X);
            int walk_y = line.GetData<int>(WDB_ActivityNpcField.Walk_Y);
            string strClip1 = line.GetData<string>(WDB_ActivityNpcField.Aim_1);
            string strClip2 = line.GetData<string>(WDB_ActivityNpcField.Aim_2);
            string strClip3 = line.GetData<string>(WDB_ActivityNpcField.Aim_3);
            int level = line.GetData<int>(WDB_ActivityNpcField.Level);
            if (strClip1 == string.Empty || strClip1 == "0")
            {
                continue;
            }
            if (strClip2 == string.Empty || strClip2 == "0")
            {
                continue;
            }
            if (strClip3 == string.Empty || strClip3 == "0")
            {
                continue;
            }
            CityMonserInfo cmf = new CityMonserInfo();
            cmf.ID = id;
            cmf.Name = name;
            cmf.Level = level;
            cmf.SceneID = sceneid;
            cmf.Height = height;
            cmf.Pos_X = pos_x;
            cmf.Pos_Y = pos_y;
            cmf.Walk_X = walk_x;
            cmf.Walk_Y = walk_y;
            // Walk ranges are halved by integer division before GetRandomPos: Walk_X 201 passes
            // 100.
            Point pos = CityMonsterAIControl.GetRandomPos(pos_x, pos_y, walk_x / 2, walk_y / 2);
            StartCoroutine(CreateMonster(cmf, strClip1, strClip2, strClip3, pos.x, pos.y, scale, index));

        }
    }
    /// <summary>
    /// Instantiates the NPC prefab at (x, y, 0) under the scene object named "NPC", which must
    /// exist, sets its two clips before Init with the id, and adds a full-size click box to the NPC
    /// list. Returns null for an id of 0 or below or a missing prefab.
    /// </summary>
    public ModelGameObject CreateNpc(long NpcId, EasyMotion2D.SpriteAnimationClip clip1, 
        EasyMotion2D.SpriteAnimationClip clip2, float x, float y, float scale)
    {
        if (NpcId > 0)
        {
            GameObject NpcPrefab = GetPrefab("Prefab/Player/NPC");
            if (NpcPrefab == null)
            {
                return null;
            }

            Transform initTrans = NpcPrefab.transform;
            GameObject NpcObj = (GameObject)(UnityEngine.Object.Instantiate(NpcPrefab,
                                initTrans.position,
                                initTrans.rotation));
            ModelGameObject tNpc = new ModelGameObject();
            tNpc.GObject = NpcObj;
            tNpc.SessionId = NpcId;
            tNpc.Valid = true;
            tNpc.GObject.transform.position = new Vector3(x, y, 0);

            GameObject npcNode = GameObject.Find("NPC");
            tNpc.GObject.transform.parent = npcNode.transform;

            Npc npc = NpcObj.GetComponent<Npc>();
            if (npc != null)
            { 
                npc.InitClip(clip1, clip2, null, scale); 
                npc.Init((int)NpcId); 
            }

            InitBtn(NpcObj, x, y, BOUNDSIZE, BOUNDSIZE, true);

            return tNpc;
        }

        return null;
    }

    /// <summary>
    /// Same steps as CreateNpc, using the SoulNpc prefab. Only the clips are set, with no id-based
    /// Init.
    /// </summary>
    public ModelGameObject CreateSoulNpc(long NpcId, EasyMotion2D.SpriteAnimationClip clip1,
    EasyMotion2D.SpriteAnimationClip clip2, float x, float y, float scale)
    {
        if (NpcId > 0)
        {
            GameObject NpcPrefab = GetPrefab("Prefab/Player/SoulNpc");
            if (NpcPrefab == null)
            {
                return null;
            }

            Transform initTrans = NpcPrefab.transform;
            GameObject NpcObj = (GameObject)(UnityEngine.Object.Instantiate(NpcPrefab,
                                initTrans.position,
                                initTrans.rotation));
            ModelGameObject tNpc = new ModelGameObject();
            tNpc.GObject = NpcObj;
            tNpc.SessionId = NpcId;
            tNpc.Valid = true;
            tNpc.GObject.transform.position = new Vector3(x, y, 0);

            GameObject npcNode = GameObject.Find("NPC");
            tNpc.GObject.transform.parent = npcNode.transform;

            SoulNpc npc = NpcObj.GetComponent<SoulNpc>();
            if (npc != null)
            {
                npc.InitClip(clip1, clip2, null, scale);
            }

            InitBtn(NpcObj, x, y, BOUNDSIZE, BOUNDSIZE, true);

            return tNpc;
        }

        return null;
    }

    /// <summary>
    /// Instantiates the trigger prefab at (x, y, 0) under the scene object named "Trigger", plays
    /// clip1, and adds a click box to the trigger list. clip1.name is read whenever a
    /// SpriteAnimation is present, so clip1 must not be null then.
    /// </summary>
    public ModelGameObject CreateTrigger(int TriggerID, EasyMotion2D.SpriteAnimationClip clip1,
        float x, float y)
    {
        if (TriggerID > 0)
        {
            GameObject TriggerPrefab = GetPrefab("Prefab/Player/Trigger");
            if (TriggerPrefab == null)
            {
                return null;
            }

            Transform initTrans = TriggerPrefab.transform;
            GameObject TriggerObj = (GameObject)(UnityEngine.Object.Instantiate(TriggerPrefab,
                                initTrans.position,
                                initTrans.rotation));
            ModelGameObject tTrigger = new ModelGameObject();
            tTrigger.GObject = TriggerObj;
            tTrigger.SessionId = TriggerID;
            tTrigger.Valid = true;
            tTrigger.GObject.transform.position = new Vector3(x, y, 0);

            GameObject trigNode = GameObject.Find("Trigger");
            tTrigger.GObject.transform.parent = trigNode.transform;

            EasyMotion2D.SpriteAnimation anim = TriggerObj.GetComponent<EasyMotion2D.SpriteAnimation>();
            if (anim != null)
            {
                anim.Play(clip1.name);
            }

            CityTrigger npc = TriggerObj.GetComponent<CityTrigger>();
            if (npc != null)
            { 
                npc.Init(TriggerID);
                npc.InitClip(clip1, null, null, 1.0f); 
            }

            // Trigger boxes are tested in SetChoosed only after no NPC box contains the click.
            InitBtn(TriggerObj, x, y, BOUNDSIZE, BOUNDSIZE, false);

            return tTrigger;
        }

        return null;
    }

    /// <summary>
    /// Fills the cached model from the current role and reads the equipped body and weapon models.
    /// It then builds the local player at Client.ClientPos with direction -1 and no attack effect.
    /// If the table has no model row, the overload builds nothing.
    /// </summary>
    public void InitLocalPlayer(bool isTmp)
    {
        ModelPlayer model = GetPlayerModel(m_iProSessionId);
        if (Client.ClientRole != null
            && model != null)
        {
            model.ParsePlayer(Client.ClientRole);
        }

        string strWeapon = string.Empty;
        string strBody = string.Empty;
        CItem weapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weapon != null && weapon.Const != null)
        {
            strWeapon = weapon.Const.GetEquipModel();
        }
        CItem body = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (body != null && body.Const != null)
        {
            strBody = body.Const.GetEquipModel();
        }
        InitLocalPlayer(-1, Client.ClientRole.role_id, model, 0, strBody, strWeapon, Client.ClientPos, isTmp,false);
    }

    /// <summary>
    /// dir is negated before SetDir, so the -1 passed for the local player becomes 1.
    /// SetSendMsg(true) is used only here; other players get false. The new object replaces
    /// m_Player.
    /// </summary>
    public void InitLocalPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon, Vector3 pos,
        bool isTmp, bool bShowAttackCity)
    {
        if (sessionId > 0 && model != null)
        {
            ModelGameObject player = CreatePlayer(sessionId, model, sbody, swepon, pos, isTmp, bShowAttackCity);
            if (player != null)
            {
                //transform.position    : 3-D transform position, unrelated to 2-D localposition           
                player.Valid = true;
                player.Working = true;
                player.CMove.ActionControl.SetDir(dir * (-1),1);
                player.CMove.ActionControl.UpdateDepth();                
                player.SetSendMsg(true);

                Color color = Color.yellow;
                { PlayerRankAndVip(player, color); }
                
                m_Player = player;
            }
        }
    }

    /// <summary>
    /// type 0 reads the body cache; any other type reads and fills the weapon cache. Each slot
    /// remembers only the last id looked up. For example, GetEquipName(501, 0) reads the Equip
    /// "Model" column once, and a repeat call returns the stored name, while a different body id
    /// overwrites it. Returns null for an id of 0 or below or a missing table or column.
    /// </summary>
    public string GetEquipName(int equipId, int type)
    {
        if (equipId > 0)
        {
            if (type == 0 && m_iBodyId == equipId && m_sBody != null && m_sBody != string.Empty)
            {
                return m_sBody;
            }
            if (type == 1 && m_iWeaponId == equipId && m_sWeapon != null && m_sWeapon != string.Empty)
            {
                return m_sWeapon;
            }
            if (CDataMgr.Equip != null)
            {
                int index = 0;
                if (CDataMgr.Equip.GetFieldByName("Model", out index))
                {
                    string equipName = CDataMgr.Equip.GetData(equipId).GetData(index).ToString();
                    if (type == 0)
                    {
                        m_sBody = equipName;
                        m_iBodyId = equipId;
                    }
                    else
                    {
                        m_sWeapon = equipName;
                        m_iWeaponId = equipId;
                    }
                    return equipName;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Waits index tenths of a second, so the fifth player started (index 4) begins after 0.4 s. It
    /// builds a fresh model from the player's occupation, places the player at cityPosition with a
    /// random direction, and downloads equipment only if InitNetPlayer created the entry.
    /// </summary>
    protected IEnumerator StartInitNetPlayer(net_protocol.PlayerAttr player, int index, 
        Color color,bool IsEnemy = false)
    {
		yield return new WaitForSeconds(index * 0.1f);

        if (player != null)
        {
            int iProsessionId = Client.GetPlayerByProfession(player.occupation);
            if (iProsessionId > 0)
            {
                ModelPlayer model = CreatePlayerModel(iProsessionId);
                if (model != null)
                {
                    model.ParsePlayer(player);
                    
                    Vector3 pos = new Vector3(player.cityPosition.x, player.cityPosition.y, player.cityPosition.z);
                    // The integer Range overload excludes the upper bound, so the direction is
                    // from -50 to 49 and is negated inside InitNetPlayer.
                    int iRandom = UnityEngine.Random.Range(-50, 50);
                    bool bShowAttackCity = false;
                    if(player.state == (int)ActivityState.AS_Show)
                    {
                        bShowAttackCity = true;
                    }
                    bool bResult = InitNetPlayer(iRandom, player.role_id, model, index, GetEquipName(player.body, 0), GetEquipName(player.weapon, 1), pos,
                        bShowAttackCity, color, IsEnemy);
                    if (bResult)
                    {
                        string sBody = GetEquipName(player.body, 0);
                        sBody = BundleManager.GetDownLoadAssetPath(sBody);
                        string sWeapon = GetEquipName(player.weapon, 1);
                        sWeapon = BundleManager.GetDownLoadAssetPath(sWeapon);
                        List<string> assets = new List<string>();
                        // Empty paths are left out of the download list.
                        if (sBody != string.Empty)
                        {
                            assets.Add(sBody);
                        }
                        if (sWeapon != string.Empty)
                        {
                            assets.Add(sWeapon);
                        }
                        Singleton<Client>.Instance.BundleManager.
                            DownLoadBundlesAndDependency(assets, StartInitNetPlayerCallback, player);
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the equipment bundles arrive, rebuilds the player's tree with the downloaded body and
    /// weapon. It then applies the current mPlayersShowing, so a player created while UI windows
    /// are open stays hidden. A player no longer in m_NetPlayers is skipped.
    /// </summary>
    protected virtual void StartInitNetPlayerCallback(object userData)
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        net_protocol.PlayerAttr player = userData as net_protocol.PlayerAttr;
        if (player != null)
        {
            int iProsessionId = Client.GetPlayerByProfession(player.occupation);
            if (iProsessionId > 0)
            {
                ModelPlayer model = CreatePlayerModel(iProsessionId);
                string sBody = GetEquipName(player.body, 0);
                string sWeapon = GetEquipName(player.weapon, 1);

                if (m_NetPlayers.ContainsKey(player.role_id))
                {
                    ModelGameObject ngo = m_NetPlayers[player.role_id];
                    ngo.InitTree(model, sBody, sWeapon, false,
                        new string[] { "Run", "Stand" });

                    setPlayersVisble(m_NetPlayers[player.role_id] , mPlayersShowing);
                }

            }
        }
    }
    
    /// <summary>
    /// Does nothing when the HidePlayers setting is on. Starts one staggered coroutine for each
    /// listed player without an object; index counts only started coroutines, giving delays of 0,
    /// 0.1, 0.2 s and so on. A player still waiting in a coroutine can be started twice, but the
    /// second attempt fails the ContainsKey check in InitNetPlayer once the first has added the
    /// object.
    /// </summary>
    public void InitNetPlayer()
    {
        if (Singleton<Client>.Instance.systemConfig.HidePlayers)
        {
            return;
        }
        int index = 0;
        foreach (net_protocol.PlayerAttr player in Client.NetCityPlayerList)
        {
            if (!m_NetPlayers.ContainsKey(player.role_id))
            {
                StartCoroutine(StartInitNetPlayer(player, index, Color.white));
                ++index;
            }            
        }
    }

    /// <summary>
    /// Resolves the local role id to m_Player, other ids to m_NetPlayers, and returns null
    /// otherwise.
    /// </summary>
    public ModelGameObject GetGameObject(long sessionId)
    {
        if (Client.ClientRole.role_id == sessionId)
        {
            return m_Player;
        }
        else if (m_NetPlayers.ContainsKey(sessionId))
        {
            return m_NetPlayers[sessionId];
        }
        return null;
    }

    /// <summary>
    /// Reuses a DisplayRankAndVip already on the player object, or instantiates RankVipPrefab at
    /// the player's position. Either way it gets both cameras, the player with the tint, and
    /// LeftBottom's transform, and is stored in player.RankVip.
    /// </summary>
    protected void PlayerRankAndVip(ModelGameObject player, Color color)
    {
        if (player != null)
        {
            Transform initTrans = player.GObject.transform;
            DisplayRankAndVip rankvip = player.GObject.GetComponent<DisplayRankAndVip>();
            if (rankvip != null)
            {
                rankvip.SetCamera(mUICamera, mCamera2D);
                rankvip.SetPlayerData(player, color, LeftBottom.transform);
                player.RankVip = rankvip;
            }
            else
            {
                rankvip =
                   ((GameObject)(UnityEngine.Object.Instantiate(RankVipPrefab,
                                initTrans.position,
                                initTrans.rotation))).GetComponent<DisplayRankAndVip>();
                if (rankvip != null)
                {
                    rankvip.SetCamera(mUICamera, mCamera2D);
                    rankvip.SetPlayerData(player, color,LeftBottom.transform);
                    player.RankVip = rankvip;
                }
            }
        }
    }

    /// <summary>
    /// Reuses a NpcName on the object or instantiates NpcNamePrefab at its position, sets the name
    /// with the tint, the label height and LeftBottom's transform, and stores it on npc.CNpcName.
    /// </summary>
    protected NpcName NpcName(ModelGameObject npc, Color color, float height)
    {
        if (npc != null)
        {
            Transform initTrans = npc.GObject.transform;
            NpcName npcname = npc.GObject.GetComponent<NpcName>();
            if (npcname == null)
            {
                npcname =
                    ((GameObject)(UnityEngine.Object.Instantiate(NpcNamePrefab,
                                 initTrans.position,
                                 initTrans.rotation))).GetComponent<NpcName>();
            }

            npcname.SetName(npc,color, height, LeftBottom.transform);
            npc.CNpcName = npcname;
        }

        return npc.CNpcName;
    }
 
    /// <summary>
    /// Same as the overload above, then gives the label both cameras.
    /// </summary>
    protected NpcName NpcName(ModelGameObject npc, Color color, float height,
    Camera camera,Camera camera2d)
    {       
        NpcName npcname = NpcName(npc, color, height);

        if (npcname != null)
        {
            npcname.SetCamera(camera, camera2d);
        }

        return npcname;
    }
    
    public virtual bool InitNetPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon, Vector3 pos, 
        bool bShowAttackCity, Color color, bool IsEnemy = false)
    {
        // A player who quit the city during the spawn delay is no longer listed and is not built.
        if ((m_NetPlayers.Count > 0 && m_NetPlayers.ContainsKey(sessionId)) || Client.GetPlayer(sessionId) == null)
        {
            return false;
        }

        // Once past the guard it returns true whether or not an object was created here.
        if (sessionId > 0 && model != null)
        {
            ModelGameObject player = CreatePlayer(sessionId, model, sbody, swepon, pos, true, bShowAttackCity);
            if (player != null)
            {
                if (!m_NetPlayers.ContainsKey(sessionId))
                {
                    m_NetPlayers.Add(sessionId, player);
                }
                // Runs after the object is in m_NetPlayers, so GetGameObject in
                // DownLoadFairyAssetCallback can find it when the fairy's download finishes.
                CreateFairy(model, player, sessionId);

                //transform.position    : 3-D transform position, unrelated to 2-D localposition
                player.Valid = true;
                player.Working = true;
                player.CMove.ActionControl.SetDir(dir * (-1), 1);
                player.CMove.ActionControl.UpdateDepth();                
                // Other players' objects are created with SetSendMsg(false); only the local player
                // uses true.
                player.SetSendMsg(false);
                PlayerRankAndVip(player, color);
            }
        }

        return true;
    }

    /// <summary>
    /// userData is the NPC's table row. The clip paths are derived again from the row, loaded from
    /// the downloaded bundles, and handed to the Npc in m_Npcs. Nothing happens if that NPC has
    /// been removed in the meantime.
    /// </summary>
    private void InitNpcCallback(object userData)
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        WDBSheetLine phylum = userData as WDBSheetLine;
        string strClip1 = phylum.GetData<string>(WDB_NpcField.Aim_1);
        string strClip2 = phylum.GetData<string>(WDB_NpcField.Aim_2);
        if (strClip1 == string.Empty || strClip1 == "0" || strClip2 == string.Empty || strClip2 == "0")
        {
            return;
        }
        strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
        strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);
        //缓存
        EasyMotion2D.SpriteAnimationClip clip1 =
            Singleton<Client>.Instance.BundleManager.
            LoadBundleResource(strClip1, string.Empty, true, null) as EasyMotion2D.SpriteAnimationClip;
        EasyMotion2D.SpriteAnimationClip clip2 =
            Singleton<Client>.Instance.BundleManager.
            LoadBundleResource(strClip2, string.Empty, true, null) as EasyMotion2D.SpriteAnimationClip;

        int tId = phylum.GetData<int>(WDB_NpcField.Id);

        float scale = phylum.GetData<float>(WDB_NpcField.Scale);

        if (m_Npcs != null && m_Npcs.Count > 0 && m_Npcs.ContainsKey(tId))
        {
            ModelGameObject model = m_Npcs[tId];
            Npc npc = model.GObject.GetComponent<Npc>();
            npc.InitClip(clip1, clip2, null, scale);
        }

    }
    
    /// <summary>
    /// Skips rows with id 0 or below or a missing clip. The NPC is built with the default clip in
    /// both slots, registered, and then its real clips are downloaded. m_Npcs.Add throws if the
    /// same id is already present, so a row must not be built twice without DestroyAllPlayer in
    /// between.
    /// </summary>
    public void InitNpc(WDBSheetLine line)
    {
        int id = line.GetData<int>(WDB_NpcField.Id);
        if (id <= 0)
        {
            return;
        }
        // Positions are stored as integers in the table and widened to float.
        float pos_x = line.GetData<int>(WDB_NpcField.Pos_X);
        float pos_y = line.GetData<int>(WDB_NpcField.Pos_Y);

        float scale = line.GetData<float>(WDB_NpcField.Scale);

        string strClip1 = line.GetData<string>(WDB_NpcField.Aim_1);
        string strClip2 = line.GetData<string>(WDB_NpcField.Aim_2);
        if (strClip1 == string.Empty || strClip1 == "0" || strClip2 == string.Empty || strClip2 == "0")
        {
            return;
        }
        strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
        strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);

        EasyMotion2D.SpriteAnimationClip clip1 = Resources.Load("DefaultAsset/weizhi/weizhi_stand") as EasyMotion2D.SpriteAnimationClip;
        EasyMotion2D.SpriteAnimationClip clip2 = clip1;
        List<string> assets = new List<string>();
        assets.Add(strClip1);
        assets.Add(strClip2);
        if (clip1 == null || clip2 == null)
        {
            return;
        }

        ModelGameObject npc = CreateNpc(id, clip1, clip2, pos_x, pos_y, scale);
        if (npc != null)
        {
            m_Npcs.Add(npc.SessionId, npc);
            Singleton<Client>.Instance.BundleManager.
              DownLoadBundlesAndDependency(assets, InitNpcCallback, line);
        }
    }

    /// <summary>
    /// Builds every NPC row whose MapID equals the current map.
    /// </summary>
    public void InitNpc()
    {   
        for(int i = 0; i < CDataMgr.NPC.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.NPC.GetDataByNumber(i);
            int mapid = line.GetData<int>(WDB_NpcField.MapID);
            if (mapid != Client.CurrentMapID)
            {
                continue;
            }

            InitNpc(line);
        }
    }

    /// <summary>
    /// Only rows leaving this map are built: a row from map 3 to map 5 appears on map 3, and a row
    /// from 3 to 3 is skipped. The trigger sits at Pos1, raised by 2 on y. The Effect value "A/B"
    /// becomes "Assets/Resources/A/B.asset". m_Triggers.Add throws on a repeated trigger id.
    /// </summary>
    public void InitCityTrigger(int MapID)
    {
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            int mapid1 = line.GetData<int>(WDB_CityTriggerField.MapID1);
            int mapid2 = line.GetData<int>(WDB_CityTriggerField.MapID2);

            if (MapID != mapid1)
            {
                continue;
            }

            if (mapid1 == MapID && mapid2 == MapID)
            {
                continue;
            }

            int id = 0;
            float pos_x = 0;
            float pos_y = 0;

            id = line.GetData<int>(WDB_CityTriggerField.TriggerID);
            pos_x = line.GetData<int>(WDB_CityTriggerField.Pos1_X);
            pos_y = line.GetData<int>(WDB_CityTriggerField.Pos1_Y) + 2;
            
            string strClip1 = line.GetData<string>(WDB_CityTriggerField.Effect);
            strClip1 = "Assets/Resources/" + strClip1 + ".asset";
            EasyMotion2D.SpriteAnimationClip clip1 = Singleton<Client>.Instance.BundleManager.
             LoadBundleResource(strClip1, string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
            ModelGameObject tTrigger = CreateTrigger(id, clip1, pos_x, pos_y);
            if (tTrigger != null)
            {
                m_Triggers.Add(id, tTrigger);
            }
        }
    }


    /// <summary>
    /// pos_x and pos_y are not stored. Hit tests read the target's live transform, so a moved
    /// target keeps a matching box.
    /// </summary>
    public void InitBtn(GameObject Obj, float pos_x, float pos_y, float collider_x, float collider_y,
        bool bNpc)
    {
        GameHallBtn btn = new GameHallBtn();
        btn.Target = Obj;

        btn.m_Collider.width = collider_x;
        btn.m_Collider.height = collider_y;

        if (bNpc)
        {
            m_NpcBtnList.Add(btn);
        }
        else
        {
            m_TriggerBtnList.Add(btn);
        }
    }

    /// <summary>
    /// Converts the press to world space and tests the sorted NPC boxes first, then the trigger
    /// boxes in insertion order. The first hit becomes the choice and is highlighted. A box spans x
    /// ± width/2 and y up from the target by height, so an NPC at (400, 300) with 200 by 200 covers
    /// x 300–500 and y 300–500. An entry that is not a GameHallBtn ends the search.
    /// </summary>
    protected void SetChoosed(Vector3 postion)
    {
        if (m_bDirect == true&& m_ChoosedObject != null)
        {
            return;
        }

        Vector3 tmpPos = mCamera2D.ScreenToWorldPoint(postion);

        CompareNpcButton dicBtn = new CompareNpcButton();
        m_NpcBtnList.Sort(dicBtn);

        for (int i = 0; i < m_NpcBtnList.Count; ++i)
        {
            GameHallBtn btn = (m_NpcBtnList[i] as GameHallBtn);
            if (btn == null)
            {
                return;
            }            
            if (tmpPos.x >= btn.Target.transform.position.x - btn.m_Collider.width / 2)
            {
                if (tmpPos.x <= btn.Target.transform.position.x + btn.m_Collider.width / 2)
                {
                  if (tmpPos.y >= btn.Target.transform.position.y )
                    {
                        if (tmpPos.y <= btn.Target.transform.position.y + btn.m_Collider.height )
                        {
                            m_ChoosedObject = btn;
                            SelectEffect(1);

                            return;
                        }
                    }
                }
            }            
        }

        for (int i = 0; i < m_TriggerBtnList.Count; ++i)
        {
            GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            if (btn == null)
            {
                return;
            }
            if (tmpPos.x >= btn.Target.transform.position.x - btn.m_Collider.width / 2)
            {
                if (tmpPos.x <= btn.Target.transform.position.x + btn.m_Collider.width / 2)
                {
                    if (tmpPos.y >= btn.Target.transform.position.y)
                    {
                        if (tmpPos.y <= btn.Target.transform.position.y + btn.m_Collider.height)
                        {
                            m_ChoosedObject = btn;
                            SelectEffect(1);

                            return;
                        }
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Current click target. Set by SetChoosed and MoveTo, and cleared on arrival or by a new press
    /// outside direct mode.
    /// </summary>
    protected GameHallBtn m_ChoosedObject;
    /// <summary>
    /// Screen position of the last press, taken from Input.mousePosition.
    /// </summary>
    protected Vector3 m_OldPostion;
    
    /// <summary>
    /// 0 restores alpha blending, 1 switches to additive as a highlight, and both reset the colour
    /// to opaque white. Other values only call Apply. The chosen target must carry an
    /// EasyMotion2D.SpriteRenderer.
    /// </summary>
    protected void SelectEffect(int iState)
    {
        if (m_ChoosedObject.Target != null)
        {
            EasyMotion2D.SpriteRenderer renderer = m_ChoosedObject.Target.GetComponent<EasyMotion2D.SpriteRenderer>();
            if (iState == 0)
            {
                renderer.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else if (iState == 1)
            {
                renderer.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            renderer.Apply();
        }
    }
    
    /// <summary>
    /// LateUpdate sends OnClick only while this is true and clears it right after; a new press
    /// outside direct mode also clears it.
    /// </summary>
    protected bool fa = false; //由于触发器的存在 此变量用来防止重复调用OnClick

    /// <summary>
    /// Walks to the point NPCTOPLAYERDIS below the target, clamped to the move range: a target at
    /// local (400, 300) gives (400, 250). The choice and arrival flag are set even without a local
    /// player, so LateUpdate's arrival check decides the outcome.
    /// </summary>
    protected void MoveTo(GameHallBtn btn)
    {
        Point curTarget = new Point();
        curTarget.x = btn.Target.transform.localPosition.x;
        curTarget.y = btn.Target.transform.localPosition.y - NPCTOPLAYERDIS;

        if (m_Player != null)
        {
            curTarget = GetValidPoint(curTarget);

            m_Player.CMove.BeginCityMove(curTarget);
        }

        m_ChoosedObject = btn;
        fa = true;
    }

    /// <summary>
    /// Walks to the first trigger box whose CityTrigger has the given ID. Nothing happens if none
    /// matches.
    /// </summary>
    public void GoToTrigger(int triggerID)
    {
        for (int i = 0; i < m_TriggerBtnList.Count; ++i)
        {
            GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            CityTrigger cityTrigger = btn.Target.GetComponent<CityTrigger>();
            if (cityTrigger.ID == triggerID)
            {
                MoveTo(btn);
                break;
            }

        }
    }

    /// <summary>
    /// Walks to the first NPC-list box whose Npc component has the given id. Boxes without an Npc
    /// component are skipped.
    /// </summary>
    public void GoToLCNpc(int npcid)
    {
        for (int i = 0; i < m_NpcBtnList.Count; ++i)
        {
            GameHallBtn btn = (m_NpcBtnList[i] as GameHallBtn);

            Npc cityNpc = btn.Target.GetComponent<Npc>();

            if (cityNpc != null && cityNpc.ID == npcid)
            {
                MoveTo(btn);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the map of the first NPC row with that id, or -1 if none.
    /// </summary>
    private int GetMapID(int _npcid)
    {
        int mapid = -1;
        for (int i = 0; i < CDataMgr.NPC.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.NPC.GetDataByNumber(i);
            if (line != null)
            {
                int npcid = line.GetData<int>(WDB_NpcField.Id);
                int tmapid = line.GetData<int>(WDB_NpcField.MapID);
                if (npcid == _npcid)
                {
                    mapid = tmapid;
                    break;
                }
            }
        }
        return mapid;
    }
    /// <summary>
    /// Returns the first trigger id whose row goes from iStartPoint to iEndPoint, or -1 if none.
    /// </summary>
    private int GetTriggerID(int iStartPoint, int iEndPoint)
    {
        int triggerid = -1;
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            if (line != null)
            {
                int mapid1 = line.GetData<int>(WDB_CityTriggerField.MapID1);
                int mapid2 = line.GetData<int>(WDB_CityTriggerField.MapID2);
                int tid = line.GetData<int>(WDB_CityTriggerField.TriggerID);
                if (iStartPoint == mapid1 && iEndPoint == mapid2)
                {
                    triggerid = tid;
                    break;
                }
            }
        }
        return triggerid;
    }
    /// <summary>
    /// The value is a ';'-separated list of comma-separated map ids. The first entry starting at
    /// srcMapID and ending at DesMapID is returned. For "3,4,5;3,6" with 3 to 5 the result is
    /// "3,4,5". A single-id entry gets end -1, so it matches only a destination of -1. Non-numeric
    /// ids make Convert.ToInt32 throw a FormatException. Returns null when nothing matches.
    /// </summary>
    private string ParseSearchPath(string searchPath, int srcMapID, int DesMapID)
    {
        string resultSearchPath = null;
        if (!string.IsNullOrEmpty(searchPath))
        {
            string[] searchPaths = searchPath.Split(';');
            foreach (string path in searchPaths)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    string[] tmpPaths = path.Split(',');
                    if (tmpPaths.Length >= 0)
                    {
                        int sMapID = Convert.ToInt32(tmpPaths[0]);
                        int eMapID = tmpPaths.Length > 1 ? Convert.ToInt32(tmpPaths[tmpPaths.Length - 1]) : -1;
                        if (srcMapID == sMapID && DesMapID == eMapID)
                        {
                            resultSearchPath = path;
                            break;
                        }
                    }
                }
            }
        }
        return resultSearchPath;
    }
    //npc的起点id和终点id
    private ArrayList GetSearchPath(int srcMapID, int DesMapID)
    {
        //取得搜索路径
        ArrayList routPathList = new ArrayList();
        // Uses the first trigger row whose SearchPath has a matching route. Each hop becomes the
        // trigger for that hop, so "3,4,5" yields the triggers for 3→4 and 4→5 in walking order.
        // Hops without a trigger are dropped, and the list is empty if no route matches.
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            if (line != null)
            {
                string searchPath = line.GetData<string>(WDB_CityTriggerField.SearchPath);
                searchPath = ParseSearchPath(searchPath, srcMapID, DesMapID);
                if (!string.IsNullOrEmpty(searchPath))
                {
                    string[] Roue = searchPath.Split(',');
                    for (int j = 0; j < Roue.Length - 1; j++)
                    {
                        int iStartMap = Convert.ToInt32(Roue[j]);
                        int iEndMap = Convert.ToInt32(Roue[j + 1]);
                        int triggerid = GetTriggerID(iStartMap, iEndMap);
                        if (triggerid != -1)
                        {
                            routPathList.Add(triggerid);
                        }
                    }
                    break;
                }
            }
        }
        return routPathList;
    }
    /// <summary>
    /// Takes and removes the first pending trigger of the stored route and walks to it; with no
    /// route left it walks to the NPC. Update calls it on the first frame after each DoStart, so
    /// the remaining hops continue on the next map.
    /// </summary>
    private void GotNextTrigger(int npcid)
    {
        if (Client.RoutPointList != null && Client.RoutPointList.Count > 0)
        {
            int triggerid = (int)Client.RoutPointList[0];
            Client.RoutPointList.RemoveAt(0);
            GoToTrigger(triggerid);
        }
        else
        {
            GoToLCNpc(npcid);
        }
    }

    /// <summary>
    /// Hides the cursor, drops any old route, and records the destination NPC. When the NPC is on
    /// another map, the route of triggers is built first, so GotNextTrigger heads for the first
    /// hop.
    /// </summary>
    public void GoToNpc(int npcid)
    {
        ShowCursorEffect(false, null);

        Client.RoutPointList.Clear();
        Client.DesNpcID = npcid;
        int curMapId = Client.CurrentMapID;
        int mapid = GetMapID(npcid);
        if (curMapId != mapid)
        {
            Client.RoutPointList = GetSearchPath(curMapId, mapid);
            GotNextTrigger(npcid);
        }
        else
        {
            GotNextTrigger(npcid);
        }
    }

    /// <summary>
    /// Walks to the first trigger whose CityTrigger row has Type 1.
    /// </summary>
    public void GoToBattle()
    {
        ShowCursorEffect(false, null);
        for (int i = 0; i < m_TriggerBtnList.Count; ++i)
        {
            GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            CityTrigger cityTrigger = btn.Target.GetComponent<CityTrigger>();
            WDBSheetLine line = CDataMgr.CityTrigger.GetData(cityTrigger.ID);
            if(line != null)
            {
                int type = line.GetData<int>(WDB_CityTriggerField.Type);
                if (type == 1)
                {
                    MoveTo(btn);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the point clamped to the move range by GetValidPos.
    /// </summary>
    protected Point GetValidPoint(Point pt)
    {
        Point validPos = new Point();

        validPos = pt;

        validPos = GetValidPos(validPos);

        return validPos;
    }

    /// <summary>
    /// Clamps y to [bottom, top] and x to [left, right] of mMoveRange. With top 600, y 650 becomes
    /// 600; with left 0, x -20 becomes 0.
    /// </summary>
    private Point GetValidPos(Point pos)
    {
        if (pos.y >= mMoveRange.top)
        {
            pos.y = (float)mMoveRange.top;
        }
        if (pos.y < mMoveRange.bottom)
        {
            pos.y = (float)mMoveRange.bottom;
        }
        if (pos.x < mMoveRange.left)
        {
            pos.x = (float)mMoveRange.left;
        }
        if (pos.x >= mMoveRange.right)
        {
            pos.x = (float)mMoveRange.right;
        }

        return pos;
    }
    
    /// <summary>
    /// Shows the marker at local pt and updates its depth. The first time it has no clip,
    /// mouse_effect.asset is loaded from its bundle and played. When hiding, pt is not read and may
    /// be null.
    /// </summary>
    protected void ShowCursorEffect(bool bShow, Point pt)
    {
        if (bShow)
        {
            Vector3 tVectorPos = Vector3.zero;
            tVectorPos.x = pt.x;
            tVectorPos.y = pt.y;

            MouseEffect.gameObject.SetActiveRecursively(true);
            MouseEffect.gameObject.transform.localPosition = tVectorPos;
            CityObject tCityObject = MouseEffect.gameObject.GetComponent<CityObject>();
            if (tCityObject != null)
            {
                tCityObject.UpdateDepth();
            }

            EasyMotion2D.SpriteAnimation npcAnimation = MouseEffect.gameObject.GetComponent<EasyMotion2D.SpriteAnimation>();
            if (npcAnimation != null && npcAnimation.clip == null)
            {
                string bundlePath1 = "Assets/Resources/Effects/UI/mouse_effect.asset";
                EasyMotion2D.SpriteAnimationClip clip1 = Singleton<Client>.Instance.BundleManager.
                LoadBundleResource(bundlePath1, string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
                if (clip1 != null)
                {
                    npcAnimation.AddClip(clip1);
                    npcAnimation.clip = clip1;
                    npcAnimation.Play();
                }
            }
        }
        else
        {
            MouseEffect.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Skipped entirely while the client is reconnecting. Order per frame: handle press and
    /// release, check arrival, handle ground clicks, hide the cursor once stopped, then do deferred
    /// spawning of players and monsters.
    /// </summary>
    void LateUpdate()
    {
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Reconect)
        {
            return;
        }

        if (m_NpcBtnList != null && m_TriggerBtnList != null)
        {
            // A press not on a UI element records the position, drops the choice unless in direct
            // mode, cancels any pending NPC destination, and hit-tests the boxes.
            if (Input.GetMouseButtonDown(0) && UICamera.TouchPressObject == false)
            {
                m_OldPostion = Input.mousePosition;

                if (!m_bDirect)
                {
                    m_ChoosedObject = null;
                    fa = false;
                }

                Client.DesNpcID = -1;

                SetChoosed(m_OldPostion);
                ShowCursorEffect(false, null);
            }
            
            // On release, a chosen target starts the walk only when the pointer is not on a UI
            // element. The highlight is reset either way.
            if (Input.GetMouseButtonUp(0))
            {
                if (m_ChoosedObject != null && UICamera.TouchPressObject == false)
                {
                    MoveTo(m_ChoosedObject);
                }

                if (m_ChoosedObject != null)
                {
                    SelectEffect(0);
                }
            }
        }
        
        if (m_ChoosedObject != null && m_ChoosedObject.Target != null && m_Player != null)
        {
            // Arrival means x equals the target's x and y equals the target's y minus
            // NPCTOPLAYERDIS. Or, when that point lay below the move range and was clamped, y
            // equals the range's bottom.
            bool cond0 = Mathf.Approximately(m_Player.GObject.transform.localPosition.y,
              m_ChoosedObject.Target.transform.localPosition.y - NPCTOPLAYERDIS);
            if (!cond0)
            {
                cond0 = Mathf.Approximately(m_Player.GObject.transform.localPosition.y, mMoveRange.bottom);
            }
           
            bool cond1 = Mathf.Approximately(m_Player.GObject.transform.localPosition.x,
                m_ChoosedObject.Target.transform.localPosition.x);
            
            if (cond0 && cond1 && fa)
            {                
                Npc npc = m_ChoosedObject.Target.GetComponent<Npc>();
                // Reaching the destination NPC clears it, so GoToNpc does not resume toward it.
                if (npc != null && npc.ID == Client.DesNpcID)
                {
                    Client.DesNpcID = -1;
                }
                // Any component on the target with an OnClick method receives the call, and no
                // error is raised if none has one.
                m_ChoosedObject.Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                m_ChoosedObject = null;
                fa = false;

                if (ReachNPC != null)
                {
                    ReachNPC();
                }
            }
        }

        // Runs in the same frame as the hit test above, so a press that selected a target does not
        // also start a ground walk.
        if (Input.GetMouseButtonDown(0) && UICamera.TouchPressObject == false)
        {
            // These returns end LateUpdate for this frame, so the cursor check and deferred
            // spawning wait for the next frame.
            if (m_ChoosedObject!=null && m_bDirect == true)
            {
                return;
            }

            if (m_ChoosedObject!=null)
            {
                return;
            }

            Vector3 tmpPos = mCamera2D.ScreenToWorldPoint(Input.mousePosition);
            Point tmpMovetarget = new Point();
            tmpMovetarget.x = tmpPos.x;
            tmpMovetarget.y = tmpPos.y;

            if (m_Player != null)
            {
                tmpMovetarget = GetValidPoint(tmpMovetarget);

                //直接点击点鼠标显示移动效果
                ShowCursorEffect(true, tmpMovetarget);

                m_Player.CMove.BeginCityMove(tmpMovetarget);
            }
        }

        // Hides the cursor marker once the local player has no stop point.
        if (m_Player != null && m_Player.CAction != null && m_Player.CAction.StopPoint == null)
        {
            ShowCursorEffect(false, null);
        }

        // Deferred spawn of other players, waiting for the bottom-left UI and the local assets.
        if (m_bInitPlayer && LeftBottom.active && m_assetDownLoadOver)
        {
            InitNetPlayer();
            m_bInitPlayer = false;
        }
        // Spawns the activity monsters once per scene while AttackCity runs. OnDestroy resets the
        // flag for the next scene.
        if (Client.ActivityMgr.AttackCity.BDoing && !Client.ActivityMgr.AttackCity.m_bInitActivityNpc
            && LeftBottom.active)
        {
            InitMonster();
            BackMusic.Instance.ReplacePlay("Assets/Resources/Music/background/war1.mp3", true);
            Client.ActivityMgr.AttackCity.m_bInitActivityNpc = true;
        }
    }

    #region Net

    private void OnDoCityEnter()
    {
        if (m_Player != null)
        {
            m_Player.GObject.transform.position = Client.ClientPos;
            m_Player.CMove.ActionControl.UpdateDepth();
            m_Player.UpdateCamera();
        }  
    }

    /// <summary>
    /// While the bottom-left UI is hidden, spawning is deferred to LateUpdate through
    /// m_bInitPlayer.
    /// </summary>
    private void OnDoCityEnterNotify()
    {
        if (!LeftBottom.active)
        {
            m_bInitPlayer = true;
            return;
        }
        InitNetPlayer();
    }

    /// <summary>
    /// userData is the role id with [body id, weapon id], where 0 means the profession's default
    /// model. It sets the model's defaults, then the chosen equipment, and then calls ChangeEquip
    /// once the bundles are downloaded. For other roles the model comes from their occupation in
    /// Client.GetPlayer.
    /// </summary>
    private void OnCityEquipCallback(object userData)
    {
        if (this == null || base.gameObject == null)
        {
            return;
        }
        KeyValuePair<long, List<int>> inuserData = (KeyValuePair<long, List<int>>)userData;

        long role_id = inuserData.Key;

        int body_id = inuserData.Value[0];
        int eqip_id = inuserData.Value[1];

        ModelGameObject tObject = GetGameObject(role_id);
        if (tObject != null)
        {
            int modelid = -1;
            if (role_id == Client.ClientRole.role_id)
            {
                modelid = m_iProSessionId;
            }
            else
            {
                net_protocol.PlayerAttr playerattr = Client.GetPlayer(role_id);
                modelid = Client.GetPlayerByProfession(playerattr.occupation);
            }

            ModelPlayer model = GetPlayerModel(modelid);

            if (model != null && tObject.CAction != null)
            {
                tObject.CAction.tree.SetDefaultEquip(model.Body, model.Weapon);
            }

            string body = null;
            string weapon = null;

            if (body_id == 0)
            {
                body = model.Body;
            }
            else
            {
                body = GetEquipName(body_id, 0);
            }

            if (eqip_id == 0)
            {
                weapon = model.Weapon;
            }
            else
            {
                weapon = GetEquipName(eqip_id, 1);
            }

            if (tObject.CAction != null)
            {
                tObject.CAction.tree.SetEquip(body, weapon);
            }

            if (tObject.CAction != null)
            {
                tObject.CAction.tree.ChangeEquip();
            }
        }
    }

    /// <summary>
    /// Collects download paths for the profession's default body and weapon and the new ones,
    /// skipping empty paths. It downloads them and passes only the ids to OnCityEquipCallback,
    /// which looks up the names again.
    /// </summary>
    private void OnCityEquip(long role_id, int body_id, int eqip_id)
    {
        ModelGameObject tObject = GetGameObject(role_id);
        if (tObject != null)
        {
            List<string> equipbundlepath = new List<string>();
            int modelid = -1;
            if (role_id == Client.ClientRole.role_id)
            {
                modelid = m_iProSessionId;
            }
            else
            {
                net_protocol.PlayerAttr playerattr = Client.GetPlayer(role_id);
                modelid = Client.GetPlayerByProfession(playerattr.occupation);
            }

            ModelPlayer model = GetPlayerModel(modelid);
            string modelbody = null;
            string modelweapon = null;
            if (model != null)
            {
                modelbody = BundleManager.GetDownLoadAssetPath(model.Body);
                modelweapon = BundleManager.GetDownLoadAssetPath(model.Weapon);
            }

            string body = null;
            string weapon = null;

            if (body_id == 0)
            {
                body = model.Body;
            }
            else
            {
                body = GetEquipName(body_id, 0);
            }

            if (eqip_id == 0)
            {
                weapon = model.Weapon;
            }
            else
            {
                weapon = GetEquipName(eqip_id, 0);
            }
            body = BundleManager.GetDownLoadAssetPath(body);

            weapon = BundleManager.GetDownLoadAssetPath(weapon);
            if (modelbody != string.Empty)
            {
                equipbundlepath.Add(modelbody);
            }
            if (modelweapon != string.Empty)
            {
                equipbundlepath.Add(modelweapon);
            }
            if (body != string.Empty)
            {
                equipbundlepath.Add(body);
            }
            if (weapon != string.Empty)
            {
                equipbundlepath.Add(weapon);
            }

            List<int> tlist = new List<int>();
            tlist.Add(body_id);
            tlist.Add(eqip_id);

            KeyValuePair<long, List<int>> userData = new KeyValuePair<long,List<int>>(role_id, tlist);

            Singleton<Client>.Instance.BundleManager.
                DownLoadBundlesAndDependency(equipbundlepath, OnCityEquipCallback, userData);
        }       
    }

    /// <summary>
    /// Treats the local player's advanced sprite as a fairy change.
    /// </summary>
    private void OnDoSpriteAdvance(int spriteid)
    {
        OnDoCitySprite(Client.ClientRole.role_id, spriteid);
    }

    /// <summary>
    /// -1 removes the fairy. Otherwise a player without a fairy gets one created. A player who has
    /// one has it emptied and reloaded from the new row, and in both cases the assets are
    /// downloaded and loaded in DownLoadFairyAssetCallback. The local branch expects m_Player to
    /// exist.
    /// </summary>
    private void OnDoCitySprite(long role_id, int sprite_id)
    {
        if (role_id == Client.ClientRole.role_id)
        {
            if (sprite_id == -1)
            {
                m_Player.EmptyFairy();
            }
            else
            {
                if(m_Player.CFairy == null)
                {
                    m_Player.CFairy = AddFairy(sprite_id, m_Player.GObject.transform, m_Player.CAction);
                    if (m_Player.CFairy != null)
                    {
                        List<string> effectClips = m_Player.CFairy.GetAllAsset();
                        List<string> effectClips1 = new List<string>();
                        foreach(string effect in effectClips)
                        {
                            effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                        }
                        effectClips.Clear();
                        List<object> tParamList = new List<object>();
                        tParamList.Add(role_id);
                        tParamList.Add(sprite_id);
                        Singleton<Client>.Instance.BundleManager.
                          DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback, tParamList);
                    }
                }
                else
                {
                    m_Player.EmptyFairy();
                    WDBSheetLine phylum = CDataMgr.MFairys.GetData(sprite_id);
                    if (phylum != null)
                    {
                        m_Player.CFairy.LoadConfig(CDataMgr.MFairys, phylum);     
                        m_Player.CFairy.LoadAllAsset();
                    }

                    List<string> effectClips = m_Player.CFairy.GetAllAsset();
                    List<string> effectClips1 = new List<string>();
                    foreach(string effect in effectClips)
                    {
                        effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                    }
                    effectClips.Clear();
                    List<object> tParamList = new List<object>();
                    tParamList.Add(role_id);
                    tParamList.Add(sprite_id);
                    Singleton<Client>.Instance.BundleManager.
                      DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback, tParamList);
                }
            }
        }
        else
        {
            ModelGameObject tObject = GetGameObject(role_id);
            if (tObject != null)
            {
                if (sprite_id == -1)
                {
                    tObject.EmptyFairy();
                }
                else
                {
                    if(tObject.CFairy == null)
                    {
                        tObject.CFairy = AddFairy(sprite_id, tObject.GObject.transform, tObject.CAction);
                        if (tObject.CFairy != null)
                        {
                            List<string> effectClips = tObject.CFairy.GetAllAsset();
                            List<string> effectClips1 = new List<string>();
                            foreach(string effect in effectClips)
                            {
                                effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                            }
                            effectClips.Clear();
                            List<object> tParamList = new List<object>();
                            tParamList.Add(role_id);
                            tParamList.Add(sprite_id);
                            Singleton<Client>.Instance.BundleManager.
                              DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback, tParamList);
                        }
                    }
                    else
                    {
                        tObject.EmptyFairy();
                        WDBSheetLine phylum = CDataMgr.MFairys.GetData(sprite_id);
                        if (phylum != null)
                        {
                            tObject.CFairy.LoadConfig(CDataMgr.MFairys, phylum);                    
                            tObject.CFairy.LoadAllAsset();
                        }
                        List<string> effectClips = tObject.CFairy.GetAllAsset();
                        List<string> effectClips1 = new List<string>();
                        foreach(string effect in effectClips)
                        {
                            effectClips1.Add(BundleManager.GetDownLoadAssetPath(effect));
                        }
                        effectClips.Clear();
                        List<object> tParamList = new List<object>();
                        tParamList.Add(role_id);
                        tParamList.Add(sprite_id);
                        Singleton<Client>.Instance.BundleManager.
                          DownLoadBundlesAndDependency(effectClips1, DownLoadFairyAssetCallback, tParamList);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 0 spawns the listed players, but only after the local assets are ready. 1 destroys every
    /// other player's object. Other values do nothing.
    /// </summary>
    private void OnDoCityHideNetPlayer(int iFlag)
    {
        if (iFlag == 0 && m_assetDownLoadOver)
        {
            InitNetPlayer();
        }
        else if (iFlag == 1)
        {
            DestroyNetPlayer();
        }
    }

    private void OnDisconnect()
    {
        DestroyAllPlayer();
    }
    
    /// <summary>
    /// Removes the first entry with that role id. The break is needed because continuing a foreach
    /// after Remove throws on the next step.
    /// </summary>
    private void RemovePlayer(long role_id)
    {
        foreach (net_protocol.PlayerAttr player in Client.NetCityPlayerList)
        {
            if (player.role_id == role_id)
            {
                Client.NetCityPlayerList.Remove(player);
                break;
            }
        }
    }

    /// <summary>
    /// Affects other players only. Returns false when the role has no object, leaving the list
    /// untouched.
    /// </summary>
    private bool DestroyPlayer(long role_id)
    {
        bool result = false;
        ModelGameObject player = GetPlayer(role_id);
        if (player != null)
        {
            m_NetPlayers.Remove(role_id);
            RemovePlayer(role_id);
            player.DestroyAll();
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Destroys the local player, other players, NPCs, triggers and monsters, then clears both
    /// click lists so no hit test reaches a destroyed target. Client.NetCityPlayerList is emptied
    /// too, so InitNetPlayer has nothing to spawn until that list is filled again.
    /// </summary>
    public void DestroyAllPlayer()
    {
        if (m_Player != null)
        {
            m_Player.DestroyAll();
            m_Player = null;
        }

        Dictionary<long, ModelGameObject>.ValueCollection netPlayers = m_NetPlayers.Values;
        foreach (ModelGameObject player in netPlayers)
        {          
            player.DestroyAll();
        }

        Client.NetCityPlayerList.Clear();
        m_NetPlayers.Clear();

        Dictionary<long, ModelGameObject>.ValueCollection Npcs = m_Npcs.Values;
        foreach (ModelGameObject npc in Npcs)
        {
            npc.DestroyAll();
        }

        m_Npcs.Clear();

        Dictionary<long, ModelGameObject>.ValueCollection Triggers = m_Triggers.Values;
        foreach (ModelGameObject trigger in Triggers)
        {
            trigger.DestroyAll();
        }

        foreach(ModelGameObject pg in m_Monster)
        {
            if (pg != null) 
            {
                pg.DestroyAll();
            }
        }
        m_Monster.Clear();

        m_Triggers.Clear();

        m_NpcBtnList.Clear();
        m_TriggerBtnList.Clear();
    }

    /// <summary>
    /// Destroys other players only; NPCs, triggers and monsters stay.
    /// </summary>
    public void DestroyNetPlayer()
    {
        Dictionary<long, ModelGameObject>.ValueCollection netPlayers = m_NetPlayers.Values;
        foreach (ModelGameObject player in netPlayers)
        {
            player.DestroyAll();
        }

        m_NetPlayers.Clear();
        Client.NetCityPlayerList.Clear();
    }

    /// <summary>
    /// A player still waiting in the spawn delay has no object yet. Removing them from the list
    /// stops the waiting spawn, and a later InitNetPlayer, from building them.
    /// </summary>
    private void OnDoCityQuit(long role_id)
    {
         // DestroyPlayer already drops the list entry when an object existed; RemovePlayer is
         // called directly only otherwise.
         if(!DestroyPlayer(role_id))
         {
             RemovePlayer(role_id);
         }
    }

    /// <summary>
    /// Applies only to roles that have an object in the scene. For the local role, the stored role
    /// value is updated as well.
    /// </summary>
    private void UpdatePlayerPrestige(long roleId, int prestige)
    {
        ModelGameObject player = GetGameObject(roleId);
        if (player != null)
        {
            if (roleId == Client.ClientRole.role_id)
            {
                Client.ClientRole.prestige = prestige;
            }
            player.CMove.Data.Prestige = prestige;
        }
    }

    /// <summary>
    /// Same rules as UpdatePlayerPrestige, applied to the level.
    /// </summary>
    private void UpdatePlayerLevel(long roleId, int lv)
    {
        ModelGameObject player = GetGameObject(roleId);
        if (player != null)
        {
            if (roleId == Client.ClientRole.role_id)
            {
                Client.ClientRole.level = lv;
            }
            player.CMove.Data.Level = lv;
        }
    }

    //屏蔽其他模态窗口都隐藏玩家
	int mNumberofOpenUI = 0;
	/// <summary>
	/// Counts open windows. Two opens give 2, one close leaves 1 with players still hidden, and the
	/// second close shows them. Extra closes keep the count at 0.
	/// </summary>
	public void OpenOneUI()
	{
		mNumberofOpenUI ++;
		SetAllPalyerVisible(false);
	}
	public void CloseOneUI()
	{
		mNumberofOpenUI --;
		if(mNumberofOpenUI <= 0)
		{
			SetAllPalyerVisible(true);
			mNumberofOpenUI = 0;
		}
	}
    /// <summary>
    /// Hides or shows the body, attack effect and fairy by toggling renderer visibility and
    /// animation. The name label and rank/VIP display are toggled too. Unity's bool conversion
    /// treats destroyed objects as absent.
    /// </summary>
    public void setPlayersVisble(ModelGameObject player,  bool ifvisible)
    {
	   if(player.GObject)
		{
			player.GObject.GetComponent<EasyMotion2D.SpriteRenderer>().visible = ifvisible;
			player.GObject.GetComponent<EasyMotion2D.SpriteAnimation>().enabled = ifvisible;
		}

		if(player.GObjectAttackEff)
		{
			player.GObjectAttackEff.GetComponent<EasyMotion2D.SpriteRenderer>().visible = ifvisible;
			player.GObjectAttackEff.GetComponent<EasyMotion2D.SpriteAnimation>().enabled = ifvisible;
		}

		if(player.CFairy != null)
		{
			player.CFairy.GetComponent<EasyMotion2D.SpriteRenderer>().visible = ifvisible;
			player.CFairy.GetComponent<EasyMotion2D.SpriteAnimation>().enabled = ifvisible;
		}
		
        if(player.CName != null)
        {
            player.CName.UIName.enabled = ifvisible;
        }

        if(player.RankVip != null)
        {
            player.RankVip.Visible = ifvisible;
        }
    }

	/// <summary>
	/// Affects other players and monsters; the local player and NPCs stay visible. It stores the
	/// state, so players whose assets arrive later follow it.
	/// </summary>
	public void SetAllPalyerVisible(bool ifvis)
	{
        if (mPlayersShowing == ifvis)
        {
            return;
        }

        //所有网络玩家
        {
            Dictionary<long, ModelGameObject>.ValueCollection netPlayers = m_NetPlayers.Values;
            foreach (ModelGameObject player in netPlayers)
            {
                setPlayersVisble(player, ifvis);
            }
        }
		

        //怪物
		if(m_Monster != null) 
		{
			foreach (ModelGameObject npc in m_Monster)
			{
                if (npc == null)
                {
                    continue;
                }

				npc.GObject.GetComponent<EasyMotion2D.SpriteRenderer>().visible = ifvis;
				npc.GObject.GetComponent<EasyMotion2D.SpriteAnimation>().enabled = ifvis;
			
	            if(npc.CNpcName != null)
	            {
	                npc.CNpcName.UIName.enabled = ifvis;
	            }
			}
		}

		mPlayersShowing = ifvis ;
	}

	//活动开始后显示此人物开始战斗
	private void OnActivityChangeState(net_protocol.PlayerAttr attr)
	{
		// Only roles that already have an object react. AS_Show turns the attack effect on, and
		// any other state turns it off.
		if(!m_NetPlayers.ContainsKey(attr.role_id))
		{
			return;
		}
        ModelGameObject player = m_NetPlayers[attr.role_id];
		if(player!=null)
		{
			if(attr.state == (int)ActivityState.AS_Show)
			{
				player.PlayAttackEffect(true);	
			}
			else
			{
				player.PlayAttackEffect(false);	
			}
		}
	}

	private void OnActivityStart(int activityid)
	{
		// The battle activity starting switches to the war music.
		if(activityid == (int)ActivityType.AT_Battle)
		{
			BackMusic.Instance.ReplacePlay("Assets/Resources/Music/background/war1.mp3", true);
		}
	}

	private void OnActivityEnd(int activityid)
	{
		// The battle activity ending restores the normal music, removes each monster's click box,
		// destroys the monsters, and empties the list.
		if(activityid == (int)ActivityType.AT_Battle)
		{
			BackMusic.Instance.ReplacePlay("Assets/Resources/Music/background/background2.mp3", true);

            for (int i = 0; i < m_Monster.Count; i++ )
            {
                ModelGameObject pg = m_Monster[i] as ModelGameObject;

                for (int j = 0; j < m_NpcBtnList.Count; ++j)
                {
                    GameHallBtn btn = (m_NpcBtnList[j] as GameHallBtn);
                    if (btn != null)
                    {
                        if (btn.Target == pg.GObject)
                        {
                            m_NpcBtnList.Remove(btn);
                        }
                    }
                }

                if (pg != null)
                {
                    pg.DestroyAll();
                }
            }

			m_Monster.Clear();
		}
	}

    private void OnGangBattleAward()
    {
        // Runs only when an award exists, its message has arrived, and the award UI is not already
        // showing.
        if (Client.GangMgr.GangBattleAward == null)
        {
            return;
        }

        if (Client.GangMgr.RecieveAwardMsg && !Client.GangMgr.ShowAwardUI)
        {
            string showText = CDataMgr.GetText(EClientText.E_CT_10207);
            string awardType = string.Empty;
            int exp = 0;
            if(Client.GangMgr.GangBattleAward.awardType == 1)
            {
                awardType = CDataMgr.GetText(EClientText.E_CT_10205);
            }
            if (Client.GangMgr.GangBattleAward.awardType == 2)
            {
                awardType = CDataMgr.GetText(EClientText.E_CT_10206);
            }
            // The number shown is param2 of the last AT_Item entry, or 0 if there is none.
            foreach(net_protocol.PBAward award in Client.GangMgr.GangBattleAward.award)
            {
                switch((AwardType)award.type)
                {
                    case AwardType.AT_Money:
                        break;
                    case AwardType.AT_EXP:
                        break;
                    case AwardType.AT_Item:
                        exp = award.param2;
                        break;
                    case AwardType.AT_Honour:
                        break;
                }
            }
            showText = string.Format(showText, awardType, exp);
            string BtnText = CDataMgr.GetText(EClientText.E_CT_10208);
            GameObject UIRoot = GameObject.Find("GameHallUI");
            if (UIRoot != null)
            {
                AutoMessageBox msgBox = new AutoMessageBox();
                msgBox.Show(showText, BtnText, UIRoot, UIRoot);
            }

            // The award is cleared even when no GameHallUI object was found to show it.
            Client.GangMgr.ClearAward();
        }
    }
	#endregion
}
