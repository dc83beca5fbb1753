/*
 * Runs one battle scene as a MonoBehaviour singleton: it reads the scene's table row, loads the
 * map and a JSON config of ordered segments, creates players and pooled monsters, then drives the
 * fight from Update and the ECheckResult coroutine. In PVE the map is cut into equal segments;
 * clearing one widens the right range, stages the next segment's placed monsters and spawns
 * wandering ones up to a cap. In PVEMORE only the client flagged IsPveMoreServer spawns and
 * judges, and the ...Msg methods replay its messages on the other clients. PvP, arena and soul
 * modes end through their own checks, and the Destory... methods release everything.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using net_protocol;
using EasyMotion2D;

public class SceneControl : MonoBehaviour {

    /// <summary>
    /// Played once, without looping, through BackMusic when a fight is lost: PveEnd, ResultCheck,
    /// PVPAsyncResultCheck and UIReliveHandler all use it, and PvpGameEnd plays it when it opens
    /// the PvP summary.
    /// </summary>
    private const string m_FailAudioClipName = "Assets/Resources/Music/background/gameover.mp3";
    /// <summary>
    /// Played once, without looping, when a win is confirmed in ResultCheckWin or PvpGameEnd.
    /// </summary>
    private const string m_WinAudioClipName = "Assets/Resources/Music/background/Win1.mp3";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other components reach the live scene through it;
    /// it is null between scenes.
    /// </summary>
    public static SceneControl mSelf;

    /// <summary>
    /// Counts maps played in this fight: starts at 1 and ChuanSong adds one per teleport. GainStar
    /// raises it to the Star_mSenceNum power, so later maps change the star score.
    /// </summary>
    private float m_Scenecount = 1.0f;

    /// <summary>
    /// Full length of the scrollable level. InitMap divides it by 3 into m_iSceneLength, so the
    /// default 3750 gives segments of 1250 units that SetLeftRange and SetRightRange step through.
    /// </summary>
    public float SceneTotalLength = 3750;
    /// <summary>
    /// 总运行时间
    /// </summary>
    private float m_fTotalTime = 0.0f;

    /// <summary>
    /// 已使用时间
    /// </summary>
    private float m_fUseTime = 0.0f;

    /// <summary>
    /// 总怪物数量
    /// </summary>
    private int m_iTotalMonster = 0;

    /// <summary>
    /// 杀死的怪物数量
    /// </summary>
    public int m_iDeathMonster = 0;

    /// <summary>
    /// 场景长度
    /// </summary>
    private float m_iSceneLength = 0;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int m_iPlayerId = 1;

    /// <summary>
    /// 所有敌人
    /// </summary>
    public Dictionary<int, List<ModelGameObject>> m_dEnemyAllGamObjs = new Dictionary<int, List<ModelGameObject>>(10);

    /// <summary>
    /// 主角
    /// </summary>
    public ModelGameObject MainObject;

    /// <summary>
    /// 场景怪物模型
    /// </summary>
    private ModelSceneMonster m_mSceneMonModel = null;

    /// <summary>
    /// 场景id
    /// </summary>
    private int m_iSceneId;

    /// <summary>
    /// 实际使用的行总数
    /// </summary>
    private int m_iRowCount = 0;

    /// <summary>
    /// 实际使用的列总数
    /// </summary>
    private int m_iColumnCount = 0;

    /// <summary>
    /// 对话框配置
    /// </summary>
    private JSONArray m_jDialogs;

    /// <summary>
    /// 场景配置
    /// </summary>
    private JSONArray m_jScenes;

    /// <summary>
    /// 场景怪物配置
    /// </summary>
    private JSONArray m_jMonsters;

    /// <summary>
    /// 对话类型 1 开始 2 结束
    /// </summary>
    private int m_iDialogType = 1;
    /// <summary>
    /// 场景怪物配置下标
    /// </summary>
    private int m_iJMonstersIndex = 0;

    /// <summary>
    /// 怪物总数
    /// </summary>
    private int m_iMonsterTotalNum = 0;
    /// <summary>
    /// 场景显示怪物数量
    /// </summary>
    private int m_iDisplayedMonster = 0;

    /// <summary>
    /// 场景需要生成新怪物数量
    /// </summary>
    private int m_iReqAddMonster = 0;

    /// <summary>
    /// 场景最多显示怪物
    /// </summary>
    private int m_iMaxDisNum = 0;

    /// <summary>
    /// 当前场景顺序
    /// </summary>
    private int m_iCurrOrder = 0;

    // 进攻顺序
    public int CurrAttackOrder = 0;

    /// <summary>
    /// 检查开始时间
    /// </summary>
    private long m_lCheckBeginTime = 0;

    /// <summary>
    /// 增加怪物时间
    /// </summary>
    private long m_lAddMonsterBeginTime = 0;

    /// <summary>
    /// 检查时间
    /// </summary>
    private float m_fCheckTime = 0.0f;

    /// <summary>
    /// 任务ID
    /// </summary>
    private int m_iTaskId = 0;

    /// <summary>
    /// 对话ID
    /// </summary>
    private int m_iDialogEndId = 0;

    /// <summary>
    /// 当前场景json
    /// </summary>
    private JSONObject m_jCurrSceneObject;

    /// <summary>
    /// 当前场景配置文件
    /// </summary>
    private string m_sSceneConfigName;

    /// <summary>
    /// 第一个场景配置文件
    /// </summary>
    private string m_sSceneConfigNameOne;

    /// <summary>
    /// 范围类
    /// </summary>
    private MoveRange m_Range;

    /// <summary>
    /// 左侧初始范围
    /// </summary>
    private int m_RangeInitLeft = 0;

    /// <summary>
    /// 区域数学控制
    /// </summary>
    private AreaMath m_aAreaMath;

    /// <summary>
    /// 场景类型
    /// </summary>
    private int m_iSceneType;

    /// <summary>
    /// How many bullets InitBulletList instantiates up front; GetCBullet still creates more on
    /// demand when no idle one fits.
    /// </summary>
    public int InitBulletCount = 10;
    /// <summary>
    /// 子弹列表
    /// </summary>
    public Dictionary<long, BulletControl> m_lCBullets = new Dictionary<long, BulletControl>();

    /// <summary>
    /// 场景顺序线
    /// </summary>
    private float m_fMoveLineX = 0;

    /// <summary>
    /// 移动的单元格宽
    /// </summary>
    private float m_fCellWidth = 0;


    /// <summary>
    /// 移动的单元格高
    /// </summary>
    private float m_fCellHeight = 0;

    /// <summary>
    /// Backing field of SceneGameType, the win rule taken from the config's type field (compared
    /// with SGAME_TIME, SGAME_DEATH and 3). LoadSceneConfig sets it only while loading the first
    /// config.
    /// </summary>
    private int m_iType;

    /// <summary>
    /// Camera2D类
    /// </summary>
    public EasyMotion2D.Camera2D m_Camera2D;

    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera mUICamera;

    /// <summary>
    /// Passed with mUICamera to DisplayName.SetCamera and NpcName.SetCamera when name labels are
    /// created over characters.
    /// </summary>
    public Camera mCamera2D;

    /// <summary>
    /// 场景是否真正开始
    /// </summary>
    private bool m_bSceneBegin = false;

    /// <summary>
    /// 场景开始
    /// </summary>
    public bool m_bBegin = false;


    /// <summary>
    /// 玩家控制
    /// </summary>
    private PlayerControl m_pPlayControl;

    /// <summary>
    /// 连斩控制
    /// </summary>
    public int m_iCombo = 0;

    /// <summary>
    /// 连斩控制
    /// </summary>
    private int m_iMaxCombo = 0;

    /// <summary>
    /// 扣血次数
    /// </summary>
    private int m_iUnderCount = 0;

    /// <summary>
    /// 场景结束
    /// </summary>
    public bool m_bEnd = false;

    /// <summary>
    /// UI角色信息
    /// </summary>
    public UIPlayerInfo UIRoleInfo;

    /// <summary>
    /// 左侧玩家面板
    /// </summary>
	public UIPlayerPanel UILPlayerPanel;

    /// <summary>
    /// 右侧玩家面板
    /// </summary>
	public UIPlayerPanel UIRPlayerPanel;

    /// <summary>
    ///攻击预设物
    /// </summary> 
    public GameObject attackEffectPrefab;

    /// <summary>
    ///玩家名称
    /// </summary>
    public GameObject NamePrefab;

    /// <summary>
    ///怪物名称
    /// </summary>
    public GameObject MonsterNamePrefab;

    /// <summary>
    ///退出按钮
    /// </summary>
    public GameObject uiExitButton;

    /// <summary>
    ///动态加载的NGUI面板基层对象
    /// </summary>
    public GameObject CenterObj;

    /// <summary>
    /// 左下角面板 1024*640
    /// </summary>
    public GameObject LeftBottom;

    /// <summary>
    /// 场景信息显示
    /// </summary>
    public ScenePlayEffect scenePlayEffect;

    /// <summary>
    /// 连斩特效
    /// </summary>
    public ComboEffect CombEffect;

    /// <summary>
    /// 过关效果
    /// </summary>
    public GoEffect GoEffect;

    /// <summary>
    /// 损伤特效
    /// </summary>
    public DamageEffect DamageEffect;

    /// <summary>
    /// 跳钱特效
    /// </summary>
    public AddMoneyEffect addMoneyEffect;

    /// <summary>
    /// 总结页面
    /// </summary>
    public SummaryUI SummaryResultUI;

    /// <summary>
    /// FIGHT动画
    /// </summary>
    private FightUI fightUI;

	/// <summary>
    /// 竞技场结算界面
    /// </summary>
    public PVPSummary PVPSummaryUI;

    /// <summary>
    /// Ready动画
    /// </summary>
    private ReadyEffect ReadyEffectUI;

    /// <summary>
    /// 场景消息,提示区
    /// </summary>
    private SceneMessage UISceneMessage;

    /// <summary>
    /// 自动战斗提示
    /// </summary>
    private SceneMessage UIAutoFightMessage;

    /// <summary>
    /// 公共显示ID集合
    /// </summary>
    public int[] CommonEffectIds;  

    /// <summary>
    /// Read by PvpGameEnd: when true the win branch is taken even if winType is not 1.
    /// </summary>
    public bool IsAttack = false;
	
    /// <summary>
    /// One-entry cache for GetEquipName: the body equipment id looked up last; its model name sits
    /// in m_sBody.
    /// </summary>
    private int m_iBodyId = 0;
    /// <summary>
    /// Weapon half of the same cache; the model name sits in m_sWeapon.
    /// </summary>
    private int m_iWeaponId = 0;

    /// <summary>
    /// Money the whole scene may drop, read from the Drop column in Start; InitScene gives each
    /// segment an equal share of it.
    /// </summary>
    private int m_iTotalMoney = 0;
    /// <summary>
    /// Base size of one drop, set by InitScene to a tenth of the segment's share; GetDropMoney
    /// varies it by 30 percent either way.
    /// </summary>
    private int m_iDropMoney = 0;
    /// <summary>
    /// Money still available in the current segment; GetDropMoney subtracts every drop and stops
    /// paying out at zero.
    /// </summary>
    private int m_iDropTotalMoney = 0;
    /// <summary>
    /// Drop chance out of 10000 from the Probability column; GetDropMoney compares it with a roll
    /// in 0..10000, so 2500 is roughly a one-in-four chance.
    /// </summary>
    private int m_iProbability = 0;

    /// <summary>
    /// 当前怪物session
    /// </summary>
    private long m_lCurrMonsterSession = 0;
	
    #region pve联机怪物死亡记录
    /// <summary>
    /// Kill counts per monster model, sent with SendScenePassed. AddMonsterDeathList merges repeats
    /// into one entry, and PlayScene replaces the list when a PVE fight starts.
    /// </summary>
    private List<PBMonsterCount> m_lMonsterDeaths = new List<PBMonsterCount>();
    #endregion

    #region 场景波动怪物数据
    public int m_iInitMonsterCount = 1;

    public float m_fBushMonster = 1000;

    /// <summary>
    /// Latch for the async arena and soul modes: once set, PVPAsyncResultCheck stops judging.
    /// ResultCheckWin also sets it; EWinOperate and InitPVEMore clear it.
    /// </summary>
    bool m_bWinEnd = false;

    /// <summary>
    /// 是否波动怪物
    /// </summary>
    private bool m_bBushMonster = false;

    /// <summary>
    /// Position in the next segment's monsters array for staged loading in BeforeInitOrderOne;
    /// InitScene resets it to the first entry.
    /// </summary>
    private int m_iBeforeIndex = 0;
    /// <summary>
    /// Server time of the last staged load; Update waits more than 800 ms after it before staging
    /// the next entry.
    /// </summary>
    private long m_lBeforeBeginTime = 0;
    #endregion

    /// <summary>
    /// Segment count. LoadSceneConfig replaces the default 3 with the length of scene_segments;
    /// orders run from 1 to this value, and being on the last order with nothing left is a win
    /// condition.
    /// </summary>
    private int m_iTotalOrder = 3;

    /// <summary>
    /// Seconds between wandering-monster spawn attempts; Update multiplies it by 1000 to compare
    /// with the millisecond clock, so 1.0 allows at most one spawn per second.
    /// </summary>
    private float m_fAddMonsterTime = 1.0f;

    #region 特效预置物
    /// <summary>
    /// 特效预置物
    /// </summary>
    private GameObject m_gEffectPrefab;

    /// <summary>
    /// 子弹预置物
    /// </summary>
    private GameObject m_gBulletPrefab;

    /// <summary>
    /// Buffer预置物
    /// </summary>
    private GameObject m_gBufferPrefab;

    /// <summary>
    /// 出口预置
    /// </summary>
    private GameObject m_gCrossPrefab;


    /// <summary>
    /// 复活预置物
    /// </summary>
    private GameObject m_gReliveSmallPrefab;

    /// <summary>
    /// 当前复活次数
    /// </summary>
    private int m_iCurrReLiveCount;

    /// <summary>
    /// 总的复活次数
    /// </summary>
    private int m_iTotalReLiveCount;

    /// <summary>
    /// 复活面板
    /// </summary>
    private UIRelive m_UIRelive;

    /// <summary>
    /// Server time of the last AddCombo.
    /// </summary>
    public long BeginComboTime = 0;

    /// <summary>
    /// 复活处理方式
    /// </summary>
    private UIRelive.OperateDHandler m_ReliveHandler;
    #endregion

    /// <summary>
    /// 说话
    /// </summary>
    private SpeekPanel m_SpeekPanel;

    /// <summary>
    /// 是否巳经加载下一波
    /// </summary>
    private bool m_bBeferLoaded = false;

    /// <summary>
    /// 复活底部弹出提示框
    /// </summary>
    private UISmallRelive uiSmallRelive;

    /// <summary>
    /// 收到了GO消息，提示真正开始了
    /// </summary>
    private bool m_bReciveGoMsg = false;
    /// <summary>
    /// Backing field of BossDeath. While true, BushSceneAdd, AddMonsterMsg, AddMonster and AddSole
    /// spawn nothing; InitScene and ChuanSong reset it.
    /// </summary>
    private bool m_bBossDeath = false;
    /// <summary>
    /// Number of pooled effects InitCommonEffect preloads with the assets listed in
    /// CommonEffectIds.
    /// </summary>
    public int InitEffectCount = 4;

    /// <summary>
    /// 怪物资源
    /// </summary>
    private Dictionary<int, ModelPlayer> m_dMonsterModels = new Dictionary<int, ModelPlayer>();

    /// <summary>
    /// 玩家资源
    /// </summary>
    private Dictionary<int, ModelPlayer> m_dPlayerModels = new Dictionary<int, ModelPlayer>();

    /// <summary>
    /// 出口配置
    /// </summary>
    private Dictionary<int, ModelCross> m_dCrossModels = new Dictionary<int, ModelCross>();

    /// <summary>
    /// 效果列表
    /// </summary>
    private List<EffectControl> m_lEffects = new List<EffectControl>();

    #region BufferControl
    /// <summary>
    /// Buffer effect controls; DestoryBufferEffects calls DestoryAll on each and empties the list.
    /// </summary>
    private List<BufferControl> m_lBufferEffects = new List<BufferControl>();

    public int InitBufEffCount = 5;
    #endregion

    /// <summary>
    /// 出口
    /// </summary>
    public List<CrossControl> CrosseList = new List<CrossControl>();

    /// <summary>
    /// 上一次进入的player 相机位置
    /// </summary>
    public Vector3 m_vInitPosition = Vector3.zero;


    #region 副本状态
    /// <summary>
    /// 副本状态
    /// </summary>
    public int Statue = -1;
    #endregion

    /// <summary>
    /// The scene object named Players, found in Start; CreateMonster and CreatePlayer parent every
    /// new character under it.
    /// </summary>
    private UnityEngine.GameObject Players;

    /// <summary>
    /// 攻击效果队列
    /// </summary>
    private List<AttackEffect> m_lAttackEffects = new List<AttackEffect>();

    /// <summary>
    /// Player count of a PvP room, set in InitPVP; CreatPlayerList uses panel slot 1 instead of 0
    /// when it is above 2.
    /// </summary>
    private int m_iPvpCount = 1;
    #region 装备名
    /// <summary>
    /// 身体
    /// </summary>
    private string m_sBody = string.Empty;
    /// <summary>
    /// Model name cached with m_iWeaponId for GetEquipName.
    /// </summary>
    private string m_sWeapon = string.Empty;
    #endregion

    /// <summary>
    /// Winners still to finish their win animation in PvP. PvpGameEnd counts valid friends that
    /// have a WinControl; each Win call subtracts one and the summary opens at zero.
    /// </summary>
    private int m_iPvpPlayerCount = 1;
    /// <summary>
    /// True when staged loading of the next segment is finished or not wanted. InitScene clears it
    /// only on a spawning client (PVEONE or the PVEMORE host); BeforeInitOrderOne sets it again
    /// when the list runs out.
    /// </summary>
    private bool m_bBeforeLoaded = true;

    /// <summary>
    /// 初始化软加载的模型
    /// </summary>
    private List<ModelAddPlayer> m_lModelAddPlayers = new List<ModelAddPlayer>();   

    /// <summary>
    /// Width of one cross session block. Room sessions fall in [(PveRoomIndex+1)*100000000,
    /// (PveRoomIndex+2)*100000000) and local ones in [0, 100000000), so each room index keeps its
    /// own range.
    /// </summary>
    private long MAX_CROSSID = 100000000;
    /// <summary>
    /// Passed as the last argument of every SendScenePassed call.
    /// </summary>
    public int m_iBossId;//Boss   手动怪物存入数据库要用。。。

    /// <summary>
    /// scene_id of the config currently loaded. LoadSceneConfig sets it on every load;
    /// InitSceneConfig derives the monster session seed from it, and next-scene, dead-player and
    /// tower messages carry it.
    /// </summary>
    public int m_iCurrScene;

    
    /// <summary>
    /// friendsid角色ID
    /// </summary>
    private Dictionary<long, ModelGameObject> m_FriendGamObjs =
        new Dictionary<long, ModelGameObject>();

    /// <summary>
    /// Characters on the local side keyed by session id, which for players is the role id;
    /// MainObject is the entry whose key equals Client.ClientRole.role_id.
    /// </summary>
    public Dictionary<long, ModelGameObject> FriendGamObjs
    {
        get
        {
            return m_FriendGamObjs;
        }
    }

    /// <summary>
    /// Prestige and honor from PvpGameEnd, kept for the summary that Win opens after the last win
    /// animation.
    /// </summary>
    private long m_lShengWang = 0;
    /// <summary>
    /// Honor from PvpGameEnd, shown with m_lShengWang in the PvP summary.
    /// </summary>
    private long m_lRongYu = 0;
    /// <summary>
    /// Start handshake: PlayPvp, StartPveMore, InitPVEOneEnd and InitPVPAsyncEnd each play the
    /// start effect only when it is already true, then set it. Start clears it, so the effect runs
    /// on the second of two calls.
    /// </summary>
    public bool m_bCanBegin = false;
    /// <summary>
    /// Set by PlayScene once the fight has actually started.
    /// </summary>
    public bool m_bCanBegined = false;
    /// <summary>
    /// 怪物ID
    /// </summary>
    private Dictionary<long, ModelGameObject> m_EnemyGamObjs =
        new Dictionary<long, ModelGameObject>();

    /// <summary>
    /// Monsters and opponents keyed by session id. Spawned monsters enter here and leave through
    /// RemoveEnemy, ClearOrderEnemy or DestoryEnemy; counting by SceneOrderId over this dictionary
    /// gives the live monsters of an order.
    /// </summary>
    public Dictionary<long, ModelGameObject> EnemyGamObjs
    {
        get
        {
            return m_EnemyGamObjs;
        }
    }

    /// <summary>
    /// Effect configs by id; LoadEffectConfig fills it from the whole table and GetEffectModelById
    /// adds missing rows on demand.
    /// </summary>
    private Dictionary<int, ModelEffect> m_dEffects = new Dictionary<int, ModelEffect>();

    /// <summary>
    /// 背景Buffer配置
    /// </summary>
    private Dictionary<int, ModelBuffer> m_BackBuffers = new Dictionary<int, ModelBuffer>();

    /// <summary>
    /// 发射器
    /// </summary>
    public Dictionary<int, ModelEmitter> m_dMEmitters = new Dictionary<int, ModelEmitter>();

    /// <summary>
    /// 子弹
    /// </summary>
    public Dictionary<int, ModelBullet> m_dMBullets = new Dictionary<int, ModelBullet>();

    /// <summary>
    /// 死亡
    /// </summary>
    public Dictionary<int, ModelDeath> m_dMDeaths = new Dictionary<int, ModelDeath>();

    private List<object> m_JsonList;

    /// <summary>
    /// Signature of the callback ShowDialog invokes with the dialog object it instantiated.
    /// </summary>
    public delegate void EnableCallback(GameObject gobj);

    /// <summary>
    /// Signature of OnNextScene.
    /// </summary>
    public delegate void NextScene();

    /// <summary>
    /// Invoked at the end of ChuanSong, after the new map and config are in place and the party has
    /// been repositioned.
    /// </summary>
    public NextScene OnNextScene = null;

    /// <summary>
    /// Backing field of IsSendDeadMsg; ReliveMsg clears it when a revival is confirmed.
    /// </summary>
    private bool m_bSendDeadMsg;

    ///剧情对话框ID
    public string DialogPrefabName;

    ///UI根节点
    public Transform RootTrans;

    /// <summary>
    /// Camera follower currently leading the view. AddCCamera replaces it, and Update uses its x to
    /// keep a dead main role on screen.
    /// </summary>
    public CameraControl CamCon;

    /// <summary>
    /// Fetched from this same object in Start.
    /// </summary>
    public TotalDamageControl CTotalDamage;

    /// <summary>
    /// Set by Win when the last winning player finishes its animation in PvP.
    /// </summary>
    public bool mPVPWin;

    /// <summary>
    /// Live monsters of the order being attacked, counted afresh on every read by scanning
    /// EnemyGamObjs.
    /// </summary>
    private int m_iCurrMonster
    {
        get
        {
            return GetBeforeMonsterCount(CurrAttackOrder);
        }
    }

    /// <summary>
    /// Monsters the current segment spawns in all, from monster_num; AddMonster(id, ...) raises it
    /// for each summoned unit so summons must also be killed.
    /// </summary>
    public int MonsterTotalNum
    {
        get
        {
            return m_iMonsterTotalNum;
        }
    }

    /// <summary>
    /// Read and written by other components around the death message; ReliveMsg resets it to false.
    /// </summary>
    public bool IsSendDeadMsg
    {
        get
        {
            return m_bSendDeadMsg;
        }
        set
        {
            m_bSendDeadMsg = value;
        }
    }

    /// <summary>
    /// Instantiates one AttackEffect from attackEffectPrefab at the prefab's pose, adds it to the
    /// pool hidden, and returns it. Returns null if the prefab is unset or lacks the component;
    /// GetAttackEffect calls it only when every pooled effect is working.
    /// </summary>
    public AttackEffect CreateAttackEffect()
    {
        if (attackEffectPrefab != null)
        {
            Transform initTrans = attackEffectPrefab.transform;
            AttackEffect cBuffer = ((GameObject)GameObject.Instantiate(
                attackEffectPrefab, initTrans.position, initTrans.rotation))
                .GetComponent<AttackEffect>();

            if (cBuffer != null)
            {
                m_lAttackEffects.Add(cBuffer);
                cBuffer.Visible = false;
                return cBuffer;
            }
        }
        return null;
    }

    /// <summary>
    /// 预先创建怪物对象
    /// </summary>
    /// <param name="id"></param>
    private void AddMonsterObj(int id)
    {
        // Pre-creates one monster instance for a model id and keeps it in the pool. CreateMonster
        // hands it back with Valid false, so GetMonsterObj can give it out later without
        // instantiating during play.
        if (!m_dEnemyAllGamObjs.ContainsKey(id))
        {
            m_dEnemyAllGamObjs.Add(id, new List<ModelGameObject>());
        }
        List<ModelGameObject> mProjs = m_dEnemyAllGamObjs[id];

        ModelGameObject obj = CreateMonster(id);
        mProjs.Add(obj);
    }

    /// <summary>
    /// Pooled fetch by model id: returns the first pooled instance with Valid false, after stopping
    /// its move effects and restoring its speed, or creates and pools a new one. The caller must
    /// set Valid true, otherwise the same object is handed out again. Returns null for ids of 0 or
    /// less.
    /// </summary>
    private ModelGameObject GetMonsterObj(int id)
    {
        if (id > 0)
        {
            if (!m_dEnemyAllGamObjs.ContainsKey(id))
            {
                m_dEnemyAllGamObjs.Add(id, new List<ModelGameObject>());
            }
            List<ModelGameObject> mProjs = m_dEnemyAllGamObjs[id];
            if (mProjs != null && mProjs.Count > 0)
            {
                foreach (ModelGameObject obj in mProjs)
                {
                    // Valid false marks a free slot; killed monsters become reusable this way
                    // without being destroyed.
                    if (obj != null && !obj.Valid)
                    {
                        if (obj.CMove != null)
                        {
                            obj.CMove.StopEffect();
                            obj.CMove.ResumeSpeed();
                        }
                        return obj;
                    }
                }
            }
            ModelGameObject obj2 = CreateMonster(id);
            mProjs.Add(obj2);
            return obj2;
        }
        return null;
    }

    /// <summary>
    /// Rolls an integer in 0..10000 (the int overload excludes 10001) against m_iProbability. On
    /// success the amount is a random float within 30 percent of m_iDropMoney, truncated, e.g. 100
    /// gives 70..130, capped by m_iDropTotalMoney, which it then reduces. Returns 0 on a failed
    /// roll or when the segment's money is used up.
    /// </summary>
    public int GetDropMoney()
    {
        int iRand = UnityEngine.Random.Range(0, 10001);

        if (iRand <= m_iProbability && m_iDropTotalMoney > 0)
        {
            int iDropMoney = (int)UnityEngine.Random.Range(m_iDropMoney - m_iDropMoney * 0.3f, m_iDropMoney + m_iDropMoney * 0.3f);

            if (iDropMoney > m_iDropTotalMoney)
            {
                iDropMoney = m_iDropTotalMoney;
            }
            m_iDropTotalMoney -= iDropMoney;
            return iDropMoney;
        }
        return 0;
    }

    /// <summary>
    /// Builds one monster from its table model: instantiates Prefab/&lt;Prefab&gt; under Players,
    /// initializes the body from the model's Before value and After, wires MonsterAIControl with AI
    /// ids, data and talk lines, and returns it marked dead so it waits in the pool. Returns null
    /// when the id, model or prefab is missing.
    /// </summary>
    private ModelGameObject CreateMonster(int id)
    {
        if (id > 0)
        {
            ModelPlayer monsterModel = GetMonsterModel(id);
            if (monsterModel != null)
            {
                GameObject prefab = GetPrefab("Prefab/" + monsterModel.Prefab);
                if (prefab != null)
                {
                    Transform initTrans = prefab.transform;
                    GameObject go = (GameObject)GameObject.Instantiate(
                        prefab, initTrans.position, initTrans.rotation);
                    go.transform.parent = Players.transform;

                    ModelGameObject mObj = new ModelGameObject();
                    mObj.SessionId = 0;

                    mObj.GObject = go;
                    // The cached model is shared by every instance of this id, so Body is reset to
                    // Before before each Init.
                    monsterModel.Body = monsterModel.Before;
                    mObj.Init(monsterModel, monsterModel.After, string.Empty, false, new string[0]);
                    mObj.CMove.CheckRange = false;//怪物最初进入时未考虑是否出屏幕问题.

                    if (mObj.CMonsterAi == null)
                    {
                        mObj.CMonsterAi = go.GetComponent<MonsterAIControl>();
                    }
                    // The AI needs the scene to find targets and ranges, so it is linked before
                    // its config is loaded.
                    mObj.CMonsterAi.SceneControl = this;
                    mObj.CMonsterAi.LoadAIConfig(monsterModel.AI_Ids);
                    mObj.CMonsterAi.Data = monsterModel;
                    mObj.CMonsterAi.LoadSpeeks(monsterModel.Talk);
                    mObj.CMonsterAi.LoadSkillSpeeks(monsterModel.Talk);

                    if (mObj.CAction != null)
                    {
                        mObj.CAction.InitActionEffect(1);
                    }

                    mObj.Valid = false;//巳经死亡
                    return mObj;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 怪物AI主动不主动
    /// </summary>
    /// <param name="mainAi"></param>
    /// <param name="currOrder"></param>
    public void PveMoreMainAi(int mainAi, int currOrder)
    {
        bool bai = mainAi == 1;

        // A dead main role does not take over monster AI.
        if (bai && MainObject != null && MainObject.IsDead)
        { //已死
            return;
        }

        Client.CurrentScene.IsPveMoreServer = bai;

        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null)
            {
                MonsterAIControl mManage = mObj.GObject.GetComponent<MonsterAIControl>();
                if (mManage != null)
                {
                    mManage.MainAi = bai;
                }
            }
        }
        m_bSceneBegin = true;
        BrushScene();

        //增加波动怪物时间
        m_lCheckBeginTime = Client.GetServerTimeMills();

        // Resumes the scene for this client even when it does not become the host.
        m_bBegin = true;//当某个玩家过完第一关后，场景继续
        if (!bai || CurrAttackOrder >= m_iTotalOrder)
        { return; }

        if (SceneType == GameType.TYPE_PVEONE || SceneType == GameType.TYPE_PVEMORE)
        {
            // Cleared means no monsters in the attack order, every monster of the segment already
            // spawned, and none left in the previous order.
            if (m_iCurrMonster <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum
                && GetBeforeMonsterCount(m_iCurrOrder - 1) <= 0)
            {//需要刷新下一波且没有怪物了
                m_bSceneBegin = false;
                m_bBushMonster = false;
                if (SceneType == GameType.TYPE_PVEONE
                    || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                {
                    // Opens the next segment by pushing the right edge to the end of order
                    // m_iCurrOrder.
                    SetRightRange(m_iCurrOrder);
                    GoEffect.Play();
                    PauseStart();
                    if (SceneType == GameType.TYPE_PVEMORE && GetFriendCount() > 1)
                    {
                        //有其他主角玩家
                        Vector3 position = MainObject.GObject.transform.position;
                        // Walks the main role 2000 units right into the opened segment; SendPveGo
                        // tells the other players which order opened.
                        position.x += 2000;
                        RoleMovePosition(MainObject, position);

                        CClientSendMessage.SendPveGo(m_iCurrOrder);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取出口
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ModelCross GetMCross(int id)
    {
        if (id > 0)
        {
            if (m_dCrossModels.ContainsKey(id))
            {
                return m_dCrossModels[id];
            }
            else
            {
                if (id > 0 && CDataMgr.MCross != null)
                {
                    WDBSheetLine line = CDataMgr.MCross.GetData(id);
                    if (line != null)
                    {
                        ModelCross model = new ModelCross();
                        model.LoadConfig(CDataMgr.MCross, line);
                        m_dCrossModels.Add(id, model);
                        return model;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 场景波动增加怪物
    /// </summary>
    public void BushSceneAdd()
    {
        if (m_mSceneMonModel != null)
        {
            if (m_mSceneMonModel.type == "cross"
                && !this.BossDeath)
            {
                AddSceneCross();
            }
            else
            {
                if (!BossDeath)
                {
                    AddMonster();
                }
            }
        }
    }

    /// <summary>
    /// Plays a pooled hit effect of the given type at x, y; types of 0 or less show nothing.
    /// </summary>
    public void PlayAttackEffect(int type, float x, float y)
    {
        if (type > 0)
        {
            AttackEffect effect = GetAttackEffect();
            if (effect != null)
            {
                effect.PlayEffect(x, y, type);
            }
        }
    }

    /// <summary>
    /// 初始化前移的传送门
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="sceneMonster"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    public bool AddBeforCross(int orderId, ModelSceneMonster sceneMonster,
        float cellWidth, float cellHeight)
    {
        if (sceneMonster != null && sceneMonster.type == "cross"
                && sceneMonster.enter_scene == 3)
        {
            int id = sceneMonster.GetId();
            bool bLocal = false;
            // Order-1 crosses take a local session because every client builds order 1 itself in
            // InitBefore; later orders get room-range sessions and are announced by the host.
            if (orderId == 1)
            {
                bLocal = true;
            }

            CrossControl clCcontrol = AddCross(id, bLocal);
            if (clCcontrol != null)
            {
                clCcontrol.OutType = sceneMonster.out_scene;
                clCcontrol.SceneOrderId = orderId;
                clCcontrol.mNextScene = sceneMonster.next_scene;
                clCcontrol.IsSendMsg = true;

                // Scene type 0 sends no messages for this cross.
                if (SceneType == 0)
                {
                    clCcontrol.IsSendMsg = false;
                }

                // Placed at the left edge of its segment on the range's bottom: with
                // m_RangeInitLeft 0 and a segment length of 1250, order 2 starts at x = 1250.
                clCcontrol.Enter(-1,
                    (m_RangeInitLeft + m_iSceneLength * (orderId - 1)),
                    m_Range.bottom,
                    cellWidth, cellHeight,
                    sceneMonster.row_count,
                    sceneMonster.column_count);

                // The host mirrors later-order crosses; kind 2 in SendPveBeforeInit marks a cross,
                // while AddBeforMonster sends kind 1 for monsters.
                if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer && orderId != 1)
                {
                    CClientSendMessage.SendPveBeforeInit(
                        2, id, clCcontrol.SessionId, orderId, clCcontrol.transform.position,
                        sceneMonster.out_scene, clCcontrol.Dir, 1, 0);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 增加传送
    /// </summary>
    /// <param name="id"></param>
    /// <param name="orderId"></param>
    /// <param name="session"></param>
    /// <param name="position"></param>
    /// <param name="outType"></param>
    /// <param name="dir"></param>
    public void AddCrossMsg(int id, int orderId, long session, Vector3 position,
       int outType, int dir, float zoom, int nextScene)
    {
        if (id > 0 && orderId > 0 && session > 0)
        {
            CrossControl cControl = AddCross(id);
            if (cControl != null)
            {
                cControl.SessionId = session;
                cControl.OutType = outType;
                cControl.SceneOrderId = orderId;
                cControl.mNextScene = nextScene;
                cControl.Enter(position, dir, zoom);
                cControl.Working = true;

                // A CrossType 5 cross ends fighting in this map: the order jumps past it and
                // m_bEnd stops ResultCheck.
                if (cControl.Data.CrossType == 5)
                {
                    m_iCurrOrder = orderId + 1;
                    m_bEnd = true;
                }
            }
        }
    }

    /// <summary>
    /// Pre-places one monster when its entry is not a cross and has location 5 (a whole wave). It
    /// takes a pooled object, assigns the next local session, seats it waiting at the segment's
    /// left edge in the configured grid, registers it and, on the PVEMORE host for orders after 1,
    /// announces it. Returns false when the entry does not qualify or no object is available.
    /// </summary>
    public bool AddBeforMonster(int orderId, ModelSceneMonster sceneMonster,
        float cellWidth, float cellHeight)
    {
        if (sceneMonster != null && sceneMonster.type != "cross"
            && sceneMonster.location == 5)
        {//是怪物且必须是整波出
            int id = sceneMonster.GetId();
            ModelGameObject mr = GetMonsterObj(id);
            if (mr != null)
            {
                mr.Valid = true;
                mr.SessionId = m_lCurrMonsterSession;
                // Sessions come from a counter seeded by InitSceneConfig, so each spawn in a scene
                // gets its own key in EnemyGamObjs.
                m_lCurrMonsterSession++;
                mr.SetTarget(1);
                mr.CUnderAttack.InitLife();

                // Single-player PVE sends no sync messages for monsters; every other mode does.
                if (SceneType == GameType.TYPE_PVEONE)
                {
                    mr.SetSendMsg(false);
                }
                else
                {
                    mr.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == GameType.TYPE_PVEMORE)
                    {
                        monsterAI.MainAi = Client.CurrentScene.IsPveMoreServer;//怪物自动AI
                    }
                    monsterAI.InitWaiting(-1, m_RangeInitLeft + m_iSceneLength * (orderId - 1), (float)m_Range.bottom, cellWidth, cellHeight,
                        sceneMonster.row_count, sceneMonster.column_count, mr.CAttack.Data.Zoom);
                    monsterAI.Working = true;
                    monsterAI.SessionId = mr.SessionId;
                    monsterAI.LoadSpeeks(mr.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(mr.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = false;
                    monsterAI.InitEvent();
                    // Order-1 monsters may talk at once; later orders stay silent until
                    // SetLeftRange calls SetMonsterSpeek for their order.
                    if (orderId == 1)
                    {
                        monsterAI.m_bStartSpeek = true;
                    }
                }
                // The out-of-range check stays on unless the monster's Is_Out is non-zero, which
                // lets it leave the screen.
                mr.CMove.CheckRange = mr.CMove.Data.Is_Out == 0;

                mr.SceneOrderId = orderId;
                // Added only when the session is not registered yet, because Dictionary.Add throws
                // on a duplicate key.
                if (!EnemyGamObjs.ContainsKey(mr.SessionId))
                {
                    EnemyGamObjs.Add(mr.SessionId, mr);
                }

                if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer && orderId != 1)
                {
                    CClientSendMessage.SendPveBeforeInit(
                        1, id, mr.SessionId, orderId, mr.GObject.transform.position,
                        sceneMonster.out_scene, (int)mr.CAction.CurrDir().x, mr.CMove.Data.Zoom,
                        0);
                }                

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Auto-walks a valid object to position: disables its PlayerControl and hides the on-screen
    /// controls, stops current motion, then starts a move whose completion handler gives control
    /// back.
    /// </summary>
    public void RoleMovePosition(ModelGameObject obj, Vector3 position)
    {
        if (obj != null && obj.Valid)
        {
            PlayerControl mControl = obj.GObject.GetComponent<PlayerControl>();
            if (mControl != null)
            {
                mControl.enabled = false;
                mControl.DisplayOperate = false;
            }
            Point target = new Point();
            target.x = position.x;
            target.y = position.y;
            obj.CMove.StopAll();
            obj.CMove.BeginMove(0, target, Vector3.zero, RoleMovePositionHandler);
        }
    }

    /// <summary>
    /// Completion of RoleMovePosition: re-enables input and the controls and stops any remaining
    /// motion.
    /// </summary>
    private void RoleMovePositionHandler(ModelGameObject obj)
    {
        if (obj != null)
        {
            PlayerControl mControl = obj.GObject.GetComponent<PlayerControl>();
            if (mControl != null)
            {
                mControl.enabled = true;
                mControl.DisplayOperate = true;
            }
            obj.CMove.StopAll();
        }
    }

    /// <summary>
    /// 接收怪物创建消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="orderId"></param>
    /// <param name="session"></param>
    /// <param name="position"></param>
    /// <param name="outType"></param>
    /// <param name="dir"></param>
    public bool AddBeforMonsterMsg(int id, int orderId, long session, Vector3 position,
        int outType, int dir, float zoom)
    {
        if (id > 0 && orderId > 0 && session > 0)
        {
            ModelGameObject mr = GetMonsterObj(id);
            if (mr != null)
            {
                mr.Valid = true;
                mr.SessionId = session;
                // Moves the local counter past the received session so later local ids do not
                // reuse it.
                m_lCurrMonsterSession = session + 1;
                mr.SetTarget(1);
                mr.CUnderAttack.InitLife();

                if (SceneType == GameType.TYPE_PVEONE)
                {
                    mr.SetSendMsg(false);
                }
                else
                {
                    mr.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == GameType.TYPE_PVEMORE)
                    {
                        monsterAI.MainAi = Client.CurrentScene.IsPveMoreServer;//怪物自动AI
                    }
                    monsterAI.InitWaiting(dir, position, zoom);
                    monsterAI.Working = true;
                    monsterAI.SessionId = mr.SessionId;
                }
                mr.CMove.CheckRange = mr.CMove.Data.Is_Out == 0;

                mr.SceneOrderId = orderId;
                if (EnemyGamObjs.ContainsKey(mr.SessionId))
                {
                    EnemyGamObjs[mr.SessionId].DestroyAll();
                    EnemyGamObjs[mr.SessionId] = mr;
                }
                else
                {
                    EnemyGamObjs.Add(mr.SessionId, mr);
                }
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 加载场景出口
    /// </summary>
    public void AddSceneCross()
    {
        int id = m_mSceneMonModel.GetId();
        ModelCross model = GetMCross(id);
        if (model != null)
        {
            if (m_mSceneMonModel.enter_scene != 3 && m_mSceneMonModel.enter_scene != 4)
            {
                //不是剧情传送门以及结束传送门
                CrossControl cControl = AddCross(id);
                if (cControl != null)
                {
                    cControl.CInit.SetInitData(MainObject,
                        m_Range.top,
                        m_Range.bottom,
                        m_Range.left,
                        m_Range.right,
                        m_fCellWidth,
                        m_fCellHeight);

                    cControl.SceneOrderId = CurrAttackOrder;
                    cControl.OutType = m_mSceneMonModel.out_scene;
                    cControl.IsSendMsg = true;

                    if (SceneType == GameType.TYPE_PVEONE)
                    {
                        cControl.IsSendMsg = false;
                    }

                    // Status passed to the cross for its dialog: 0 with no dialog, 1 when a dialog
                    // follows mid-segment, 2 once m_iJMonstersIndex has reached the final entry.
                    int dialogStatue = 0;
                    if (m_mSceneMonModel.dialog > 0)
                    {

                        dialogStatue = 1;
                        if (m_iJMonstersIndex >= m_jMonsters.Count - 1)
                        {
                            dialogStatue = 2;
                        }

                    }
                    // enter_scene 1 appears in its grid cell at once; enter_scene 2 appears at
                    // distance dis from the main role and pauses the scene while it enters.
                    if (m_mSceneMonModel.enter_scene == 1)//直接
                    {
                        cControl.Enter(4,
                        m_mSceneMonModel.row_count,
                        m_mSceneMonModel.column_count,
                        1, m_mSceneMonModel.dialog, dialogStatue,
                        ShowChatDialog);
                    }
                    else if (m_mSceneMonModel.enter_scene == 2 && MainObject != null)
                    {//远程出现
                        Pause();

                        cControl.Enter((float)m_mSceneMonModel.dis,
                        MainObject.GObject.transform.position,
                        m_mSceneMonModel.dialog, dialogStatue,
                        ShowChatDialog);
                    }

                    // The PVEMORE host marks the cross for sync and announces it with its session,
                    // position and next scene.
                    if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                    {
                        cControl.IsSendMsg = true;
                        CClientSendMessage.SendPveBeforeInit(2, id, cControl.SessionId, cControl.SceneOrderId, cControl.transform.position,
                        m_mSceneMonModel.out_scene, cControl.Dir, 1, m_mSceneMonModel.next_scene);
                    }
                }
            }
        }

        // The cursor advances even when no cross was made, so a missing model cannot stall the
        // spawn loop.
        UpdateCurrSceneModel();
    }

    /// <summary>
    /// 增加结束口
    /// </summary>
    /// <param name="sceneModel"></param>
    public void AddEndSceneCross(ModelSceneMonster sceneModel)
    {
        int id = sceneModel.GetId();

        if (sceneModel.enter_scene == 4)//结束口
        {
            CrossControl cControl = AddCross(id);
            if (cControl != null)
            {
                cControl.CInit.SetInitData(MainObject,
                    m_Range.top,
                    m_Range.bottom,
                    m_Range.left,
                    m_Range.right,
                    m_fCellWidth,
                    m_fCellHeight);

                cControl.SceneOrderId = CurrAttackOrder;
                cControl.OutType = sceneModel.out_scene;
                cControl.mNextScene = sceneModel.next_scene;
                cControl.IsSendMsg = true;

                if (SceneType == GameType.TYPE_PVEONE)
                    cControl.IsSendMsg = false;

                cControl.Enter(4, sceneModel.row_count, sceneModel.column_count,
                                1, sceneModel.dialog, 0, null);

                if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                {
                    cControl.IsSendMsg = true;
                    CClientSendMessage.SendPveBeforeInit(2, id, cControl.SessionId,
                        cControl.SceneOrderId, cControl.transform.position,
                    cControl.OutType, cControl.Dir, 1, cControl.mNextScene);
                }
            }
        }

    }

    /// <summary>
    /// 添加怪物
    /// </summary>
    private void AddMonster()
    {
        if (m_mSceneMonModel != null)
        {
            int id = m_mSceneMonModel.GetId();

            if (m_mSceneMonModel.num <= 0 || m_mSceneMonModel.location == 5
                || id <= 0)
            {
                this.UpdateCurrSceneModel();
                id = m_mSceneMonModel.GetId();
            }

            if (m_mSceneMonModel.num > 0
                && m_mSceneMonModel.location != 5 && m_iReqAddMonster > 0)
            {
                ModelGameObject mr = GetMonsterObj(id);
                if (mr != null)
                {
                    // Wandering monsters join the order being attacked, so they count toward
                    // m_iCurrMonster as soon as they appear.
                    mr.SceneOrderId = CurrAttackOrder;
                    mr.SessionId = m_lCurrMonsterSession;
                    m_lCurrMonsterSession++;
                    mr.SetTarget(1);
                    mr.CUnderAttack.InitLife();

                    if (SceneType == GameType.TYPE_PVEONE)
                    {
                        mr.SetSendMsg(false);
                    }
                    else
                    {
                        mr.SetSendMsg(true);
                    }

                    MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();
                    if (monsterAI != null)
                    {
                        if (SceneType == GameType.TYPE_PVEMORE)
                        {
                            monsterAI.MainAi = Client.CurrentScene.IsPveMoreServer;//怪物自动AI
                        }
                        else
                        {
                            // Outside PVEMORE the monster runs its own AI.
                            monsterAI.MainAi = true;                          
                        }

                        monsterAI.SetAttackObject();
                        if (mr.CInit != null)
                        {
                            // CInit brings the monster in from the configured location, using the
                            // AI's target and the current movement range and cell size.
                            mr.CInit.SetInitData(monsterAI.GetAttackObject(),
                                    m_Range.top,
                                    m_Range.bottom,
                                    m_Range.left,
                                    m_Range.right,
                                    m_fCellWidth,
                                    m_fCellHeight);

                            // The entry motion uses the monster's own move data, including speed.
                            mr.CInit.Data = mr.CMove.Data;// 加载monster的速度
                            mr.CInit.SessionId = mr.SessionId;
                            mr.CInit.Init(m_mSceneMonModel.location, CurrAttackOrder,
                                m_mSceneMonModel.row_count, m_mSceneMonModel.column_count, mr.CMove.Data.Zoom);

                            if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                            {
                                mr.CInit.IsSendMsg = true;
                            }
                        }

                        if (m_mSceneMonModel.location == 1 || m_mSceneMonModel.location == 6)
                        {//怪物从下方或上方进
                            monsterAI.StartState = 2;//怪物走向主控角色                                             
                        }
                        monsterAI.Working = true;
                        monsterAI.SessionId = mr.SessionId;
                        monsterAI.LoadSpeeks(mr.CMove.Data.Talk);
                        monsterAI.LoadSkillSpeeks(mr.CMove.Data.Talk);
                        monsterAI.m_bStartSpeek = true;
                        monsterAI.InitEvent();
                    }
                    mr.CMove.CheckRange = mr.CMove.Data.Is_Out == 0;
                    // Plain Add: the session counter gives each spawn a new key, so a duplicate
                    // would throw.
                    EnemyGamObjs.Add(mr.SessionId, mr);

                    // Each spawn moves one unit from the request and from the entry's num to the
                    // displayed count; BrushScene asks for more later when live monsters fall
                    // below m_iMaxDisNum.
                    m_iDisplayedMonster++;
                    m_iReqAddMonster--;
                    m_mSceneMonModel.num--;
                    mr.Valid = true;
                    // New monsters cancel the go prompt.
                    if (GoEffect != null && GoEffect.Working)
                    {
                        GoEffect.Stop();
                    }
                }
            }
        }
        // Stamped even when nothing spawned, so Update waits a full m_fAddMonsterTime before the
        // next attempt.
        m_lAddMonsterBeginTime = Client.GetServerTimeMills();
    }

    /// <summary>
    /// 接收增加怪物消息
    /// </summary>
    /// <param name="session"></param>
    public void AddMonsterMsg(int addMonstersIndex,
        long session, int modelId, int order, long targetSession, Vector3 position, int dir)
    {
        if (session > 0 && modelId > 0 && !this.BossDeath && !EnemyGamObjs.ContainsKey(session))
        {
            // Resyncs the config cursor. The host sends its cursor, which points one past the
            // entry it spawned from, so parsing entry addMonstersIndex-1 here leaves both clients
            // on the same entry and with the same cursor value.
            if (m_iJMonstersIndex != addMonstersIndex || m_mSceneMonModel == null)
            {
                m_iJMonstersIndex = addMonstersIndex - 1;
                UpdateCurrSceneModel();
                m_iJMonstersIndex = addMonstersIndex;
            }
            ModelGameObject mr = GetMonsterObj(modelId);
            if (mr != null)
            {
                mr.Valid = true;
                mr.SessionId = session;
                m_lCurrMonsterSession = session + 1;
                mr.SetTarget(1);
                mr.CUnderAttack.InitLife();
                mr.SceneOrderId = order;
                MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();

                if (SceneType == GameType.TYPE_PVEONE)
                {
                    mr.SetSendMsg(false);
                }
                else
                {
                    mr.SetSendMsg(true);
                }

                if (monsterAI != null)
                {
                    // Mirrored monsters never run their own AI on this client; the host's messages
                    // move them.
                    monsterAI.MainAi = false;//怪物自动AI
                    monsterAI.Working = true;
                    monsterAI.SessionId = session;
                    monsterAI.LoadSpeeks(mr.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(mr.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = true;
                    monsterAI.InitEvent();

                    if (mr.CInit != null)
                    {
                        mr.CInit.SetInitData(monsterAI.GetAttackObject(),
                                m_Range.top,
                                m_Range.bottom,
                                m_Range.left,
                                m_Range.right,
                                m_fCellWidth,
                                m_fCellHeight);

                        mr.CInit.Data = mr.CMove.Data;// 加载monster的速度
                        mr.CInit.SessionId = mr.SessionId;

                        // Placed at the host's position and direction, aiming at the host's chosen
                        // target.
                        mr.CInit.InitPositionMsg(targetSession, position, dir);
                        if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                        {
                            mr.CInit.IsSendMsg = true;
                        }
                    }
                }
                EnemyGamObjs.Add(mr.SessionId, mr);

                m_iDisplayedMonster++;
                if (m_mSceneMonModel != null)
                {
                    m_mSceneMonModel.num--;
                    // Keeps the entry's id rotation in step with the model the host picked.
                    m_mSceneMonModel.UpdateIdIndex(modelId);
                }
                if (GoEffect != null && GoEffect.Working)
                {
                    GoEffect.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 波动场景
    /// </summary>
    public void BrushScene()
    {
        m_iReqAddMonster = 0;
        if (m_iDisplayedMonster < m_iMonsterTotalNum
            && m_iCurrMonster < m_iMaxDisNum)
        {
            m_iReqAddMonster = m_iMaxDisNum - m_iCurrMonster;

            if (m_iReqAddMonster > (m_iMonsterTotalNum - m_iDisplayedMonster))
            {
                m_iReqAddMonster = m_iMonsterTotalNum - m_iDisplayedMonster;
            }
        }
    }

    /// <summary>
    /// 更新当前波中的配置
    /// </summary>
    public bool UpdateCurrSceneModel()
    {
        if (m_jMonsters != null
            && m_iJMonstersIndex >= 0
            && m_iJMonstersIndex < m_jMonsters.Count)
        {
            JSONObject jMonster = m_jMonsters[m_iJMonstersIndex] as JSONObject;
            if (jMonster != null)
            {
                if (m_mSceneMonModel == null)
                {
                    m_mSceneMonModel = new ModelSceneMonster();
                }

                m_mSceneMonModel.ParseJSON(jMonster);
                m_iJMonstersIndex++;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Cursor sent in SendPveAddMonster; AddMonsterMsg on the receiving client steps back one to
    /// reach the same entry.
    /// </summary>
    public int GetJMonstersIndex()
    {
        return m_iJMonstersIndex;
    }

    /// <summary>
    /// 获取怪物配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ModelPlayer GetMonsterModel(int id)
    {
        if (id > 0)
        {
            if (m_dMonsterModels.ContainsKey(id))
            {
                return m_dMonsterModels[id];
            }
            else
            {
                if (CDataMgr.Monsters != null)
                {
                    WDBSheetLine line = CDataMgr.Monsters.GetData(id);
                    if (line != null)
                    {
                        ModelPlayer model = new ModelPlayer();
                        model.LoadConfig(CDataMgr.Monsters, line);
                        if (model.TypeCode != -1)
                        {
                            WDBSheetLine valueline = CDataMgr.MonsterValue.GetData(model.TypeCode);
                            if (valueline != null)
                            {
                                model.LoadConfig(CDataMgr.MonsterValue, valueline);
                            }
                        }
                        m_dMonsterModels.Add(model.Id, model);
                        return model;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取玩家配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ModelPlayer GetPlayerModel(int id)
    {
        if (id > 0)
        {
            if (m_dPlayerModels.ContainsKey(id))
            {
                return m_dPlayerModels[id];
            }
            else
            {
                ModelPlayer model = CreatePlayerModel(m_iPlayerId);
                if (model != null)
                {
                    m_dPlayerModels.Add(model.Id, model);
                }
                return model;
            }
        }
        return null;
    }

    /// <summary>
    /// Backing store is m_bBossDeath; see there for what it blocks.
    /// </summary>
    public bool BossDeath
    {
        get
        {
            return m_bBossDeath;
        }
        set
        {
            m_bBossDeath = value;
        }
    }

    #region 初始化场景
    /// <summary>
    /// 初始化场景
    /// </summary>
    public void InitScene(int index)
    {
        if (index >= 0 && index < m_iTotalOrder
            && m_jScenes != null && m_jScenes.Count > index)
        {
            m_bReciveGoMsg = false;
            m_bBossDeath = false;
            m_iDisplayedMonster = 0;
            m_jCurrSceneObject = m_jScenes[index] as JSONObject;
            if (m_jCurrSceneObject != null)
            {
                // Example: a drop pool of 3000 over 3 segments gives 1000 per segment and 100 per
                // drop.
                m_iDropTotalMoney = m_iTotalMoney / m_iTotalOrder;
                m_iDropMoney = m_iDropTotalMoney / 10;

                // Only the spawning client marks the segment as begun; other PVEMORE clients wait
                // for the host's messages.
                if (SceneType == GameType.TYPE_PVEONE
                    || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                {
                    m_bSceneBegin = true;
                }
                m_iMaxDisNum = System.Convert.ToInt32(m_jCurrSceneObject["max_num"]);
                m_iMonsterTotalNum = System.Convert.ToInt32(m_jCurrSceneObject["monster_num"]);
                int iFirstNum = System.Convert.ToInt32(m_jCurrSceneObject["first_num"]);

                // check_time sets m_fCheckTime, the interval Update uses between BrushScene calls.
                CheckTime = System.Convert.ToSingle(m_jCurrSceneObject["check_time"]);
                m_jMonsters = m_jCurrSceneObject["monsters"] as JSONArray;


                m_iDialogEndId = 0;
                if (m_jCurrSceneObject.ContainsKey("end_dialog"))
                {
                    m_iDialogEndId = System.Convert.ToInt32(m_jCurrSceneObject["end_dialog"]);
                }

                m_iJMonstersIndex = 0;

                m_fCellHeight = 0;
                m_fCellWidth = 0;

                if (m_jCurrSceneObject.ContainsKey("row_count") && m_Range != null)
                {
                    // Range left and right are integers, so the quotient is truncated before it
                    // becomes a float: 1250 over 12 columns gives 104.
                    m_fCellWidth = (this.m_Range.right - this.m_Range.left)
                        / System.Convert.ToInt32(m_jCurrSceneObject["column_count"]);
                }
                if (m_jCurrSceneObject.ContainsKey("column_count"))
                {
                    m_fCellHeight = (this.m_Range.top - this.m_Range.bottom)
                        / System.Convert.ToInt32(m_jCurrSceneObject["row_count"]);
                }

                // Loads the first entry and leaves the cursor on the second.
                UpdateCurrSceneModel();
                // Monsters already pre-placed for this order count as shown. When any exist the
                // first request tops up to the cap instead of using first_num: cap 5 with 2 placed
                // asks for 3; with none placed and first_num 3 it asks for 3.
                m_iDisplayedMonster = m_iCurrMonster;
                if (m_iDisplayedMonster > 0)
                {
                    iFirstNum = m_iMaxDisNum;
                }
                iFirstNum -= m_iDisplayedMonster;

                if (iFirstNum > 0)
                {
                    m_iReqAddMonster = iFirstNum;
                }

                bool bDialog = false;

                //开场有 对话
                if (m_jCurrSceneObject.ContainsKey("begin_dialog"))
                {
                    int did = System.Convert.ToInt32(m_jCurrSceneObject["begin_dialog"]);
                    if (did > 0)
                    {//为渲染时还没有怪物，排序有关系
                        // With no monsters to fight, the begin dialog is opened as type 2 so that
                        // DialogEnd advances the order; otherwise as type 1, which only resumes.
                        if (m_iMonsterTotalNum <= 0)
                        {
                            m_bSceneBegin = false;
                            bDialog = ShowChatDialog(did, 2, null);
                        }
                        else
                        {
                            bDialog = ShowChatDialog(did, 1, null);
                        }
                    }
                }
                //无对话
                if (!bDialog && m_iMonsterTotalNum <= 0)
                {//当前顺序中无怪物,需要移动到下个顺序
                    m_bSceneBegin = false;
                    // Scene 1000 at order 1 also shows the OperateUI guide, which pauses the scene
                    // until it closes.
                    if (m_iSceneId == 1000 && CurrAttackOrder == 1)
                    {
                        DisplayOperateUI();
                    }
                    m_iCurrOrder++;
                    if (CurrAttackOrder < m_iTotalOrder)
                    {
                        SetRightRange(m_iCurrOrder);
                        //播放前进
                        GoEffect.Play();
                    }
                }
                // Restarts staged loading at the first entry of the next segment; Update calls
                // BeforeInitOrderOne once more than 800 ms have passed.
                m_iBeforeIndex = 0;
                m_lBeforeBeginTime = Client.GetServerTimeMills();
                m_bBeforeLoaded = true;
                if (SceneType == GameType.TYPE_PVEONE
                    || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                {
                    m_bBeforeLoaded = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows the OperateUI guide under UIRoot/Camera, pauses the scene, hides the role's controls,
    /// and resumes through OperateUIHandler when the guide reports that it closed. Nothing happens
    /// if the camera object or prefab is missing.
    /// </summary>
    private void DisplayOperateUI()
    {

        GameObject mObj = GameObject.Find("UIRoot/Camera");
        if (mObj != null)
        {
            GameObject prefab = GetPrefab("Prefab/Scene/OperateUI");
            if (prefab != null)
            {
                Transform initTrans = prefab.transform;
                UIOperate uho = ((GameObject)GameObject.Instantiate(
                     prefab, initTrans.position, initTrans.rotation)).GetComponent<UIOperate>();
                if (uho != null)
                {
                    uho.transform.parent = mObj.transform;
                    // Changing the parent alters the local transform, so the prefab's local scale
                    // and rotation are copied back afterwards.
                    Vector3 scaler = initTrans.localScale;
                    Quaternion quaternion = initTrans.localRotation;

                    uho.transform.localScale = scaler;
                    uho.transform.localRotation = quaternion;
                    Pause();
                    PlayerControl mControl = MainObject.GObject.GetComponent<PlayerControl>();
                    if (mControl != null)
                    {
                        mControl.DisplayOperate = false;
                    }
                    uho.Display(OperateUIHandler);
                }
            }
        }
    }

    /// <summary>
    /// Closing the guide brings the controls back and resumes every valid character.
    /// </summary>
    private void OperateUIHandler()
    {
        PlayerControl mControl = MainObject.GObject.GetComponent<PlayerControl>();
        if (mControl != null)
        {
            mControl.DisplayOperate = true;
        }
        PauseStart();
    }
    #endregion

    #region 前置场景
    /// <summary>
    /// 获取范围中信息
    /// </summary>
    /// <param name="orderId"></param>
    /// <returns></returns>
    public int GetBeforeMonsterCount(int orderId)
    {
        int iCount = 0;
        foreach (ModelGameObject model in EnemyGamObjs.Values)
        {
            if (model.SceneOrderId == orderId)
            {
                iCount++;
            }
        }

        return iCount;
    }
    #region 攻击效果
    /// <summary>
    /// 获取一效果
    /// </summary>
    /// <returns></returns>
    public AttackEffect GetAttackEffect()
    {
        foreach (AttackEffect control in m_lAttackEffects)
        {
            if (!control.Working)
            {
                return control;
            }
        }
        return CreateAttackEffect();
    }

    /// <summary>
    /// Warms the pool with count hidden effects; nothing when the prefab is unset.
    /// </summary>
    public void InitAttackEffect(int count)
    {
        if (attackEffectPrefab != null)
        {
            for (int i = 0; i < count; i++)
            {
                CreateAttackEffect();
            }
        }
    }

    #endregion
    #endregion

    /// <summary>
    /// 预先加载configs怪物
    /// </summary>
    private void PreCreateMonster()
    {
        List<MonsterInfo> mMonsterInfos;
        List<MonsterInfo> mNewMonsterInfos;

        if (!Client.FetchMonsterListBySceneID(m_iSceneId, m_iSceneId, out mMonsterInfos, out mNewMonsterInfos))
        {
            return;
        }
        foreach (MonsterInfo mInfo in mMonsterInfos)
        {
            ModelPlayer mPlayer = GetMonsterModel(mInfo.ID);
            if (mPlayer.Type == 3)
            {
                AddMonsterObj(mInfo.ID);
            }
            else
            {
                for (int n = 0; n < 3; n++)
                {
                    this.AddMonsterObj(mInfo.ID);
                }
            }
        }
    }

    #region 增加一方未知单位
    /// <summary>
    /// Summons count copies of monster id at random points within radius of position, facing vdir,
    /// in the attack order. Only the spawning client does this; each copy is announced on the
    /// PVEMORE host and not in single player.
    /// </summary>
    public void AddMPlayer(int target, int id, int count, float radius, Vector3 position, Vector3 vdir)
    {
        if (id <= 0)
        {
            return;
        }

        if (SceneType == GameType.TYPE_PVEONE
            || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
        {
            for (int i = 0; i < count; i++)
            {
                bool bOut = false;

                if (SceneType == GameType.TYPE_PVEONE)
                {
                    bOut = false;
                }
                else
                {
                    bOut = true;
                }
                Vector3 vPos = GetRandomPoint(radius, position);
                AddMonster(id, vPos, vdir, CurrAttackOrder, bOut);
            }
        }
    }

    /// <summary>
    /// 获得加载
    /// </summary>
    /// <returns></returns>
    public ModelAddPlayer GetAddMPlayer()
    {
        foreach (ModelAddPlayer mdp in m_lModelAddPlayers)
        {
            if (mdp != null && mdp.Count > 0)
            {
                return mdp;
            }
        }
        return null;
    }

    /// <summary>
    /// 刷怪
    /// </summary>
    /// <param name="model"></param>
    private void BrushAddPlayer(ModelAddPlayer model)
    {
        if (model != null)
        {
            bool bOut = false;

            if (SceneType == GameType.TYPE_PVEMORE)
            {
                bOut = Client.CurrentScene.IsPveMoreServer;//怪物自动AI
            }
            Vector3 vPos = GetRandomPoint(model.Radius, model.Position);
            AddMonster(model.Id, vPos, model.VDir, CurrAttackOrder, bOut);

            model.Count--;
        }
    }

    /// <summary>
    /// 在指定位置周围随机取点
    /// </summary>
    private Vector3 GetRandomPoint(float roundRadius, Vector3 position)
    {
        Vector2 offset = UnityEngine.Random.insideUnitCircle * roundRadius;
        Vector3 point = Vector3.zero;
        point.x = position.x + offset.x;
        point.y = position.y + offset.y;
        return point;
    }
    #endregion

    // Use this for initialization
    void Awake()
    {
        System.GC.Collect();
        mSelf = this;
    }

    /// <summary>
    /// Builds the scene: asks for battle attributes, creates two SceneMessage panels, reads the
    /// scene row (config name, map, money, drop chance, relive count, music), loads the map, then
    /// runs the setup for SceneType. Afterwards it starts the result coroutine and warms the damage
    /// and attack-effect pools.
    /// </summary>
    void Start()
    {
        m_bCanBegin = false;
        //发送获取当前角色属性
        CClientSendMessage.SendGetPlayerBattleAttr();

        GameObject mSceneMessage = GetPrefab("Prefab/Scene/SceneMessage");
        GameObject mSceneIns = NGUITools.AddChild(CenterObj, mSceneMessage);
        UISceneMessage = mSceneIns.GetComponent<SceneMessage>();
        UISceneMessage.Init(mSceneMessage.transform);

        GameObject mAutoMessageIns = NGUITools.AddChild(CenterObj, mSceneMessage);
        UIAutoFightMessage = mAutoMessageIns.GetComponent<SceneMessage>();
        UIAutoFightMessage.Init(mSceneMessage.transform);
        //自动战斗消息需要放在战斗信息下面
        Transform mAutoTrans = UIAutoFightMessage.gameObject.transform;
        // Moves the auto-fight panel 160 up and 40 along z from where AddChild put it.
        mAutoTrans.localPosition = new Vector3(UIAutoFightMessage.gameObject.transform.localPosition.x
            , UIAutoFightMessage.gameObject.transform.localPosition.y + 160
            , UIAutoFightMessage.gameObject.transform.localPosition.z + 40);

        CTotalDamage = GetComponent<TotalDamageControl>();

        this.Statue = -1;
        m_iPlayerId = Client.GetPlayerByProfession(Client.ClientRole.occupation);

        // Any network disconnect sets Statue to 4 through NetWorkState.
        Singleton<Client>.Instance.NetDisconnect += NetWorkState;
        GameObject gTowerMoneyFlagObj = null;


        GameObject players = GameObject.Find("Players");
        this.Players = players;
        GameObject speekPanel = GameObject.Find("Speek");
        if (speekPanel != null)
        {
            m_SpeekPanel = speekPanel.GetComponent<SpeekPanel>();
        }

        this.SceneType = Client.CurrentScene.Type;
        m_iSceneId = Client.CurrentScene.ID;
        string map = string.Empty;
        if (m_iSceneId > 0 && CDataMgr.GameScene != null)
        {
            int index = 0;
            WDBSheetLine scenelline = CDataMgr.GameScene.GetData(m_iSceneId);
            if (scenelline != null)
            {
                if (CDataMgr.GameScene.GetFieldByName("UseSence", out index))
                {
                    // Both names start equal; LoadSceneConfig compares them to know it is loading
                    // the first config, which alone sets scene id, win rule, time limit and
                    // monster total.
                    m_sSceneConfigNameOne = m_sSceneConfigName = scenelline.GetData(index).ToString();
                }
                if (CDataMgr.GameScene.GetFieldByName("Map", out index))
                {
                    map = scenelline.GetData(index).ToString();
                }
                if (CDataMgr.GameScene.GetFieldByName("Drop", out index))
                {
                    m_iTotalMoney = System.Convert.ToInt32(scenelline.GetData(index).ToString());
                }

                if (CDataMgr.GameScene.GetFieldByName("Probability", out index))
                {
                    m_iProbability = System.Convert.ToInt32(scenelline.GetData(index).ToString());
                }

                if (CDataMgr.GameScene.GetFieldByName("Relive", out index))
                {
                    m_iTotalReLiveCount = System.Convert.ToInt32(scenelline.GetData(index).ToString());
                }

                if (CDataMgr.GameScene.GetFieldByName("Muisc", out index))
                {
                    string muisc = scenelline.GetData(index).ToString();
                    if (muisc != string.Empty)
                    {
                        // Music entries are paths under Assets/Resources without the .mp3
                        // extension; the track loops.
                        string clip_name = "Assets/Resources/" + muisc + ".mp3";
                        BackMusic.Instance.Play(clip_name, true);
                    }
                }
            }
        }

        m_aAreaMath = new AreaMath();
        m_aAreaMath.loadConfig();

        InitMap(map);

        if (SceneType == GameType.TYPE_PVEONE)
        {
            // The pool is filled before InitRole, which loads the config and pre-places order-1
            // monsters from it.
            PreCreateMonster();
            InitRole();

            if (uiExitButton != null)
            {
                uiExitButton.SetActiveRecursively(false);
            }

            if (fightUI != null)
            {
                Destroy(fightUI.gameObject);
                fightUI = null;
            }
            // Single player has no opponent panel, so the right panel shows its default.
            UIRPlayerPanel.InitDefault();
        }
        else if (SceneType == GameType.TYPE_PVP)
        {
            if (uiExitButton != null)
            {
                uiExitButton.SetActiveRecursively(false);
            }

            InitPVP();
            // Real-time modes send without delay; PvpGameEnd switches it back off.
            Client.NetWork.SetSocketSendNoDeley(true);
        }
		else if( SceneType == GameType.TYPE_PVPASYNC ) // 异步竞技场
		{
			InitRole();     
			InitPVPAsync();    
		}
        else if (SceneType == GameType.TYPE_PVESOLE)
        {
            InitRole();
            InitPVSole();
        }
        else if (SceneType == GameType.TYPE_PVEMORE)
        {
            PreCreateMonster();
            InitPVEMore();

            if (fightUI != null)
            {
                Destroy(fightUI.gameObject);
                fightUI = null;
            }
            Client.NetWork.SetSocketSendNoDeley(true);
            UIRPlayerPanel.InitDefault();
        }

        // Reseeds Unity's generator with a value it draws itself, in 0..10000.
        UnityEngine.Random.seed = UnityEngine.Random.Range(0, 10001);

        InitIEnumerator();

        DamageEffect.InitCount(10);

        InitAttackEffect(10);
        // Tower fights show a number flag under the UI camera.
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower)
        {
            gTowerMoneyFlagObj = NGUITools.AddChild(GameObject.Find("UIRoot/Camera"), (UnityEngine.Resources.Load("Prefab/UI/Tower/TowerNumberFlag") as GameObject));
        }

        // On single-core devices background downloads pause for the fight; OnDestroy turns them
        // back on.
        if (SystemInfo.processorCount == 1)
        {
            Debug.Log("close back down");
            Singleton<Client>.Instance.BundleManager.DManager.backDownloadToogle = false;
        }
    }

    /// 开始ping服务器
    void StartPingServer()
    {
        mShowNetState = this.gameObject.GetComponent<ShowNetState>();
        if (mShowNetState == null)
            mShowNetState = this.gameObject.AddComponent<ShowNetState>();
        mShowNetState.OnPingEvent = delegate(int time)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SCENE_PING_TIME);
        };
        mShowNetState.Ping(CIpConfig.Ip, 3f);
    }
    

    /// <summary>
    /// 竞技场查看的UI
    /// </summary>
    private void LoadPVPSumeraUI()
    {
		if( PVPSummaryUI == null )
		{
			//竞技场面板
			GameObject gPvpUI = NGUITools.AddChild(CenterObj, GetPrefab("Prefab/UI/PVPSummarys"));           
			PVPSummaryUI = gPvpUI.GetComponentInChildren<PVPSummary>();
            gPvpUI.SetActiveRecursively(false);
		}
	}

    /// <summary>
    /// Creates the PVE summary under CenterObj once; later calls reuse it.
    /// </summary>
    private void LoadSumeraUI()
    {
        if (SummaryResultUI == null)
        {
            GameObject summary = GetPrefab("Prefab/UI/SummaryUI");
            GameObject gummaryUIIns = NGUITools.AddChild(CenterObj, summary);
            SummaryResultUI = gummaryUIIns.GetComponent<SummaryUI>();
        }
    }

    /// <summary>
    /// Stops coroutines, closes the client log file, clears the singleton and the tower flag, and
    /// restores background downloads on single-core devices.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
        Singleton<Client>.Instance.logfile.Close();
        mSelf = null;
        Client.CurrentScene.IsTower = false;//离开场景时清除

        if (SystemInfo.processorCount == 1)
        {
            Debug.Log("open back down");
            Singleton<Client>.Instance.BundleManager.DManager.backDownloadToogle = true;
        }
    }

    /// <summary>
    /// Sends an empty C2S_MONITOR_ALIVE message.
    /// </summary>
    private void SayAlive()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE);
    }

    /// <summary>
    /// Win rule of the loaded config; ResultCheck and Update branch on it.
    /// </summary>
    private int SceneGameType
    {
        get
        {
            return m_iType;
        }
        set
        {
            m_iType = value;
        }
    }

    /// <summary>
    /// 初始化关卡
    /// </summary>
    public void InitMap(string map)
    {
        if (map != string.Empty)
        {
            string package_name = "Assets/Resources/" + map + ".prefab";
            GameObject prefab = Singleton<Client>.Instance.BundleManager.LoadBundleResource(
                package_name, string.Empty, true, typeof(UnityEngine.Object)) as GameObject;
            LevelMgr.Load(string.Empty, prefab);
            Singleton<Client>.Instance.BundleManager.DestroyBundle(package_name, false, false, false);
        }

        // With the default 3750 each segment is 1250 units long.
        m_iSceneLength = SceneTotalLength / 3f;

        m_Range = LevelMgr.gMoveRange;
        m_RangeInitLeft = m_Range.left;

        // Right must be set before left, because SetLeftRange copies RightRange into the move
        // line; order 1 with initial left 0 gives range 0..1250.
        SetRightRange(1);
        SetLeftRange(1);
    }

    /// <summary>
    /// Per frame: pumps the client, refreshes the timer in timed modes, stages the next segment's
    /// placed monsters, and, while the scene runs, advances play time, ends timed PvP, spawns
    /// wandering monsters, keeps a dead main role under the camera, and detects walking into the
    /// next segment.
    /// </summary>
    void Update()
    {
        Singleton<Client>.Instance.Update();

        if (this.SceneType == GameType.TYPE_PVP || this.SceneType == GameType.TYPE_PVESOLE
            || this.SceneType == GameType.TYPE_PVPASYNC
            || (this.SceneType == GameType.TYPE_PVEONE && this.SceneGameType == GameType.SGAME_TIME)
            || (this.SceneType == GameType.TYPE_PVEMORE && this.SceneGameType == GameType.SGAME_TIME))
        {
            DisplayTime();
        }

        // Cleared every frame; BeforeInitOrderOne sets it when it places something, which holds
        // back the wandering spawn below for that frame.
        m_bBeferLoaded = false;
        //加载下一波
        if (!m_bBeforeLoaded
            && Client.GetServerTimeMills() - m_lBeforeBeginTime > 800
            && CurrAttackOrder < m_iTotalOrder
            && CurrAttackOrder > 0)
        {
            if (this.SceneType == GameType.TYPE_PVEONE
                || (this.SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer && Statue == -1))
            {
                BeforeInitOrderOne(CurrAttackOrder + 1);
            }
        }

        if (!m_bBegin)
        {
            return;
        }
        else
        {
            // Play time grows in seconds with smoothDeltaTime.
            m_fUseTime += Time.smoothDeltaTime;
            // When a PvP fight's time runs out, both sides' life decides it.
            if (this.SceneType == GameType.TYPE_PVP && m_fTotalTime > 0 && m_fUseTime >= m_fTotalTime)
            {
                PvpTimeEnd();
            }
            //自动刷新怪物
            if (this.SceneType == GameType.TYPE_PVEONE
                || this.SceneType == GameType.TYPE_PVEMORE)
            {
                if (this.m_bBushMonster)
                {
                    if (m_bSceneBegin)
                    {//场景移动完成后波动小兵
                        // check_time is compared directly with the millisecond clock.
                        if (Client.GetServerTimeMills() - m_lCheckBeginTime >= m_fCheckTime && m_bSceneBegin)
                        {
                            BrushScene();
                            m_lCheckBeginTime = Client.GetServerTimeMills();
                        }
                    }

                    // A spawn attempt at most every m_fAddMonsterTime seconds and never on a frame
                    // that staged a pre-placed monster.
                    if (Client.GetServerTimeMills() - m_lAddMonsterBeginTime >= (m_fAddMonsterTime * 1000) && !m_bBeferLoaded)
                    {
                        if (this.SceneType == GameType.TYPE_PVEONE
                            || (this.SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                        {
                            BushSceneAdd();
                        }
                    }
                }

                if (MainObject != null)
                {
                    if (CamCon != null)
                    {
                        // While another player's camera leads, a dead main role is carried along
                        // at the camera's x.
                        if (MainObject.IsDead)
                        {
                            float x = CamCon.transform.position.x;

                            float y = MainObject.GObject.transform.position.y;
                            float z = MainObject.GObject.transform.position.z;

                            MainObject.GObject.transform.position = new Vector3(x, y, z);
                        }
                    }

                    if (!m_bSceneBegin)
                    {
                        // Hand-over: once the role walks 20 units past the move line, which still
                        // holds the old right edge, the new segment becomes the range, control
                        // returns and the segment is initialized. PVEMORE with several players
                        // then pauses and reports the order to the room.
                        if (MainObject.GObject.transform.position.x - 20 >= m_fMoveLineX)
                        {
                            SetLeftRange(m_iCurrOrder);
                            m_pPlayControl.enabled = true;
                            InitScene(m_iCurrOrder - 1);

                            if (this.SceneType == GameType.TYPE_PVEMORE)
                            {
                                if (this.GetFriendCount() > 1)
                                {//划动完，增加其他主角的等待信号
                                    ClientStopPause();
                                    WaitingOtherPlayer();
                                    Statue = 1;
                                    CClientSendMessage.SendPveGameSceneOrder(Client.CurrentScene.RoomId, m_iCurrOrder, m_iCurrScene);
                                }

                                if (FriendGamObjs.Count > 1)
                                {
                                    CClientSendMessage.BroadCastPveLeft(MainObject.SessionId, m_iCurrOrder);
                                }
                            }
                        }
                    }
                    if (!m_bBushMonster)
                    {
                        // Brushing starts once the role is 300 units into the segment and the move
                        // line equals the right edge, i.e. after SetLeftRange ran for this order;
                        // leftover crosses and enemies of the previous order are cleared then.
                        if ((MainObject.GObject.transform.position.x) >= (m_Range.left + 300) && m_fMoveLineX == m_Range.right)
                        {
                            if (m_iCurrOrder <= m_iTotalOrder)
                            {
                                m_bBushMonster = true;
                                ClearOrderCross(m_iCurrOrder - 1);
                                ClearOrderEnemy(m_iCurrOrder - 1);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清除当前波怪物
    /// </summary>
    public void ClearOrderEnemy()
    {
        ClearOrderEnemy(m_iCurrOrder - 1);
    }

    /// <summary>
    /// 初始化 加载
    /// </summary>
    private void InitIEnumerator()
    {
        if (this.SceneType == GameType.TYPE_PVEONE
            || this.SceneType == GameType.TYPE_PVEMORE
            || this.SceneType == GameType.TYPE_PVESOLE || SceneType == GameType.TYPE_PVPASYNC)
        {
            StartCoroutine("ECheckResult");
        }
    }

    /// <summary>
    ///  巳经消灭了怪物
    ///  巳经过关
    ///  必须清屏所有残留物
    /// </summary>
    private IEnumerator EWinOperate()
    {
        if (this.SceneType == GameType.TYPE_PVEONE
            || this.SceneType == GameType.TYPE_PVEMORE)
        {
            WinSendMessage();
        }
        yield return new WaitForSeconds(3.0f);

        if (this.SceneType == GameType.TYPE_PVEONE
            || this.SceneType == GameType.TYPE_PVEMORE)
        {
            m_bWinEnd = false;
            WinOperate();
        }
    }
    #region 快捷键操作
    /// <summary>监听快捷键操作。</summary>
    private IEnumerator EQuestKeyboard()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            if (Input.GetKeyDown(KeyCode.P))
            {
                QuestPassScene();
            }
        }
    }

    /// <summary>查看是否完成副本的检查。</summary>
    private IEnumerator ECheckResult()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            if (m_bBegin && !m_bEnd)
            {
                //pvp相反
                if (SceneType == 3 || SceneType == 4)
                {
                    PVPAsyncResultCheck();
                }
                else if (SceneType != 2)//1pve
                {
                    ResultCheck();
                }
            }
        }
    }

    /// <summary>任务过关。</summary>
    public void QuestPassScene()
    {
        if (this.SceneType == GameType.TYPE_PVEONE
            || this.SceneType == GameType.TYPE_PVEMORE)
        {
            List<MonsterInfo> mMonsterInfos;
            List<MonsterInfo> mNewMonsterInfos;

            if (!Client.FetchMonsterListBySceneID(m_iSceneId, m_iSceneId, out mMonsterInfos, out mNewMonsterInfos))
            {
                return;
            }

            foreach (MonsterInfo mInfo in mMonsterInfos)
            {
                if (mInfo != null)
                {
                    int count = mInfo.num;
                    for (int n = 0; n < count; n++)
                    {
                        AddMonsterDeathList(mInfo.ID);
                    }
                }
            }
            WinSendMessage();
            WinOperate();
        }
    }
    #endregion

    /// <summary>
    /// 说话面板
    /// </summary>
    /// <value>The speek panel.</value>
    public SpeekPanel CSpeekPanel
    {
        get
        {
            GameObject speekPanel = GameObject.Find("Speek");
            if (speekPanel != null)
            {
                m_SpeekPanel = speekPanel.GetComponent<SpeekPanel>();
            }
            return m_SpeekPanel;
        }
    }

    /// <summary>
    /// 场景计时
    /// </summary>
    public void DisplayTime()
    {
        if (m_fUseTime > m_fTotalTime)
        {
            m_fUseTime = m_fTotalTime;
        }
        if (scenePlayEffect != null)
        {
            scenePlayEffect.SetTime(m_fTotalTime - m_fUseTime);
        }
    }

    /// <summary>
    /// Statue 4 marks a lost connection; -1 is running and 1 waiting for other players.
    /// </summary>
    public void NetWorkState()
    {
        Statue = 4;//网络断开
    }

    /// <summary>
    ///统计连斩
    /// </summary>
    public void AddCombo()
    {
        m_iCombo++;
        if (m_iCombo > m_iMaxCombo)
        {
            m_iMaxCombo = m_iCombo;
        }
        CombEffect.Play(m_iCombo);
        BeginComboTime = Client.GetServerTimeMills();
    }

    /// <summary>
    /// Counts hits taken.
    /// </summary>
    public void AddUnderCount()
    {
        m_iUnderCount++;
    }

    /// <summary>
    /// 连斩归零
    /// </summary>
    public void ReduceCombo()
    {
        m_iCombo = 0;
        if (CombEffect != null)
        {
            CombEffect.Play(m_iCombo);
        }
    }

    /// <summary>
    /// 更新右范围
    /// </summary>
    /// <param name="order"></param>
    public void SetRightRange(int order)
    {
        m_Range.right = (int)(m_RangeInitLeft + order * m_iSceneLength);
    }

    public int RightRange
    {
        get
        {
            return m_Range.right;
        }
    }

    /// <summary>
    /// 设置范围
    /// </summary>
    /// <param name="session"></param>
    /// <param name="order"></param>
    public void SetRangeMsg(long session, int order)
    {
        if (session > 0 && order > 0 && this.SceneType == GameType.TYPE_PVEMORE)
        {
            if (MainObject == null || !MainObject.Valid)
            {
                ModelGameObject mObj = GetFriendGamObj(session);
                if (HaveCCamera(mObj))
                {
                    m_bReciveGoMsg = true;
                }
            }
        }
    }

    /// <summary>
    /// 更新左范围
    /// </summary>
    /// <param name="order"></param>
    public void SetLeftRange(int order)
    {
        m_Range.left = (int)(m_RangeInitLeft + (order - 1) * m_iSceneLength);
        m_fMoveLineX = this.RightRange;

        CurrAttackOrder = order;

        if (GoEffect != null && GoEffect.Working
            && GetBeforeMonsterCount(CurrAttackOrder) > 0)
        {
            GoEffect.Stop();
        }
        if (order > 1)
        {
            SetMonsterSpeek();
        }
    }

    /// <summary>
    /// Allows every monster of the attack order to start its talk lines.
    /// </summary>
    public void SetMonsterSpeek()
    {
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null)
            {
                if (mObj.SceneOrderId == CurrAttackOrder)
                {
                    if (mObj.CMonsterAi != null)
                    {
                        mObj.CMonsterAi.m_bStartSpeek = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化角色信息
    /// </summary>
    private void InitRole()
    {
        if (this.SceneType == GameType.TYPE_PVEONE
            || this.SceneType == GameType.TYPE_PVEMORE)
        {//本地PVE
            InitSceneConfig();
        }
        ModelPlayer player = GetPlayerModel(m_iPlayerId);
        if (Client.ClientRole != null && player != null)
        {
            player.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
            player.ParsePlayer(Client.ClientRole);
            player.ParseAttribute(Client.RoleBattle.Battle);
        }

        string weaponname = string.Empty;
        string bodyname = string.Empty;

        CItem cweapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (cweapon != null)
        {
            if (cweapon.Const != null)
            {
                weaponname = cweapon.Const.GetEquipModel();
            }
        }

        CItem cbody = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (cbody != null)
        {
            if (cbody.Const != null)
            {
                bodyname = cbody.Const.GetEquipModel();
            }
        }

        if (this.SceneType == GameType.TYPE_PVEONE)
        {
            // totalCount 3 and index 0 put the role a quarter of the range height below the top,
            // left of the camera.
            InitFriendGamObj(3, -1, Client.ClientRole.role_id, player, 0, bodyname, weaponname);
        }
        else if (SceneType == GameType.TYPE_PVPASYNC)
        {
            InitFriendGamObj(2, -1, Client.ClientRole.role_id, player, 0, bodyname, weaponname);
        }
        else if (SceneType == GameType.TYPE_PVESOLE)
        {
            InitFriendGamObj(2, -1, Client.ClientRole.role_id, player, 0, bodyname, weaponname);
        }

        if (SceneType == GameType.TYPE_PVEONE || SceneType == GameType.TYPE_PVEMORE)
        {
            InitBefore();
        }

        if (this.SceneGameType == GameType.SGAME_TIME && this.scenePlayEffect != null)
        {
            this.scenePlayEffect.DisplayTime(m_fTotalTime / 1000.0f, m_iTotalMonster);
        }
        else if (this.SceneGameType == GameType.SGAME_DEATH && this.scenePlayEffect != null)
        {
            this.scenePlayEffect.DisplayAttack(m_iTotalMonster);
        }
        Pause();
    }

    /// <summary>
    /// Creates the FIGHT text effect once as a child of the 2D camera, keeping the prefab's local
    /// transform, and plays it with PlayScene as the completion callback.
    /// </summary>
    public void PlayFight()
    {
        if ( fightUI == null )
        {
            GameObject fightObj = GetPrefab( "Prefab/TextEffect/Fight" );
            if ( fightObj != null )
            {
                Transform transf = fightObj.transform;
                GameObject fightIns = (GameObject)GameObject.Instantiate( fightObj, transf.position, transf.rotation );
                if ( fightIns != null )
                {
                    if ( m_Camera2D != null )
                    {
                        fightIns.transform.parent = m_Camera2D.transform;
                        fightIns.transform.localPosition = transf.localPosition;
                        fightIns.transform.localRotation = transf.localRotation;
                        fightIns.transform.localScale = transf.transform.localScale;
                    }
                    fightUI = fightIns.GetComponent<FightUI>();
                }
            }
        }
        

        if ( fightUI != null )
        {            
            fightUI.Play( PlayScene );
        }
    }

    /// <summary>
    /// Creates the Ready text effect once under the 2D camera, then shows it and plays it with this
    /// object as receiver and PlayScene as the named method.
    /// </summary>
    public void PlayReadEffect()
    {
        if ( ReadyEffectUI == null )
        {
            GameObject readyObj = GetPrefab( "Prefab/TextEffect/Ready" );
            if ( readyObj != null )
            {
                Transform transf = readyObj.transform;
                GameObject readyIns = (GameObject)GameObject.Instantiate( readyObj, transf.position, transf.rotation );
                if ( readyIns != null )
                {
                    readyIns.SetActiveRecursively(false);
                    if ( m_Camera2D != null )
                    {
                        readyIns.transform.parent = m_Camera2D.transform;
                        readyIns.transform.localPosition = transf.localPosition;
                        readyIns.transform.localRotation = transf.localRotation;
                        readyIns.transform.localScale = transf.transform.localScale;
                    }
                    ReadyEffectUI = readyIns.GetComponent<ReadyEffect>();
                }
            }
        }

        if ( ReadyEffectUI != null )
        {
            ReadyEffectUI.receiver = base.gameObject;
            ReadyEffectUI.gameObject.SetActiveRecursively(true);
            ReadyEffectUI.Play( "PlayScene" );
        }        
    }
    #region 编辑地图
    /// <summary>
    /// Loads a map by name through LevelMgr; null or empty names are ignored.
    /// </summary>
    public void LoadMap(string mapName)
    {
        if (mapName != null && mapName != string.Empty)
        {
            LevelMgr.Load(mapName, null);//加载地图
        }
    }
    #endregion

    #region 编辑地图关卡
    /// <summary>
    /// Recomputes every pooled bullet's range after the movement range changed.
    /// </summary>
    public void SetBulletRange()
    {
        foreach (BulletControl item in m_lCBullets.Values)
        {
            if (item != null)
            {
                item.InitRange();
            }
        }
    }

    /// <summary>
    /// 服务器推送主角下场景
    /// </summary>
    /// <param name="session"></param>
    /// <param name="sceneId"></param>
    public void NextSceneMsg(long session, int sceneId, Vector3 position)
    {
        ModelGameObject mObj = GetGameObject(session);

        if (mObj != null && mObj.Valid)
        {
            if (mObj.CAction.CurrStatus != 1)
            { //跳转时判断,不为跑的时候轨迹复位
                mObj.CMove.ForceStopMove();
            }

            mObj.GObject.transform.position = position;
            if (mObj.CFairy != null)
            {
                // The fairy follows at a fixed offset of 50 left and 100 up; ChuanSong uses the
                // same offset.
                position.x -= 50;
                position.y += 100;
                mObj.CFairy.transform.position = position;
            }

            if (m_iCurrScene == sceneId)
            {
                Singleton<Client>.Instance.logfile.WriteLine("m_iCurrScene == sceneI");
                mObj.Visible = true;
            }
            else
            {
                mObj.Visible = false;
                if (HaveCCamera(mObj))
                {
                    int index = 0;
                    string map = string.Empty;
                    string sceneConfigName = string.Empty;

                    WDBSheetLine line = CDataMgr.GameScene.GetData(sceneId);
                    if (line != null)
                    {
                        if (CDataMgr.GameScene.GetFieldByName("UseSence", out index))
                        {
                            sceneConfigName = line.GetData(index).ToString();
                        }
                    }

                    if (line != null)
                    {
                        if (CDataMgr.GameScene.GetFieldByName("Map", out index))
                        {
                            map = line.GetData(index).ToString();
                        }
                    }

                    ChuanSong(map, sceneConfigName);
                    mObj.Visible = true;
                    mObj.CAction.UpdateDepth();
                }
            }
            mObj.m_iCurrScene = sceneId;
        }
        else
        {
            Singleton<Client>.Instance.logfile.WriteLine("session:" + session + " is in valid");
        }

        //增加主角出散
        if (m_iCurrScene != sceneId)
        {
            if (MainObject == null)
            {
                MainObject = GetGameObject(Client.ClientRole.role_id);
            }
            if (MainObject != null && MainObject.Valid)
            {
                RoleMovePosition(MainObject, GetChuanSongPos());
            }
        }
    }

    /// <summary>
    /// Forwards the auto-fight switch to the local PlayerControl.
    /// </summary>
    public void SetAutoFight(bool auto)
    {
        if (m_pPlayControl != null)
        {
            m_pPlayControl.SetAutoFight(auto);
        }
    }

    /// <summary>
    /// Enables or disables both input and the on-screen controls of the local role.
    /// </summary>
    public void SwitchPlayerOperator(bool bOp)
    {
        if (m_pPlayControl != null)
        {
            m_pPlayControl.enabled = bOp;
            m_pPlayControl.DisplayOperate = bOp;
        }
    }

    /// <summary>
    /// 场景空中传送
    /// </summary>
    /// <param name="mapName"></param> 地图
    /// <param name="sceneName"></param>	场景配置
    public void ChuanSong(string mapName, string sceneName)
    {
        m_Scenecount++;
        DestoryEnemy();//删除怪物
        DestoryCross();//死亡门
        m_iCurrOrder = 1;
        InitMap(mapName);//接入地图
        m_sSceneConfigName = sceneName;
        InitSceneConfig(); //初始化场景
        System.GC.Collect(); //强制回收循环内存

        int index = 0;
        foreach (ModelGameObject mObj in FriendGamObjs.Values)//遍历当前场景中友方角色
        {
            if (mObj != null)
            {
                if (HaveCCamera(mObj))
                {
                    CameraControl CManage = mObj.GObject.GetComponent<CameraControl>();
                    CManage.InitMapDate();
                    CManage.InitCamera();
                }
                mObj.CAction.InitRange();

                if (mObj.SessionId == Client.ClientRole.role_id)
                {//我方
                    // Single player uses the same 3-slot layout as InitRole, so the role lands
                    // where it started the first map.
                    int count = FriendGamObjs.Count;
                    if (this.SceneType == GameType.TYPE_PVEONE)
                    {
                        count = 3;
                    }

                    mObj.GObject.transform.position = GetInitPosition(count, index, -1);
                    if (mObj.CFairy != null)
                    {
                        Vector3 target = mObj.GObject.transform.position;
                        target.x -= 50;
                        target.y += 100;
                        mObj.CFairy.transform.position = target;
                    }

                    if (mObj.Valid)
                    {
                        PlayerControl mControl = mObj.GObject.GetComponent<PlayerControl>();
                        if (mControl != null)
                        {
                            mControl.enabled = true;
                            mControl.DisplayOperate = true;
                        }
                        mObj.Working = true;
                        mObj.CAction.UpdateDepth();
                        if (SceneType == GameType.TYPE_PVEMORE)
                        {
                            Vector3 position = mObj.GObject.transform.position;
                            // Tells the room where the local role now stands in the new scene.
                            CClientSendMessage.SendPveGameNextScene(mObj.SessionId, m_iCurrScene, position);
                        }
                    }
                }
                else if (mObj.Valid)
                {//友方
                    mObj.Visible = true;
                }
                index++;

                mObj.CAction.UpdateDepth();
            }
        }

        SetBulletRange(); //更新子弹	
        InitBefore(); //加载关卡前怪物	
        if (SceneType == GameType.TYPE_PVEONE
            || SceneType == GameType.TYPE_PVEMORE)
        {
            InitScene(m_iCurrOrder - 1);
        }
        PauseStart();

        m_bEnd = false;

        if (SceneType == GameType.TYPE_PVEMORE)
        {
            if (GetFriendCount() > 1)
            {//划动完，增加其他主角的等待信号
                ClientStopPause();
                WaitingOtherPlayer();
                Statue = 1;
                CClientSendMessage.SendPveGameSceneOrder(Client.CurrentScene.RoomId, m_iCurrOrder, m_iCurrScene);
            }
        }

        //切换场景可能存在boss死亡问题
        this.BossDeath = false;
        // The cursor restarts for the new scene config unless InitScene already advanced it.
        if (!(SceneType == GameType.TYPE_PVEONE
            || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)))
        {
            m_iJMonstersIndex = 0;
        }
        if (OnNextScene != null)
        {
            OnNextScene();
        }
    }

    /// <summary>
    /// 初始或传送，每次只读取一个场景关卡
    /// </summary>
    private void InitSceneConfig()
    {
        // After loading, resets to order 1 and seeds the monster session counter by appending 1000
        // to the scene id: scene 12 gives 121000.
        if (m_sSceneConfigName != null && m_sSceneConfigName != string.Empty)
        {
            LoadSceneConfig(m_sSceneConfigName);
        }

        m_iCurrOrder = 1;
        m_lCurrMonsterSession = Convert.ToInt64(m_iCurrScene.ToString() + 1000.ToString());
    }

    /// <summary>
    /// 加载关卡前置怪
    /// </summary>
    private void InitBefore()
    {
        // Pre-places all of order 1 at once, unlike the staged loading used for later orders, and
        // pauses.
        BeforeInitOrder(1);
        Pause();
    }
    #endregion

    /// <summary>
    /// 竞技场倒计时
    /// </summary>
    /// <param name="time"></param>
    public void PlayPvp(int time)
    {

        if (time != -10)
        {
            m_fTotalTime = time;
        }
        if (m_bCanBegin == true)
        {
            Statue = -1;
            if (UISceneMessage != null && UISceneMessage.Visible)
            {
                UISceneMessage.Visible = false;//竞技场
            }
            PlayFight();  
        }
        m_bCanBegin = true;
        
        
    }

    /// <summary>
    /// 开始下波
    /// </summary>
    /// <param name="order"></param>
    public void StartOrderMsg(int order)
    {
        Statue = -1;
        CurrAttackOrder = m_iCurrOrder;
        if (MainObject == null)
        {
            MainObject = GetGameObject(Client.ClientRole.role_id);
        }
        if (MainObject != null)
        {
            if (!MainObject.Valid)
            {
                SetLeftRange(order);
            }
            else
            {
                MainObject.Working = true;
                PlayerControl mControl = MainObject.GObject.GetComponent<PlayerControl>();
                if (mControl != null && !mControl.DisplayOperate)
                {
                    mControl.DisplayOperate = true;
                    mControl.enabled = false;
                }
            }
        }
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                mObj.Working = true;
            }
        }
        m_bBegin = true;//默认场景是pause的
        if (UISceneMessage != null)
        {
            UISceneMessage.Visible = false;//pve副本
        }

        if (MainObject != null)
        {
            PlayerControl mControl = MainObject.GObject.GetComponent<PlayerControl>();
            if (mControl != null && mControl.Waiting)
            {
                mControl.DisplayOperate = true;
                mControl.enabled = true;
                mControl.Waiting = false;
            }
        }
    }

    /// <summary>
    /// Pause for PVEMORE waits: stops monsters and the main role but leaves other friends running,
    /// since the server moves them.
    /// </summary>
    public void ClientStopPause()
    {
        m_bBegin = false;//默认场景是pause的
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                if (mObj.CAction.CurrStatus != (int)ActionStatus.UnderAttack)
                {
                    mObj.CMove.StopMove();
                }
                mObj.Working = false;
            }
        }
        if (MainObject != null)
        {
            if (MainObject.CAction.CurrStatus != (int)ActionStatus.UnderAttack)
            {
                MainObject.CMove.StopMove();
            }
            MainObject.Working = false;
        }
    }

    /// <summary>
    /// 开始PVE MORE
    /// </summary>
    public void StartPveMore()
    {
        if (m_bCanBegin == true)
        {
            Statue = -1;
            if (UISceneMessage != null && UISceneMessage.Visible)
            {
                UISceneMessage.Visible = false;//pvemore
            }
            PlayReadEffect();
        }
        m_bCanBegin = true;
    }

    #region 加载精英怪
    /// <summary>
    /// 加载关开始前置怪
    /// </summary>
    private void BeforeInitOrder(int orderId)
    {
        if (m_jScenes != null && orderId > 0 && orderId <= (m_jScenes.Count))
        {
            JSONObject jObj = m_jScenes[orderId - 1] as JSONObject;
            if (jObj != null)
            {
                JSONArray jsMonsters = jObj["monsters"] as JSONArray;
                float cellHeight = 0;
                float cellWidth = 0;
                if (jObj.ContainsKey("row_count") && m_Range != null)
                {
                    cellWidth = (float)(this.m_iSceneLength)
                        / System.Convert.ToInt32(jObj["column_count"]);
                }
                if (jObj.ContainsKey("column_count"))
                {
                    cellHeight = (this.m_Range.top - this.m_Range.bottom)
                        / System.Convert.ToInt32(jObj["row_count"]);
                }
                if (jsMonsters != null)
                {
                    int size = jsMonsters.Count;
                    for (int i = 0; i < size; i++)
                    {
                        JSONObject jMonster = jsMonsters[i] as JSONObject;
                        if (jMonster != null)
                        {
                            ModelSceneMonster mMonster = new ModelSceneMonster();
                            mMonster.ParseJSON(jMonster);
                            // Entries with num of 0 or less still place one object; crosses carry
                            // no num.
                            int iCount = 1;
                            if (mMonster.num > 0)
                            {//没有num为传送门
                                iCount = mMonster.num;
                            }

                            for (int n = 0; n < iCount; n++)
                            {
                                if (mMonster.type == "cross")
                                {
                                    AddBeforCross(orderId, mMonster, cellWidth, cellHeight);
                                }
                                else
                                {
                                    AddBeforMonster(orderId, mMonster, cellWidth, cellHeight);
                                }
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the end cross of the current segment when its config lists one (cross with enter_scene
    /// 4), reporting a passed tower scene first. Non-host PVEMORE clients never add it. Returns
    /// whether one was added, which lets ResultCheck and DialogEnd wait for it.
    /// </summary>
    public bool EndAddCross(int orderId)
    {
        if (SceneType == GameType.TYPE_PVEMORE
            && !Client.CurrentScene.IsPveMoreServer)
        {//非主AI
            return false;
        }        

        bool bAdd = false;
        if (this.m_jMonsters != null && orderId > 0)
        {
            for (int i = 0; i < this.m_jMonsters.Count; i++)
            {
                JSONObject mMonsterObject = this.m_jMonsters[i] as JSONObject;
                ModelSceneMonster mMonster = new ModelSceneMonster();
                mMonster.ParseJSON(mMonsterObject);
                if (mMonster.type == "cross" && mMonster.enter_scene == 4)
                {
                    SendTowerScenePassed();
                    //还要判断结束
                    this.AddEndSceneCross(mMonster);
                    bAdd = true;
                    break;
                }
            }
        }
        return bAdd;
    }

    /// <summary>
    /// 每帧加载一个生物，减少执行时间
    /// </summary>
    /// <param name="orderId"></param>
    public void BeforeInitOrderOne(int orderId)
    {
        if (m_bBeforeLoaded)
        { return; }
        m_bBeforeLoaded = true;

        if (m_jScenes != null && orderId > 0 && orderId <= (m_jScenes.Count))
        {
            JSONObject jObj = m_jScenes[orderId - 1] as JSONObject;
            if (jObj != null)
            {
                JSONArray jsMonsters = jObj["monsters"] as JSONArray;
                float cellHeight = 0;
                float cellWidth = 0;
                if (jObj.ContainsKey("row_count") && m_Range != null)
                {
                    cellWidth = (float)(this.m_iSceneLength)
                        / System.Convert.ToInt32(jObj["column_count"]);
                }
                if (jObj.ContainsKey("column_count"))
                {
                    cellHeight = (this.m_Range.top - this.m_Range.bottom)
                        / System.Convert.ToInt32(jObj["row_count"]);
                }
                if (jsMonsters != null && m_iBeforeIndex < jsMonsters.Count)
                {
                    while (m_iBeforeIndex < jsMonsters.Count)
                    {
                        JSONObject jMonster = jsMonsters[m_iBeforeIndex] as JSONObject;
                        if (jMonster != null)
                        {
                            ModelSceneMonster mMonster = new ModelSceneMonster();
                            mMonster.ParseJSON(jMonster);
                            int iCount = 1;
                            if (mMonster.num > 0)
                            {//没有num为传送门
                                iCount = mMonster.num;
                            }

                            for (int n = 0; n < iCount; n++)
                            {
                                bool bLoad = false;
                                if (mMonster.type == "cross")
                                {
                                    bLoad = AddBeforCross(orderId, mMonster, cellWidth, cellHeight);
                                }
                                else
                                {
                                    bLoad = AddBeforMonster(orderId, mMonster, cellWidth, cellHeight);
                                }
                                //加载方式可以加多个怪物
                                m_bBeferLoaded = bLoad;
                                if (bLoad)
                                {
                                    m_bBeforeLoaded = false;
                                }
                            }
                        }
                        m_iBeforeIndex++;
                        if (!m_bBeforeLoaded)
                        {
                            m_lBeforeBeginTime = Client.GetServerTimeMills();
                            return;
                        }
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// True when order holds a CrossType 5 cross, which ResultCheck treats as a pending teleport
    /// instead of a win.
    /// </summary>
    public bool JudgeHaveHuanSongOrder(int order)
    {
        if (order > 0)
        {
            foreach (CrossControl cControl in this.CrosseList)
            {
                if (cControl != null)
                {
                    if (cControl.SceneOrderId == order)
                    {
                        if (cControl.Data.CrossType == 5)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Server verdict for PVEMORE: result 1 plays every friend's win animation ending in Win;
    /// anything else reports the loss, plays the fail music, opens the summary and pauses.
    /// </summary>
    public void PveEnd(int result, int star, int time, int deathMonster)
    {
        Statue = -1;
        if (result == 1)
        {//赢
            m_bEnd = true;
            Pause();
            CClientSendMessage.SendPveServerEnd(1, Client.CurrentScene.RoomId, MainObject.OtherMoney);
            foreach (ModelGameObject mObj in this.FriendGamObjs.Values)
            {
                if (mObj != null && mObj.C_Win != null)
                {
                    mObj.C_Win.Win(Win);
                }
            }
        }
        else
        {//输
            CClientSendMessage.SendPveServerEnd(0, Client.CurrentScene.RoomId, MainObject.OtherMoney);
            BackMusic.Instance.Play(m_FailAudioClipName, false);
            if (uiExitButton != null)
            {
                uiExitButton.SetActiveRecursively(false);
            }

            LoadSumeraUI();
            if (SummaryResultUI != null)
            {
                SummaryResultUI.Open(false, time, m_iMaxCombo, deathMonster, star);
            }
            m_bEnd = true;
            Pause();
            UnityEngine.MonoBehaviour.print("失败");
        }

        if (uiSmallRelive != null)
        {
            uiSmallRelive.DestroyAll();
        }
    }

    /// <summary>
    /// Time ran out: freezes the timer at the limit, pauses, and sends both teams' battle info for
    /// the server to decide.
    /// </summary>
    public void PvpTimeEnd()
    {
        m_fUseTime = m_fTotalTime;
        Pause();
        CClientSendMessage.SendPvpBattleInfoList(this.FriendGamObjs, this.EnemyGamObjs);
    }

    /// <summary>
    /// Counts friends still valid.
    /// </summary>
    public int GetFriendLiveCount()
    {
        int count = 0;
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts all friends, dead ones included.
    /// </summary>
    public int GetFriendCount()
    {
        return FriendGamObjs.Count;
    }

    /// <summary>
    /// PvP result from the server. A win plays the win animations; a loss quits the room and loads
    /// the gang battle or PvP lobby.
    /// </summary>
    public void PvpGameEnd(int winType, long prestige, long rongyu)
    {
        this.m_lShengWang = prestige;
        this.m_lRongYu = rongyu;
        Pause();
        Statue = -1;
        if (IsAttack || winType == 1)
        {
            BackMusic.Instance.Play(m_WinAudioClipName, false);
            #region 胜利显示
            m_iPvpPlayerCount = 0;
            // A win with the local role already dead opens the summary at once instead of waiting
            // for animations.
            bool bShowSummary = winType != 1;
            if (winType == 1)
            {
                foreach (ModelGameObject mObj in FriendGamObjs.Values)
                {
                    if (mObj != null && mObj.Valid)
                    {
                        if (mObj.CName != null)
                        {
                            mObj.CName.Visible = false;
                        }
                        if (mObj.C_Win != null)
                        {
                            m_iPvpPlayerCount++;
                        }
                    }
                }
                foreach (ModelGameObject mObj in FriendGamObjs.Values)
                {
                    if (mObj != null && mObj.Valid)
                    {
                        if (mObj.C_Win != null)
                        {
                            mObj.C_Win.Win(Win);
                        }
                    }
                    else if (mObj != null && mObj.SessionId == Client.ClientRole.role_id && !mObj.Valid)
                    {
                        bShowSummary = true;
                    }
                }
            }
            if (bShowSummary)
            {
				LoadPVPSumeraUI();
				PVPSummaryUI.PvpOpen(winType == 1, prestige, rongyu);
                BackMusic.Instance.Play(m_FailAudioClipName, false);
            }
			#endregion
		}
		else
		{
            CClientSendMessage.SendPvpRoomQuit();

            if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
            {
                Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP;
                Client.NextScene = "GangBattle";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_GangScene);
            }
            else
            {
                Client.NextScene = "PvPUI";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVPUI);
            }
		}
        Client.NetWork.SetSocketSendNoDeley(false);
    }

    /// <summary>
    ///  玩家
    /// </summary>
    private void PlayScene()
    {
        m_fUseTime = 0.0f;
        m_iUnderCount = 0;
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null)
            {
                mObj.Working = true;
                if (mObj.CCamera != null)
                {
                    mObj.CCamera.Working = true;
                }
            }
        }
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null)
            {
                mObj.Working = true;
                if (mObj.CCamera != null)
                {
                    mObj.CCamera.Working = true;
                }
            }
        }

        m_bBegin = true;

        if (SceneType == GameType.TYPE_PVEONE || SceneType == GameType.TYPE_PVEMORE)
        {
            m_lMonsterDeaths = new List<PBMonsterCount>();//怪物死亡数据清除
            m_bBushMonster = false;
            PauseStart();
            InitScene(0);
            if (SceneType == GameType.TYPE_PVEMORE &&
                        Client.CurrentScene.IsPveMoreServer || SceneType == GameType.TYPE_PVEONE)
            {
                m_bBushMonster = true;
            }
            if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer == false)
            {
                // Other PVEMORE clients restart the cursor so AddMonsterMsg can follow the host.
                m_iJMonstersIndex = 0;
            }
        }

        if (fightUI != null)
        {
            Destroy(fightUI.gameObject);
            fightUI = null;
        }
        m_bCanBegined = true;
    }

    #region PVP
    /// <summary>
    /// Sets up live PvP: the local role's 1-based position in PlayerList picks the side, odd
    /// positions starting friends at list index 0 and even ones at 1; opponents take the other
    /// parity. Example: 4 players with the local role second gives friends at 1 and 3, enemies at 0
    /// and 2.
    /// </summary>
    private void InitPVP()
    {
        if (SceneType == GameType.TYPE_PVP)
        {//竞技场
            m_fTotalTime = 0;
            if (Client.PlayerList != null && Client.PlayerList.Count >= 2)
            {
                int index = 0;
                int direction = 0;
                int other = 0;
                m_iPvpCount = Client.PlayerList.Count;
                foreach (PlayerAttr mPlayer in Client.PlayerList)
                {
                    if (mPlayer != null)
                    {
                        index++;
                        if (mPlayer.role_id == Client.ClientRole.role_id)
                        {
                            if (index % 2 == 0)
                            {
                                direction = 1;
                                other = 0;
                            }
                            else
                            {
                                direction = 0;
                                other = 1;
                            }
                            break;
                        }
                    }
                }
                // Both stay 0 only when the local role is missing from the list, and then nobody
                // is created.
                if (direction != 0 || other != 0)
                {
                    CreatPlayerList(direction, 0);
                    CreatPlayerList(other, 1);
                    Statue = 1;
                }
                if (scenePlayEffect != null)
                {
				    scenePlayEffect.DisplayTime(m_fTotalTime);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Starts the mode's start sequence, then refreshes the main role's life from battle
    /// attributes.
    /// </summary>
    public void ShowStartFlash()
    {
        if (this.SceneType == GameType.TYPE_PVEONE)
        {
            InitPVEOneEnd();
        }
        else if (this.SceneType == GameType.TYPE_PVEMORE)
        {
            StartPveMore();
        }
        else if( SceneType == GameType.TYPE_PVPASYNC || SceneType == GameType.TYPE_PVESOLE )
        {
            InitPVPAsyncEnd();
        }
        else if (SceneType == GameType.TYPE_PVP)
        {
            PlayPvp(-10);
        }
        
        if (MainObject == null)
        {
            MainObject = FriendGamObjs[Client.ClientRole.role_id];
        }

        if (MainObject != null && MainObject.CUnderAttack != null && MainObject.CUnderAttack.Data != null)
        {
            MainObject.CUnderAttack.Data.ParseAttribute(Client.RoleBattle.Battle);
			if( SceneType == GameType.TYPE_PVP || SceneType == GameType.TYPE_PVPASYNC )
			{
				// PvP and async arena lives are multiplied by 5, as CreatePlayer does for the
				// model.
				MainObject.CUnderAttack.Data.Life *= 5;
			}
            MainObject.CUnderAttack.InitLife();
            if(Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE && UIRoleInfo != null)
            {
                PBRoomPlayer rPlayer = Client.GangMgr.GetRoomPlayer(Client.ClientRole.role_id);
                if(rPlayer != null)
                {
                    // In a gang battle the stored life carries over: 300 of 1000 shows 0.3 on the
                    // bar.
                    float lifeRate = rPlayer.life / (float)rPlayer.maxLife;
                    UIRoleInfo.SetLife(lifeRate, lifeRate);
                    MainObject.CUnderAttack.Life = (int)rPlayer.life;
                }
            }
        }        
    }

    /// <summary>
    /// Shows the waiting message and tells the server this PvP client has loaded.
    /// </summary>
    public void InitPVPEnd()
    {
        this.WaitingOtherPlayer();
        CClientSendMessage.SendPvpSceneLoad();//pvp准备ok
    }

	public void InitPVPAsyncEnd()
	{
        if( m_bCanBegin == true )
        {
		    PlayFight();
        }
        m_bCanBegin = true;
	}
    
    public void InitPVEOneEnd()
    {
        if (m_bCanBegin == true)
        {
            PlayReadEffect();
        }
        m_bCanBegin = true;
    }

    /// <summary>
    /// pvemore,load over wait
    /// </summary>
    public void InitPVEMoreEnd()
    {
        // Shows the waiting message, marks Statue 1 and reports the loaded scene to the room.
        this.WaitingOtherPlayer();
        Statue = 1;
        CClientSendMessage.SendPveGameSceneLoaded(Client.CurrentScene.RoomId);
    }

    /// <summary>
    /// Shows the "waiting for others" text from the client text table.
    /// </summary>
    public void WaitingOtherPlayer()
    {
        if (UISceneMessage != null)
            UISceneMessage.Display(CDataMgr.GetText(EClientText.E_CT_6001));
    }    

    /// <summary>
    /// Sets up PVEMORE: loads the config, creates every room player as a friend (the local one from
    /// its own role data, others from the list), adds panels for the others, pre-places order 1,
    /// shows the goal and pauses.
    /// </summary>
    private void InitPVEMore()
    {
        m_bBegin = false;
        InitSceneConfig();
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            int index = 0;
            foreach (PlayerAttr mPlayer in Client.PlayerList)
            {
                if (mPlayer != null)
                {
                    int pid = Client.GetPlayerByProfession(mPlayer.occupation);
                    if (pid > 0)
                    {
                        ModelPlayer mCharacter = CreatePlayerModel(pid);
                        if (mCharacter != null)
                        {//找到玩家的模型信息
                            if (mPlayer.role_id == Client.ClientRole.role_id)
                            {//我方
                                mCharacter.ParsePlayer(Client.ClientRole);
                                mCharacter.ParseAttribute(Client.RoleBattle.Battle);
                                mCharacter.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                            }
                            else
                            {//其他玩家
                                mCharacter.ParsePlayer(mPlayer);
                                mCharacter.ParseAttribute(mPlayer.battleAttr);
                                mCharacter.ParseSkills(mPlayer.skills);
                            }
                            InitFriendGamObj(Client.PlayerList.Count, -1, mPlayer.role_id, mCharacter, index,
                                                            GetEquipName(mPlayer.body, 0), GetEquipName(mPlayer.weapon, 1));
                            if (mPlayer.role_id != Client.ClientRole.role_id)
                            {
                                CreateUIPlayerInfo(this.UILPlayerPanel, 1, mPlayer.role_id, mCharacter);
                            }
                            index++;
                        }
                    }
                }
            }

            InitBefore();

            if (this.SceneGameType == GameType.SGAME_TIME && this.scenePlayEffect != null)
            {
                this.scenePlayEffect.DisplayTime(m_fTotalTime / 1000.0f, m_iTotalMonster);
            }
            else if (this.SceneGameType == GameType.SGAME_DEATH && this.scenePlayEffect != null)
            {
                this.scenePlayEffect.DisplayAttack(m_iTotalMonster);
            }
            m_bWinEnd = false;
            Pause();
        }
    }

	// 异步竞技场
	private void InitPVPAsync()
	{
		// 设置总时间
		m_fTotalTime = 180;

		// 创建双方
		if( Client.PlayerList != null && Client.PlayerList.Count > 0 )
		{
			// Every opponent is an enemy on the right (dir 1) in a 3-slot layout; the panel slot
			// is 1 when the list holds more than one player, else 0.
			int index = 0;
            int direction = 0;
			
            if( Client.PlayerList.Count > 1 )
            {
                direction = 1;
			}
			
			foreach( PlayerAttr mPlayer in Client.PlayerList )
			{
				if( mPlayer != null )
				{
					int pid = Client.GetPlayerByProfession( mPlayer.occupation );
					
					if( pid > 0 )
					{
						// 找到玩家的模型信息
						ModelPlayer mCharacter = CreatePlayerModel( pid );
						
						if( mCharacter != null )
						{
							// 敌对角色信息
							mCharacter.ParsePlayer( mPlayer );
							mCharacter.ParseAttribute( mPlayer.battleAttr );
							mCharacter.ParseSkills( mPlayer.skills );	
							
							InitEnemyGamObj( 3, 1, mPlayer.role_id, mCharacter, index,
							                 GetEquipName(mPlayer.body, 0), GetEquipName(mPlayer.weapon, 1) );
							
							CreateUIPlayerInfo( this.UIRPlayerPanel, direction, mPlayer.role_id, mCharacter );
							index++;
						}
					}
				}
			}
		}
		
		// 设置战斗时间
		if( this.scenePlayEffect != null )
		{
			this.scenePlayEffect.DisplayTime( m_fUseTime );
		}
		
		// 通知
		this.InitPVPAsyncEnd();
	}
    


    /// <summary>
    /// Gives a monster a name label, reusing an NpcName already on it or instantiating
    /// MonsterNamePrefab, and stores it in CNpcName.
    /// </summary>
    protected NpcName MonsterName(ModelGameObject monster, Color color, float height)
    {
        if (monster != null)
        {
            Transform initTrans = monster.GObject.transform;
            NpcName displayName = monster.GObject.GetComponent<NpcName>();
            if (displayName == null)
            {
                displayName = ((GameObject)GameObject.Instantiate(
                                                       MonsterNamePrefab, initTrans.position, initTrans.rotation))
                                                       .GetComponent<NpcName>();
            }
            displayName.SetName(monster, color, height, LeftBottom.transform);
            monster.CNpcName = displayName;
        }
        return monster.CNpcName;
    }

    /// <summary>
    /// Same label, with the UI and 2D cameras set for placement.
    /// </summary>
    protected NpcName MonsterName(ModelGameObject npc, Color color, float height, Camera camera, Camera camera2d)
    {
        NpcName displayName = MonsterName(npc, color, height);

        if (displayName != null)
        {
            displayName.SetCamera(camera, camera2d);
        }

        return displayName;
    }

    /// <summary>
    /// Sets up the soul challenge: a 90-second limit, the soul as a type 3 enemy with a red label
    /// above its sprite bounds, and the listed monsters at random positions.
    /// </summary>
    private void InitPVSole()
    {
        m_fTotalTime = 90.0f;
        if (scenePlayEffect != null)
        {
            scenePlayEffect.DisplayTime(m_fUseTime);
        }
        InitPVPAsyncEnd();
        
        ModelGameObject sole = AddSole(Client.SoulManager.SoulID, Client.SoulManager.GetRandomRoulPos(), Vector3.left, 1, false);
        sole.CUnderAttack.Data.Type = 3;

        float height = 300f;
        
        SpriteAnimation sa = sole.GObject.GetComponent<EasyMotion2D.SpriteAnimation>();

        if (sa != null)
        {
            sa.CalculateData();
        }

        // Label height is the sprite's bounding box height plus 20, after CalculateData refreshes
        // it.
        height = sole.SpriteRender.boundingAABB.position.height + 20;
        MonsterName(sole, Color.red, height, mUICamera, mCamera2D);

        for (int k = 0; k < Client.SoulManager.MonsterList.Count; k++)
        {
            COtherMonster monster = Client.SoulManager.MonsterList[k];
            if (monster != null)
            {
                for (int i = 0; i < monster.Number; i++)
                {
                    ModelGameObject model = AddSole(monster.MonsterID, Client.SoulManager.GetRandomRoulPos(), Vector3.left, 1, false);
                    model.CInit.Init(1, 1, 1, 1, 1f);
                }
            }
        }
        UIRPlayerPanel.InitDefault();
    }

    /// <summary>
    /// Spawns one enemy at position facing vdir with its AI idle and without sync messages. Returns
    /// null for non-positive ids, after the boss has died, or with no pooled object.
    /// </summary>
    public ModelGameObject AddSole(int id, Vector3 position, Vector3 vdir, int orderId, bool isSendMsg)
    {
        if (id > 0 && !this.BossDeath)
        {
            ModelGameObject mr = GetMonsterObj(id);
            if (mr != null)
            {
                mr.Valid = true;
                mr.SessionId = m_lCurrMonsterSession + 1;
                m_lCurrMonsterSession++;
                mr.SetTarget(1);
                mr.CUnderAttack.InitLife();
                mr.SceneOrderId = orderId;
                mr.SetSendMsg(false);
                MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    monsterAI.SetAttackObject();
                    if (mr.CInit != null)
                    {
                        mr.CInit.SetInitData(monsterAI.GetAttackObject(),
                                m_Range.top,
                                m_Range.bottom,
                                m_Range.left,
                                m_Range.right,
                                m_fCellWidth,
                                m_fCellHeight);
                        mr.CInit.Data = mr.CMove.Data;// 加载monster的速度
                        mr.CInit.SessionId = mr.SessionId;
                        mr.CInit.PositionEnter(position, -1);
                        if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                        {
                            mr.CInit.IsSendMsg = true;
                        }
                    }
                    monsterAI.Working = false;
                    monsterAI.SessionId = mr.SessionId;
                    monsterAI.LoadSpeeks(mr.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(mr.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = true;
                    monsterAI.InitEvent();
                }
                mr.CAction.SetDir(vdir.x, vdir.y);
                EnemyGamObjs.Add(mr.SessionId, mr);
                return mr;
            }
        }
        return null;
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    /// <param name="beginIndex">Begin index.</param>
    /// <param name="type">方向.</param>
    public void CreatPlayerList(int beginIndex, int type)
    {
        if (beginIndex >= 0 && beginIndex < Client.PlayerList.Count)
        {
            int index = 0;
            int direction = 1;
            if (beginIndex <= 0)
            {
                direction = -1;
            }
            for (int i = beginIndex; i < Client.PlayerList.Count; i += 2)
            {
                PlayerAttr mPlayer = Client.PlayerList[i];

                if (mPlayer != null)
                {
                    int pid = Client.GetPlayerByProfession(mPlayer.occupation);
                    if (pid > 0)
                    {
                        ModelPlayer mCharacter = CreatePlayerModel(pid);
                        if (mCharacter != null)
                        {//找到玩家的模型信息
                            if (Client.ClientRole != null &&
                                mCharacter != null && Client.ClientRole.role_id == mPlayer.role_id)
                            {
                                mCharacter.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                            }

                            mCharacter.ParsePlayer(mPlayer);
                            mCharacter.ParseAttribute(mPlayer.battleAttr);
                            if (Client.ClientRole.role_id != mPlayer.role_id)
                            {
                                mCharacter.ParseSkills(mPlayer.skills);
                            }

                            int icount = 0;
                            if (m_iPvpCount > 2)
                            {
                                icount = 1;
                            }

                            UIPlayerInfo mInfo = null;

                            if (type == 0)
                            {
                                InitFriendGamObj(Client.PlayerList.Count / 2, direction, mPlayer.role_id, mCharacter, index,
                                                             GetEquipName(mPlayer.body, 0), GetEquipName(mPlayer.weapon, 1));

                                if (mPlayer.role_id != Client.ClientRole.role_id)
                                {
                                    mInfo = CreateUIPlayerInfo(this.UILPlayerPanel, icount, mPlayer.role_id, mCharacter);
                                }
                            }
                            else
                            {//敌方
                                InitEnemyGamObj(Client.PlayerList.Count / 2, direction, mPlayer.role_id, mCharacter, index,
                                                             GetEquipName(mPlayer.body, 0), GetEquipName(mPlayer.weapon, 1));

                                mInfo = CreateUIPlayerInfo(this.UIRPlayerPanel, icount, mPlayer.role_id, mCharacter);
                            }

                            if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE && mInfo != null)
                            {
                                PBRoomPlayer rPlayer = Client.GangMgr.GetRoomPlayer(mPlayer.role_id);
                                if (rPlayer != null)
                                {
                                    float lifeRate = rPlayer.life / (float)rPlayer.maxLife;
                                    mInfo.SetLife(lifeRate, lifeRate);
                                    if (type == 0)
                                    {
                                        FriendGamObjs[mPlayer.role_id].CUnderAttack.Life = (int)rPlayer.life;
                                    }
                                    else
                                    {
                                        EnemyGamObjs[mPlayer.role_id].CUnderAttack.Life = (int)rPlayer.life;
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取 装备模型名称
    /// </summary>
    /// <param name="equipId">Equip identifier.</param>
    /// <param name="type">Type.</param>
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
                    string modelName = CDataMgr.Equip.GetData(equipId).GetData(index).ToString();
                    if (type == 0)
                    {
                        m_sBody = modelName;
                        m_iBodyId = equipId;
                    }
                    else
                    {
                        m_sWeapon = modelName;
                        m_iWeaponId = equipId;
                    }
                    return modelName;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a panel entry with name, level, a full life bar and head image; null when the panel is
    /// missing.
    /// </summary>
    public UIPlayerInfo CreateUIPlayerInfo(UIPlayerPanel uiPlayerPanel, int type, long session,
        ModelPlayer model)
    {
        if (uiPlayerPanel != null)
        {
            UIPlayerInfo uiInfo = uiPlayerPanel.CreateUIInfo(
                    type, session, model.Name, model.Level, 0.99999f);

            if (uiInfo != null)
            {
                uiInfo.SetHeadImg(model.Head_img);
            }
            return uiInfo;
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

    public AreaMath AreaMathControl
    {
        get
        {
            return m_aAreaMath;
        }
    }

    /// <summary>
    /// 初始化子弹队列
    /// </summary>
    public void InitBulletList()
    {
        GameObject gobjPrefab = GetBulletPrefab();

        if (gobjPrefab != null)
        {
            Transform initTrans = gobjPrefab.transform;
            for (int i = 0; i < InitBulletCount; i++)
            {
                GameObject gBullet = (GameObject)GameObject.Instantiate(
                    gobjPrefab, initTrans.position, initTrans.rotation);
                BulletControl bControl = gBullet.GetComponent<BulletControl>();

                bControl.SessionId = m_lCBullets.Count + 1;
                if (SceneType == GameType.TYPE_PVP || SceneType == GameType.TYPE_PVEMORE)
                {
                    bControl.IsSendMsg = true;
                }
                bControl.Stop();
                m_lCBullets.Add(bControl.SessionId, bControl);
            }
        }
    }

    #region 获取ModelGameObject
    /// <summary>
    /// 根椐类型来获取
    /// </summary>
    /// <param name="target"></param>
    /// <param name="sessionId"></param>
    /// <returns></returns>
    public ModelGameObject GetGamObj(int target, long sessionId)
    {
        if ( sessionId <= 0 )
        {
            return null;
        }

        if ( target == 1 )
        {
            return GetFriendGamObj( sessionId );
        }
        else
        {
            return GetEnemyGamObj( sessionId );
        }
    }

    /// <summary>
    /// Searches friends first, then enemies.
    /// </summary>
    public ModelGameObject GetGameObject(long sessionId)
    {
        if (sessionId > 0)
        {
            if (FriendGamObjs.ContainsKey(sessionId))
            {
                return FriendGamObjs[sessionId];
            }
            else if (EnemyGamObjs.ContainsKey(sessionId))
            {
                return EnemyGamObjs[sessionId];
            }
        }
        return null;
    }

    /// <summary>
    /// 根椐sessionId返回Game物件对像
    /// </summary>
    /// <param name="sessionId">Session identifier.</param>
    public ModelGameObject GetFriendGamObj(long sessionId)
    {
        if (FriendGamObjs.ContainsKey(sessionId))
        {
            return FriendGamObjs[sessionId];
        }
        return null;
    }

    /// <summary>
    /// 根椐sessionId返回Game物件对像
    /// </summary>
    /// <param name="sessionId">Session identifier.</param>
    public ModelGameObject GetEnemyGamObj(long sessionId)
    {
        if (EnemyGamObjs.ContainsKey(sessionId))
        {
            return EnemyGamObjs[sessionId];
        }
        return null;
    }
    #endregion

    #region 获取ModelEmitter
    /// <summary>
    /// 获取发射器
    /// </summary>
    /// <param name="emitterId">Emitter id.</param>
    public ModelEmitter GetMEmitter(int emitterId)
    {
        if (emitterId > 0)
        {
            if (m_dMEmitters.ContainsKey(emitterId))
            {
                return m_dMEmitters[emitterId];
            }
            else
            {
                if (CDataMgr.MEmitters != null)
                {
                    WDBSheetLine line = CDataMgr.MEmitters.GetData(emitterId);
                    if (line != null)
                    {
                        ModelEmitter mModel = new ModelEmitter();
                        mModel.LoadConfig(CDataMgr.MEmitters, line);
                        m_dMEmitters.Add(emitterId, mModel);
                        return mModel;
                    }
                }
            }
        }
        return null;
    }
    #endregion

    #region 获取ModelBullet
    /// <summary>
    /// 需要获取子弹
    /// </summary>
    /// <param name="bulletId"></param>
    public ModelBullet GetMBullet(int bulletId)
    {
        if (bulletId > 0)
        {
            if (m_dMBullets.ContainsKey(bulletId))
            {
                return m_dMBullets[bulletId];
            }
            else
            {
                if (CDataMgr.MBullets != null)
                {
                    WDBSheetLine line = CDataMgr.MBullets.GetData(bulletId);
                    if (line != null)
                    {
                        ModelBullet mModel = new ModelBullet();
                        mModel.LoadConfig(CDataMgr.MBullets, line);
                        m_dMBullets.Add(bulletId, mModel);
                        return mModel;
                    }
                }
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 获取死亡
    /// </summary>
    /// <param name="deathId"></param>
    public ModelDeath GetMDeath(int deathId)
    {
        if (deathId > 0)
        {
            if (m_dMDeaths.ContainsKey(deathId))
            {
                return m_dMDeaths[deathId];
            }
            else
            {
                if (CDataMgr.Deaths != null)
                {
                    WDBSheetLine line = CDataMgr.Deaths.GetData(deathId);
                    if (line != null)
                    {
                        ModelDeath mModel = new ModelDeath();
                        mModel.LoadConfig(CDataMgr.Deaths, line);
                        m_dMDeaths.Add(deathId, mModel);
                        return mModel;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    ///获取实例化对像的Buffer
    /// </summary>
    /// <param name="bufferId">Buffer id.</param>
    public ModelBuffer GetMBuffer(int bufferId)
    {
        if (m_BackBuffers.ContainsKey(bufferId))
        {
            ModelBuffer copyone = new ModelBuffer();
            copyone.Copy(m_BackBuffers[bufferId]);
            copyone.Reset();
            return copyone;
        }
        else
        {
            if (CDataMgr.MBuffers != null)
            {
                WDBSheetLine line = CDataMgr.MBuffers.GetData(bufferId);
                if (line != null)
                {
                    ModelBuffer mModel = new ModelBuffer();
                    mModel.LoadConfig(CDataMgr.MBuffers, line);
                    mModel.ParseEffectIds();
                    m_BackBuffers.Add(bufferId, mModel);

                    return mModel;
                }
            }
        }
        return null;
    }

    #region CBullet
    /// <summary>
    /// 获取新的子弹
    /// </summary>   
    /// <param name="name"></param>
    public BulletControl GetCBullet(string name)
    {
        BulletControl control = null;

        foreach (BulletControl cControl in m_lCBullets.Values)
        {
            if (!cControl.Working)
            {
                control = cControl;
                if (name == null || name == string.Empty
                    || control.IsExistEffect(name))
                    return control;
            }
        }

        GameObject gobjPrefab = GetBulletPrefab();
        Transform initTrans = gobjPrefab.transform;
        GameObject gBullet = (GameObject)GameObject.Instantiate(
            gobjPrefab, initTrans.position, initTrans.rotation);
        control = gBullet.GetComponent<BulletControl>();
        control.SessionId = m_lCBullets.Count + 1;
        control.Visible = false;
        if (this.SceneType == GameType.TYPE_PVP || this.SceneType == GameType.TYPE_PVEMORE)
        {
            control.IsSendMsg = true;
        }

        m_lCBullets.Add(control.SessionId, control);
        if (control != null && name != null && name != string.Empty)
        {
            control.AddEffectClip(name);
        }
        return control;
    }

    /// <summary>
    ///通过ID获取子弹
    /// </summary>
    /// <returns>The CBullet.</returns>
    /// <param name="id">Identifier.</param>
    public BulletControl GetCBullet(long id)
    {
        if (m_lCBullets.ContainsKey(id))
        {
            return m_lCBullets[id];
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Write-only; InitScene sets it from check_time.
    /// </summary>
    public float CheckTime
    {
        set
        {
            m_fCheckTime = value;
        }
    }

    #region Effect
    /// <summary>
    /// Reloads every effect row into m_dEffects.
    /// </summary>
    public void LoadEffectConfig()
    {
        WDBData mEffects = CDataMgr.Effects;

        if (mEffects != null)
        {
            m_dEffects.Clear();
            for (int n = 0; n < mEffects.GetRecordCount(); n++)
            {
                WDBSheetLine line = mEffects.GetDataByNumber(n);
                if (line != null)
                {
                    ModelEffect mEffect = new ModelEffect();
                    mEffect.LoadConfig(mEffects, line);
                    m_dEffects.Add(mEffect.Id, mEffect);
                }
            }
        }
    }

    /// <summary>
    /// 合并通用效果
    /// </summary>
    public void InitCommonEffect()
    {
        if (InitEffectCount > 0)
        {
            for (int i = 0; i < InitEffectCount; i++)
            {
                EffectControl effect = GetEffect();
                if (effect != null)
                {
                    foreach (int ids in CommonEffectIds)
                    {
                        if (ids > 0)
                        {
                            effect.LoadAsset(ids);
                            effect.Stop();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取当前效果
    /// </summary>
    /// <returns>The effect.</returns>
    public EffectControl GetEffect()
    {
        foreach (EffectControl control in m_lEffects)
        {
            if (!control.Working)
            {
                return control;
            }
        }

        GameObject gobjPrefab = GetEffectPrefab();
        Transform initTrans = gobjPrefab.transform;
        GameObject effect = (GameObject)GameObject.Instantiate(
            gobjPrefab, initTrans.position, initTrans.rotation);
        EffectControl eControl = effect.GetComponent<EffectControl>();

        m_lEffects.Add(eControl);
        return eControl;
    }

    /// <summary>
    /// 根据ID获取实例效果
    /// </summary>
    /// <returns>The effect model by identifier.</returns>
    /// <param name="id">Identifier.</param>
    public ModelEffect GetEffectModelById(int id)
    {
        if (m_dEffects.ContainsKey(id))
        {
            return m_dEffects[id];
        }
        else
        {
            if (CDataMgr.Effects != null)
            {
                WDBSheetLine line = CDataMgr.Effects.GetData(id);
                if (line != null)
                {
                    ModelEffect mb = new ModelEffect();
                    mb.LoadConfig(CDataMgr.Effects, line);
                    m_dEffects.Add(mb.Id, mb);
                    return mb;
                }
            }
        }
        return null;
    }
    #endregion
    #region MPlayer
    /// <summary>
    /// Instantiates a fairy prefab from the MFairys row at the owner's pose, links it to the
    /// owner's ActionControl and loads its assets; null when the row, field or prefab is missing.
    /// </summary>
    public FairyControl AddFairy(int id, Transform initTrans,ActionControl cAction)
    {
        if (id > 0 && CDataMgr.MFairys != null)
        {
            WDBSheetLine line = CDataMgr.MFairys.GetData(id);
            if (line != null)
            {
                int index = 0;
                if (CDataMgr.MFairys.GetFieldByName("Prefab", out index))
                {
                    string prefab = line.GetData(index).ToString();

                    GameObject gobjPrefab = GetPrefab("Prefab/" + prefab);
                    if (gobjPrefab != null)
                    {
                        
                        GameObject gobjPlayer = (GameObject)Instantiate(
                            gobjPrefab, initTrans.position, initTrans.rotation);
                        FairyControl control = gobjPlayer.GetComponent<FairyControl>();
                        control.ActionControl = cAction;
                        control.LoadConfig(CDataMgr.MFairys, line);
                        control.LoadAllAsset();
                        control.Visible = true;
                        return control;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 创建玩家模型
    /// </summary>
    /// <param name="id"></param>
    public ModelPlayer CreatePlayerModel(int id)
    {
        if (id > 0 && CDataMgr.Players != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(id);
            if (line != null)
            {
                ModelPlayer mp = new ModelPlayer();
                mp.LoadConfig(CDataMgr.Players, line);
                return mp;
            }
        }
        return null;
    }

    /// <summary>
    /// Instantiates a player under Players from the model and equipment. The local role gets a
    /// PlayerControl, camera, UI info and, in PVEONE and soul mode outside gang battles, an
    /// auto-fight AI.
    /// </summary>
    public ModelGameObject CreatePlayer(long sessionId, ModelPlayer model, string sbody, string swepon)
    {
        if (sessionId > 0 && model != null)
        {
            GameObject gobjPrefab = GetPrefab("Prefab/" + model.Prefab);
            if (gobjPrefab == null)
            {
                return null;
            }

            if (SceneType == 2 || SceneType == 3)
            {//竞技场 按5倍血量算
                // Scene types 2 and 3 give players five times the model's life.
                model.Life *= 5;
            }
            Transform initTrans = gobjPrefab.transform;
            GameObject gobjPlayer = (GameObject)Instantiate(
                gobjPrefab, initTrans.position, initTrans.rotation);
            gobjPlayer.transform.parent = this.Players.transform;

            if (sessionId == Client.ClientRole.role_id)
            {//主角色
                gobjPlayer.AddComponent<PlayerControl>();
            }

            ModelGameObject mGobj = new ModelGameObject();
            mGobj.GObject = gobjPlayer;
            mGobj.Init(model, sbody, swepon, false, new string[0]);//玩家默认不是boss

            mGobj.CSkill.SetSkill(model.UsableSkills);
            mGobj.ModelId = model.Id;
            mGobj.SessionId = sessionId;
            mGobj.CMove.CheckRange = true;
            mGobj.CMove.ActionControl.m_bCheckRangeFly = true;
            if (mGobj.CAction != null)
            {
                mGobj.CAction.InitActionEffect(1);
            }

            if (sessionId == Client.ClientRole.role_id)
            {//主角色
                PlayerControl mControl = gobjPlayer.GetComponent<PlayerControl>();
                mGobj.CCamera = AddCCamera(mGobj);
                if (SceneType == GameType.TYPE_PVP && mGobj.CCamera != null)
                {//竞技场
                    // In PvP the camera starts idle with speed 40.
                    mGobj.CCamera.AddSpeed = 40;
                    mGobj.CCamera.Working = false;
                }
                mControl.Init();
                mControl.enabled = true;//主角色不能等待
                mControl.SetProfession(Client.ClientRole.occupation);
                m_pPlayControl = mControl;

                MainObject = mGobj;

                if (SceneType == GameType.TYPE_PVEONE
                     || SceneType == GameType.TYPE_PVPASYNC
                     || SceneType == GameType.TYPE_PVESOLE)
                {
                    mGobj.SetSendMsg(false);
                }
                else
                {
                    mGobj.SetSendMsg(true);
                }

                InitPlayerInfo(UIRoleInfo, model, mGobj.SessionId);

                string nextScene = Client.NextScene.ToLower();
                bool bGang = nextScene.Equals("gangbattle");
                if (!bGang && (SceneType == GameType.TYPE_PVEONE ||
                                SceneType == GameType.TYPE_PVESOLE))
                {
                    mGobj.GObject.AddComponent<PlayerAutoAIControl>();
                    PlayerAutoAIControl mAIControl = mGobj.GObject.GetComponent<PlayerAutoAIControl>();
                    mAIControl.SetSceneControl(this);
                    if (this.UIRoleInfo != null)
                    {
                        UIRoleInfo.ResetAutoFight(mAIControl.ChangeFightState);
                    }
                }
                else
                {
                    if (UIRoleInfo != null)
                    {
                        UIRoleInfo.ResetAutoFight(null);
                    }
                }
            }

            if (SceneType == GameType.TYPE_PVP
                || SceneType == GameType.TYPE_PVEMORE)
            {
                mGobj.CUnderAttack.IsSendMsg = true;
            }

            return mGobj;
        }
        return null;
    }

    /// <summary>
    /// Fills a role panel; exp is shown as a fraction of the level's Experience value, e.g. 450 of
    /// 1000 is 0.45.
    /// </summary>
    public void InitPlayerInfo(UIPlayerInfo uiInfor, ModelPlayer model, long session)
    {
        if (uiInfor != null && model != null)
        {
            uiInfor.SetHeadImg(model.Head_img);
            uiInfor.SetName(model.Level, model.Name);
            uiInfor.SetVipLevel(Client.VipMgr.Vip.Level);
            if (session == Client.ClientRole.role_id)
            {
                int maxExp = (int)CDataMgr.Exp.GetData(Client.ClientRole.level, CExpField.Experience);

                uiInfor.SetExp(((float)Client.ClientRole.exp / maxExp));
            }

            uiInfor.SetLife(0.9999f, 0.9999f);
            uiInfor.Visible = true;
            if (uiInfor.ChaImg.transform.gameObject.active)
            {
                uiInfor.ChaImg.transform.gameObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// modelgameobject姓名
    /// </summary>
    /// <param name="target"></param>
    private void PlayerName(ModelGameObject target, Color color)
    {
        if (target != null)
        {
            Transform initTrans = target.GObject.transform;
            DisplayName displayName = ((GameObject)GameObject.Instantiate(
                                                   NamePrefab, initTrans.position, initTrans.rotation)).GetComponent<DisplayName>();
            if (displayName != null)
            {
                displayName.SetCamera(mUICamera, mCamera2D);
                displayName.SetName(target, color, LeftBottom.transform);
                target.CName = displayName;
            }
        }
    }

    /// <summary>
    /// x sits a quarter screen plus 100 right of the camera, or left when dir is negative. y splits
    /// the range height into totalCount+1 gaps: top 600, bottom 0, 3 slots gives 450, 300, 150.
    /// </summary>
    public Vector3 GetInitPosition(int totalCount, int index, int dir)
    {
        Vector3 m_vInitPosition = Vector3.zero;

        m_vInitPosition.x = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 4 + 100;

        if (dir < 0)
        {
            m_vInitPosition.x = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 4 - 100;
        }

        float top = this.m_Range.top - m_Range.bottom;
        m_vInitPosition.y = m_Range.top - (index + 1) * (top / (totalCount + 1));

        return m_vInitPosition;
    }

    /// <summary>
    /// Creates a player as friend, idle and facing away from its side, placed by GetInitPosition,
    /// with a name label and fairy where the mode calls for them.
    /// </summary>
    public void InitFriendGamObj(int totalCount, int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon)
    {
        if (sessionId > 0 && model != null)
        {
            ModelGameObject mGobj = CreatePlayer(sessionId, model, sbody, swepon);
            if (mGobj != null)
            {
                mGobj.Valid = true;
                mGobj.Working = false;
                mGobj.SetTarget(2);
                mGobj.GObject.transform.position = GetInitPosition(totalCount, index, dir);
                mGobj.CMove.ActionControl.SetDir(dir * (-1), 1);
                mGobj.CMove.ActionControl.UpdateDepth();
                if (SceneType == GameType.TYPE_PVEONE
                    || SceneType == GameType.TYPE_PVPASYNC
                    || SceneType == GameType.TYPE_PVESOLE)
                {
                    mGobj.SetSendMsg(false);
                }
                else
                {
                    mGobj.SetSendMsg(true);
                }

                if (mGobj.SessionId == Client.ClientRole.role_id && SceneType != GameType.TYPE_PVP
                    && SceneType != GameType.TYPE_PVPASYNC && SceneType != GameType.TYPE_PVESOLE && SceneType != GameType.TYPE_PVEONE)
                {
                    Color color = Color.yellow;
                    PlayerName(mGobj, color);
                }
                else if (mGobj.SessionId != Client.ClientRole.role_id)
                {
                    if (SceneType == GameType.TYPE_PVP
                        || SceneType == GameType.TYPE_PVPASYNC
                        || SceneType == GameType.TYPE_PVESOLE
                        || SceneType == GameType.TYPE_PVEMORE)
                    {
                        Color color = Color.white;
                        PlayerName(mGobj, color);
                    }
                }

                if (model.Fairy_Id > 0 && mGobj.CAction !=null)
                {
                    mGobj.CFairy = AddFairy(model.Fairy_Id, mGobj.GObject.transform,mGobj.CAction);
                }

                FriendGamObjs.Add(sessionId, mGobj);
            }
        }
    }

    /// <summary>
    /// Creates a player as enemy placed like GetInitPosition, writing the position into the public
    /// m_vInitPosition. Async arena enemies receive a PlayerAIControl so they fight by themselves.
    /// </summary>
    public void InitEnemyGamObj(int totalCount, int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon)
    {
        if (sessionId > 0 && model != null)
        {
            ModelGameObject mGobj = CreatePlayer(sessionId, model, sbody, swepon);
            if (mGobj != null)
            {
                float fx = (float)(m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 4 + 100);

                if (dir < 0)
                {
                    fx = (float)(m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 4 - 100);
                }

                mGobj.Valid = true;
                mGobj.Working = false;
                mGobj.SetTarget(1);

                m_vInitPosition = mGobj.GObject.transform.position;

                m_vInitPosition.x = fx;
                float top = this.m_Range.top - m_Range.bottom;
                m_vInitPosition.y = this.m_Range.top - (index + 1) * (top / (totalCount + 1));

                mGobj.GObject.transform.position = m_vInitPosition;

                mGobj.CMove.ActionControl.SetDir(dir * (-1), 1);
                mGobj.CMove.ActionControl.UpdateDepth();
                if (SceneType == GameType.TYPE_PVEONE
                    || SceneType == GameType.TYPE_PVPASYNC
                    || SceneType == GameType.TYPE_PVESOLE)
                {
                    mGobj.SetSendMsg(false);
                }
                else
                {
                    mGobj.SetSendMsg(true);
                }

                if (SceneType == GameType.TYPE_PVP
                    || SceneType == GameType.TYPE_PVPASYNC
                    || SceneType == GameType.TYPE_PVESOLE
                    || SceneType == GameType.TYPE_PVEMORE)
                {
                    Color color = Color.red;
                    PlayerName(mGobj, color);
                }

                if (SceneType == GameType.TYPE_PVPASYNC)
                {//AI
                    PlayerAIControl mAIControl = mGobj.GObject.AddComponent<PlayerAIControl>();
                    mAIControl.SceneControl = this;
                    mAIControl.LoadAIConfig(model.AI_Ids);
                    mAIControl.Data = model;
                    mAIControl.Working = true;
                    mAIControl.SetAttackObject();
                }

                if (model.Fairy_Id > 0 && mGobj.CAction != null)
                {
                    mGobj.CFairy = AddFairy(model.Fairy_Id, mGobj.GObject.transform, mGobj.CAction);
                }

                EnemyGamObjs.Add(sessionId, mGobj);
            }
        }
    }
    #endregion
    /*获取坐标点为左右方*/
    public Vector3 GetLeftRightPoint()
    {
        Vector3 start = Vector3.zero;
        return start;
    }

    #region 结果检查
    /// <summary>
    /// Judges async arena and soul fights. The local side loses when every friend is dead or time
    /// runs out; in soul mode a dead side waits while relives remain. It wins when all enemies are
    /// dead, playing the win animation when the main role has a WinControl, otherwise calling Win.
    /// </summary>
    private void PVPAsyncResultCheck()
    {
        if (SceneType == GameType.TYPE_PVPASYNC || SceneType == GameType.TYPE_PVESOLE)
        {
            if (!m_bWinEnd)
            {
                bool bFriendDead = true;
                bool bEnemyDead = true;
                foreach (ModelGameObject mObj in FriendGamObjs.Values)
                {
                    if (mObj != null && mObj.Valid)
                    {
                        bFriendDead = false;
                    }
                }
                if (!bFriendDead && m_fUseTime < m_fTotalTime)
                {
                    foreach (ModelGameObject mObj in EnemyGamObjs.Values)
                    {
                        if (mObj != null && mObj.Valid)
                        {
                            bEnemyDead = false;
                        }
                    }
                }

                if (SceneType == GameType.TYPE_PVESOLE && bFriendDead && m_iCurrReLiveCount < m_iTotalReLiveCount)
                {//还可以复活
                    return;
                }

                if (bFriendDead || m_fUseTime >= m_fTotalTime)
                {//输
                    Pause();
                    m_bBegin = false;
                    m_bWinEnd = true;
                    BackMusic.Instance.Play(m_FailAudioClipName, false);
                    m_fUseTime = m_fTotalTime;
                    if (SceneType == GameType.TYPE_PVPASYNC)
                    {
                        CClientSendMessage.SendArenaEnd(0);
                    }
                    else if (SceneType == GameType.TYPE_PVESOLE)
                    {
                        CClientSendMessage.SendSoulChallengeEnd(0);
                    }
                    LoadPVPSumeraUI();
                    if (SceneType == GameType.TYPE_PVPASYNC)
                    {
                        PVPSummaryUI.AsyncOpen(false);
                    }
                }
                else if (bEnemyDead)
                {//赢
                    Pause();
                    m_bBegin = false;
                    m_bWinEnd = true;
                    if (MainObject == null)
                    {
                        MainObject = GetFriendGamObj(Client.ClientRole.role_id);
                    }
                    if (MainObject != null && MainObject.C_Win == null)
                    {
                        MainObject.C_Win = MainObject.GObject.GetComponent<WinControl>();
                    }
                    if (MainObject != null && MainObject.C_Win != null)
                    {
                        MainObject.C_Win.Win(Win);
                    }
                    else
                    {
                        Win();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Confirms a PVE win: activity and tower scenes report to the server and lock control, other
    /// scenes run EWinOperate.
    /// </summary>
    public void ResultCheckWin()
    {
        BackMusic.Instance.Play(m_WinAudioClipName, false);
        m_bWinEnd = true;
        if (UIRPlayerPanel != null)
        {
            UIRPlayerPanel.AllNoDisPlayer();
        }
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Activity)
        {
            SwitchPlayerOperator(false);
            CClientSendMessage.SendActivityQuitScene(Client.CurrentScene.ID, 1);
        }
        else if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower)
        {
            SwitchPlayerOperator(false);
            SendTowerScenePassed();
        }
        else
        {
            StartCoroutine("EWinOperate");
        }
    }

    /// <summary>
    /// Reports a passed tower scene, only from the tower host.
    /// </summary>
    private void SendTowerScenePassed()
    {
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower && Client.CurrentScene.IsPveMoreServer)
        {
            PBInt msg = new PBInt();
            msg.int_value = m_iCurrScene;
            Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_PASSED, msg);
        }
    }

    /// <summary>
    /// Judges PVE on the spawning client. Timed scenes lose when time ends before enough kills and
    /// win on enough kills or a cleared last order; kill scenes win on enough kills; type 3 wins on
    /// a cleared last order. A win waits for a teleport or end cross when one exists.
    /// </summary>
    public void ResultCheck()
    {
        if (SceneType == GameType.TYPE_PVEONE
            || (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
        {
            bool bWin = false;
            bool bLose = false;
            if (SceneGameType == GameType.SGAME_TIME)
            {
                if (m_fUseTime >= m_fTotalTime && m_iDeathMonster < m_iTotalMonster)
                {
                    bLose = true;
                    UnityEngine.MonoBehaviour.print("time over, left monster" + m_iTotalMonster);
                }
                else if (m_iDeathMonster >= m_iTotalMonster
                    || (CurrAttackOrder >= m_iTotalOrder && m_iCurrMonster <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum))
                {
                    bWin = true;
                    m_bBegin = false;
                }
            }
            else if (SceneGameType == GameType.SGAME_DEATH)
            {
                if (m_iDeathMonster >= m_iTotalMonster)
                {
                    UnityEngine.MonoBehaviour.print("win...");
                    bWin = true;
                    m_bBegin = false;
                }
            }
            else if (SceneGameType == 3 && CurrAttackOrder >= m_iTotalOrder
                && m_iCurrMonster <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum)
            {
                bWin = true;
                UnityEngine.MonoBehaviour.print("win...");
                m_bBegin = false;
            }

            if (bWin)
            {
                m_bEnd = true;
                if (JudgeHaveHuanSongOrder(CurrAttackOrder))
                {
                    return;
                }
                if (SceneType == GameType.TYPE_PVEONE || SceneType == GameType.TYPE_PVEMORE)
                {
                    if (EndAddCross(CurrAttackOrder))
                    {
                        return;
                    }
                }
                ResultCheckWin();
            }
            else if (bLose)
            {
                BackMusic.Instance.Play(m_FailAudioClipName, false);
                int iStar = GainStar();
                if (SceneType == GameType.TYPE_PVEONE)
                {
                    if (m_iSceneId == 1000)
                    {
                        CClientSendMessage.SendScenePassed(
                            Client.CurrentScene.ID, Client.CurrentScene.Type, 1,
                            (int)m_fUseTime, m_iMaxCombo, iStar, m_lMonsterDeaths, 0, m_iBossId);
                    }
                    else
                    {
                        CClientSendMessage.SendScenePassed(
                            Client.CurrentScene.ID, Client.CurrentScene.Type, 0,
                            (int)m_fUseTime, m_iMaxCombo, iStar, m_lMonsterDeaths, 0, m_iBossId);
                    }
                }
                else if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                {
                    CClientSendMessage.SendPveEnd(0, GainStar(), (int)m_fUseTime, m_iDeathMonster);
                    CClientSendMessage.SendPveServerEnd(0, Client.CurrentScene.RoomId, MainObject.OtherMoney);
                }
                if (uiExitButton != null)
                {
                    uiExitButton.SetActiveRecursively(false);
                }
                LoadSumeraUI();
                if (SummaryResultUI != null)
                {
                    SummaryResultUI.Open(false, (int)m_fUseTime, m_iMaxCombo, m_iDeathMonster, iStar);
                }
                m_bEnd = true;
                Pause();
            }
        }
    }

    /// <summary>
    /// Reports the local role's death in the current scene.
    /// </summary>
    public void SendPlayerDead()
    {
        CClientSendMessage.SendPlayerDead(m_iCurrScene);
    }

    /// <summary>
    /// Sends the PVE win report with star count, time and kills.
    /// </summary>
    private void WinSendMessage()
    {
        int iStar = GainStar();
        if (SceneType == GameType.TYPE_PVEONE)
        {
            CClientSendMessage.SendScenePassed(
                Client.CurrentScene.ID, Client.CurrentScene.Type, 1,
                (int)m_fUseTime, m_iMaxCombo, iStar, m_lMonsterDeaths, MainObject.OtherMoney, m_iBossId);
        }
        else if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
        {
            CClientSendMessage.SendPveEnd(1, iStar, (int)m_fUseTime, m_iDeathMonster);
            CClientSendMessage.SendPveServerEnd(1, Client.CurrentScene.RoomId, MainObject.OtherMoney);
        }
    }

    /// <summary>
    /// Ends the fight and plays win animations ending in Win, calling Win directly for friends
    /// without a WinControl.
    /// </summary>
    private void WinOperate()
    {
        m_bEnd = true;
        Pause();
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null && mObj.C_Win != null)
            {
                mObj.C_Win.Win(Win);
            }
            else
            {
                Win();
            }
        }
    }

    /// <summary>
    /// Pauses and plays the named action on every friend.
    /// </summary>
    public void AllPlayerAction(string action)
    {
        Pause();
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null && mObj.CAction != null)
            {
                mObj.CAction.PlayAction(action, null, null);
            }
        }
    }

    /// <summary>
    /// 场景中所有怪物死亡
    /// </summary>
    public void DeathAllSceneMonster(int deathId, Vector3 attackPosition, long attackSession)
    {
        Pause();
        while (m_iDisplayedMonster < m_iMonsterTotalNum)
        {
            if (m_mSceneMonModel.num <= 0)
            {
                bool bNext = UpdateCurrSceneModel();
                if (!bNext)
                {
                    break;
                }
            }
            if (m_mSceneMonModel.type != "cross" && m_mSceneMonModel.num > 0)
            {
                AddMonsterDeathList(m_mSceneMonModel.GetId());
                m_iDeathMonster++;
                m_iDisplayedMonster++;
                m_mSceneMonModel.num--;
            }
            else
            {
                m_mSceneMonModel.num = 0;
            }
        }

        if (SceneType == GameType.TYPE_PVEONE
            || SceneType == GameType.TYPE_PVEMORE
            || SceneType == GameType.TYPE_PVESOLE)
        {
            foreach (ModelGameObject mObj in EnemyGamObjs.Values)
            {
                if (mObj.CUnderAttack.Data.Type != 3)
                {
                    mObj.CUnderAttack.Death(deathId, attackPosition, attackSession);
                }
            }
        }
        m_bSceneBegin = false;
        m_bBushMonster = false;
        m_iReqAddMonster = 0;
        m_iDisplayedMonster = m_iMonsterTotalNum;
    }
    #endregion

    #region 锁定
    /// <summary>
    /// Marks a friend dead and hides its label. In PVEMORE the camera moves to the first valid
    /// friend when the dead one is the local role, or holds the camera while the local role is
    /// dead. isClear also removes the entry.
    /// </summary>
    public void RemoveFriend(long id, bool isClear)
    {
        nLogWindow.debug("---RemoveFriend.id = " + id);
        if (id > 0 && FriendGamObjs.ContainsKey(id))
        {
            ModelGameObject mr = FriendGamObjs[id];
            if (mr != null)
            {
                mr.Valid = false;
                if (mr.CName != null)
                {
                    mr.CName.Visible = false;
                }
                //竞技场不需要相机切换
                if (SceneType == GameType.TYPE_PVPASYNC || SceneType == GameType.TYPE_PVESOLE )
                {
                    return;
                }

                if (SceneType == GameType.TYPE_PVEMORE)
                {
                    bool bChangeCamera = false;
                    //先移除本身相机
                    if (mr.SessionId == Client.ClientRole.role_id)
                    {//本身
                        bChangeCamera = true;
                    }
                    else
                    {//判断主角是否有相机,找到一个有相机的副本角色
                        ModelGameObject model = FriendGamObjs[Client.ClientRole.role_id];
                        if (model == null || (!model.Valid && HaveCCamera(mr)))
                        {
                            bChangeCamera = true;
                        }
                    }

                    if (bChangeCamera)
                    {
                        RemoveCCamera(mr);
                        AddCCamera(RandomGObj());
                    }
                }
                if (isClear)
                {
                    FriendGamObjs.Remove(mr.SessionId);
                }

            }
        }
    }

    /// <summary>
    /// Hides the player's entry on the left panel, or on the right when not found there.
    /// </summary>
    public void RemoveUIPlayerInfo(long id)
    {
        if (!RemoveUIPlayerInfo(id, UILPlayerPanel))
        {
            RemoveUIPlayerInfo(id, UIRPlayerPanel);
        }
    }

    /// <summary>
    /// Hides a player's entry in PVEMORE and PvP; true when found.
    /// </summary>
    public bool RemoveUIPlayerInfo(long id, UIPlayerPanel playerPanel)
    {
        if (playerPanel != null)
        {//非本身
            if (this.SceneType == GameType.TYPE_PVEMORE || this.SceneType == GameType.TYPE_PVP)
            {
                UIPlayerInfo uiInfo = playerPanel.GetPlayerInfo(id);
                if (uiInfo != null)
                {
                    uiInfo.Visible = false;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// First valid friend other than the local role that carries a CameraControl.
    /// </summary>
    public ModelGameObject GetHaveCCameraObj()
    {
        foreach (ModelGameObject mObj in this.FriendGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                if (mObj.SessionId != Client.ClientRole.role_id
                    && HaveCCamera(mObj))
                {
                    return mObj;
                }
            }
        }

        return null;
    }
    #region 角色复活刷新摄像机
    /// <summary>
    /// True when the object has a CameraControl.
    /// </summary>
    public bool HaveCCamera(ModelGameObject obj)
    {
        if (obj != null)
        {
            CameraControl mControl = obj.GObject.GetComponent<CameraControl>();
            if (mControl != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Destroys the object's CameraControl if any.
    /// </summary>
    public void RemoveCCamera(ModelGameObject mr)
    {
        if (mr != null)
        {
            CameraControl mControl = mr.GObject.GetComponent<CameraControl>();
            if (mControl != null)
            {
                Destroy(mControl);
            }
        }
    }

    /// <summary>
    /// First valid friend, in dictionary order.
    /// </summary>
    public ModelGameObject RandomGObj()
    {
        foreach (ModelGameObject mObj in this.FriendGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                return mObj;
            }
        }

        return null;
    }

    /// <summary>
    /// Gives the revived object the camera only when none leads.
    /// </summary>
    public void AddReliveCam(ModelGameObject mr)
    {
        if (CamCon == null)
        {
            AddCCamera(mr);
        }
    }

    /// <summary>
    /// 增加相机控制
    /// </summary>
    /// <param name="mr">Mr.</param>
    public CameraControl AddCCamera(ModelGameObject mr)
    {
        CamCon = null;
        if (mr != null)
        {
            CameraControl mControl = mr.GObject.GetComponent<CameraControl>();
            if (mControl == null)
            {
                mControl = mr.GObject.AddComponent<CameraControl>();
                mControl.Working = true;
            }
            this.CamCon = mControl;
        }
        return CamCon;
    }
    #endregion
    #endregion

    /// <summary>
    /// Adds one kill for a model, merging into an existing entry.
    /// </summary>
    private void AddMonsterDeathList(int modelId)
    {
        foreach (PBMonsterCount mCount in m_lMonsterDeaths)
        {
            if (mCount != null && mCount.monster_id == modelId)
            {
                //已有记录，则增加相应数据
                mCount.count = mCount.count + 1;
                return;
            }
        }
        PBMonsterCount cout = new PBMonsterCount();
        cout.count = 1;
        cout.monster_id = modelId;
        m_lMonsterDeaths.Add(cout);
    }

    /// <summary>
    /// 播放前进并设置场景顺序
    /// </summary>
    /// <param name="sceneOrder"></param>
    public void PlayGoAndSetSceneOrder(int sceneOrder)
    {
        if (m_iCurrOrder != sceneOrder)
        {
            m_iCurrOrder = sceneOrder;
            this.m_bReciveGoMsg = true;
        }
        SetRightRange(m_iCurrOrder);
        m_bSceneBegin = false;//设置场景滚动ok
        m_bBushMonster = false;//过关后不产生新怪物
        GoEffect.Play();//播放前进

        Vector3 position = MainObject.GObject.transform.position;
        position.x += 2000;
        RoleMovePosition(MainObject, position);
    }

    /// <summary>
    /// 对话完成
    /// </summary>
    public void DialogEnd()
    {
        int order = m_iCurrOrder;
        PauseStart();
        if (m_iDialogType == 2)
        {
            m_iCurrOrder++;
            if (this.EndAddCross(CurrAttackOrder))
            {
                return;
            }
            if (CurrAttackOrder < m_iTotalOrder)
            {
                if (this.SceneType == GameType.TYPE_PVEONE)
                {
                    SetRightRange(m_iCurrOrder);
                    //播放前进
                    GoEffect.Play();
                }
            }
        }
        else if (m_iSceneId == 1000 && CurrAttackOrder == 1)
        {
            DisplayOperateUI();
        }
        int crossSize = CrosseList.Count;
        for (int i = 0; i < crossSize; i++)
        {
            CrossControl control = CrosseList[i];
            if (control != null && control.Visible && control.SceneOrderId == order)
            {//当前传送门
                if (control.Data.CrossType == 1)
                {//需要出口类型为1,否则整个场景无法通过
                    control.EndOperate();
                }
            }
        }
    }

    public int GetCurrOrder()
    {
        return m_iCurrOrder;
    }

    public int CurrOrder
    {
        get
        {
            return m_iCurrOrder;
        }
    }

    #region 剧情对话
    /// <summary>
    /// 字符串数组中是否包含该值
    /// </summary>
    public bool ContainsStr(string[] strs, string value)
    {
        if (strs != null)
        {
            foreach (string mFieldValue in strs)
            {
                if (mFieldValue == value)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否有该任务
    /// </summary>
    public bool HasTheQuest(int taskId)
    {
        if (Client.QuestMgr.ContainsQuest(taskId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否通过过该场景
    /// </summary>
    public bool HadPassTheScene(int sceneId)
    {
        return Client.BattleMgr.ContainsPassedScene(sceneId);
    }

    /// <summary>
    /// Instantiates the DialogPrefabName panel under the UI camera, points its anchors and AutoSize
    /// parts at that camera and root, and shows dialog dialogID.
    /// </summary>
    private void InitUIDialog(int dialogID)
    {
        GameObject gobjScenObject = (GameObject)Resources.Load("Prefab/Scene/" + DialogPrefabName, typeof(GameObject));
        GameObject gobjScene = NGUITools.AddChild(mUICamera.gameObject, gobjScenObject);
        UIDialogPanel mControl = gobjScene.GetComponent<UIDialogPanel>();
        mControl.CScene = this;
        UIAnchor[] anchors = gobjScene.GetComponentsInChildren<UIAnchor>();
		if (anchors.Length > 0) {
            for (int i = 0; i < anchors.Length; i++)
            {
                anchors[i].uiCamera = mUICamera;
            }
		}
        AutoSize[] autosize  = gobjScene.GetComponentsInChildren<AutoSize>();  
        if (autosize.Length > 0) {
            for (int i = 0; i < autosize.Length; i++)
            {
                autosize[i].cam = mUICamera;
                autosize[i].root = RootTrans;
            }
        }
        mControl.DisplayDialog(dialogID);
	}
    
	/// <summary>
	/// Opens a story dialog only in PVEONE while the config's task is active. The dialog row is
	/// chosen by the role's occupation (dialog_&lt;occupation&gt;); the scene pauses and true is
	/// returned when shown.
	/// </summary>
	private	bool ShowChatDialog(int id, int type, CrossControl ccross)
    {
        if (id > 0 && this.SceneType == GameType.TYPE_PVEONE)
        {//只有本地副本存在对话
            if (HasTheQuest(m_iTaskId))
            {
                m_bBegin = false;
                m_iDialogType = type;
                JSONObject jObj = GetDialogObj(id);
                if (jObj != null )
                {
                    string key = "dialog_" + Client.ClientRole.occupation.ToString();
                    if (jObj.ContainsKey(key))
                    {
                        int dialogId = System.Convert.ToInt32(jObj[key].ToString());
                        if (dialogId > 0)
                        {
                            if (uiExitButton != null)
                            {
                                uiExitButton.SetActiveRecursively(false);
                            }
                            
                            InitUIDialog(dialogId);
                           
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Opens the big relive window once under CenterObj with cost, counts, timer and award, and
    /// hides the controls.
    /// </summary>
    public void UIRelive(UIRelive.OperateDHandler handler, bool auto)
    {
        m_ReliveHandler = handler;
        if (m_UIRelive == null && CenterObj != null)
        {
            GameObject gobjPrefab = GetPrefab("Prefab/Scene/Relive");
            if (gobjPrefab != null)
            {
                Transform initTrans = gobjPrefab.transform;
                GameObject reliveWindow = (GameObject)GameObject.Instantiate(
                                                gobjPrefab, initTrans.position, initTrans.rotation);
                if (reliveWindow != null)
                {
                    reliveWindow.transform.parent = CenterObj.transform;
                    reliveWindow.transform.localPosition = initTrans.position;
                    reliveWindow.transform.localRotation = initTrans.rotation;
                    reliveWindow.transform.localScale = initTrans.localScale;

                    m_UIRelive = reliveWindow.GetComponent<UIRelive>();

                    m_UIRelive.Display(CPlayerConfig.ReLiveCoin, m_iCurrReLiveCount, m_iTotalReLiveCount, CPlayerConfig.ReliveUITime, GetReliveAward(),
                                                        UIReliveHandler, auto);

                    this.DisplayMainRoleOperate(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the role's controls while keeping input enabled.
    /// </summary>
    public void DisplayMainRoleOperate(bool display)
    {
        if (MainObject != null)
        {
            PlayerControl control = MainObject.GObject.GetComponent<PlayerControl>();
            if (control != null)
            {
                control.DisplayOperate = display;
                control.enabled = true;
            }
        }
    }

    /// <summary>
    /// Freezes the role's input but keeps the controls visible, waiting for StartOrderMsg.
    /// </summary>
    public void MainRoleWating()
    {
        if (MainObject != null)
        {
            PlayerControl control = MainObject.GObject.GetComponent<PlayerControl>();
            if (control != null)
            {
                control.DisplayOperate = true;
                control.enabled = false;
                control.Waiting = true;
            }
        }
    }

    /// <summary>
    /// Award by relives used: 0 gives 150, 1 gives 200, more 300.
    /// </summary>
    public int GetReliveAward()
    {
        if (m_iCurrReLiveCount <= 0)
        {
            return 150;
        }
        if (m_iCurrReLiveCount <= 1)
        {
            return 200;
        }
        return 300;
    }

    /// <summary>
    /// 处理
    /// </summary>
    /// <param name="type">1 钻石</param>
    public void UIReliveHandler(int type)
    {
        if (type == 1)
        {//发送复活消息
            CClientSendMessage.SendSceneRelive(m_iSceneId);
        }
        else
        {
            if (m_ReliveHandler != null)
            {
                if (m_UIRelive != null)
                {
                    m_UIRelive.DestroyAll();
                }

                m_ReliveHandler(type);
                if (SceneType == GameType.TYPE_PVEONE)
                {//发送结算信息
                    BackMusic.Instance.Play(m_FailAudioClipName, false);
                    if(Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Activity)
                    {
                        SwitchPlayerOperator(false);
                        CClientSendMessage.SendActivityQuitScene(Client.CurrentScene.ID, 0);
                    }
                    else
                    {
                        int iStar = GainStar();
                        if (this.m_iSceneId == 1000)
                        {
                            CClientSendMessage.SendScenePassed(
                                Client.CurrentScene.ID, Client.CurrentScene.Type,
                                1,
                                (int)m_fUseTime,
                                m_iMaxCombo, iStar, m_lMonsterDeaths, 0,m_iBossId);
                        }
                        else
                        {
                            CClientSendMessage.SendScenePassed(
                                Client.CurrentScene.ID, Client.CurrentScene.Type,
                                0,
                                (int)m_fUseTime,
                                m_iMaxCombo, iStar, m_lMonsterDeaths, 0, m_iBossId);
                        }
                    }
                    if (uiExitButton != null)
                    {
                        uiExitButton.SetActiveRecursively(false);
                    }
                    Client.GuideMgr.OnPVEFailed();
                    Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                }
            
                m_bEnd = true;
                Pause();
                UnityEngine.MonoBehaviour.print("失败");
            }
        }
    }    

    /// <summary>
    /// type 1 requests a relive from the small prompt.
    /// </summary>
    public void UIReliveSmallHandler(int type)
    {
        if (type == 1)
        {//发送复活消息
            CClientSendMessage.SendSceneRelive(m_iSceneId);
        }
    }

    /// <summary>
    /// Server confirmed a relive: stores the count, restores controls and closes the window.
    /// PVEMORE moves the role to the friend holding the camera, takes the camera back and waits or
    /// resumes by Statue.
    /// </summary>
    public void ReliveMsg(int reliveCount)
    {
        IsSendDeadMsg = false;
        m_iCurrReLiveCount = reliveCount;
        DisplayMainRoleOperate(true);
        //处理ui
        if (m_UIRelive != null)
        {
            m_UIRelive.DestroyAll();
            m_UIRelive = null;
        }

        if (SceneType == GameType.TYPE_PVEMORE)
        {
            //还原摄像机
            ModelGameObject mr = GetHaveCCameraObj();
            RemoveCCamera(mr);
            if (MainObject != null)
            {
                if (mr != null)
                {
                    MainObject.GObject.transform.position = mr.GObject.transform.position;
                    MainObject.Working = true;
                    if(MainObject.CName != null)
                    {
                        MainObject.CName.Visible = true;
                    }
                }

                AddCCamera(MainObject);
            }
            if (Statue == 1)
            {
                MainRoleWating();
            }
            else
            {
                Statue = -1;
                if (UISceneMessage != null)
                {
                    UISceneMessage.Visible = false;
                }
            }
        }

        if (m_ReliveHandler != null)
        {
            m_ReliveHandler(1);
        }
    }

    /// <summary>
    /// Opens the small relive prompt under LeftInfo unless every relive is used; soul mode moves it
    /// and pauses.
    /// </summary>
    public void UIReliveSmall(UIRelive.OperateDHandler handler, bool auto)
    {
        if (m_iCurrReLiveCount == m_iTotalReLiveCount)
        { return; }

        m_ReliveHandler = handler;

        if (m_UIRelive == null)
        {
            GameObject backObj = GameObject.Find("LeftInfo");

            if (backObj != null)
            {
                GameObject gobjPrefab = GetPrefab("Prefab/Scene/ReliveSmall");
                if (gobjPrefab != null)
                {
                    Transform initTrans = gobjPrefab.transform;
                    GameObject reliveWindow = (GameObject)GameObject.Instantiate(
                                                    gobjPrefab, initTrans.position, initTrans.rotation);
                    if (reliveWindow != null)
                    {
                        reliveWindow.transform.parent = backObj.transform;
                        reliveWindow.transform.localPosition = initTrans.position;
                        reliveWindow.transform.localRotation = initTrans.rotation;
                        reliveWindow.transform.localScale = initTrans.localScale;

                        this.uiSmallRelive = reliveWindow.GetComponent<UISmallRelive>();
                        uiSmallRelive.Display(m_iTotalReLiveCount, m_iCurrReLiveCount,
                            UIReliveSmallHandler, auto);

                        this.DisplayMainRoleOperate(false);

                        if (SceneType == GameType.TYPE_PVESOLE)
                        {
                            //修改位置
                            float x = 137f;
                            float y = -142f;
                            float z = reliveWindow.transform.localPosition.z;
                            reliveWindow.transform.localPosition = new Vector3(x, y, z);
                            m_bBegin = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 根据ID获取一个对话框
    /// </summary>
    public JSONObject GetDialogObj(int id)
    {
        if (id > 0 && m_jDialogs != null)
        {
            for (int i = 0; i < m_jDialogs.Count; i++)
            {
                JSONObject jObj = m_jDialogs[i] as JSONObject;
                if (jObj != null)
                {
                    if (jObj.ContainsKey("id")
                        && System.Convert.ToInt32(jObj["id"]) == id)
                    {
                        return jObj;
                    }
                }
            }
        }
        return null;
    }

    #region 出口
    /// <summary>
    /// Returns the next cross session in the room or local range, wrapping to the range start. Room
    /// index 0 and counter 5 give 100000005; local counter 7 gives 7. bLoad returns 0 and leaves
    /// the counters alone.
    /// </summary>
    private long GetCrossSession(bool bLocal, bool bLoad)
    {
        long session = 0;

        long MIN_CROSSID = (Singleton<Client>.Instance.PveRoomIndex + 1) * MAX_CROSSID;
        long end_crossId = (Singleton<Client>.Instance.PveRoomIndex + 2) * MAX_CROSSID;
        if (bLocal)
        {
            MIN_CROSSID = 0;
            end_crossId = MAX_CROSSID;
        }

        if (!bLoad)
        {
            if (bLocal)
            {
                Singleton<Client>.Instance.PveLocalSessionID++;
                session = Singleton<Client>.Instance.PveLocalSessionID;
            }
            else
            {
                Singleton<Client>.Instance.PveSessionID++;
                session = MIN_CROSSID + Singleton<Client>.Instance.PveSessionID;
            }

            if (session >= end_crossId)
            {
                session = MIN_CROSSID;
            }
        }

        return session;
    }

    
	/// <summary>
	/// Gets a cross for config id, reusing a hidden pooled one unless bLoad. CrossType 1 crosses
	/// are refused in scenes already passed; null for missing configs.
	/// </summary>
	public CrossControl AddCross(int id, bool bLocal = false, bool bLoad = false)
    {
        if (id > 0)
        {
            ModelCross model = GetMCross(id);
            if ( model != null )
            {
                if (model.CrossType == 1 && HadPassTheScene(m_iCurrScene))
                {
                    return null;
                }

                if (!bLoad)
                {
                    foreach (CrossControl cross in this.CrosseList)
                    {
                        if (cross != null && !cross.Visible)
                        {
                            cross.Init(id);

                            // Crosses preloaded by LoadCross still have session 0 and take their
                            // send flag from the mode.
                            if (cross.SessionId <= 0)
                            {
                                if (SceneType == GameType.TYPE_PVEMORE)
                                {
                                    cross.IsSendMsg = true;
                                }
                                else
                                {
                                    cross.IsSendMsg = false;
                                }
                            }
                            cross.SessionId = GetCrossSession(bLocal, bLoad);
                            return cross;
                        }
                    }
                }

                GameObject gobjPrefab = GetCrossPrefab();

                Transform initTrans = gobjPrefab.transform;
                GameObject crossObj = (GameObject)GameObject.Instantiate(gobjPrefab, initTrans.position, initTrans.rotation);
                if (crossObj != null)
                {
                    CrossControl cControl = crossObj.GetComponent<CrossControl>();
                    cControl.Init(id);
                    cControl.SessionId = GetCrossSession(bLocal, bLoad);
                    this.CrosseList.Add(cControl);

                    if (SceneType == GameType.TYPE_PVEMORE)
                    {
                        cControl.IsSendMsg = true;
                    }
                    else {
                        cControl.IsSendMsg = false;
                    }
                    return cControl;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 清除某顺序出口
    /// </summary>
    public void ClearOrderCross(int orderId)
    {
        if (orderId > 0)
        {
            foreach (CrossControl cross in this.CrosseList)
            {
                if (cross != null && cross.Visible && cross.SceneOrderId == orderId)
                {
                    cross.Visible = false;
                }
            }
        }
    }
    #endregion

    #region 怪物
    /// <summary>
    /// 清除当前波怪物
    /// </summary>
    /// <param name="orderId">Type.</param>
    public void ClearOrderEnemy(int orderId)
    {
        if (orderId > 0)
        {
            List<long> removes = new List<long>();
            foreach (ModelGameObject model in EnemyGamObjs.Values)
            {
                if (model != null && model.Valid && model.SceneOrderId == orderId)
                {
                    model.Valid = false;
                    if ( EnemyGamObjs.ContainsKey( model.SessionId ) )
                    {
                        removes.Add(model.SessionId);
                    }
                }
            }

            foreach ( long key in removes )
            {
                EnemyGamObjs.Remove( key );
            }
        }
    }

    /// <summary>
    /// 加载怪物
    /// </summary>
    public void AddMonster(int id, Vector3 position, Vector3 vdir, int orderId, bool isSendMsg)
    {
        if (id > 0 && !this.BossDeath)
        {
            ModelGameObject mr = GetMonsterObj(id);
            if (mr != null)
            {
                mr.Valid = true;
                mr.SessionId = m_lCurrMonsterSession;
                m_lCurrMonsterSession++;
                mr.SetTarget(1);
                mr.CUnderAttack.InitLife();

                mr.SceneOrderId = orderId;
                if (SceneType == GameType.TYPE_PVEONE)
                {
                    mr.SetSendMsg(false);
                }
                else
                {
                    mr.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = mr.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == GameType.TYPE_PVEMORE)
                    {
                        monsterAI.MainAi = Client.CurrentScene.IsPveMoreServer;//怪物自动AI
                    }
                    monsterAI.SetAttackObject();

                    if (mr.CInit != null)
                    {
                        mr.CInit.SetInitData(monsterAI.GetAttackObject(),
                                m_Range.top,
                                m_Range.bottom,
                                m_Range.left,
                                m_Range.right,
                                m_fCellWidth,
                                m_fCellHeight);

                        mr.CInit.Data = mr.CMove.Data;// 加载monster的速度
                        mr.CInit.SessionId = mr.SessionId;
                        mr.CInit.PositionEnter(position, -1);

                        if (SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer)
                        {
                            mr.CInit.IsSendMsg = true;
                        }
                    }

                    monsterAI.Working = true;
                    monsterAI.SessionId = mr.SessionId;
                    monsterAI.LoadSpeeks(mr.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(mr.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = true;
                    monsterAI.InitEvent();
                }

                mr.CAction.SetDir(vdir.x, vdir.y);
                EnemyGamObjs.Add(mr.SessionId, mr);
                m_iDisplayedMonster++;
                m_iTotalMonster++;

                m_iMonsterTotalNum++;

                if (isSendMsg)
                {//发送消息
                    if (SceneType == GameType.TYPE_PVEMORE)
                    {
                        if (Client.CurrentScene.IsPveMoreServer)
                        {
                            CClientSendMessage.SendPveAddMonster(GetJMonstersIndex(),
                    mr.SessionId, id, orderId, monsterAI.GetAttackObjectSession(),
                    mr.GObject.transform.position, (int)mr.CAction.CurrDir().x);
                        }
                    }
                    else
                    {
                         CClientSendMessage.SendPveAddMonster(GetJMonstersIndex(),
                    mr.SessionId, id, orderId, monsterAI.GetAttackObjectSession(),
                    mr.GObject.transform.position, (int)mr.CAction.CurrDir().x);
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// 掉钱掉钱。
    /// </summary>
    public void DiaoQian(Vector3 position)
    {
        int cmoney = GetDropMoney();

        if (cmoney > 0)
        {
            CrossControl cControl = AddCross(100);
            if (cControl != null)
            {
                cControl.SceneOrderId = CurrAttackOrder;
                cControl.Count = cmoney;
                cControl.Enter(position, -1, 1);

                if (SceneType == GameType.TYPE_PVEMORE)
                {
                    CClientSendMessage.SendPveCross(100, cControl.SessionId, CurrAttackOrder,
                        cControl.transform.position, 0, -1, 1, cmoney);
                }
            }
        }
    }

    /// <summary>
    /// 增加地图上已用出口
    /// </summary>
    /// <param name="id"></param>
    /// <param name="orderId"></param>
    /// <param name="session"></param>
    /// <param name="position"></param>
    /// <param name="outType"></param>
    /// <param name="dir"></param>
    public void AddSceneCross(int id, long session, int orderId, Vector3 position,
       int outType, int dir, float zoom, int count)
    {
        if (id > 0 && session > 0 && orderId > 0 && count > 0)
        {
            CrossControl cControl = AddCross(id);
            if (cControl != null)
            {
                cControl.SceneOrderId = orderId;
                cControl.SessionId = session;
                cControl.Count = count;
                cControl.Enter(position, dir, zoom);
            }
        }
    }
    /// <summary>
    /// 场景关卡出口处理
    /// </summary>
    /// <param name="id"></param>
    /// <param name="session"></param>
    /// <param name="targetSession"></param>
    public void SceneClearCross(int id, long session, long targetSession)
    {
        if (id > 0 && session > 0)
        {
            foreach (CrossControl control in CrosseList)
            {
                if (control != null && control.SessionId == session
                    && control.Data != null && control.Visible)
                {//处理
                    switch (control.Data.CrossType)
                    {
                        case 4:
                            control.MoneyEndMsg(targetSession);
                            break;
                        case 2:
                            control.BloodEndMsg(targetSession);
                            break;
                        case 3:
                            control.EndOperateMsg();
                            break;
                        case 1:
                            control.EndOperateMsg();
                            break;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 得到出口位置
    /// </summary>
    public Vector3 GetChuanSongPos()
    {
        foreach (CrossControl control in CrosseList)
        {
            if (control != null && control.Data.CrossType == 5)
            {
                return control.transform.position;
            }
        }
        return Vector3.zero;
    }
    #endregion

    #region 剔除怪物,出口
    /// <summary>
    /// 剔除当前怪物
    /// </summary>
    /// <param name="id"></param>
    public void RemoveEnemy(long id)
    {
        if (EnemyGamObjs.ContainsKey(id))
        {
            ModelGameObject modelMonster = EnemyGamObjs[id];
            if (modelMonster != null)
            {
                if (modelMonster.CMonsterAi != null)
                {
                    modelMonster.CMonsterAi.m_bStartSpeek = false;
                }

                if (modelMonster.CName != null)
                {
                    modelMonster.CName.Visible = false;
                }
                EnemyGamObjs.Remove(id);
                modelMonster.DestroyFairy();
                m_iDeathMonster++;
                if (scenePlayEffect != null)
                {
                    this.scenePlayEffect.SetAttackNum(m_iDeathMonster);
                }
                if (modelMonster.CUnderAttack != null
                    && modelMonster.CUnderAttack.Data != null
                    && modelMonster.CUnderAttack.Data.Type == 3)
                {
                    PauseStart();
                }
                if (SceneType == GameType.TYPE_PVEONE
                    || SceneType == GameType.TYPE_PVEMORE)
                {//PVE副本需要统计死亡
                    AddMonsterDeathList(modelMonster.CMove.Data.Id);
                    if (m_iCurrMonster <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum
                        && GetBeforeMonsterCount(m_iCurrOrder) <= 0)
                    {//需要刷新下一波且没有怪物了
                        m_bSceneBegin = false;
                        m_bBushMonster = false;

                        //增加结束对话
                        if (SceneType == GameType.TYPE_PVEONE)
                        {
                            if (m_iDialogEndId > 0 && this.ShowChatDialog(m_iDialogEndId, 2, null))
                            {
                                return;//显示对话
                            }
                        }
                        if (SceneType == GameType.TYPE_PVEONE
                            || SceneType == GameType.TYPE_PVEMORE)
                        {//PVE副本
                            m_iCurrOrder++;
                        }

                        if (CurrAttackOrder < m_iTotalOrder)
                        {//非最后一波刷新右边界
                            if (this.SceneType == GameType.TYPE_PVEONE
                                || (this.SceneType == GameType.TYPE_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                            {
                                SetRightRange(m_iCurrOrder);
                                //播放前进
                                GoEffect.Play();
                                PauseStart();

                                if (SceneType == GameType.TYPE_PVEMORE
                                    && GetFriendCount() > 1)
                                {//pve大厅	
                                    Vector3 position = MainObject.GObject.transform.position;
                                    position.x += 2000;
                                    RoleMovePosition(MainObject, position);

                                    CClientSendMessage.SendPveGo(m_iCurrOrder);
                                }
                            }
                        }
                    }
                }

                modelMonster.Valid = false;
            }
        }
    }

    #endregion

    /// <summary>
    /// 加载场景配置文件
    /// </summary>
    /// <param name="name">Name.</param>
    public void LoadSceneConfig(string name)
    {
        nLogWindow.debug("LoadSceneConfig name = " + name);
        if (name != null)
        {
            //将场景配置文件显像出来
            var asset = Singleton<DataLoader>.Instance.Load("Data/Scenes/" + name);
            string text = asset == null ? null : asset.ToString();
            if (text != null)
            {
                UTF8Encoding mUtf8 = new UTF8Encoding();
                Byte[] btValue = mUtf8.GetBytes(text);
                text = mUtf8.GetString(btValue);

                JSONObject mJsonObject = JSONConvert.DeserializeObject(text);
                if (mJsonObject != null)
                {
                    m_iTaskId = System.Convert.ToInt32(mJsonObject["has_task"].ToString());
                    m_iCurrScene = System.Convert.ToInt32(mJsonObject["scene_id"].ToString());
                    if (m_sSceneConfigNameOne == m_sSceneConfigName)
                    {
                        m_iSceneId = System.Convert.ToInt32(mJsonObject["scene_id"].ToString());
                        this.SceneGameType = System.Convert.ToInt32(mJsonObject["type"].ToString());

                        // time is in milliseconds; 90000 becomes 90 seconds.
                        m_fTotalTime = System.Convert.ToSingle(mJsonObject["time"].ToString()) / 1000.0f;
                        m_iTotalMonster = System.Convert.ToInt32(mJsonObject["total_monster"].ToString());
                    }
                    if (m_jScenes != null)
                    {
                        m_jScenes.Clear();
                    }
                    m_jScenes = JSONConvert.DeserializeArray(mJsonObject["scene_segments"].ToString());
                    #region 分析关卡相关配置文件
                    ParseJsonSegments(this.m_jScenes);
                    #endregion

                    if (mJsonObject.ContainsKey("scene_dialogs"))
                    {
                        if (m_jDialogs != null)
                        {
                            m_jDialogs.Clear();
                        }
                        m_jDialogs = JSONConvert.DeserializeArray(mJsonObject["scene_dialogs"].ToString());

                        ParseJsonDialogs(this.m_jDialogs);
                    }

                    m_iTotalOrder = this.m_jScenes.Count;

                    LoadAsset(m_jScenes);
    
                }
            }
        }
    }

    #region 分析剧情对话
    /// <summary>
    /// Dialog entries arrive as strings and are replaced by parsed objects.
    /// </summary>
    private void ParseJsonDialogs(JSONArray jsonObject)
    {
        if (jsonObject != null)
        {
            int size = jsonObject.Count;
            for (int index = 0; index < size; index++)
            {
                string objectString = (string)jsonObject[index].ToString();
                jsonObject[index] = JSONConvert.DeserializeObject(objectString);
            }
        }
    }
    #endregion

    #region 解析场景怪物
    /// <summary>
    /// Segments arrive as strings; each and its monster list are parsed so later casts to
    /// JSONObject succeed.
    /// </summary>
    private void ParseJsonSegments(JSONArray jsonObject)
    {
        if (jsonObject != null)
        {
            int size = jsonObject.Count;
            for (int index = 0; index < size; index++)
            {
                string objectString = (string)jsonObject[index].ToString();
                JSONObject scene = JSONConvert.DeserializeObject(objectString);
                if (scene != null)
                {
                    JSONArray monsters = JSONConvert.DeserializeArray(scene["monsters"].ToString());
                    if (monsters != null)
                    {
                        int size_mon = monsters.Count;
                        for (int i = 0; i < size_mon; i++)
                        {
                            string sMonsters = (string)monsters[i].ToString();
                            monsters[i] = JSONConvert.DeserializeObject(sMonsters);
                        }
                    }
                    scene["monsters"] = monsters;
                    jsonObject[index] = scene;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Stops all valid characters and marks the scene paused; objects in UnderAttack keep their
    /// move.
    /// </summary>
    public void Pause()
    {
        m_bBegin = false;
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                if (mObj.CAction.CurrStatus != (int)ActionStatus.UnderAttack)
                {
                    mObj.CMove.StopMove();
                }
                mObj.Working = false;
            }
        }
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                if (mObj.CAction.CurrStatus != (int)ActionStatus.UnderAttack)
                {
                    mObj.CMove.StopMove();
                }
                //暂时统一为停用
                mObj.Working = false;
            }
        }
    }

    /// <summary>
    /// Pauses the start.
    /// </summary>
    public void PauseStart()
    {
        foreach (ModelGameObject mObj in EnemyGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                mObj.Working = true;
            }
        }
        foreach (ModelGameObject mObj in FriendGamObjs.Values)
        {
            if (mObj != null && mObj.Valid)
            {
                mObj.Working = true;
            }
        }
        m_bBegin = true;
    }

    /// <summary>
    /// Preloads each segment's monsters and crosses.
    /// </summary>
    public void LoadAsset(JSONArray jScenes)
    {
        if(jScenes != null)
        {
			int jlenth = jScenes.Count;
            for (int i = 0; i < jlenth; i++)
            {
                LoadPlayers(jScenes[i] as JSONObject);
            }
        }
    }

    /// <summary>
    /// Sends cross entries to LoadCross and the others to LoadMonster.
    /// </summary>
    public void LoadPlayers(JSONObject obj)
    {
        if (obj != null)
        {
            JSONArray jMonsters = obj["monsters"] as JSONArray;
            if (jMonsters != null)
            {
				int of = jMonsters.Count;
                for (int i = 0; i < of; i++)
                {
                    JSONObject jMonster = jMonsters[i] as JSONObject;
                    string type = string.Empty;
                    if (jMonster.ContainsKey("type"))
                    {
                        type = jMonster["type"].ToString();
                    }
                    if (type == "cross")
                    {
                        LoadCross(jMonster);
                    }
                    else
                    {
                        LoadMonster(jMonster);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Ensures a pooled instance exists for each listed monster id, then releases the temporary
    /// entry model.
    /// </summary>
    public void LoadMonster(JSONObject jMonster)
    {
        ModelSceneMonster mModelSceneMonster = new ModelSceneMonster();
        mModelSceneMonster.ParseJSON(jMonster);

        if (mModelSceneMonster.IdList != null)
        {
            foreach (int id in mModelSceneMonster.IdList)
            {
                if (id > 0)
                {
                    ModelGameObject mr = GetMonsterObj(id);
                    if (mr != null)
                    {
                        mr.Valid = false;
                    }
                }
            }

            mModelSceneMonster.DestoryAll();
        }
    }

    /// <summary>
    /// Creates a hidden cross with session 0 for later reuse.
    /// </summary>
    public void LoadCross(JSONObject jMonster)
    {
        int id = System.Convert.ToInt32(jMonster["id"].ToString());
        if (id > 0)
        {
            CrossControl cControl = AddCross(id, true, true);
            if (cControl != null)
            {
                cControl.Visible = false;
            }
        }
    }

    /// <summary>
    /// Destroys every enemy, then empties the dictionary after enumeration.
    /// </summary>
    public void DestoryEnemy()
    {
        foreach (long key in EnemyGamObjs.Keys)
        {
            EnemyGamObjs[key].DestroyAll();
        }
        EnemyGamObjs.Clear();
    }

    /// <summary>
    /// Destroys every pooled monster instance and empties the pool.
    /// </summary>
    public void DestoryAllEnemy()
    {
        foreach (int key in this.m_dEnemyAllGamObjs.Keys)
        {
            if (this.m_dEnemyAllGamObjs[key] != null)
            {
                for (int i = 0; i < this.m_dEnemyAllGamObjs[key].Count; i++)
                {
                    if (this.m_dEnemyAllGamObjs[key][i] != null)
                    {
                        this.m_dEnemyAllGamObjs[key][i].DestroyAll();
                        this.m_dEnemyAllGamObjs[key][i] = null;
                    }
                }
                this.m_dEnemyAllGamObjs[key].Clear();
            }
        }
        this.m_dEnemyAllGamObjs.Clear();
    }

    /// <summary>
    /// Destroys every cross and its object.
    /// </summary>
    public void DestoryCross()
    {
        int size = CrosseList.Count;
        for (int i = 0; i < size; i++)
        {
            CrosseList[i].DestroyAll();
            Destroy(CrosseList[i].gameObject);
        }
        CrosseList.Clear();
    }

    /// <summary>
    /// Destroys pooled bullets and empties the pool.
    /// </summary>
    public void DestoryEmitterBullets()
    {
        foreach (long key in m_lCBullets.Keys)
        {
            if (m_lCBullets[key] != null)
            {
                m_lCBullets[key].DestoryAll();
            }
        }
        m_lCBullets.Clear();
    }

    /// <summary>
    /// Empties the emitter and bullet config caches.
    /// </summary>
    public void DestoryMEmitterBullets()
    {
        int scount = m_dMEmitters.Count;
        for (int i = 0; i < scount; i++)
        {
            m_dMEmitters[i] = null;
        }
        m_dMEmitters.Clear();

        int bcount = m_dMBullets.Count;
        for (int i = 0; i < bcount; i++)
        {
            m_dMBullets[i] = null;
        }
        m_dMBullets.Clear();
    }

    /// <summary>
    /// Empties the kill list.
    /// </summary>
    public void DestoryMonsterDeaths()
    {
        int scount = m_lMonsterDeaths.Count;
        for (int i = 0; i < scount; i++)
        {
            m_lMonsterDeaths[i] = null;
        }
        m_lMonsterDeaths.Clear();
    }

    /// <summary>
    /// Drops the parsed segments, monster entries and current segment object.
    /// </summary>
    public void DestoryJson()
    {
        if (m_jScenes != null)
        {
            int scount = m_jScenes.Count;
            for (int i = 0; i < scount; i++)
            {
                m_jScenes[i] = null;
            }

            m_jScenes.Clear();
            m_jScenes = null;
        }

        if (m_jMonsters != null)
        {
            int scount = m_jMonsters.Count;
            for (int i = 0; i < scount; i++)
            {
                m_jMonsters[i] = null;
            }

            m_jMonsters.Clear();
            m_jMonsters = null;
        }

        if (m_jCurrSceneObject != null)
        {
            m_jCurrSceneObject.Clear();
            m_jCurrSceneObject = null;
        }
    }

    /// <summary>
    /// Destroys pooled effects and empties the list.
    /// </summary>
    public void DestoryEffect()
    {
        int effdcount = m_lEffects.Count;
        for (int i = 0; i < effdcount; i++)
        {
            m_lEffects[i].DestoryAll();
            m_lEffects[i] = null;
        }
        m_lEffects.Clear();
    }

    /// <summary>
    /// Empties the death config cache.
    /// </summary>
    public void DestoryMDeath()
    {
        int bcount = m_dMDeaths.Count;
        for (int i = 0; i < bcount; i++)
        {
            m_dMDeaths[i] = null;
        }
        m_dMDeaths.Clear();
    }

    /// <summary>
    /// Empties the effect config cache.
    /// </summary>
    public void DestoryMEffect()
    {
        int scount = m_dEffects.Count;
        for (int i = 0; i < scount; i++)
        {
            m_dEffects[i] = null;
        }
        m_dEffects.Clear();
    }

    /// <summary>
    /// Empties the monster model cache.
    /// </summary>
    public void DestoryMMonster()
    {
        int scount = m_dMonsterModels.Count;
        for (int i = 0; i < scount; i++)
        {
            m_dMonsterModels[i] = null;
        }
        m_dMonsterModels.Clear();
    }

    /// <summary>
    /// Empties the player model cache.
    /// </summary>
    public void DestoryMPlayer()
    {
        int scount = m_dPlayerModels.Count;
        for (int i = 0; i < scount; i++)
        {
            m_dPlayerModels[i] = null;
        }
        m_dPlayerModels.Clear();
    }

    /// <summary>
    /// Destroys buffer effects and empties the list.
    /// </summary>
    public void DestoryBufferEffects()
    {
        int bcount = m_lBufferEffects.Count;
        for (int i = 0; i < bcount; i++)
        {
            m_lBufferEffects[i].DestoryAll();
            m_lBufferEffects[i] = null;
        }
        m_lBufferEffects.Clear();
    }

    /// <summary>
    /// Releases the combo effect.
    /// </summary>
    public void DestoryCombEffect()
    {
        if (CombEffect != null)
        {
            CombEffect.DestroyAll();
            CombEffect = null;
        }
    }

    /// <summary>
    /// Releases the role panel.
    /// </summary>
    public void DestoryUIRoleInfo()
    {
        if (UIRoleInfo != null)
        {
            UIRoleInfo.DestroyAll();
            UIRoleInfo = null;
        }
    }

    /// <summary>
    /// Releases both player panels.
    /// </summary>
    public void DestoryUIPlayerPanel()
    {
        if (UILPlayerPanel != null)
        {
            UILPlayerPanel.DestroyAll();
            UILPlayerPanel = null;
        }

        if (UIRPlayerPanel != null)
        {
            UIRPlayerPanel.DestroyAll();
            UIRPlayerPanel = null;
        }
    }

    public void DestoryUIDialogPanel()
    {
    }
    

    ///清理地图
    ///问题是清理地图时会将c# 属性一并清理
    public void DestoryMap()
    {
        if (m_Range != null)
        {
            m_Range = null;
            GameObject cScene = GameObject.Find("Scene");
            Destroy(cScene);
        }
    }

    /// <summary>
    /// Destroys the scene info object.
    /// </summary>
    public void DestoryScenePlayEffect()
    {
        if (scenePlayEffect != null)
        {
            Destroy(scenePlayEffect.gameObject);
            scenePlayEffect = null;
        }
    }

    /// <summary>
    /// Empties the cross config cache.
    /// </summary>
    public void DestoryMCross()
    {
        int bcount = m_dCrossModels.Count;
        for (int i = 0; i < bcount; i++)
        {
            m_dCrossModels[i] = null;
        }
        m_dCrossModels.Clear();
    }

    /// <summary>
    /// Destroys pooled attack effects.
    /// </summary>
    public void DestoryAttackEffects()
    {
        int bcount = m_lAttackEffects.Count;
        for (int i = 0; i < bcount; i++)
        {
            Destroy(m_lAttackEffects[i].gameObject);
            m_lAttackEffects[i] = null;
        }
        m_lAttackEffects.Clear();
    }

    /// <summary>
    /// Destroys the go prompt.
    /// </summary>
    public void DestoryGoEffect()
    {
        if (this.GoEffect != null)
        {
            Destroy(this.GoEffect.gameObject);
        }
        GoEffect = null;
    }

    /// <summary>
    /// Releases the damage effect.
    /// </summary>
    public void DestoryDamageEffect()
    {
        if ((DamageEffect != null) && (DamageEffect.gameObject != null))
        {
            DamageEffect.DestoryAll();
            DamageEffect = null;
        }
    }

    /// <summary>
    /// Releases the money effect.
    /// </summary>
    public void DestoryMoneyEffect()
    {
        if (addMoneyEffect != null)
        {
            addMoneyEffect.DestoryAll();
            Destroy(addMoneyEffect.gameObject);
        }
        addMoneyEffect = null;
    }

    /// <summary>
    /// Destroys the PVE summary.
    /// </summary>
    public void DestorySummaryResultUI()
    {
        if (SummaryResultUI != null)
        {
            Destroy(SummaryResultUI.gameObject);
        }
        SummaryResultUI = null;
    }

    /// <summary>
    /// Destroys the FIGHT effect.
    /// </summary>
    public void DestoryFightUI()
    {
        if (fightUI != null)
        {
            Destroy(fightUI.gameObject);
        }
        fightUI = null;
    }

    /// <summary>
    /// Destroys the PvP summary.
    /// </summary>
    public void DestoryPVPSummaryUI()
    {
        if (PVPSummaryUI != null)
        {
            Destroy(PVPSummaryUI.gameObject);
        }
        PVPSummaryUI = null;
    }

    /// <summary>
    /// Destroys the Ready effect.
    /// </summary>
    public void DestoryReadyEffectUI()
    {
        if ( ReadyEffectUI != null )
        {
            Destroy( ReadyEffectUI.gameObject );
        }
        ReadyEffectUI = null;
    }

    /// <summary>
    /// Destroys the relive window component.
    /// </summary>
    public void DestoryUIRelive()
    {
        if (m_UIRelive != null)
        {
            Destroy(m_UIRelive);
        }
        m_UIRelive = null;
    }

    /// <summary>
    /// Releases the speech panel.
    /// </summary>
    public void DestorySpeekPanel()
    {
        if (this.m_SpeekPanel != null)
        {
            m_SpeekPanel.DestoryAll();
        }
        m_SpeekPanel = null;
    }

    /// <summary>
    /// Destroys every friend and empties the dictionary.
    /// </summary>
    public void DestoryFriendGamObjs()
    {
        foreach (long key in FriendGamObjs.Keys)
        {
            FriendGamObjs[key].DestroyAll();
        }
        FriendGamObjs.Clear();
    }

	/// <summary>
	/// Releases battle objects, caches and effects before a result panel opens, keeping friends,
	/// the role panel and the map.
	/// </summary>
	public void DestoryOpenUIBefore(){
		DestoryEnemy();//删除怪物
		DestoryAllEnemy();
		DestoryCross();//死亡门
		
		DestoryMEmitterBullets();
		DestoryEmitterBullets();
		DestoryMonsterDeaths();
		DestoryJson();
		DestoryMDeath();
		DestoryMEffect();
		DestoryEffect();
		DestoryMMonster();
		DestoryMPlayer();
		
		DestoryBufferEffects();
		DestoryCombEffect();
		DestoryUIPlayerPanel();
		DestoryUIDialogPanel();
		DestoryScenePlayEffect();
		attackEffectPrefab = null;
		NamePrefab = null;
		uiExitButton = null;
		DestoryMCross();
		DestoryAttackEffects();
		DestoryGoEffect();
		DestoryDamageEffect();
		DestoryMoneyEffect();
		DestoryFightUI();
		DestoryReadyEffectUI();
		DestoryUIRelive();
		DestorySpeekPanel();
	}

	/// <summary>
	/// Final step of a win: clears battle objects, then opens the PVE summary, counts down PvP
	/// winners, or reports the arena or soul win and opens its summary.
	/// </summary>
	private void Win() {
		if (m_UIRelive != null) {
			m_UIRelive.DestroyAll();
			m_UIRelive = null;
		}

		DestoryOpenUIBefore ();
		
        if (SceneType == GameType.TYPE_PVEONE
            || SceneType == GameType.TYPE_PVEMORE ) {
			DestoryPVPSummaryUI();
			LoadSumeraUI();
			if (SummaryResultUI != null) {
				SummaryResultUI.Open (true, (int)m_fUseTime, m_iMaxCombo, m_iDeathMonster, GainStar ());
			}
		} else if (SceneType == GameType.TYPE_PVP) {
			DestorySummaryResultUI();
			m_iPvpPlayerCount--;
			if (m_iPvpPlayerCount <= 0) {
                mPVPWin = true;
				//竞技场结算胜利
				LoadPVPSumeraUI();
				PVPSummaryUI.PvpOpen(true, m_lShengWang, m_lRongYu);
            }
        } else if ( SceneType == GameType.TYPE_PVPASYNC || SceneType == GameType.TYPE_PVESOLE ) {
			DestorySummaryResultUI();
            if (SceneType == GameType.TYPE_PVPASYNC)
            {
			    CClientSendMessage.SendArenaEnd (1);
            }
            else if (SceneType == GameType.TYPE_PVESOLE)
            {
                CClientSendMessage.SendSoulChallengeEnd(1);
            }
			m_bBegin = false;
			m_bWinEnd = true;
			
			LoadPVPSumeraUI();
            if (SceneType == GameType.TYPE_PVPASYNC)
            {
			    PVPSummaryUI.AsyncOpen( true );
            }
            nLogWindow.debug("---pvp aysn win.......open ui...");
        }
	}

    /// <summary>
    /// Stars from combo, time and map count, clamped: 3 above 3, 1 below 1, else 2. With exponents
    /// 1, star factor 10, combo 30, time 100 and one map, gain is 3 and gives 2. Time under 1 is
    /// raised to 1.
    /// </summary>
    public int GainStar ()
    {
        if (m_fUseTime < 1)
        {
            m_fUseTime = 1;
        }
        float gain = Mathf.Pow(m_iMaxCombo, CPlayerConfig.Star_ComboTime)
            * CPlayerConfig.Star_mStarNum / m_fUseTime
            * Mathf.Pow(m_Scenecount, CPlayerConfig.Star_mSenceNum);

        Debug.Log("the star is " + gain);
        if (gain > 3)
        {
            return 3;
        }
        else if (gain < 1)
        {
            return 1;
        }
        return 2;
    }

	/// <summary>
	/// Loads a prefab from Resources; null names give null.
	/// </summary>
	public GameObject GetPrefab(string name) {
		if (name != null) {
            GameObject go = (GameObject)Resources.Load(name, typeof(GameObject));
			return go;
		}
		return null;
	}

	/// <summary>
	/// 效果预制物
	/// </summary>
	/// <returns>The effect prefab.</returns>
	public GameObject GetEffectPrefab() {
		// Loads the effect prefab on first use.
		if ( m_gEffectPrefab == null) {
			m_gEffectPrefab = GetPrefab("Prefab/Effects/Effects");
		}
		return m_gEffectPrefab;
	}

    /// <summary>
    /// Loads the bullet prefab on first use.
    /// </summary>
    public GameObject GetBulletPrefab()
    {
        if (m_gBulletPrefab == null)
        {
            m_gBulletPrefab = GetPrefab("Prefab/Bullets/Bullet");
        }
        return m_gBulletPrefab;
    }
    
	/// <summary>
	/// Loads the fairy prefab on each call.
	/// </summary>
	public GameObject GetFairyPrefab() {
		return GetPrefab ("Prefab/Fairy/Fairy");
	}

    /// <summary>
    /// Loads the buffer prefab on first use.
    /// </summary>
    public GameObject GetBufferPrefab()
    {
        if (m_gBufferPrefab == null)
        {
            m_gBufferPrefab = GetPrefab("Prefab/Buffer/Buffer");
        }
        return m_gBufferPrefab;
    }

    /// <summary>
    /// Loads the cross prefab on first use.
    /// </summary>
    public GameObject GetCrossPrefab()
    {
        if (m_gCrossPrefab == null)
        {
            m_gCrossPrefab = GetPrefab("Prefab/Cross/Cross");
        }
        return m_gCrossPrefab;
    }

    /// <summary>
    /// Releases the local PlayerControl.
    /// </summary>
    protected void DestroySceneControl()
    {
        if (this.m_pPlayControl != null)
        {
            m_pPlayControl.DestoryAll();
            m_pPlayControl = null;
        }
    }

    /// <summary>
    /// 场景销毁数据
    /// </summary>
    public void SceneDestroy()
    {
        if (m_bBegin)
        {
            Pause();
        }
        DestroySceneControl();
        DestoryFriendGamObjs();
        DestoryEnemy();//删除怪物
        DestoryAllEnemy();
        DestoryCross();//死亡门

        DestoryMEmitterBullets();
        DestoryEmitterBullets();
        DestoryMonsterDeaths();
        DestoryJson();
        DestoryMDeath();
        DestoryMEffect();
        DestoryEffect();
        DestoryMMonster();
        DestoryMPlayer();

        DestoryBufferEffects();
        DestoryCombEffect();
        DestoryUIRoleInfo();
        DestoryUIPlayerPanel();
        DestoryUIDialogPanel();
        DestoryScenePlayEffect();
        attackEffectPrefab = null;
        NamePrefab = null;
        uiExitButton = null;
        DestoryMCross();
        DestoryAttackEffects();
        DestoryGoEffect();
        DestorySummaryResultUI();
        DestoryMap();
        LevelMgr.Close();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Reports leaving by mode and loads the hall, PvP lobby, gang battle, soul scene, room or
    /// PVEMORE lobby.
    /// </summary>
    public void OnExitScene()
    {
        if (SceneType == GameType.TYPE_PVEONE)
        {//单机副本
            CClientSendMessage.SendScenePassed(
                    Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)m_fUseTime, m_iMaxCombo, GainStar(), null, 0,m_iBossId);
        }
        else if (SceneType == GameType.TYPE_PVEMORE)
        {//PVEMORE
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT_GAME);
        }
        else if (SceneType == GameType.TYPE_PVP)
        {//竞技场
            CClientSendMessage.SendPvpRoomQuit();
        }
        else if (SceneType == GameType.TYPE_PVPASYNC)
        {
            CClientSendMessage.SendArenaEnd(0);
        }
        else if (SceneType == GameType.TYPE_PVESOLE)
        {
            CClientSendMessage.SendSoulChallengeEnd(0);
        }
        Client.NetWork.SetSocketSendNoDeley(true);
        Client.NextScene = "GameHall";

        if (SceneType == GameType.TYPE_PVP && Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
        {
            Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP;
            Client.NextScene = "GangBattle";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_GangScene);
        }
        else if (SceneType == GameType.TYPE_PVP || SceneType == GameType.TYPE_PVPASYNC)
        {
            Client.NextScene = "PvPUI";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVPUI);
        }
        else if (SceneType == GameType.TYPE_PVESOLE)
        {
            Client.NextScene = "Soul";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Soul);
        }
        else if (SceneType == GameType.TYPE_PVEMORE)
        {
            if (Client.CurrentScene.IsTower)
            {
                Client.NextScene = "RoomScene";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_RoomScene);

            }
            else
            {
                Client.NextScene = "PVEMore";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVEMore);
            }

        }
        else
        {
			Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Hall);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Adds a dialog prefab under CenterObj; TowerAward is lowered to y 60; the callback receives
    /// it.
    /// </summary>
    public void ShowDialog(string prefab, EnableCallback enableCallback)
    {
        if (this.CenterObj != null)
        {
            var ga =  NGUITools.AddChild(CenterObj, Resources.Load(prefab) as GameObject);
            

            if(prefab.Equals("Prefab/UI/Tower/TowerAward"))
            {
                Vector3 post = ga.transform.localPosition;
                post.y = 60;
                ga.transform.localPosition = post;
            }            

            if (enableCallback != null)
                enableCallback(ga);
        }
    }

    /// <summary>
    /// Tears the scene down on disconnect while enabled.
    /// </summary>
    void OnEnable()
    {
        Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
    }

    /// <summary>
    /// Unsubscribes the handler added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
    }

    /// <summary>
    /// Destroys scene data after a disconnect and frees assets.
    /// </summary>
    void CloseOnDisconnect()
    {
        SceneDestroy();//场景销毁

        //内存释放
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 自动战斗消息
    /// </summary>
    /// <param name="message"></param>
    public void DisplayAutoFightMessage(string message)
    {
        this.UIAutoFightMessage.Display(message);
    }

    /// <summary>
    /// Shows or hides the auto-fight panel.
    /// </summary>
    public void ShowAutoFightMessage(bool show)
    {
        this.UIAutoFightMessage.Visible = show;
    }

    /// <summary>
    /// Ping helper created by StartPingServer.
    /// </summary>
    private ShowNetState mShowNetState = null;
}
