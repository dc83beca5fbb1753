/*
 * Serves as the game client's central hub. It is a singleton that owns the per-role managers and
 * data objects, exposes them through static accessors, and passes game events from message
 * handling to UI listeners through C# events, most paired with a Do method that raises them only
 * when someone has subscribed. Init wires the network layer once, and InitData loads the tables
 * and then, through ClearLogicData, rebuilds the role-scoped managers; the same rebuild wipes data
 * between roles. Update pumps the network, the client info and the cooldowns, and runs a
 * keep-alive ping that shows a reconnect prompt after repeated timeouts. Scene changes go through
 * LoadLevel or AsyncLoadLevel, which record the previous and current client state that IsGaming
 * and the disconnect handling read. Helper routines read scene JSON files to count the monsters in
 * a scene and its linked scenes for offline hang reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GEM_NET_LIB;
using net_protocol;
using UnityEngine;

/// <summary>
/// The static accessors below read fields of the one shared instance through
/// Singleton&lt;Client&gt;.Instance or instance, so callers anywhere reach the same live data
/// without holding a Client reference.
/// </summary>
public class Client : Singleton<Client>
{
	/// <summary>
	/// Static counter that ClearLogicData resets to 0. Because it is static, it belongs to the
	/// process rather than to the Client object.
	/// </summary>
	public static int awardNumber = 0;

    /// <summary>
    /// Guards Init so the config loads and the network registrations run only once. Nothing in this
    /// class sets it back to false, so it stays true for the life of the instance.
    /// </summary>
    private bool m_nInited;

    public static bool LoadAudioClip = false;

    public static Vector3 ClientPos;
    /// <summary>
    /// Static value starting at 1. Unlike the diamond counts and awardNumber, ClearLogicData leaves
    /// it unchanged across a role reset.
    /// </summary>
    public static int CurrentMapID = 1;
    public static int HideNetPlayer;
    public static int DesNpcID = -1;

    public static ArrayList RoutPointList = new ArrayList();

    public static int ChangedHeroID = -1;

    /// <summary>
    /// Both diamond counts are static and are zeroed by ClearLogicData. DoDiamondChanged only
    /// relays a type number to listeners and does not write these values.
    /// </summary>
    public static int RedDiamond;
    public static int BlueDiamond;

    public long use_id;

	public static bool IsDownLoadResourceInBack = false;
    #region member variable

    /// <summary>
    /// Message handler registered with m_NetWorkGlobal in Init. It is created together with the
    /// Client and never replaced, so the registration stays valid across ClearLogicData.
    /// </summary>
    private CClientHandleMessage m_ClientHandle = new CClientHandleMessage();
    /// <summary>
    /// Network layer that Update pumps every frame and the static NetWork property exposes. It is
    /// created once and kept for the whole life of the instance.
    /// </summary>
    private CNetWorkGlobal m_NetWorkGlobal = new CNetWorkGlobal();
    /// <summary>
    /// Filled by GetGameVersion from the version text asset, or set directly through gameversion.
    /// It is null until one of them runs.
    /// </summary>
    private GameVersion m_GameVersion;
    /// <summary>
    /// Like most manager fields here that have no initialiser, this stays null until
    /// ClearLogicData, reached from InitData, creates it. Until then its static accessor returns
    /// null.
    /// </summary>
    private CItemCollector m_Items;
    private CInventory m_Inventory;
    private List<PBRoleSummary> m_RoleList;
    private List<PBRank> m_CurrentRanks = new List<PBRank>();//等级榜，财富榜，竞技榜，财晶榜(currentRankType ：1当前等级排行榜，2财富等级排行榜， 3体力等级排行榜 ,4财晶等级排行榜)
    
    //ClientRole 主角色类信息
    private RoleAttr m_CurrentRoleInfo;
    private BattleAttibute m_CurrentBattle;
    /// <summary>
    /// Ticked by Update only while IsGaming is true. The null check there covers the period before
    /// ClearLogicData first creates it.
    /// </summary>
    private SystemCD2 m_cdGroup;
    private TreasureMarketManager treasure;
    private Trade20Manager trade20;
    private BattleManager m_BattleMgr;
    /// <summary>
    /// Created here and created again in ClearLogicData. It is usable before InitData, but each
    /// reset swaps in a fresh object and drops the old contents.
    /// </summary>
    private QuestManager m_QuestMgr = new QuestManager();
    /// <summary>
    /// Same lifetime as the quest manager: built here and rebuilt in every ClearLogicData.
    /// </summary>
    private VipManager m_VipMgr = new VipManager();
    private AchiMgr m_Achi;
    private FairyManager m_FairMgr;
    private AngelSystemManger m_AngelMgr;
    private StarSystemManager m_StarMgr;
    private GemStoneManager m_GemStoneMgr;
    private RuneManagerSystem m_RuneMgr;
    private PVP m_PVP = new PVP();
    private TowerManager m_TowerMgr;
    private ActivityManager m_ActivityManager;
    private GangSystemManager m_GangSystem;
    private GangCityManager m_GangCity;
    private SoulSystemManager m_SoulManager;
    //boss
    private PVEMoreControl m_CPveMore;
    //当前场景数据
    private SceneAttibute m_CurrentScene;
    /// <summary>
    /// Never replaced. ClearLogicData calls its clear method instead, and Update ticks it every
    /// frame whatever the client state is.
    /// </summary>
    private CClientInfo m_ClientInfoData = new CClientInfo();
    /// <summary>
    /// Name of the scene that AsyncLoadLevel stores through NextScene before it switches to the
    /// loading scene.
    /// </summary>
    private string m_sNextScene;
    private List<PlayerAttr> m_PlayerList = new List<PlayerAttr>();
    /// <summary>
    /// Searched by GetPlayer. ClearLogicData does not empty it, so its entries survive a role reset
    /// unless the list is replaced through NetCityPlayerList.
    /// </summary>
    private List<PlayerAttr> m_NetCityPlayerList = new List<PlayerAttr>();
    //技能
    private SkillList m_SkillList;

    //私聊
    ArrayList chatList = new ArrayList();
    /// <summary>
    /// Latest GM notification text. Both DoGMNotification overloads write it through ChatGMMessage,
    /// and ClearLogicData empties it.
    /// </summary>
    string chatGM = string.Empty;
    /// <summary>
    /// Built only in ClearLogicData, so ChatSpeedControl returns null before the first reset.
    /// </summary>
    ChatSpeed chatSpeed;

    //房间操作
    private RoomSceneController m_RoomSceneControl;
    /// <summary>
    /// Exposed and replaced through the static FriendList property. ClearLogicData installs a fresh
    /// manager through that setter.
    /// </summary>
    private CFriendManager FriendManager = new CFriendManager();
    /// <summary>
    /// Exposed through the static gangManager property, whose setter ClearLogicData uses to install
    /// a new one on each reset.
    /// </summary>
    private GangManager GangManager = new GangManager();

    /// <summary>
    /// Created once and never replaced. InitData clears and re-initialises it in place, so the
    /// object returned by GuideMgr stays the same across resets.
    /// </summary>
    private GuideManager m_GuideMgr = new GuideManager();

    private GhostManager m_GhostManager = new GhostManager();
    private PresentManager m_PresentManager = new PresentManager();

    /// <summary>
    /// Initialised once inside Init, after the client config and text table and before the network
    /// handlers are registered.
    /// </summary>
    public SystemConfig systemConfig = new SystemConfig();
    #endregion

    #region accessor
    public GameVersion gameversion
    {
        get { return m_GameVersion; }
        set { m_GameVersion = value; }
    }
    #endregion

    #region event
    /// <summary>
    /// Most events from here on are raised by a matching Do method further down that first checks
    /// for a subscriber. NetDisconnect is also invoked directly from ClientListenNetWork, and
    /// OfflineExp is raised through NotifyOffLineExp.
    /// </summary>
    public delegate void OnMusicBack(string state);
    public event OnMusicBack MusicBack;
    public delegate void OnMusicEffect(float val);
    public event OnMusicEffect MusicEffect;

    public delegate void OnLogin();
    public event OnLogin Login;

    public delegate void OnLoginClose();
    public event OnLoginClose LoginClose;

    public delegate void OnLogout();
    public event OnLogout Logout;

    public delegate void OnLoginSuccess();
    public event OnLoginSuccess LoginSuccess;

    public delegate void OnShowDailyQuest();
    public event OnShowDailyQuest ShowDailyQuest;

    public delegate void OnAwardLoginGain();
    public event OnAwardLoginGain AwardLoginGain;

    public delegate void OnUINodeShow(string nodeName, bool openFlag);
    public event OnUINodeShow UINodeShow;

    public delegate void OnRoleListUpdate(bool init);
    public event OnRoleListUpdate RoleListUpdate;

    public delegate void OnPingTimeResp(long time, long serverTime);
    public event OnPingTimeResp PingTimeResp;

    /// <summary>
    /// Raised by DoShowText. ShowTextComplex uses it for rows flagged for chat, and
    /// ShowUniqueSystemText uses it on channel 0.
    /// </summary>
    public delegate void OnChatString(int channal, string str, int color);
    public event OnChatString Chat;

    public delegate void OnGMNotification(string str);
    public event OnGMNotification GMNotification;

    public delegate void OnPrivateChatPlayer(S2CPrivateChatPlayer msg);
    public event OnPrivateChatPlayer PrivateChatPlayer;

    public delegate void OnOpenUI(object parms, string what);
    public event OnOpenUI OpenUI;

    public delegate void OnItemQuantityChanged(CItem item, int change_quantity);
    public event OnItemQuantityChanged ItemQuantityChanged;

    public delegate void OnItemChanged(CItem item);
    public event OnItemChanged ItemChanged;

    public delegate void OnItemSet(CItem item, int src_slot);
    public event OnItemSet ItemSet;

    public delegate void OnItemDataChanged(CItem item);
    public event OnItemDataChanged ItemDataChanged;

    public delegate void OnEnterResp();
    public event OnEnterResp EnterResp;

    public delegate void OnItemCreated(CItem item);
    public event OnItemCreated ItemCreated;

    public delegate void OnItemDeleted(CItem item, int slot);
    public event OnItemDeleted ItemDeleted;

    public delegate void OnItemToolTips(CItemProto item, Vector3 postion, float offset);
    public event OnItemToolTips ItemToolTips;

    public delegate void OnLoginAwardToolTips(string content, Vector3 postion, float offset);
    public event OnLoginAwardToolTips LoginAwardToolTips;

    public delegate void OnShopItemToolTips(CItemProto item, Vector3 postion, float offset);
    public event OnShopItemToolTips ShopItemToolTips;

    public delegate void OnBagSizeChanged();
    public event OnBagSizeChanged BagSizeChanged;

    public delegate void OnGemBagSizeChanged();
    public event OnGemBagSizeChanged GemBagSizeChanged;

    public delegate void OnRuneBagSizeChanged();
    public event OnRuneBagSizeChanged RuneBagSizeChanged;

    public delegate void OnAngelBagSizeChanged();
    public event OnAngelBagSizeChanged AngelBagSizeChanged;

    /// <summary>
    /// Carries the text id, text and colour of a centre tip. ShowTextComplex raises it with the
    /// row's text id, while ClientListenNetWork raises it with id 0.
    /// </summary>
    public delegate void OnTishiCentreDisplay(int text_id, string text, int color);
    public event OnTishiCentreDisplay TishiCentreDisplay;

    public delegate void OnServerError(int errorcode);
    public event OnServerError ServerError;

    /// <summary>
    /// Target of DoSplurge's finished lines and of the DoGMNotification fallback when no GM
    /// listener is attached.
    /// </summary>
    public delegate void OnPrettyTishiCentreDisplay(int text_id, string text, int color);
    public event OnPrettyTishiCentreDisplay PrettyTishiCentreDisplay;

    public delegate void OnExpLevelChanged(bool levelup);
    public event OnExpLevelChanged ExpLevelChanged;

    public delegate void OnGodPowerChanged();
    public event OnGodPowerChanged GodPowerChanged;

    public delegate void OnMoneyChanged();
    public event OnMoneyChanged MoneyChanged;

    public delegate void OnDiamondChanged(int type);
    public event OnDiamondChanged DiamondChanged;

    public delegate void OnHonorChanged();
    public event OnHonorChanged HonorChanged;

    public delegate void OnBattleAttrChanged();
    public event OnBattleAttrChanged BattleAttrChanged;

    public delegate void OnAchiChanged(AchiDataClient data);
    public event OnAchiChanged AchiChanged;

    public delegate void OnTreasureListGot();
    public event OnTreasureListGot TreasureListGot;

    public delegate void OnSkillDataUpdate(int skill_index);
    public event OnSkillDataUpdate SkillDataUpdate;

    public delegate void OnFairyDataUpdate(PBSpriteTrainingValue TrainingValue, bool isSaveResp);
    public event OnFairyDataUpdate FairyDataUPdate;

    public delegate void OnSpriteUpdate();
    public event OnSpriteUpdate SpriteUPdate;

    public delegate void OnSpriteEquipUpdate(int iSkillID);
    public event OnSpriteEquipUpdate SpriteEquipUPdate;

    public delegate void OnGodPowerUpdate(List<int> Seq, ENUM_ANGEL_OPERATE op);
    public event OnGodPowerUpdate GodPowerUpdate;

    public delegate void OnGodPowerEquipUpdate();
    public event OnGodPowerEquipUpdate GodPowerEquipUpdate;

    public delegate void OnGodPowerMerge(S2CGodPowerMergeMessage msg);
    public event OnGodPowerMerge GodPowerMerge;

    /// <summary>
    /// DoStamina writes the new value into ClientRole before raising this event, so handlers can
    /// read it from either place.
    /// </summary>
    public delegate void OnStaminaUpdate(long st);
    public event OnStaminaUpdate StaminaUpdate;

    public delegate void OnVIPLevelUpdate(long lv);
    public event OnVIPLevelUpdate VIPLevelUpdate;

    public delegate void OnQuestAcceptable(int questId);
    public event OnQuestAcceptable QuestAcceptable;

    public delegate void OnQuestFinishable(int questId);
    public event OnQuestFinishable QuestFinishbale;

    public delegate void OnConditionUpdate();
    public event OnConditionUpdate ConditionUpdate;

    public delegate void OnQuestAccepted(int questId);
    public event OnQuestAccepted QuestAccepted;

    public delegate void OnQuestFinished(int questId);
    public event OnQuestFinished QuestFinished;

    public delegate void OnDailyQuestFinished(int questId);
    public event OnDailyQuestFinished DailyQuestFinished;

    public delegate void OnDailyQuestFinishable(int questId);
    public event OnDailyQuestFinishable DailyQuestFinishable;

    public delegate void OnDailyQuestAbandon(int questId);
    public event OnDailyQuestAbandon DailyQuestAbandon;

    public delegate void OnDailyQuestRefresh(int questId, int state, int level);
    public event OnDailyQuestRefresh DailyQuestRefresh;

    public delegate void OnDailyQuestAccepted(int questId);
    public event OnDailyQuestAccepted DailyQuestAccepted;

    public delegate void OnGetDailyQuest();
    public event OnGetDailyQuest GetDailyQuest;

    public delegate void OnUpdateCityPrestige(long roleId, int prestige);
    public event OnUpdateCityPrestige UpdateCityPrestige;

    public delegate void OnUpdateCityLevel(long roleId, int lv);
    public event OnUpdateCityLevel UpdateCityLevel;

    public delegate void OnUpdateCityVip(long roleId, int lv);
    public event OnUpdateCityVip UpdateCityVip;

    public delegate void OnUpdateCityHpBar(float oldValue, float newValue);
    public event OnUpdateCityHpBar UpdateCityHpBar;

    public delegate void OnUpdateBattleName(string name);
    public event OnUpdateBattleName UpdateBattleName;

    public delegate void OnUpdateCityRank(int type, List<S2CRankRowData> rankData);
    public event OnUpdateCityRank UpdateCityRank;

    public delegate void OnUpdateCityRankStatus(long roleId, List<PBRank> ranks, int rankStatus);
    public event OnUpdateCityRankStatus UpdateCityRankStatus;

    public delegate void OnTipsCentreEnd();
    public event OnTipsCentreEnd TipsCentreEnd;

    public delegate void OnTipsCentreStart();
    public event OnTipsCentreStart TipsCentreStart;

    public delegate void OnGuideUpdate();
    public event OnGuideUpdate GuideUpdate;

    public delegate void OnEnterHall();
    public event OnEnterHall EnterHall;

    public delegate void OnLeaveHall();
    public event OnLeaveHall LeaveHall;

    public delegate void OnEnterPVP();
    public event OnEnterPVP EnterPVP;

    public delegate void OnEnterPVPAsync();
    public event OnEnterPVPAsync EnterPVPAsync;

    public delegate void OnEnterPVPUIScene();
    public event OnEnterPVPUIScene EnterPVPUIScene;

    public delegate void OnConstellationGet();
    public event OnConstellationGet ConstellationGet;

    public delegate void OnConstellationOpenStar(int id);
    public event OnConstellationOpenStar ConstellationOpenStar;

    public delegate void OnDoCityEnterNotify();
    public event OnDoCityEnterNotify CityEnterNotify;

    public delegate void OnDoCityQuit(long role_id);
    public event OnDoCityQuit CityQuit;

    public delegate void OnDoCityEqip(long role_id, int body_id, int eqip_id);
    public event OnDoCityEqip CityEqip;

    public delegate void OnDoCitySprite(long role_id, int sprite_id);
    public event OnDoCitySprite CitySprite;

    public delegate void OnDoCityHideNetPlayer(int iFlag);
    public event OnDoCityHideNetPlayer CityHideNetPlayer;

    public delegate void OnAlchemy(int money);
    public event OnAlchemy Alchemy;

    public delegate void OnGetRandomName(string name);
    public event OnGetRandomName GetRandomName;

    public delegate void OnGetSlotMachineState(S2CSlotMachineStatus state);
    public event OnGetSlotMachineState GetSlotMachineState;

    /// <summary>
    /// The five hang events share one parameter list, and DoHangBegin, DoHangCancel, DoHangAction,
    /// DoHangAccelerate and DoHangOfflineAction pass their arguments through to them unchanged.
    /// </summary>
    public delegate void OnHangBegin(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster);
    public event OnHangBegin HangBegin;

    public delegate void OnHangCancel(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster);
    public event OnHangCancel HangCancel;

    public delegate void OnHangAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster);
    public event OnHangAction HangAction;

    public delegate void OnHangAccelerate(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster);
    public event OnHangAccelerate HangAccelerate;

    public delegate void OnHangOfflineAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster);
    public event OnHangOfflineAction HangOfflineAction;

    /// <summary>
    /// Raised only through NotifyOffLineExp. DoOffLineExp calls it at once when the city scene is
    /// awake; otherwise HandleEnterGameHall calls it later with the parked value.
    /// </summary>
    public delegate void OnOfflineExp(long exp);
    public event OnOfflineExp OfflineExp;

    /// <summary>
    /// Receives the changed entry's type cast to DayCountEnum. It is raised even when no stored
    /// entry had that type.
    /// </summary>
    public delegate void OnDayCountUpdate(DayCountEnum daycount);
    public event OnDayCountUpdate DayCountUpdate;

    public delegate void OnDayCountReset();
    public event OnDayCountReset DayCountReset;

    public delegate void OnDataCountUpdate(DataCountEnum data);
    public event OnDataCountUpdate DataCountUpdate;

    public delegate void OnSlotMachineStart(List<int> slots, PBAward award);
    public event OnSlotMachineStart SlotMachineStart;

    public delegate void OnSlotMachineNewOper(int slot, int op);
    public event OnSlotMachineNewOper SlotMachineNewOper;

    public delegate void OnSlotMachineNewAward(int awardType, long awardValue, int addCount);
    public event OnSlotMachineNewAward SlotMachineNewAward;

    public delegate void OnSpriteStirpsResp();
    public event OnSpriteStirpsResp SpriteStirpsResp;

    public delegate void OnSpriteFeedResp();
    public event OnSpriteFeedResp SpriteFeedResp;

    public delegate void OnSpriteAdvanceResp(int spriteid);
    public event OnSpriteAdvanceResp SpriteAdvanceResp;

    public delegate void OnSpriteAdvanceProResp();
    public event OnSpriteAdvanceProResp SpriteAdvanceProResp;

    public delegate void OnSelectGemEquip(CItem item);
    public event OnSelectGemEquip SelectGemEquip;

    public delegate void OnGemMerge();
    public event OnGemMerge GemMerge;
    public delegate void OnGemMakeSlot(long itemid, int slot);
    public event OnGemMakeSlot GemMakeSlot;
    public delegate void OnGemEmbed(long eqipid, long iemid, int slot);
    public event OnGemEmbed GemEmbed;
    public delegate void OnGemUnLoad(long eqipid, int slot);
    public event OnGemUnLoad GemUnLoad;

    public delegate void OnUpdateStarPro();
    public event OnUpdateStarPro UpdateStarPro;
    public delegate void OnUpdateRuneStone();
    public event OnUpdateRuneStone UpdateRuneStone;
    public delegate void OnUpdateRuneOpenSize();
    public event OnUpdateRuneOpenSize UpdateRuneOpenSize;
    /// <summary>
    /// Declared with a default flag of 0, matching the default of DoRuneUpdate, which passes its
    /// flag through.
    /// </summary>
    public delegate void OnRuneUpdate(int flag = 0);
    public event OnRuneUpdate RuneUpdate;
    public delegate void OnRuneXiLian(CItem item, Enum_XiLianType type);
    public event OnRuneXiLian RuneXiLian;
    public delegate void OnRuneHeritage(CItem item);
    public event OnRuneHeritage RuneHeritage;
    
    public delegate void OnBtnEnable();
    public event OnBtnEnable BtnEnable;

	public delegate void OnTipsBtnBuySuccess();
	public event OnTipsBtnBuySuccess TipsBtnBuySuccess;

	public delegate void OnAwardVipGain(int lv);
	public event OnAwardVipGain AwardVipGain;

    public delegate void OnSkillUnload(int skillId);
    public event OnSkillUnload SkillUnload;

    public delegate void OnSetFriendList();
    public event OnSetFriendList SetFriendList;

    public delegate void OnSetPlayerBasicInfo(PlayerBasicInfoForShow playerInfo);
    public event OnSetPlayerBasicInfo SetPlayerBasicInfo;

    public delegate void OnRefreshFriendData();
    public event OnRefreshFriendData RefreshFriendData;

    public delegate void OnSetFriendDetial(S2CFriendDetail detial);
    public event OnSetFriendDetial SetFriendDetial;

    public delegate void OnShowFriendDetial(PlayerBasicInfoForShow playerInfo, S2CFriendDetail detial);
    public event OnShowFriendDetial ShowFriendDetial;

    public delegate void OnFriendBroadCast();
    public event OnFriendBroadCast FriendBroadCast;

    public delegate void OnGangShopDataGet();
    public event OnGangShopDataGet GangShopDataGet;

    public delegate void OnGangShopCharge(int pos);
    public event OnGangShopCharge GangShopCharge;

    public delegate void OnPvPRank(int rank);
    public event OnPvPRank PvPRank;

    public delegate void OnDailyAwardDraw(int type);
    public event OnDailyAwardDraw DailyAwardDraw;

    public delegate void OnGangGet();
    public event OnGangGet GangGet;

    public delegate void OnGangMemberList();
    public event OnGangMemberList GangMemberList;

    public delegate void OnGangRefreshDonateList();
    public event OnGangRefreshDonateList GangRefreshDonateList;

    public delegate void OnGangRefreshMemberList();
    public event OnGangRefreshMemberList GangRefreshMemberList;

    public delegate void OnGangRefreshBasicInfo();
    public event OnGangRefreshBasicInfo GangRefreshBasicInfo;

    public delegate void OnRefreshGangList();
    public event OnRefreshGangList RefreshGangList;

    public delegate void OnGangList();
    public event OnGangList GangList;

    public delegate void OnGangMessageList();
    public event OnGangMessageList GangMessageList;

    public delegate void OnGangApplyJoin();
    public event OnGangApplyJoin GangApplyJoin;

    public delegate void OnGangEnterPray();
    public event OnGangEnterPray EnterPray;

    public delegate void OnGangRefreshPrayList();
    public event OnGangRefreshPrayList RefreshPrayList;

    public delegate void OnGangRefreshBuildingList();
    public event OnGangRefreshBuildingList RefreshBuildingList;

    public delegate void OnGangUpgradeBuilding(int buildingCategory);
    public event OnGangUpgradeBuilding UpgradeGangBuilding;

    public delegate void OnGangUpgradeSkill(int skillid);
    public event OnGangUpgradeSkill UpgradeGangSkill;

    public delegate void OnGangAEnterShop();
    public event OnGangAEnterShop EnterGangShop;

    public delegate void OnGangEnterBuinding();
    public event OnGangEnterBuinding EnterGangBuilding;

    public delegate void OnGangRejectJoin();
    public event OnGangRejectJoin GangRejectJoin;

    public delegate void OnGangEnterContriBute();
    public event OnGangEnterContriBute GangEnterContriBute;

    public delegate void OnAwardFranchiseGain();
    public event OnAwardFranchiseGain AwardFranchiseGain;

    public delegate void OnGangDonateSuccess();
    public event OnGangDonateSuccess GangDonateSuccess;

    public delegate void OnGangPraySuccess();
    public event OnGangPraySuccess GangPraySuccess;

    public delegate void OnGangMyrContriChange();
    public event OnGangMyrContriChange GangMyContriChange;

    public delegate void OnGangMainBtnInfoRefresh();
    public event OnGangMainBtnInfoRefresh GangMainBtnInfoRefresh;

    public delegate void OnActivityChangeState(PlayerAttr attr);
    public event OnActivityChangeState ActivityChangeState;

    public delegate void OnActivityStart(int activityID);
    public event OnActivityStart ActivityStart;

    public delegate void OnActivityEnd(int activityID);
    public event OnActivityEnd ActivityEnd;

    public delegate void OnBuySceneCount();
    public event OnBuySceneCount BuySceneCount;

    public delegate void OnCloseFriendMenu();
    public event OnCloseFriendMenu CloseFriendMenu;

    public delegate void OnLoginInOtherPlace();
    public event OnLoginInOtherPlace LoginInOtherPlace;

    public delegate void OnVersionChange();
    public event OnVersionChange VersionChange;

    public delegate void OnRoomPingNotify(long roleid, int time);
    public event OnRoomPingNotify RoomPingNotify;

    public delegate void OnBindSuccess();
    public event OnBindSuccess BindSuccess;

    public delegate void OnSetHp(int count);
    public event OnSetHp SetHp;

    public delegate void OnMoveBoat(int pos, int boultNum, int awardValue, int hp, int buff, int buffAward, int endBatch);
    public event OnMoveBoat MoveBoat;

    public delegate void OnPveRankList(S2CRankListWithRoleData data);
    public event OnPveRankList PveRankList;

    public delegate void OnBattleStarAward(int battleId, List<PBAward> awardList);
    public event OnBattleStarAward BattleStarAward;

    public delegate void OnEnterStoreHouse(bool buff, int life, int room, int recovery);
    public event OnEnterStoreHouse EnterStoreHouse;

    public delegate void OnCheckAwardStatus(int number);
    public event OnCheckAwardStatus CheckAwardStatus;

    public delegate void OnChangePwdSuccess();
    public event OnChangePwdSuccess ChangePwdSuccess;

    public delegate void OnConnectServerOk();
    public event OnConnectServerOk ConnectServerOk;

    public delegate void OnSerialCodeGain(long activityId, string itemCode, int itemNum);
    public event OnSerialCodeGain SerialCodeGain;

    public delegate void OnCompensationGain(long activityId, string itemCode, int itemNum);
    public event OnCompensationGain CompensationGain;

    public delegate void OnCompensationQuery(List<S2CActivityItemQueryResult> results);
    public event OnCompensationQuery CompensationQuery;

    public delegate void OnChargeAwardGain(long activityId, string itemCode, int itemNum);
    public event OnChargeAwardGain ChargeAwardGain;

    public delegate void OnChargeAwardQuery(List<S2CActivityItemQueryResult> results);
    public event OnChargeAwardQuery ChargeAwardQuery;

    /// <summary>
    /// DoPveRankState stores state.int_value in m_PveRankState before raising this event.
    /// </summary>
    public delegate void OnPveRankState(PBInt state);
    public event OnPveRankState PveRankState;

    //银行
    public delegate void OnBankBalance(int number);
    public event OnBankBalance BankBalance;

    public delegate void OnBankDraw();
    public event OnBankDraw BankDraw;

    public delegate void OnAccountLogin(bool bo);
    public event OnAccountLogin AccountLogin;

    public delegate void OnTotalCharge();
    public event OnTotalCharge TotalCharge;

    //slot机2
    public delegate void OnTigerStopRoll();
    public event OnTigerStopRoll TigerStopRoll;

	public delegate void OnGetAuthurMapLog(List<S2CAuthurMapAward> awards);
    public event OnGetAuthurMapLog GetAuthurMapLog;

	public delegate void OnGetAuthurMapSumLog(List<S2CAuthurMapAward> awards);
    public event OnGetAuthurMapSumLog GetAuthurMapSumLog;

    //盟战
    public delegate void OnGangBattleEnter();
    public event OnGangBattleEnter GangBattleEnter;

    public delegate void OnGangBattleEnterNotify();
    public event OnGangBattleEnterNotify GangBattleEnterNotify;

    public delegate void OnGangBattleQuitNotify(long sesid);
    public event OnGangBattleQuitNotify GangBattleQuitNotify;

    public delegate void OnGangBattleState(PlayerAttr player);
    public event OnGangBattleState GangBattleState;

    public delegate void OnGangBattlePvpEnd();
    public event OnGangBattlePvpEnd GangBattlePvpEnd;

    public delegate void OnGangBattlePlayerList(S2CGangBattlePlayerList list);
    public event OnGangBattlePlayerList GangBattlePlayerList;

    public delegate void OnGangBattleKillOffPlayer(PBLong roleid);
    public event OnGangBattleKillOffPlayer GangBattleKillOffPlayer;

    public delegate void OnGangBattleFight();
    public event OnGangBattleFight GangBattleFight;

    public delegate void OnGangBattleFightCountDown();
    public event OnGangBattleFightCountDown GangBattleFightCountDown;

    public delegate void OnGangBattleAward();
    public event OnGangBattleAward GangBattleAward;

    //slot机3（vip单抽功能）
    public delegate void OnVipSingleStart(int awardType, long awardCount, bool isContinue);
    public event OnVipSingleStart VipSingleStart;

    public delegate void OnTigerLog(List<S2CSlotAward> awards);
    public event OnTigerLog TigerLog;

    public delegate void OnAutoRideStart();
    public event OnAutoRideStart AutoRideStart;

    public delegate void OnAutoRideEnd(List<S2CAuthurMapAward> awards);
    public event OnAutoRideEnd AutoRideEnd;

    public delegate void OnAutoBtnOpen(bool isOpen);
    public event OnAutoBtnOpen AutoBtnOpen;

    //商城分页
    public delegate void OnOpenShop(int type);
    public event OnOpenShop OpenShop;

    //星座进阶
    public delegate void OnStarUpgrade(PBStar data);
    public event OnStarUpgrade StarUpgrade;

    //付费订单
    public delegate void OnChargeOrder(string order);
    public event OnChargeOrder ChargeOrder;

    public delegate void OnCharge360(string order);
    public event OnCharge360 Charge360;

    //盟战占领
    public delegate void OnGangTerritoryEnter(S2CGangBattleTerritoryList data);
    public event OnGangTerritoryEnter GangTerritoryEnter;

    public delegate void OnGangTerritoryChange(S2CGangBattleTerritory data);
    public event OnGangTerritoryChange GangTerritoryChange;

    public delegate void OnGangTerritoryGetAward();
    public event OnGangTerritoryGetAward GangTerritoryGetAward;

    public delegate void OnGangBattleBid(PBGangBattleTerritoryBid data);
    public event OnGangBattleBid GangBattleBid;

    public delegate void OnGangBattleSupport(PBGangBattleTerritorySupport data);
    public event OnGangBattleSupport GangBattleSupport;

    public delegate void OnGetGangSupportAward();
    public event OnGetGangSupportAward GetGangSupportAward;

    //附魂
    public delegate void OnEquipGhost(bool flag);
    public event OnEquipGhost EquipGhost;

    public delegate void OnSelectedGhost(List<long> itemIds);
    public event OnSelectedGhost SelectedGhost;

    public delegate void OnGhostMerge();
    public event OnGhostMerge GhostMerge;

    public delegate void OnGhostFastTameStop();
    public event OnGhostFastTameStop GhostFastTameStop;

    //附魂系统1期
    public delegate void OnSoulGetContract();
    public event OnSoulGetContract SoulGetContract;

    public delegate void OnSoulRefresh();
    public event OnSoulRefresh SoulRefresh;

    public delegate void OnSoulSelect(int pos);
    public event OnSoulSelect SoulSelect;

    public delegate void OnSoulDelete(int pos);
    public event OnSoulDelete SoulDelete;

    public delegate void OnSoulChallenge(int monster);
    public event OnSoulChallenge SoulChallenge;

    public delegate void OnSoulDirectGet(int monster);
    public event OnSoulDirectGet SoulDirectGet;

    public delegate void OnSoulChallengeWin(int win, int monsterid);
    public event OnSoulChallengeWin SoulChallengeWin;

    //附魂系统2期
    public delegate void OnGhostAccretaAward(S2CSoulPossess data);
    public event OnGhostAccretaAward GhostAccretaAward;

    public delegate void OnGhostOperateSuccess();
    public event OnGhostOperateSuccess GhostOperateSuccess;

    //冒险商店
    public delegate void OnLimitMarketOpen(int type);
    public event OnLimitMarketOpen LimitMarketOpen;

    public delegate void OnSetLimitmarketData(S2COffshopShow data);
    public event OnSetLimitmarketData SetLimitmarketData;

	public delegate void OnLimitMarketBuy(int index);
	public event OnLimitMarketBuy LimitMarketBuy;

    //抽奖商城开关
    public delegate void OnOpenMarketBtn(int data);
    /// <summary>
    /// DoOpenMarketBtn and DoHideMarketBtn update m_OpenMarketBtn before raising these two events,
    /// so the set always reflects every open and hide already announced.
    /// </summary>
    public event OnOpenMarketBtn OpenMarketBtn;

    public delegate void OnHideMarketBtn(int data);
    public event OnHideMarketBtn HideMarketBtn;

    //抽奖商城数据
    public delegate void OnOpenLotteryMarket(S2CAwardshopShow data);
    public event OnOpenLotteryMarket OpenLotteryMarket;

    public delegate void OnBuyLotteryMarket(S2CAwardshopAward data);
    public event OnBuyLotteryMarket BuyLotteryMarket;

    public delegate void OnGetServerTimeStamp(int time);
    public event OnGetServerTimeStamp GetServerTimeStamp;

    //gift
    public delegate void OnBuyGift();
    public event OnBuyGift BuyGift;

    public delegate void OnGetGift(S2CGiftGet data);
    public event OnGetGift GetGift;

    //kakao
    public delegate void OnKakaoInviteInit(S2CKoreaSnsSendList data);
    public event OnKakaoInviteInit KakaoInviteInit;

    public delegate void OnKakaoInviteAward(S2CKoreaSnsAward data);
    public event OnKakaoInviteAward KakaoInviteAward;

    public delegate void OnClearRole();
    public event OnClearRole ClearRole;

    /// <summary>
    /// Raised by DoDisConnect. ClientListenNetWork also raises it when the link drops or a connect
    /// attempt fails outside the Init state.
    /// </summary>
    public delegate void OnDisconnect();
    public event OnDisconnect NetDisconnect;

    /// <summary>
    /// Raised by ClientListenNetWork for every network state it does not treat as a disconnect or
    /// failed connect outside Init.
    /// </summary>
    public delegate void OnReleaseServerBtn();
    public event OnReleaseServerBtn ReleaseServerBtn;

    public delegate void OnPrestigeChanged(int prestige);
    public event OnPrestigeChanged PrestigeChanged;
    #endregion
	/// <summary>
	/// Plain wrapper over m_BundleManager, which starts null and in this class is written only
	/// through this setter.
	/// </summary>
	public BundleManager BundleManager { 
		get {
			return this.m_BundleManager;
		}
		set{
			this.m_BundleManager = value;
		}
	}
    // 是否显示活动礼包动画
    private bool isShowGiftInfo = true;
    /// <summary>
    /// Reads true only while the flag is set and the current time lies inside the GameDefine
    /// activity window. Clearing the flag through the setter hides the gift info whatever the time.
    /// </summary>
    public bool ShowGiftInfo { 
        get {
            if (isShowGiftInfo)
                return GameDefine.AtTime(GameDefine.ActivityBeginTime, GameDefine.ActivityEndTime);

            return false;
        } 
        set { isShowGiftInfo = value; } 
    }

    /// <summary>
    /// Creates the Logger on first read, passing false to its constructor, and returns that same
    /// object on every later read.
    /// </summary>
    public Logger logfile
    {
        get
        {
            if (mLogger == null)
                mLogger = new Logger(false);
            return mLogger;
        }
    }

    /// <summary>
    /// Returns the present manager current at the time of the call. ClearLogicData replaces it, so
    /// a reference cached earlier points to the old object after a reset.
    /// </summary>
    public static PresentManager PresentMgr
    {
        get { return instance.m_PresentManager; }
    }

    #region method

    /// <summary>
    /// Does no work. Setup happens in Init and InitData, which callers invoke explicitly.
    /// </summary>
    public Client()
    {
    }

	public string updateInfo=string.Empty;

    public string giftInfo = string.Empty;

    /// <summary>
    /// True while UpdatePingServer waits to send the next keep-alive, false while a sent ping is
    /// waiting for its answer.
    /// </summary>
    private bool mStartCount = true;
    /// <summary>
    /// Seconds UpdatePingServer waits for a ping answer before it counts a bad round and resends.
    /// </summary>
    private int sTimeOut =30;
    /// <summary>
    /// Replaced as a whole by DoDayCountReset, patched per type by DoDayCountUpdate and read by
    /// QueryDayCountByType.
    /// </summary>
    public List<PBDayCount> m_DayCountList = new List<PBDayCount>();
    /// <summary>
    /// Patched by DoUpdateDataCount and read by QueryDataCountByEnum. This class never adds
    /// entries, so both see only what outside code has placed here.
    /// </summary>
    public List<PBCount> mDataCountList = new List<PBCount>();

    /// <summary>
    /// ClearLogicData sets this to null, so after a reset it stays null until it is assigned again.
    /// </summary>
    public List<PBCount> m_HeroDayCountList = new List<PBCount>();
    #region init

    /// <summary>
    /// Runs the one-time setup. The client config, text table and system config load first; then
    /// the message handler and ClientListenNetWork are registered with the network layer. Later
    /// calls skip all of this and return true.
    /// </summary>
    public bool Init()
    {
        if (!m_nInited)
        {
            Singleton<CClientConfig>.Instance.Init();
            Singleton<CDataMgr>.Instance.InitText();
            systemConfig.Init();
            m_NetWorkGlobal.RegisterHandleMessageClient(m_ClientHandle);
            // ClientListenNetWork becomes the callback for the connect, disconnect and failure
            // states reported by the network layer.
            m_NetWorkGlobal.RegisterNetWorkStateLister(new dNetWorkStateCallBack(ClientListenNetWork));
            m_nInited = true;
        }

        return m_nInited;
    }

    /// <summary>
    /// Maps a profession code to a player number in a fixed order that is not the identity: 0 gives
    /// 1, 2 gives 2, 1 gives 3 and 3 gives 4. Any other code, including negatives, gives 0.
    /// </summary>
    public static int GetPlayerByProfession(int profession)
    {
        // 0 角斗士    2 影舞者    1 魔法师    3 圣骑士
        switch (profession)
        {
            case 0:
                return 1;
            case 2:
                return 2;
            case 1:
                return 3;
            case 3:
                return 4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Loads the data tables, then clears all per-role data, so the managers built anew read the
    /// loaded tables (the VIP manager its level 0 row). The guide manager is cleared before it is
    /// re-initialised so old guide progress does not carry over.
    /// </summary>
    public void InitData()
    {
        Singleton<CXmlDataMgr>.Instance.Init();
        Singleton<CDataMgr>.Instance.Init();
        ClearLogicData();
        // These Init calls must come after ClearLogicData, because it replaces m_Achi, m_TowerMgr,
        // m_GangCity and m_ActivityManager with new objects. Initialising them earlier would set
        // up objects that are then discarded. The other managers get no explicit Init here.
        m_Achi.Init();
        m_TowerMgr.Init();
        m_GangCity.Init();
        m_ActivityManager.Init();

        m_GuideMgr.Clear();
        m_GuideMgr.Init();
    }

    /// <summary>
    /// Resets role-scoped state. The role list and current role become null, lists are emptied, and
    /// most managers are replaced with new instances rather than cleared, so code still holding an
    /// old manager keeps its old data. Objects created once for the Client survive: the network
    /// layer, the message handler, the client info (cleared in place), the guide manager and the
    /// gang shop list.
    /// </summary>
    public void ClearLogicData()
    {
        Debug.Log("clearlogic data");
        // RoleList and ClientRole read null after this until server data sets them again.
        m_RoleList = null;
        m_ClientInfoData.clear();
        m_CurrentRoleInfo = null;
        m_HeroDayCountList = null;
        // The gang shop list is cleared in place, so a list obtained earlier from GangShopList
        // stays the same object.
        m_GangShopItemList.Clear();
        m_Items = new CItemCollector();
        m_Inventory = new CInventory();
        m_CurrentBattle = new BattleAttibute();
        m_cdGroup = new SystemCD2();
        treasure = new TreasureMarketManager();
        m_BattleMgr = new BattleManager();
        m_CurrentScene = new SceneAttibute();
        m_SkillList = new SkillList();
        m_FairMgr = new FairyManager();
        m_AngelMgr = new AngelSystemManger();
        m_StarMgr = new StarSystemManager();
        m_GemStoneMgr = new GemStoneManager();
        m_RuneMgr = new RuneManagerSystem();
        m_TowerMgr = new TowerManager();
        m_ActivityManager = new ActivityManager();
        m_GangSystem = new GangSystemManager();
        m_SoulManager = new SoulSystemManager();
        m_GangCity = new GangCityManager();
        trade20 = new Trade20Manager();
        // These two assignments go through the static setters, which write the FriendManager and
        // GangManager fields of the shared instance.
        FriendList = new CFriendManager();
        gangManager = new GangManager();
        m_QuestMgr = new QuestManager();
        m_VipMgr = new VipManager();
        m_GhostManager = new GhostManager();
        m_PresentManager = new PresentManager();
        m_PVP = new PVP();
        chatList.Clear();
        m_CurrentRanks.Clear();
        chatGM = string.Empty;
        chatSpeed = new ChatSpeed();
        m_Achi = new AchiMgr();
        // These static counters are reset here because, not being instance fields, they would
        // otherwise carry over to the next role.
        RedDiamond = 0;
        BlueDiamond = 0;
        awardNumber = 0;
        // Also resets the chat UI's message effect through ChatMain.
        ChatMain.ClearMessageEffect();
        // Empties the set of open market buttons that DoOpenMarketBtn and DoHideMarketBtn
        // maintain.
        m_OpenMarketBtn.Clear();
    }

    #endregion

    #region clientdata method
    /// <summary>
    /// Static cache of audio clips by name, read by GetAudioClip. Nothing in this class fills it.
    /// </summary>
    [HideInInspector]
    public static Dictionary<string, AudioClip> AudioClips;
    /// <summary>
    /// Runs when the garbage collector finalises a Client. It empties and drops the static clip
    /// cache, which belongs to the class rather than to any one instance.
    /// </summary>
    ~Client()
    {
        if (AudioClips != null)
        {
            AudioClips.Clear();
            AudioClips = null;
        }
    }

    /// <summary>
    /// Loads the version text through DataLoader, parses it with GameVersion.AnalyseVersion and
    /// stores the result. When the asset is missing, the method returns early and m_GameVersion
    /// keeps its previous value.
    /// </summary>
    public void GetGameVersion()
    {
        TextAsset text = Singleton<DataLoader>.Instance.Load("Data/version") as TextAsset;
        if (text == null)
        {
            new System.Exception("need version file!");
            return;
        }

        GameVersion gameVer = GameVersion.AnalyseVersion(text.text);
        m_GameVersion = gameVer;

        //! 这里为保证version这个文件每次重新读取
        Resources.UnloadAsset(text);
    }
    /// <summary>
    /// Per-frame pump. It runs the network layer and the client info first, then cooldowns, then
    /// the keep-alive check. Cooldowns tick only while IsGaming, meaning outside the Init and
    /// reconnect states.
    /// </summary>
    public void Update()
    {
        m_NetWorkGlobal.Update();
        m_ClientInfoData.Update();
        if(IsGaming())
        {
            if (m_cdGroup != null)
            {
                m_cdGroup.Update();
            }
        }
        UpdatePingServer();
    }

    /// <summary>
    /// Daily alchemy limit, written by DoAlchemy and DoAlchemyReset.
    /// </summary>
    public int MaxAlchemyCountOfDay
    {
        get { return m_MaxAlchemyCountOfDay; }
        set { m_MaxAlchemyCountOfDay = value; }
    }

    /// <summary>
    /// Alchemy uses so far today, written together with the limit by DoAlchemy and DoAlchemyReset.
    /// </summary>
    public int CurAlchemyCountOfDay
    {
        get { return m_CurAlchemyCountOfDay; }
        set { m_CurAlchemyCountOfDay = value; }
    }

    /// <summary>
    /// Runs only while connected. In the idle phase it adds frame time to mTimeCount and pings once
    /// 5 seconds pass; SendPing then switches to the waiting phase, where mPingTimgCount grows
    /// until getPing resets everything. Each 30-second wait without an answer counts a bad round
    /// and resends. Example: a ping goes out at 5 s with no answer; at 35 s sBadtime is 1 and the
    /// ping is resent; at 65 s sBadtime is 2 and the reconnect prompt appears.
    /// </summary>
    private void UpdatePingServer()
    {
        if (NetWork.IsConnected())
        {
            if (mStartCount)
            {
                mTimeCount += Time.deltaTime;
                // Five seconds of idle time separate an answer from the next ping.
                if (mTimeCount >= 5) SendPing();
            }
            else
            {
                mPingTimgCount += Time.deltaTime;
                if (mPingTimgCount >= sTimeOut)
                {
                    ++sBadtime;
                    // The prompt appears only when the count is exactly 2, so a third or later
                    // timeout resends without opening another box. getPing and exittologin reset
                    // the count.
                    if (sBadtime == 2)
                    {
                        //断线提示语
                        if (CurrentState != EClientState.E_CS_Init)
                        {
                            // Single-button box attached to the object named Camera. Its button
                            // calls exittologin.
                            MessageBox mb = new MessageBox();
                            mb.ShowSingleBtn(InnerLocalization.Instance.GetLocalizationText("ConnectError1") + "!", GameObject.Find("Camera"),
                            new MessageBox.OnOK(exittologin), InnerLocalization.Instance.GetLocalizationText("Retry"));
                        }
                    }

                    // Zeroing the wait timer before resending means the next timeout is measured
                    // from this resend.
                    mPingTimgCount = 0;
                    SendPing();
                }
            }
        }
    }

    /// <summary>
    /// Button handler of the disconnect prompt. It clears the bad-round count and both timers and
    /// returns to the idle ping phase before leaving for the login scene, so the next session
    /// starts with fresh ping state. From the hall it loads the login scene directly; from any
    /// other state it goes through the loading scene.
    /// </summary>
    private void exittologin()
    {
        sBadtime = 0;
        mTimeCount = mPingTimgCount = 0;
        mStartCount = true;

        if (CurrentState == EClientState.E_CS_Hall)
        {
            LoadLevel("LoginUI", EClientState.E_CS_Login);
        }
        else
        {
            AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
    }

    /// <summary>
    /// Sends the keep-alive, zeroes the idle timer and enters the waiting phase. mPingTimgCount is
    /// not touched here; getPing and the timeout branch reset it.
    /// </summary>
    private void SendPing()
    {
        CClientSendMessage.SendPing();
        mTimeCount = 0;
        mStartCount = false;
    }
    /// <summary>
    /// Handles the answer to the keep-alive. It folds the measured wait into mLastPingTime as the
    /// mean of the old value and the new sample in milliseconds, then resets both timers and the
    /// bad-round count and returns to the idle phase. Example: an old value of 100 and an answer
    /// after 0.3 s give (100 + 300) / 2 = 200.
    /// </summary>
    public void getPing(long x,long y)
    {
        // Integer division truncates, so averaging 101 and 300 gives 200.
        mLastPingTime = (mLastPingTime + (int)(mPingTimgCount * 1000)) / 2;
        mPingTimgCount = 0.0f;
        mTimeCount = 0.0f;
        mStartCount= true;
        sBadtime = 0;
    }
    /// <summary>
    /// Smoothed round trip in milliseconds. Because it starts at 0, the first sample counts half: a
    /// first answer after 300 ms reads as 150.
    /// </summary>
    public int netPing
    {
        get { return mLastPingTime; }
    }

    /// <summary>
    /// Static route to the shared instance's network layer, used by the ping logic, QuitGame and
    /// DoClearRole.
    /// </summary>
    public static CNetWorkGlobal NetWork
    {
        get { return Singleton<Client>.Instance.m_NetWorkGlobal; }
    }

    public CClientInfo Info
    {
        get { return m_ClientInfoData; }
    }

    /// <summary>
    /// The static accessors from here on read the shared instance's current field on each call. For
    /// fields that ClearLogicData replaces, a caller that caches the returned object keeps the old
    /// one after a reset.
    /// </summary>
    public static CItemCollector ItemCollector
    {
        get { return Singleton<Client>.Instance.m_Items; }
    }

    public static CInventory Inventory
    {
        get { return Singleton<Client>.Instance.m_Inventory; }
    }

    public static BattleAttibute RoleBattle
    {
        get { return Singleton<Client>.Instance.m_CurrentBattle; }
    }

    public static SystemCD2 SysCDGroup
    {
        get { return Singleton<Client>.Instance.m_cdGroup; }
    }

    public static SkillList RoleSkills
    {
        get { return Singleton<Client>.Instance.m_SkillList; }
    }

    public static QuestManager QuestMgr
    {
        get { return Singleton<Client>.Instance.m_QuestMgr; }
    }
    public static VipManager VipMgr
    {
        get { return Singleton<Client>.Instance.m_VipMgr; }
    }

    public static AchiMgr AchiMgr
    {
        get { return Singleton<Client>.Instance.m_Achi; }
    }
    /// <summary>
    /// DoSpriteStirpsResp and the other sprite Do methods call into this manager before raising
    /// their events.
    /// </summary>
    public static FairyManager FairyMgr
    {
        get { return instance.m_FairMgr; }
    }

    public static AngelSystemManger AngelMgr
    {
        get { return instance.m_AngelMgr; }
    }

    public static StarSystemManager StarMgr
    {
        get { return instance.m_StarMgr; }
    }
    public static GemStoneManager GemStoneMgr
    {
        get { return instance.m_GemStoneMgr; }
    }
    public static RuneManagerSystem RuneMgr
    {
        get { return instance.m_RuneMgr; }
    }
    public static TowerManager TowerMgr
    {
        get { return instance.m_TowerMgr; }
    }
    public static ActivityManager ActivityMgr
    {
        get { return instance.m_ActivityManager; }
    }
    public static SoulSystemManager SoulManager
    {
        get { return instance.m_SoulManager; }
    }

    public static GangSystemManager GangMgr
    {
        get { return instance.m_GangSystem; }
    }

    public static GangCityManager GangCityMgr
    {
        get { return instance.m_GangCity; }
    }

    public static GhostManager GhostMar
    {
        get { return instance.m_GhostManager; }
    }

    /// <summary>
    /// Converts server time in ticks since 1970 to milliseconds. A .NET tick is 100 ns, so dividing
    /// by 10,000 gives ms; for example, 25,000 ticks become 2 after integer division.
    /// </summary>
    public static long GetServerTimeMills()
	{
		return Singleton<Client>.Instance.Info.ServerTime.GetServerTimeTicks1970()/10000;
	}

    /// <summary>
    /// True while the current role's money is strictly below CPlayerConfig.MaxCoin, and false at
    /// exactly MaxCoin. It reads ClientRole, so a current role must be set.
    /// </summary>
    public bool IsMoneyNotLimited()
    {
        return (ClientRole.money < CPlayerConfig.MaxCoin);
    }


    /// <summary>
    /// Returns null when the static cache was never set or has no clip under that name, so callers
    /// must handle a missing clip.
    /// </summary>
    public static AudioClip GetAudioClip(string name)
    {
        if (AudioClips != null && AudioClips.ContainsKey(name))
        {
            return AudioClips[name];
        }
        return null;
    }

    /// <summary>
    /// Network state callback registered in Init. A disconnect outside Init switches to the
    /// reconnect state, which also makes IsGaming false, and raises NetDisconnect; a failed connect
    /// outside Init raises NetDisconnect without changing state. Every other state, and a
    /// disconnect or failure reported while still in Init, releases the server button and shows a
    /// centre tip in colour 2 whose text depends on the server time.
    /// </summary>
    void ClientListenNetWork(EClientNetWorkState a_eState, string ip, UInt16 port)
    {
        Debug.Log(String.Format("NetWork_Error:{0}[{1}:{2:d}]", a_eState, ip, port));
        //if断线，回到登陆界面
        if (EClientNetWorkState.E_CNWS_ON_DISCONNECTED == a_eState && CurrentState != EClientState.E_CS_Init)
        {
            // The previous state is not copied to m_LastState here, so LastState still reports the
            // state before the last scene load.
            m_CurrentState = EClientState.E_CS_Reconect;
            NetDisconnect.Invoke();
        }
        else if (EClientNetWorkState.E_CNWS_ON_CONNECTED_FAILED == a_eState && CurrentState != EClientState.E_CS_Init)
        {
            NetDisconnect.Invoke();
        }
        else
        {
            if(ReleaseServerBtn!=null)
                 ReleaseServerBtn.Invoke();
            DateTime nowtime = Singleton<Client>.Instance.Info.ServerTime.GetServerTimeChina();
            DateTime Staart = new DateTime(2013, 1, 25, 14, 0, 0);

            // Compares the server time with the fixed reference moment built just above. Before
            // that moment the tip uses ConnectError2; from that moment on it uses ConnectError1.
            long time = nowtime.Ticks - Staart.Ticks;
            if (time < 0)
            {
                DoTishiCentre(0, InnerLocalization.Instance.GetLocalizationText("ConnectError2"), 2);
            }
            else
            {
                DoTishiCentre(0, InnerLocalization.Instance.GetLocalizationText("ConnectError1"), 2);
            }
        }
    }
    #endregion

    #region clientdata - role
    public static List<PBRoleSummary> RoleList
    {
        // Null after ClearLogicData until it is assigned again through this setter.
        get { return Singleton<Client>.Instance.m_RoleList; }
        set { Singleton<Client>.Instance.m_RoleList = value; }
    }
    /// <summary>
    /// 获得ClientRole实例
    /// </summary>
    public static RoleAttr ClientRole
    {
        set { Singleton<Client>.Instance.m_CurrentRoleInfo = value; }
        get { return Singleton<Client>.Instance.m_CurrentRoleInfo; }
    }
    /// <summary>
    /// 获得当前玩家在榜单中的排名
    /// </summary>
    public static List<PBRank> ClientRanks
    {
        // The setter swaps in the caller's list. ClearLogicData empties whichever list is current
        // at the time.
        set { Singleton<Client>.Instance.m_CurrentRanks = value; }
        get { return Singleton<Client>.Instance.m_CurrentRanks; }
    }
    #endregion

    #region event method

    /// <summary>
    /// The Do methods below share one shape. Each reads the event on the shared instance and
    /// invokes it only when a handler is attached, so raising an event nobody listens to does
    /// nothing.
    /// </summary>
    public static void DoMusicBack(string state)
    {
        if (Singleton<Client>.Instance.MusicBack != null)
            Singleton<Client>.Instance.MusicBack(state);
    }

    public static void DoMusicEffect(float val)
    {
        if (Singleton<Client>.Instance.MusicEffect != null)
            Singleton<Client>.Instance.MusicEffect(val);
    }

    // fire
    public static void DoLogin()
    {
        if (Singleton<Client>.Instance.Login != null)
            Singleton<Client>.Instance.Login();
    }

    /// <summary>
    /// 处理支付平台是否登录成功的委托事件
    /// </summary>
    /// <param name="bo">bool 返回是否登录支付平台成功</param>
    public static void DoAccountLogin(bool bo)
    {
        if (Singleton<Client>.Instance.AccountLogin != null)
            Singleton<Client>.Instance.AccountLogin(bo);
    }

    // fire
    public static void DoLogout()
    {
        if (Singleton<Client>.Instance.Logout != null)
            Singleton<Client>.Instance.Logout();
    }

    // fire
    public static void DoLoginClose()
    {
        if (Singleton<Client>.Instance.LoginClose != null)
            Singleton<Client>.Instance.LoginClose();
    }

    // fire
    public static void DoLoginSuccess()
    {
        if (Singleton<Client>.Instance.LoginSuccess != null)
            Singleton<Client>.Instance.LoginSuccess();
    }

    // fire
    public static void DoShowDailyQuest()
    {
        if (Singleton<Client>.Instance.ShowDailyQuest != null)
            Singleton<Client>.Instance.ShowDailyQuest();
    }

    // fire
    public static void DoAwardLoginGain()
    {
        if (Singleton<Client>.Instance.AwardLoginGain != null)
            Singleton<Client>.Instance.AwardLoginGain();
    }

    // fire
    public static void DoUINodeShow(string nodeName, bool openFlag)
    {
        if (Singleton<Client>.Instance.UINodeShow != null)
            Singleton<Client>.Instance.UINodeShow(nodeName, openFlag);
    }

    public static void DoPingTimeResp(long time, long serverTime)
    {
        // Only passes the values to listeners. The ping timers that getPing maintains are not
        // touched here.
        if (Singleton<Client>.Instance.PingTimeResp != null)
            Singleton<Client>.Instance.PingTimeResp(time, serverTime);
    }

    // fire
    public static void DoRoleListUpdate(bool init)
    {
        if (Singleton<Client>.Instance.RoleListUpdate != null)
            Singleton<Client>.Instance.RoleListUpdate(init);
    }

    // fire
    public static void DoOpenUI(object parms, string what)
    {
        if (Singleton<Client>.Instance.OpenUI != null)
            Singleton<Client>.Instance.OpenUI(parms, what);
    }

    // fire
    public static void DoTishiCentre(int textid, string text, int color)
    {
        // Colour and text id pass through unchanged. ShowTextComplex sends the row's id and
        // colour, and ClientListenNetWork sends id 0 with colour 2.
        if (Singleton<Client>.Instance.TishiCentreDisplay != null)
            Singleton<Client>.Instance.TishiCentreDisplay(textid, text, color);
    }

    // fire
    public void DoServerError(int errorcode)
    {
        // Unlike its neighbours this is an instance method, yet it still raises the event of the
        // shared instance rather than of the object it is called on.
        if (Singleton<Client>.Instance.ServerError != null)
			Singleton<Client>.Instance.ServerError(errorcode);
    }
    // fire
    public static void DoPrettyTishiCentre(int textid, string text, int color)
    {
        if (Singleton<Client>.Instance.PrettyTishiCentreDisplay != null)
            Singleton<Client>.Instance.PrettyTishiCentreDisplay(textid, text, color);
    }

    // fire
    public static void DoShowText(int channel, string text, int color)
    {
        if (Singleton<Client>.Instance.Chat != null)
            Singleton<Client>.Instance.Chat(channel, text, color);
    }

    // fire
    public static void DoGMNotification(string str)
    {
        // The text is stored in ChatGMMessage before dispatch, so it is kept even when nobody
        // listens. With no GM listener, the message falls back to a pretty centre tip with id 2130
        // and colour 1.
        ChatGMMessage = str;
        if (Singleton<Client>.Instance.GMNotification != null)
            Singleton<Client>.Instance.GMNotification(str);
        else
            DoPrettyTishiCentre(2130, str, 1);
    }

    /// <summary>
    /// GM Notification
    /// </summary>
    /// <param name="str"></param>
    /// <param name="msgID">If msgID = 2130, notification will show in ChatBox too</param>
    public static void DoGMNotification(string str, int msgID)
    {
        // Stores the text the same way as the other overload. Only the fallback differs: it passes
        // msgID on when it equals 2130, and 0 for any other id.
        ChatGMMessage = str;
        if (Singleton<Client>.Instance.GMNotification != null)
            Singleton<Client>.Instance.GMNotification(str);
        else
        {
            if (2130 == msgID)
                DoPrettyTishiCentre(msgID, str, 1);
            else
                DoPrettyTishiCentre(0, str, 1);
        }
    }
    //无错误提示调用者传入对应的text id.
    public static string GetText(int textid)
    {
        // Returns an empty string, not null, when the text table has no row for textid.
        string text = string.Empty;
        WDBSheetLine data = CDataMgr.Text.GetData(textid);
        if (data != null)
        {
            text = data.GetData<string>(CClientTextTableField.m_nText);
        }
        return text;
    }

    /// <summary>
    /// Builds a system-type chat message and appends it to the chat history that Chats exposes. The
    /// colour travels in send_role_id, and the sender name and VIP level are blanked, so code
    /// reading system entries finds the colour in that field.
    /// </summary>
    private void AddSystemMessage(string text, int color)
    {
        S2CChatMessage message = new S2CChatMessage();
        message.message = text;
        message.message_type = S2CChatMessage.ChatMessageType.System;
		message.send_role_id = color;
        message.send_role_name = string.Empty;
        message.send_role_vip = 0;
        Singleton<Client>.Instance.chatList.Add(new ChatCellData(message));
    }
    /// <summary>
    /// Shortcut for ShowTextComplex on channel 0 that discards the formatted text it returns.
    /// </summary>
    public static void ShowSystemText(EClientText text_id, params object[] args)
    {
        ShowTextComplex(0, text_id, args);
    }

    /// <summary>
    /// Records the text in the chat history and also raises Chat on channel 0, so both the stored
    /// list and live listeners receive it.
    /// </summary>
    public static void ShowUniqueSystemText(string text, int color)
    {
        Singleton<Client>.Instance.AddSystemMessage(text, color);
        DoShowText(0, text, color);
    }

    //退出游戏
    public void QuitGame()
    {
		// While connected, it only sends a logout request and does nothing more here. When
		// offline, isUsedDefaultQuiteGame decides between two paths. With the flag set, it loads
		// the login scene, directly from the hall and through the loading scene otherwise. With
		// the flag cleared, it raises Logout for other code to handle.
		if (NetWork.IsConnected())
		{
			CClientSendMessage.SendLogout();
		}
        else
        {
            if (isUsedDefaultQuiteGame)
            {
                if (CurrentState == EClientState.E_CS_Hall)
                {
                    LoadLevel("LoginUI", EClientState.E_CS_Login);
                }
                else
                {
                    AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
                }
            }
            else
            {
                 DoLogout();
            }
        }
    }
    /// <summary>
    /// 判断是否使用默认的方式退出游戏
    /// </summary>
    public bool isUsedDefaultQuiteGame = true;

    //complex msg displaying method
    public static string ShowTextComplex(int channel, EClientText text_id, params object[] args)
    {
        // Looks up the text row, formats its body with args and routes the result by the row's
        // priority flags. Bit(0) sends it to chat on the given channel, and Bit(1) shows a centre
        // tip with the text id. A row with both flags shows in both places; a row with neither is
        // only returned. A missing row or body returns an empty string and raises nothing. If the
        // body has more placeholders than args, string.Format throws.
        WDBSheetLine text_data = CDataMgr.Text.GetData((int)text_id);
        if (text_data != null)
        {
            string textBody = text_data.GetData<string>(CClientTextTableField.m_nText);
            if (textBody != null)
            {
                int priority = text_data.GetData<int>(CClientTextTableField.m_nPriority);
                int color = text_data.GetData<int>(CClientTextTableField.m_nColor);

                string text = string.Format(textBody, args);
                // do chat
                if (GemFormula.CheckBitFlag(GemFormula.Bit(0), priority) != 0)
                    DoShowText(channel, text, color);

                // do tishi centre display
                if (GemFormula.CheckBitFlag(GemFormula.Bit(1), priority) != 0)
                    DoTishiCentre((int)text_id, text, color);

                return text;
            }
        }

        return string.Empty;
    }

    public static void DoTipsCentreStart()
    {
        if (Singleton<Client>.Instance.TipsCentreStart != null)
            Singleton<Client>.Instance.TipsCentreStart();
    }

    public static void DoTipsCentreEnd()
    {
        if (Singleton<Client>.Instance.TipsCentreEnd != null)
            Singleton<Client>.Instance.TipsCentreEnd();
    }

    public static void DoGuideUpdate()
    {
        if (Singleton<Client>.Instance.GuideUpdate != null)
            Singleton<Client>.Instance.GuideUpdate();
    }
    #endregion

    #region Inventory

    #region inventory event
    public static void DoItemQuantityChange(CItem item, int change_quantity)
    {
        if (Singleton<Client>.Instance.ItemQuantityChanged != null)
            Singleton<Client>.Instance.ItemQuantityChanged(item, change_quantity);
    }

    /// <summary>
    /// Unlike the plain relays, this also passes the item to the guide manager after the event,
    /// whether or not a handler is attached, so guide steps tied to item creation still see it.
    /// </summary>
    public static void DoItemCreated(CItem item)
    {
        if (Singleton<Client>.Instance.ItemCreated != null)
            Singleton<Client>.Instance.ItemCreated(item);

        GuideMgr.OnCreateItem(item);
    }

    public static void DoItemDeleted(CItem item, int slot)
    {
        if (Singleton<Client>.Instance.ItemDeleted != null)
            Singleton<Client>.Instance.ItemDeleted(item, slot);
    }

    public static void DoItemSet(CItem item, int src_slot)
    {
        if (instance.ItemSet != null)
            instance.ItemSet(item, src_slot);
    }

    public static void DoItemDataChange(CItem item)
    {
        if (Singleton<Client>.Instance.ItemDataChanged != null)
            Singleton<Client>.Instance.ItemDataChanged(item);
    }

    public static void DoItemChange(CItem item)
    {
        if (Singleton<Client>.Instance.ItemChanged != null)
            Singleton<Client>.Instance.ItemChanged(item);
    }

    public static void DoEnterResp()
    {
        if (Singleton<Client>.Instance.EnterResp != null)
            Singleton<Client>.Instance.EnterResp();
    }

    public static void DoItemTooltips(CItemProto item, Vector3 postion, float offset)
    {
        if (Singleton<Client>.Instance.ItemToolTips != null)
            Singleton<Client>.Instance.ItemToolTips(item, postion, offset);
    }

    public static void DoShopItemTooltips(CItemProto item, Vector3 postion, float offset)
    {
        if (Singleton<Client>.Instance.ShopItemToolTips != null)
            Singleton<Client>.Instance.ShopItemToolTips(item, postion, offset);
    }

    public static void DoLoginAwardToolTips(string content, Vector3 postion, float offset)
    {
        if (Singleton<Client>.Instance.LoginAwardToolTips != null)
            Singleton<Client>.Instance.LoginAwardToolTips(content, postion, offset);
    }

    public static void DoBagSizeChanged()
    {
        if (Singleton<Client>.Instance.BagSizeChanged != null)
            Singleton<Client>.Instance.BagSizeChanged();
    }

    public static void DoGemBagSizeChanged()
    {
        if (Singleton<Client>.Instance.GemBagSizeChanged != null)
            Singleton<Client>.Instance.GemBagSizeChanged();
    }

    public static void DoAngelBagSizeChanged()
    {
        if (Singleton<Client>.Instance.AngelBagSizeChanged != null)
            Singleton<Client>.Instance.AngelBagSizeChanged();
    }

    public static void DoExpLevelChanged(bool levelup)
    {
        if (Singleton<Client>.Instance.ExpLevelChanged != null)
            Singleton<Client>.Instance.ExpLevelChanged(levelup);
    }

    public static void DoBattleAttrChanged()
    {
        if (Singleton<Client>.Instance.BattleAttrChanged != null)
            Singleton<Client>.Instance.BattleAttrChanged();
    }

    public static void DoGodPowerChanged()
    {
        if (Singleton<Client>.Instance.GodPowerChanged != null)
            Singleton<Client>.Instance.GodPowerChanged();
    }

    public static void DoMoneyChanged()
    {
        if (Singleton<Client>.Instance.MoneyChanged != null)
            Singleton<Client>.Instance.MoneyChanged();
    }

    public static void DoDiamondChanged(int type)
    {
        if (Singleton<Client>.Instance.DiamondChanged != null)
            Singleton<Client>.Instance.DiamondChanged(type);
    }

    public static void DoHonorChanged()
    {
        if (Singleton<Client>.Instance.HonorChanged != null)
            Singleton<Client>.Instance.HonorChanged();
    }

    public static void DoTreasureListGot()
    {
        if (Singleton<Client>.Instance.TreasureListGot != null)
            Singleton<Client>.Instance.TreasureListGot();
    }

    public static void DoAchiChanged(AchiDataClient data)
    {
        if (Singleton<Client>.Instance.AchiChanged != null)
            Singleton<Client>.Instance.AchiChanged(data);
    }

    public static void DoSkillDataUpdate(int skill_index)
    {
        if (Singleton<Client>.Instance.SkillDataUpdate != null)
            Singleton<Client>.Instance.SkillDataUpdate(skill_index);
    }

    public static void DoSpriteUPdate()
    {
        if (Singleton<Client>.Instance.SpriteUPdate != null)
            Singleton<Client>.Instance.SpriteUPdate();
    }


    public static void DoPrivateChatPlayer(S2CPrivateChatPlayer msg)
    {
        if (Singleton<Client>.Instance.PrivateChatPlayer != null)
            Singleton<Client>.Instance.PrivateChatPlayer(msg);
    }
    #endregion

    #region static field
    public static List<PlayerAttr> PlayerList
    {
        get { return Singleton<Client>.Instance.m_PlayerList; }
        set { Singleton<Client>.Instance.m_PlayerList = value; }
    }
	/// <summary>
	/// The setter swaps in a whole new list, and GetPlayer then searches that one.
	/// </summary>
	public static List<PlayerAttr> NetCityPlayerList
	{
		get { return instance.m_NetCityPlayerList;}
		set { instance.m_NetCityPlayerList = value;}
	}
    /// <summary>
    /// ClearLogicData installs a new friend manager through this setter, which writes the shared
    /// instance's field rather than a static one.
    /// </summary>
    public static CFriendManager FriendList
    {
        get { return instance.FriendManager; }
        set { instance.FriendManager = value; }
    }
    public static GangManager gangManager
    {
        get { return instance.GangManager; }
        set { instance.GangManager = value; }
    }
    #endregion

    /// <summary>
    /// Created once and only ever cleared by ClearLogicData, so a reference obtained from
    /// GangShopList stays valid across resets.
    /// </summary>
    private List<PBGangShopItem> m_GangShopItemList = new List<PBGangShopItem>();
    public static List<PBGangShopItem> GangShopList
    {
        get { return Singleton<Client>.Instance.m_GangShopItemList; }
    }
    #endregion
    /// <summary>
    /// Linear search of NetCityPlayerList for the first player with role_id. It returns null when
    /// no entry matches or the list is empty.
    /// </summary>
    public static PlayerAttr GetPlayer(long role_id)
	{
		PlayerAttr player = null;
		for (int i = 0; i < NetCityPlayerList.Count; i++)
		{
			if (role_id == NetCityPlayerList[i].role_id)
			{
				player = NetCityPlayerList[i];
				break;
			}
		}
		return player;
	}

    public static PVP Pvp
    {
        get { return Singleton<Client>.Instance.m_PVP; }
    }

    //boss
    public static PVEMoreControl CPveMore 
    {
        // Looks up the object named PVEMove on first use and caches its component. While that
        // object is absent, the getter returns null and searches again on the next call. Nothing
        // here clears the cache on a scene change, so the setter is the way to drop a stored
        // component.
        get {
            if (Singleton<Client>.Instance.m_CPveMore == null)
            {
                GameObject obj = GameObject.Find("PVEMove");
                if (obj != null)
                {
                    Singleton<Client>.Instance.m_CPveMore = obj.GetComponent<PVEMoreControl>();
                }
            }
            return Singleton<Client>.Instance.m_CPveMore;

        }
        set
        {
            Singleton<Client>.Instance.m_CPveMore = value;
        }
    }

    public static RoomSceneController RoomSceneControl
    {
        get
        {
            // Caches the RoomSceneController of the object named Room on first read, so that
            // object has to exist in the scene while the cache is empty.
            if (Singleton<Client>.Instance.m_RoomSceneControl == null)
                Singleton<Client>.Instance.m_RoomSceneControl = GameObject.Find("Room").GetComponent<RoomSceneController>();
              
            return Singleton<Client>.Instance.m_RoomSceneControl;
        }
        set
        {
            Singleton<Client>.Instance.m_RoomSceneControl = value;
        }
    }

    public EClientState CurrentState
    {
        // Read-only view. The state changes only in LoadLevel, AsyncLoadLevel and the disconnect
        // branch of ClientListenNetWork.
        get { return m_CurrentState; }
    }

    public static class StateKind
    {
        /// <summary>
        /// Constant alias for the login state, usable where a compile-time constant is required.
        /// </summary>
        public const EClientState LOGIN = EClientState.E_CS_Login;
    }
    public bool IsGaming()
    {
        // True for every state except Init and the reconnect state. Update relies on it to decide
        // whether cooldowns tick.
        if (m_CurrentState != EClientState.E_CS_Init && m_CurrentState != EClientState.E_CS_Reconect)
        {
            return true;
        }
        return false;
    }

    public EClientState LastState
    {
        get { return m_LastState; }
    }


    public void LoadLevel(string strName, EClientState state)
    {
        // Saves the outgoing state first, so LastState always holds the state that was active
        // before the latest scene change. The named scene is then loaded with
        // Application.LoadLevel rather than through the loading scene.
        m_LastState = m_CurrentState;
        m_CurrentState = state;
        Application.LoadLevel(strName);
    }

    public void AsyncLoadLevel(string strName, EClientState state)
    {
        // Stores the target name in NextScene and loads the scene named LoadingScene instead of
        // the target. It then calls SceneDestroy on the SceneControl of MainControl when that
        // object and component exist, and removes all city players.
        m_LastState = m_CurrentState;
        m_CurrentState = state;
        NextScene = strName;
        Application.LoadLevel("LoadingScene");

        GameObject temp = GameObject.Find("MainControl");
        if (temp != null)
        {
            var scene = temp.GetComponent<SceneControl>();
            if (scene != null)
            {
                scene.SceneDestroy();
            }

            
        }
        
        // Clearing mSelf after destroying the players keeps later code from reaching the old city
        // controller through it.
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.DestroyAllPlayer();
            CityControl.mSelf = null;
        }
        
    }
    #endregion

    #region loading
    public static void DoFairyDataUpdate(PBSpriteTrainingValue TrainingValue, bool isSaveResp)
    {
        if (Singleton<Client>.Instance.FairyDataUPdate != null)
            Singleton<Client>.Instance.FairyDataUPdate(TrainingValue, isSaveResp);

    }

    public static void DoSpriteEquipUPdate(int iSkillID)
    {
        if (Singleton<Client>.Instance.SpriteEquipUPdate != null)
            Singleton<Client>.Instance.SpriteEquipUPdate(iSkillID);

    }

    public static void DoGodPowerUpdate(List<int> Seq, ENUM_ANGEL_OPERATE op)
    {
        if (Singleton<Client>.Instance.GodPowerUpdate != null)
            Singleton<Client>.Instance.GodPowerUpdate(Seq,op);

    }

    public static void DoGodPowerEquipUpdate()
    {
        if (instance.GodPowerEquipUpdate != null)
            instance.GodPowerEquipUpdate();

    }

    public static void DoGodPowerMerge(S2CGodPowerMergeMessage msg)
    {
        if (instance.GodPowerMerge != null)
            instance.GodPowerMerge(msg);
    }
    

    #endregion

    #region loading - next scene
    public static string NextScene
    {
        // Holds the name that AsyncLoadLevel stores before it switches to the loading scene.
        get { return Singleton<Client>.Instance.m_sNextScene; }
        set { Singleton<Client>.Instance.m_sNextScene = value; }
    }
    #endregion

    #region Quest event

    public static void DoQuestAccpetable(int questId)
    {
        if (Singleton<Client>.Instance.QuestAcceptable != null)
            Singleton<Client>.Instance.QuestAcceptable(questId);
    }

    public static void DoConditionUpdate()
    {
        if (Singleton<Client>.Instance.ConditionUpdate != null)
            Singleton<Client>.Instance.ConditionUpdate();
    }
    public static void DoQuestFinishable(int questId)
    {
        if (Singleton<Client>.Instance.QuestFinishbale != null)
            Singleton<Client>.Instance.QuestFinishbale(questId);
    }
    public static void DoQuestAccpeted(int questId)
    {
        if (Singleton<Client>.Instance.QuestAccepted != null)
            Singleton<Client>.Instance.QuestAccepted(questId);
    }

    public static void DoQuestFinished(int questId)
    {
        if (Singleton<Client>.Instance.QuestFinished != null)
            Singleton<Client>.Instance.QuestFinished(questId);
    }

    public static void DoDailyQuestFinished(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestFinished != null)
            Singleton<Client>.Instance.DailyQuestFinished(questId);
    }

    public static void DoDailyQuestFinishable(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestFinishable != null)
            Singleton<Client>.Instance.DailyQuestFinishable(questId);
    }

    public static void DoDailyQuestRefresh(int questId, int state, int level)
    {
        if (Singleton<Client>.Instance.DailyQuestRefresh != null)
            Singleton<Client>.Instance.DailyQuestRefresh(questId, state, level);
    }

    public static void DoGetDailyQuest()
    {
        if (Singleton<Client>.Instance.GetDailyQuest != null)
            Singleton<Client>.Instance.GetDailyQuest();
    }

    public static void DoDailyQuestAccepted(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestAccepted != null)
            Singleton<Client>.Instance.DailyQuestAccepted(questId);
    }

    public static void DoDailyQuestAbandon(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestAbandon != null)
            Singleton<Client>.Instance.DailyQuestAbandon(questId);
    }
    #endregion

    #region City event

    public static void DoUpdateCityPrestige(long roleId, int prestige)
    {
        if (Singleton<Client>.Instance.UpdateCityPrestige != null)
            Singleton<Client>.Instance.UpdateCityPrestige(roleId, prestige);
    }


    public static void DoUpdateCityLevel(long roleId, int lv)
    {
        if (Singleton<Client>.Instance.UpdateCityLevel != null)
            Singleton<Client>.Instance.UpdateCityLevel(roleId, lv);
    }

    public static void DoUpdateCityVip(long roleId, int vipLv)
    {
        if (Singleton<Client>.Instance.UpdateCityVip != null)
            Singleton<Client>.Instance.UpdateCityVip(roleId, vipLv);
    }

    public static void DoUpdateCityHpBar(float oldValue, float newValue)
    {
        if (Singleton<Client>.Instance.UpdateCityHpBar != null)
            Singleton<Client>.Instance.UpdateCityHpBar(oldValue, newValue);
    }

    public static void DoUpdateBattleName(string name)
    {
        if (Singleton<Client>.Instance.UpdateBattleName != null)
            Singleton<Client>.Instance.UpdateBattleName(name);
    }

    public static void DoUpdateCityRank(int type, List<S2CRankRowData> rankData)
    {
        if (Singleton<Client>.Instance.UpdateCityRank != null)
            Singleton<Client>.Instance.UpdateCityRank(type, rankData);
    }

    public static void DoUpdateCityRankStatus(long roleId, List<PBRank> ranks, int rankStatus)
    {
        if (Singleton<Client>.Instance.UpdateCityRankStatus != null)
            Singleton<Client>.Instance.UpdateCityRankStatus(roleId, ranks, rankStatus);
    }

    // fire
    public static void DoEnterHall()
    {
        if (Singleton<Client>.Instance.EnterHall != null)
            Singleton<Client>.Instance.EnterHall();
    }

    // fire
    public static void DoEnterPVP()
    {
        if (Singleton<Client>.Instance.EnterPVP != null)
            Singleton<Client>.Instance.EnterPVP();
    }

    public static void DoCityEnterNotify()
    {
        if (instance.CityEnterNotify != null)
            instance.CityEnterNotify();
    }

    public static void DoCityQuit(long role_id)
    {
        if (instance.CityQuit != null)
            instance.CityQuit(role_id);
    }

    public static void DoCityEqip(long role_id,int body_id,int eqip_id)
    {
        if (instance.CityEqip != null)
            instance.CityEqip(role_id,body_id,eqip_id);
    }

    public static void DoCitySprite(long role_id, int sprite_id)
    {
        if (instance.CitySprite != null)
            instance.CitySprite(role_id, sprite_id);
    }

    public static void DoCityHideNetPlayer(int iFlag)
    {
        if (instance.CityHideNetPlayer != null)
            instance.CityHideNetPlayer(iFlag);
    }

    public static void DoEnterPVPAsync()
    {
        if (Singleton<Client>.Instance.EnterPVPAsync != null)
            Singleton<Client>.Instance.EnterPVPAsync();
    }

    public static void DoEnterPVPUIScene()
    {
        if (Singleton<Client>.Instance.EnterPVPUIScene != null)
            Singleton<Client>.Instance.EnterPVPUIScene();
    }

    // fire
    public static void DoLeaveHall()
    {
        if (Singleton<Client>.Instance.LeaveHall != null)
            Singleton<Client>.Instance.LeaveHall();
    }
    #endregion

    /// <summary>
    /// Returns the guide manager that InitData clears and re-initialises in place. DoItemCreated
    /// also feeds it every new item.
    /// </summary>
    public static GuideManager GuideMgr { get { return Singleton<Client>.Instance.m_GuideMgr; } }

    public static void DoConstellationGet()
    {
        if (Singleton<Client>.Instance.ConstellationGet != null)
            Singleton<Client>.Instance.ConstellationGet();
    }



    public static void DoPrestigeChanged(int prestige)
    {
        if (Singleton<Client>.Instance.PrestigeChanged != null)
            Singleton<Client>.Instance.PrestigeChanged(prestige);
    }

    //fire
    public static void DoConstellationOpenStar(int id)
    {
        if (Singleton<Client>.Instance.ConstellationOpenStar != null)
            Singleton<Client>.Instance.ConstellationOpenStar(id);
    }



    #region hang
    
    /// <summary>
    /// If the city scene controller exists and is awake, the experience is announced now. Otherwise
    /// it is parked in m_NotifyOffLineExp for HandleEnterGameHall to announce. A second value
    /// arriving before then overwrites the first instead of adding to it.
    /// </summary>
    public static void DoOffLineExp(long exp)
    {
        CityControl csc = CityControl.GetCitySceneControl();

        if (csc != null && csc.IsAwake)
        {
            Singleton<Client>.Instance.NotifyOffLineExp(exp);
        }
        else
        {
            Singleton<Client>.Instance.m_NotifyOffLineExp = exp;
        }
    }

    /// <summary>
    /// Copies each MonsterInfo's ID and num into a new PBCount in the same order. An empty input
    /// gives an empty list.
    /// </summary>
    public static void MonsterInfo2PBCount(List<MonsterInfo> moninfos, out List<PBCount> monsters)
    {
        monsters = new List<PBCount>();
        foreach (MonsterInfo moninfo in moninfos)
        {
            PBCount count = new PBCount();
            count.id = moninfo.ID;
            count.count = moninfo.num;
            monsters.Add(count);
        }
    }

    /// <summary>
    /// Flushes the work deferred until the hall is reached. Parked offline experience is announced
    /// once and reset to 0. A pending offline hang scene is turned into monster counts and reported
    /// with SendOfflineAction. The scene id is passed both as the tag scene and as the scene to
    /// read, and it is cleared whether the lookup succeeds or fails, so a failed lookup is not
    /// retried.
    /// </summary>
    public void HandleEnterGameHall()
    {
        // A value of 0 doubles as nothing pending, so an offline gain of exactly 0 is never
        // announced.
        if (m_NotifyOffLineExp != 0)
        {
            Singleton<Client>.Instance.NotifyOffLineExp(m_NotifyOffLineExp);
            m_NotifyOffLineExp = 0;
        }

        if (m_OfflineHangSceneID != 0)
        {
            List<MonsterInfo> monsterList;
			List<MonsterInfo> mCrossList;
			if (!FetchMonsterListBySceneID(m_OfflineHangSceneID, m_OfflineHangSceneID
				,out monsterList,out mCrossList))
			{
                m_OfflineHangSceneID = 0;
                return;
            }

            List<PBCount> monsters;
            MonsterInfo2PBCount(monsterList, out monsters);
            CClientSendMessage.SendOfflineAction(monsters);
            m_OfflineHangSceneID = 0;
        }
    }

    private void NotifyOffLineExp(long exp)
    {
        if (OfflineExp != null)
        {
            OfflineExp(exp);
        }
    }
    #endregion

    #region hall - Stamina
    public static void DoStamina(long st)
    {
        // Writes the value into ClientRole, cast to int, before raising StaminaUpdate with the
        // original long, so a current role must be set.
        ClientRole.stamina = (int)st;
        if (Singleton<Client>.instance.StaminaUpdate != null)
            Singleton<Client>.instance.StaminaUpdate(st);
    }
    #endregion

    #region hall - VIP
    public static void DoVIPLevelUpdate(long lv)
    {
        if (Singleton<Client>.instance.VIPLevelUpdate != null)
            Singleton<Client>.instance.VIPLevelUpdate(lv);
    }
    #endregion

    #region CAlchemyDataEvent

    public static void DoAlchemy(int maxcountOfDay, int countOfDay, int money)
    {
        // Stores the daily limit and count first, so handlers of Alchemy read the new values; the
        // event itself receives only the money amount.
        instance.MaxAlchemyCountOfDay = maxcountOfDay;
        instance.CurAlchemyCountOfDay = countOfDay;
        if (Singleton<Client>.instance.Alchemy != null)
            Singleton<Client>.instance.Alchemy(money);
    }

    public static void DoHangBegin(int sceneid,
        int totalcount, int actioncount, int interval, int lefttime,
        List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangBegin != null)
            Singleton<Client>.Instance.HangBegin(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
    }

    public static void DoHangCancel(int sceneid,
        int totalcount, int actioncount, int interval, int lefttime,
        List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangCancel != null)
            Singleton<Client>.Instance.HangCancel(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
    }

    public static void DoHangAction(int sceneid,
        int totalcount, int actioncount, int interval, int lefttime,
        List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangAction != null)
            Singleton<Client>.Instance.HangAction(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
    }

    public static void DoHangAccelerate(int sceneid,
        int totalcount, int actioncount, int interval, int lefttime,
        List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangAccelerate != null)
            Singleton<Client>.Instance.HangAccelerate(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
    }

    public static void DoHangOfflineAction(int sceneid,
        int totalcount, int actioncount, int interval, int lefttime,
        List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangOfflineAction != null)
            Singleton<Client>.Instance.HangOfflineAction(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
    }
    #endregion

    /// <summary>
    /// Collects the monsters of a scene from its JSON file. The GameScene row for sceneid names the
    /// file in its UseSence column, and each of the file's scene_segments holds a monsters array.
    /// Entries of type cross go to mCrossList and, when they lead to another scene, that scene is
    /// read into the same lists; all other entries go to miList. Every entry is tagged with scene,
    /// not with the scene it was read from. Returns false when the row, column, file or JSON root
    /// is missing.
    /// </summary>
    public static bool FetchMonsterListBySceneID(int scene, int sceneid
		,out List<MonsterInfo> miList,out List<MonsterInfo> mCrossList)
    {
        // Both out lists are created before any check, so even a false result leaves two empty
        // lists rather than null.
        miList = new List<MonsterInfo>();
		mCrossList = new List<MonsterInfo>();
        WDBSheetLine sheetLine = CDataMgr.GameScene.GetData(sceneid);
        if (sheetLine == null)
        {
            return false;
        }
        int colIndex = -1;
        if (!CDataMgr.GameScene.GetFieldByName("UseSence", out colIndex))
        {
            return false;
        }
        string scene_name = sheetLine.GetData(colIndex).ToString();
        var asset = Singleton<DataLoader>.Instance.Load("Data/Scenes/"
            + scene_name);
        string tmp = asset == null ? null : asset.ToString();

        if (tmp == null)
        {
            return false;
        }
        JSONObject root = JSONConvert.DeserializeObject(tmp);
        if (root == null)
        {
            return false;
        }

        // Expects the root to have scene_segments and each segment to have monsters. Monster
        // entries that do not parse to an object are skipped.
        JSONArray segments = JSONConvert.DeserializeArray(root["scene_segments"].ToString());
        for (int i = 0; i < segments.Count; ++i)
        {
            JSONObject segment = JSONConvert.DeserializeObject(segments[i].ToString());
            JSONArray monster_array = JSONConvert.DeserializeArray(segment["monsters"].ToString());
            for (int j = 0; j < monster_array.Count; ++j)
            {
                JSONObject mon_obj = JSONConvert.DeserializeObject(monster_array[j].ToString());

                if (mon_obj == null)
                {
                    continue;
                }
                if(mon_obj.ContainsKey("type") && mon_obj["type"].ToString() == "cross")
                {
                	ParseCrossObj(mCrossList,mon_obj,scene);
                    int ssceneid = GetNextSceneId(mon_obj);// 传送后二级场景编号
                    if (ssceneid > 0)
                    {
                        FetchMonsterListByChuanSongSceneID(
                            scene,
                            ssceneid,
                            miList, mCrossList);
                    }
                }else
                {
                	ParseMonsterObj(miList,mon_obj,scene);
               	}
            }
        }
        return true;
    }

    /// <summary>
    /// Performs the same walk as FetchMonsterListBySceneID but appends into lists the caller passes
    /// in, which lets the walk through linked scenes accumulate into one pair of lists. Neither
    /// caller reads its return value, so a linked scene that cannot be read contributes nothing.
    /// </summary>
    public static bool FetchMonsterListByChuanSongSceneID(int scene, int sceneid
    , List<MonsterInfo> miList, List<MonsterInfo> mCrossList)
    {
        if (miList == null)
        {
            miList = new List<MonsterInfo>();
        }
        if (mCrossList == null)
        {
            mCrossList = new List<MonsterInfo>();
        }
        WDBSheetLine sheetLine = CDataMgr.GameScene.GetData(sceneid);
        if (sheetLine == null)
        {
            return false;
        }
        int colIndex = -1;
        if (!CDataMgr.GameScene.GetFieldByName("UseSence", out colIndex))
        {
            return false;
        }
        string scene_name = sheetLine.GetData(colIndex).ToString();
        var asset = Singleton<DataLoader>.Instance.Load("Data/Scenes/"
            + scene_name);
        string tmp = asset == null ? null : asset.ToString();

        if (tmp == null)
        {
            return false;
        }
        JSONObject root = JSONConvert.DeserializeObject(tmp);
        if (root == null)
        {
            return false;
        }

        JSONArray segments = JSONConvert.DeserializeArray(root["scene_segments"].ToString());
        for (int i = 0; i < segments.Count; ++i)
        {
            JSONObject segment = JSONConvert.DeserializeObject(segments[i].ToString());
            JSONArray monster_array = JSONConvert.DeserializeArray(segment["monsters"].ToString());
            for (int j = 0; j < monster_array.Count; ++j)
            {
                JSONObject mon_obj = JSONConvert.DeserializeObject(monster_array[j].ToString());

                if (mon_obj == null)
                {
                    continue;
                }
                if (mon_obj.ContainsKey("type") && mon_obj["type"].ToString() == "cross")
                {
                    ParseCrossObj(mCrossList, mon_obj, scene);
                    int ssceneid = GetNextSceneId(mon_obj);// 传送后二级场景编号
                    if (ssceneid > 0)
                    {
                        FetchMonsterListByChuanSongSceneID(
                            scene,
                            ssceneid,
                            miList, mCrossList);
                    }
                }
                else
                {
                    ParseMonsterObj(miList, mon_obj, scene);
                }
            }
        }
        return true;
    }

    public static int GetNextSceneId(JSONObject jMonsterObj)
    {
        // Returns the next_scene value of a cross entry only when the entry's id is positive and
        // its cross type in the MCross table is 5. Every other entry, non-cross ones included,
        // yields 0, which the callers treat as no linked scene.
        if (jMonsterObj != null
                && jMonsterObj != null && jMonsterObj.ContainsKey("type") && jMonsterObj["type"].ToString() == "cross")
        {
            // 传送
            int id = int.Parse(jMonsterObj["id"].ToString());
            if (id > 0)
            {
                int crossType = GetCrossType(id);
                if (crossType == 5)// 事件类型 5标识地图穿越
                {
                    int nextid = int.Parse(jMonsterObj["next_scene"].ToString());
                    // 进入下一个场景，继续递归
                    return nextid;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取事件系统中的该事件类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetCrossType(int id)
    {
        // Returns 0 for a non-positive id, a missing MCross table, a missing row or a missing
        // CrossType column. Otherwise it returns that column parsed as an int, and int.Parse
        // throws if the value is not numeric.
        if (id > 0 && CDataMgr.MCross != null)
        {
            int colIndex = 0;
            WDBSheetLine sheetLine = CDataMgr.MCross.GetData(id);
            if (sheetLine != null && CDataMgr.MCross.GetFieldByName("CrossType", out colIndex))
            {
                return int.Parse(sheetLine.GetData(colIndex).ToString());
            }
        }
        return 0;
    }
	//! 获取事件系统中
	public static void ParseCrossObj(List<MonsterInfo> list,JSONObject jMonsterObj,int sceneid){
		// Adds one entry per distinct positive cross id, with num fixed at 1. An id already in the
		// list is left as it is, so repeated crossings are not counted. Unlike monsters from
		// ParseMonsterObj, cross entries get no name.
		if (jMonsterObj == null)
		{
			return;
		}
		int id = int.Parse(jMonsterObj["id"].ToString());
		if (id > 0)
		{
			MonsterInfo monsterInfo = GetMonsterCountByID(list, id);
			if (monsterInfo == null)
			{
				if (list == null)
				{
					list = new List<MonsterInfo>();
				}
				monsterInfo = new MonsterInfo();
				monsterInfo.ID = id;
				monsterInfo.num = 1;
				monsterInfo.sceneid = sceneid;
				list.Add(monsterInfo);
			}
		}
	}

	//! PVP异步场景
    public int GetPVPAsyncScene()
    {
        // Collects the positive SceneID of every GameScene row whose SceneType is 3 and returns
        // one of them at random. UnityEngine.Random.Range with int bounds excludes the upper
        // bound, so any index from 0 to count - 1 can be picked. With no table or no matching row,
        // it returns 1001.
        if (CDataMgr.GameScene != null)
        {
            List<int> sceneIds = new List<int>();
            for (int i = 0; i < CDataMgr.GameScene.GetRecordCount(); i++)
            {
                WDBSheetLine sheetLine = CDataMgr.GameScene.GetDataByNumber(i);
                int colIndex = 0;
                if ( sheetLine != null && CDataMgr.GameScene.GetFieldByName("SceneType", out colIndex) )
                {
                    int type = int.Parse(sheetLine.GetData(colIndex).ToString());
                    if (type == 3 && CDataMgr.GameScene.GetFieldByName("SceneID", out colIndex))
                    {
                        int id = int.Parse(sheetLine.GetData(colIndex).ToString());
                        if (id > 0)
                        {
                            sceneIds.Add(id);
                        }
                    }
                }
            }
            int countroot = UnityEngine.Random.Range(0, sceneIds.Count);
            if (sceneIds.Count > 0)
            {
                return sceneIds[countroot];
            }
        }
        return 1001;
    }
	/// <summary>
	/// Spreads the entry's num over the ids in its star-separated id field in turn and adds them to
	/// list, naming new entries from the monster table. Example: id "101*102" with num 3 gives 101
	/// twice and 102 once. An entry without num adds nothing. A non-positive id logs an error and
	/// stops the loop, keeping the counts added so far.
	/// </summary>
	public static void ParseMonsterObj(List<MonsterInfo> list,JSONObject jMonsterObj,int sceneid){
		if (jMonsterObj == null)
		{
			return;
		}
		string tmonstid = jMonsterObj["id"].ToString();
		int count = 0;
		if (jMonsterObj.ContainsKey("num"))
		{
			count = int.Parse(jMonsterObj["num"].ToString());
		}
		char[] splitchars = { '*' };
		string[] monstids = tmonstid.Split(splitchars);
		
		if (count > 0)
		{
			if (list == null)
			{
				list = new List<MonsterInfo>();
			}
			int tmonsteindex = 0;
			while (count > 0)
			{
				// The index wraps to 0 after the last id, so num may be larger than the number of
				// ids.
				if (tmonsteindex >= monstids.Length)
				{
					tmonsteindex = 0;
				}
				int monid = int.Parse(monstids[tmonsteindex]);
				if (monid > 0)
				{
					MonsterInfo monsterInfo = GetMonsterCountByID(list, monid);
					if (monsterInfo == null)
					{
						monsterInfo = new MonsterInfo();
						monsterInfo.sceneid = sceneid;
						monsterInfo.ID = monid;
						monsterInfo.num = 0;
						monsterInfo.name = QueryMonsterName(monsterInfo.ID);
						list.Add(monsterInfo);
					}
					monsterInfo.num++;
					count--;
				}
				else
				{
					Debug.LogError("monst id is zero");
					break;
				}
				tmonsteindex++;
			}
		}
	}
    /// <summary>
    /// Returns the first entry with that ID, or null for a null list or no match. The parse methods
    /// use it to merge repeated ids into one entry.
    /// </summary>
    public static MonsterInfo GetMonsterCountByID(List<MonsterInfo> monlist, int monid)
    {
        if (monlist != null)
        {
            foreach (MonsterInfo mon in monlist)
            {
                if (mon.ID == monid)
                {
                    return mon;
                }
            }
        }
        return null;
    }

    #region Alchemy

    /// <summary>
    /// 
    /// </summary>
    /// <param name="monlist"></param>
    /// <param name="monid"></param>
    /// <param name="num"></param>
    /// <returns>判断miList怪物与缓存的怪物列表mList中在同一地图中</returns>
    public static bool IncMonsterCountByID(List<MonsterInfo> monlist, int monid, int num)
    {
        // Adds num to the first entry with monid and returns true. When no entry matches, it
        // returns false without adding one.
        foreach (MonsterInfo mon in monlist)
        {
            if (mon.ID == monid)
            {
                mon.num += num;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the Name column of the monster row, or an empty string when the row or column is
    /// missing. ParseMonsterObj stores the result as the entry's name.
    /// </summary>
    public static string QueryMonsterName(int monid)
    {
        WDBSheetLine sheetLine = CDataMgr.Monsters.GetData(monid);
        if (sheetLine == null)
        {
            return string.Empty;
        }
        int colIndex = -1;
        if (!CDataMgr.Monsters.GetFieldByName("Name", out colIndex))
        {
            return string.Empty;
        }
        return sheetLine.GetData(colIndex).ToString();
    }

    #endregion


    /// <summary>
    /// Sets both alchemy counts without raising Alchemy, unlike DoAlchemy.
    /// </summary>
    public static void DoAlchemyReset(int maxcountOfDay, int curcountOfDay)
    {
        instance.MaxAlchemyCountOfDay = maxcountOfDay;
        instance.CurAlchemyCountOfDay = curcountOfDay;
    }

    /// <summary>
    /// Stores the caller's list object itself, not a copy, then raises DayCountReset.
    /// </summary>
    public static void DoDayCountReset(List<PBDayCount> dclist)
    {
        Singleton<Client>.Instance.m_DayCountList = dclist;
        if (Singleton<Client>.Instance.DayCountReset != null)
            Singleton<Client>.Instance.DayCountReset();
    }

    /// <summary>
    /// Copies the new count into the first stored entry of the same type. The event fires with that
    /// type even when no entry matched and nothing changed.
    /// </summary>
    public static void DoDayCountUpdate(PBDayCount daycount)
    {
        foreach (PBDayCount dc in Singleton<Client>.Instance.m_DayCountList)
        {
            if (daycount.type == dc.type)
            {
                dc.count = daycount.count;
                break;
            }
        }
        if (Singleton<Client>.Instance.DayCountUpdate != null)
            Singleton<Client>.Instance.DayCountUpdate( (DayCountEnum)daycount.type);
    }

    /// <summary>
    /// Same pattern as DoDayCountUpdate, but matches on id in mDataCountList and is an instance
    /// method.
    /// </summary>
    public void DoUpdateDataCount(PBCount data)
    {
        foreach (PBCount dc in mDataCountList)
        {
            if (dc.id == data.id)
            {
                dc.count = data.count;
                break;
            }
        }
        if (DataCountUpdate != null)
            DataCountUpdate((DataCountEnum)data.id);
    }

    /// <summary>
    /// Returns -1 when no entry has the id, which keeps an unknown entry apart from a real count of
    /// 0.
    /// </summary>
    public int QueryDataCountByEnum(DataCountEnum id)
    {
        foreach (PBCount item in mDataCountList)
        {
            if (item.id == (int)id)
            {
                return item.count;
            }
        }
        return -1;
    }

    #region Slot machine

    /// <summary>
    /// These slot-machine relays are instance methods that raise the events of the object they are
    /// called on, not through the singleton accessor.
    /// </summary>
    public void DoSlotMachineNewOper(int slot, int op)
    {
        if (SlotMachineNewOper != null)
        {
            SlotMachineNewOper(slot, op);
        }
    }

    public void DoSlotMachineNewAward(int awardType, long awardValue, int addCount)
    {
        if (SlotMachineNewAward != null)
        {
            SlotMachineNewAward(awardType, awardValue, addCount);
        }
    }

    public void DoSlotMachineStart(List<int> slots, PBAward award)
    {
        if (SlotMachineStart != null)
        {
            SlotMachineStart(slots, award);
        }
    }

    #endregion

    public void DoPveRankingList(S2CRankListWithRoleData data)
    {
        if (PveRankList != null)
        {
            PveRankList(data);
        }
    }

    public void DoBattleStarAward(int battleId, List<PBAward> awardList)
    {
        if (BattleStarAward != null)
        {
            BattleStarAward(battleId, awardList);
        }
    }

    public void DoPveRankState(PBInt state)
    {
        // Saves the state's int_value in m_PveRankState first, so it can be read later without the
        // message.
        m_PveRankState = state.int_value;
        if (PveRankState != null)
        {
            PveRankState(state);
        }
    }

    /// <summary>
    /// Returns the count for the type, or -1 when the list has no entry for it.
    /// </summary>
    public static int QueryDayCountByType(DayCountEnum edc)
    {
        foreach (PBDayCount pbdc in Singleton<Client>.Instance.m_DayCountList)
        {
            if (pbdc.type == (int)edc)
            {
                return pbdc.count;
            }
        }
        return -1;
    }

    /// <summary>
    /// Pending offline hang scene, where 0 means none. HandleEnterGameHall reports it and clears
    /// it.
    /// </summary>
    public int m_OfflineHangSceneID;

    public int m_PveRankState = 0;

    public long PveRoomIndex = 0;
    public long PveSessionID = 0;
    public long PveLocalSessionID = 0;

    /// <summary>
    /// Each sprite method here updates FairyMgr before raising its event, so handlers see the
    /// updated sprite data. The update runs even when no one listens.
    /// </summary>
    public static void DoSpriteStirpsResp(int bagid, int spriteid)
    {
        FairyMgr.HandleSpriteStirps(bagid, spriteid);

        if (Singleton<Client>.Instance.SpriteStirpsResp != null)
            Singleton<Client>.Instance.SpriteStirpsResp();
    }

    public static void DoSpriteFeed(int bagid, long exp)
    {
        FairyMgr.HandleSpriteFeed(bagid, exp);
        if (Singleton<Client>.Instance.SpriteFeedResp != null)
            Singleton<Client>.Instance.SpriteFeedResp();

    }

    public static void DoSpriteAdvance(int bagid, int spriteid, long exp, int advance_probability)
    {
        FairyMgr.HandleSpriteAdvance(bagid, spriteid, exp, advance_probability);
        if (Singleton<Client>.Instance.SpriteAdvanceResp != null)
            Singleton<Client>.Instance.SpriteAdvanceResp(spriteid);

    }

    public static void DoSpriteAdvancePro(int bagid, int advance_probability)
    {
        FairyMgr.HandleSpriteAdvancePro(bagid, advance_probability);
        if (Singleton<Client>.Instance.SpriteAdvanceProResp != null)
            Singleton<Client>.Instance.SpriteAdvanceProResp();

    }

    /// <summary>
    /// Builds a broadcast line from the role name and up to three parameters. The format comes from
    /// text 6201 + (type - 1), so type 1 reads 6201 and type 12 reads 6212. The finished line is
    /// shown as a pretty centre tip with colour 1. Nothing is shown when all four inputs are empty.
    /// </summary>
    public static void DoSplurge(string role_name, int type, string param1, string param2, string param3)
    {
        string[] tmp = new string[4];
        tmp[0] = role_name;
        tmp[1] = param1;
        tmp[2] = param2;
        tmp[3] = param3;
        int count = 0;
        // Counts the non-empty inputs. param then takes the first count entries of tmp in order;
        // for example, with name, param1 and param2 set, count is 3 and param holds name, param1
        // and param2.
        for (int i = 0; i < tmp.Length; ++i)
        {
            if (!string.IsNullOrEmpty(tmp[i]))
            {
                ++count;
            }
        }
        if (count == 0)
        {
            return;
        }
        string[] param = new string[count];
        for (int i = 0; i < count; ++i)
        {
            param[i] = tmp[i];
        }
        string text = CDataMgr.GetText(6201 + (type - 1));
       
        // For type 12, the number in param2 selects the label written into param[2]. Value 1 also
        // rewrites param1 when it has 5 or more characters, dropping its last four characters and
        // formatting the rest with text 5208, so "123456" becomes "12" inside that text.
        if(type==12)//喇叭类型12
        {
            switch (Convert.ToInt32(tmp[2]))//是哪种喇叭
            {
                case 0:param[2] = CDataMgr.GetText(4031).Trim(); break;//战勋
                case 1:param[2] = CDataMgr.GetText(3004).Trim();//元宝
                if (tmp[1].Length >=5)
                { 
                    param[1]=string.Format(CDataMgr.GetText(5208),tmp[1].ToString().Substring(0,tmp[1].Length-4));
                }
                break;
                case 2: param[2] = CDataMgr.GetText(7006).Trim(); break;//充值红砖石
                case 3: param[2] = CDataMgr.GetText(3005).Trim(); break;//赠送砖石
            }
        }
        else if (type == 17)//宝石背包满
        {
            // For type 17, param1 holds a gem item id. A temporary CItem is initialised with it
            // only to read its display name into param[1].
            int gemid=Convert.ToInt32(tmp[1]);
            CItem gem=new CItem();
            gem.Init(gemid,0,0,string.Empty);         
            param[1]=gem.GetName();
        }

        // param is a string array passed where object[] is expected, so its elements become the
        // separate format arguments {0} to {count-1}. A format with more placeholders than count
        // throws.
        string content = string.Format(null, text, param);
        DoPrettyTishiCentre(0, content, 1);
    }

    public static void DoSelectGemEquip(CItem item)
    {
        if (instance.SelectGemEquip != null)
            instance.SelectGemEquip(item);
    }

    /// <summary>
    /// Does nothing. SelectGemEquip is raised by DoSelectGemEquip instead.
    /// </summary>
    public static void DoSelectEquip(CItem item)
    {
    }


    public static void DoGemMerge()
    {
        if (instance.GemMerge != null)
            instance.GemMerge();
    }

    public static void DoGemMakeSlot(long itemid,int slot)
    {
        if (instance.GemMakeSlot != null)
            instance.GemMakeSlot(itemid,slot);
    }

    public static void DoGemEmbed(long eqipid, long itemid, int slot)
    {
        if (Singleton<Client>.Instance.GemEmbed != null)
            Singleton<Client>.Instance.GemEmbed(eqipid, itemid, slot);
    }

    public static void DoGemUnLoad(long equipid, int slot)
    {
        if (Singleton<Client>.Instance.GemUnLoad != null)
            Singleton<Client>.Instance.GemUnLoad(equipid, slot);
    }

    public static void DoUpdateStarPro()
    {
        if (instance.UpdateStarPro != null)
            instance.UpdateStarPro();
    }

    public static void DoRuneStoneChange()
    {
        if (instance.UpdateRuneStone != null)
            instance.UpdateRuneStone();
    }

    public static void DoRuneOpenSizeChange()
    {
        if (instance.UpdateRuneOpenSize != null)
            instance.UpdateRuneOpenSize();
    }

    public static void DoRuneUpdate(int flag = 0)
    {
        if (instance.RuneUpdate != null)
            instance.RuneUpdate(flag);
    }

    public static void DoXiLian(CItem item, Enum_XiLianType type)
    {
        if (instance.RuneXiLian != null)
            instance.RuneXiLian(item,type);
    }

    public static void DoHeritage(CItem item)
    {
        if (instance.RuneHeritage != null)
            instance.RuneHeritage(item);
    }

    public static void DoBtnEnable()
    {
        if (instance.BtnEnable != null)
            instance.BtnEnable();
    }

	public static void DoAwardVipGain(int lv)
	{
		if (instance.AwardVipGain != null)
			instance.AwardVipGain(lv);
	}

    public static void DoSkillUnload(int skillId)
    {
        if (instance.SkillUnload != null)
            instance.SkillUnload(skillId);
    }

    public static void DoSetFriendList()
    {
        if (instance.SetFriendList != null)
            instance.SetFriendList();
    }

    public static void DoFriendBroadCast()
    {
        if (instance.FriendBroadCast != null)
            instance.FriendBroadCast();
    }

    public static void DoRefreshFriendData()
    {
        if (instance.RefreshFriendData != null)
            instance.RefreshFriendData();
    }

    public static void DoSetPlayerBasicInfo(PlayerBasicInfoForShow playerInfo)
    {
        if (instance.SetPlayerBasicInfo != null)
            instance.SetPlayerBasicInfo(playerInfo);
    }

    public static void DoSetFriendDetial(S2CFriendDetail detial)
    {
        if (instance.SetFriendDetial != null)
            instance.SetFriendDetial(detial);
    }

    public static void DoShowFriendDetial(PlayerBasicInfoForShow playerInfo, S2CFriendDetail detial)
    {
        if (instance.ShowFriendDetial != null)
            instance.ShowFriendDetial(playerInfo, detial);
    }

    public static void DoGangShopDataGet()
    {
        if (instance.GangShopDataGet != null)
            instance.GangShopDataGet();
    }

    public static void DoGangShopCharge(int pos)
    {
        if (instance.GangShopCharge != null)
            instance.GangShopCharge(pos);
    }

    public static void DoPvPRank(int rank)
    {
        if (instance.PvPRank != null)
            instance.PvPRank(rank);
    }

    public static void DoDailyAwardDraw(int type)
    {
        if (instance.DailyAwardDraw != null)
            instance.DailyAwardDraw(type);
    }

    public static void DoGangGet()
    {
        if (instance.GangGet != null)
            instance.GangGet();
    }

    public static void DoGangMemberList()
    {
        if (instance.GangMemberList != null)
            instance.GangMemberList();
    }

    public static void DoGangRefreshMemberList()
    {
        if (instance.GangRefreshMemberList != null)
            instance.GangRefreshMemberList();
    }

    public static void DoGangRefreshBasicInfo()
    {
        if (instance.GangRefreshBasicInfo != null)
            instance.GangRefreshBasicInfo();
    }

    public static void DoGangRefreshDonateList()
    {
        if (instance.GangRefreshDonateList != null)
            instance.GangRefreshDonateList();
    }

    public static void DoGangMyContriChange()
    {
        if (instance.GangMyContriChange != null)
            instance.GangMyContriChange();
    }

    public static void DoGangList()
    {
        if (instance.GangList != null)
            instance.GangList();
    }

    public static void DoGangMessageList()
    {
        if (instance.GangMessageList != null)
            instance.GangMessageList();
    }

    public static void DoAppltJoin()
    {
        if (instance.GangApplyJoin != null)
            instance.GangApplyJoin();
    }

	public static void DoRejectJoin()
	{
		if (instance.GangRejectJoin != null)
			instance.GangRejectJoin();
	}

    public static void DoEnterContriBute()
    {
        if (instance.GangEnterContriBute != null)
            instance.GangEnterContriBute();
    }

    public static void DoEnterPray()
    {
        if (instance.EnterPray != null)
            instance.EnterPray();
    }

    public static void DoRefreshPrayList()
    {
        if (instance.RefreshPrayList != null)
            instance.RefreshPrayList();
    }

    public static void DoRefreshGangBuildingList()
    {
        if (instance.RefreshBuildingList != null)
            instance.RefreshBuildingList();
    }

    public static void DoUpgradeGangBuilding(int bulidingCategory)
    {
        if (instance.UpgradeGangBuilding != null)
            instance.UpgradeGangBuilding(bulidingCategory);
    }

    public static void DoUpgradeGangSkill(int skillid)
    {
        if (instance.UpgradeGangSkill != null)
            instance.UpgradeGangSkill(skillid);
    }

    public static void DoEnterShop()
    {
        if (Singleton<Client>.instance.EnterGangShop != null)
            Singleton<Client>.instance.EnterGangShop();
    }

    public static void DoEnterGangBuilding()
    {
        if (instance.EnterGangBuilding != null)
            instance.EnterGangBuilding();
    }

    public static void DoGangDonateSuccess()
    {
        if (instance.GangDonateSuccess != null)
            instance.GangDonateSuccess();
    }

    public static void DoGangPraySuccess()
    {
        if (instance.GangPraySuccess != null)
            instance.GangPraySuccess();
    }

    public static void DoRefreshGangList()
    {
        if (instance.RefreshGangList != null)
            instance.RefreshGangList();
    }

    public static void DoGangMainBtnInfoRefresh()
    {
        if (instance.GangMainBtnInfoRefresh != null)
            instance.GangMainBtnInfoRefresh();
    }

    public static void DoAwardFranchiseGain()
    {
        if (Client.instance.AwardFranchiseGain != null)
            Client.instance.AwardFranchiseGain();
    }

    public static void DoActivityChangeState(PlayerAttr attr)
    {
        if (instance.ActivityChangeState != null)
            instance.ActivityChangeState(attr);
    }

    public static void DoAcitivityStart(int activityid)
    {
        if (instance.ActivityStart != null)
            instance.ActivityStart(activityid);
    }

    public static void DoActivityEnd(int activityid)
    {
        if (instance.ActivityEnd != null)
            instance.ActivityEnd(activityid);
    }
    
    public static void DoRuneBagSizeChanged()
    {
        if (Singleton<Client>.Instance.RuneBagSizeChanged != null)
            Singleton<Client>.Instance.RuneBagSizeChanged();
    }

    public static void DoBuySceneCount()
    {
        if (Singleton<Client>.Instance.BuySceneCount != null)
            Singleton<Client>.Instance.BuySceneCount();
    }

	public static void DoTipsBtnBuySuccess()
	{
		if (Singleton<Client>.instance.TipsBtnBuySuccess != null)
			Singleton<Client>.instance.TipsBtnBuySuccess();
	}

    public static void DoCloseFriendMenu()
    {
        if (Singleton<Client>.Instance.CloseFriendMenu != null)
            Singleton<Client>.Instance.CloseFriendMenu();
    }

    /// <summary>
    /// 如果这个用户账号在其他地方登陆的话被触发
    /// </summary>
    public static void DoLoginInOtherPlace()
    {
        if (Singleton<Client>.Instance.LoginInOtherPlace != null)
            Singleton<Client>.Instance.LoginInOtherPlace();
    }

    public static void DoVesionChange()
    {
        if (Singleton<Client>.Instance.VersionChange != null)
            instance.VersionChange();
    }
	public void DoRoomPingNotify(long roleid, int time)
	{
		if (RoomPingNotify != null)RoomPingNotify(roleid, time);
	}

    public static void DoBindSuccess()
    {
        if (Singleton<Client>.Instance.BindSuccess != null)
            Singleton<Client>.instance.BindSuccess();
    }

    public static void DoSetHp(int count)
    {
        if (Singleton<Client>.instance.SetHp != null)
            Singleton<Client>.instance.SetHp(count);
    }

    public static void DoMoveBoat(int pos, int boultNum, int awardValue, int hp, int buff, int buffAward, int endBtach)
    {
        if (Singleton<Client>.Instance.MoveBoat != null)
            Singleton<Client>.Instance.MoveBoat(pos, boultNum, awardValue, hp, buff, buffAward, endBtach);
    }

    public static void DoEnterStoreHouse(bool buff, int life, int room, int recovery)
    {
        if (Singleton<Client>.Instance.EnterStoreHouse != null)
            Singleton<Client>.Instance.EnterStoreHouse(buff, life, room, recovery);
    }

    public static void DoCheckAwardStatus(int number)
    {
        if (Singleton<Client>.Instance.CheckAwardStatus != null)
            Singleton<Client>.Instance.CheckAwardStatus(number);
    }

    public static void DoChangePwdSuccess()
    {
        if (Singleton<Client>.Instance.ChangePwdSuccess != null)
            Singleton<Client>.Instance.ChangePwdSuccess();
    }

    //连接账号服务器成功
    public static void DoConnectServerOk()
    {
        if (Singleton<Client>.instance.ConnectServerOk != null)
            Singleton<Client>.instance.ConnectServerOk();
    }

    public static void DoSerialCodeGain(long activiyuId, string itemCode, int itemNum)
    {
        if (Singleton<Client>.instance.SerialCodeGain != null)
            Singleton<Client>.instance.SerialCodeGain(activiyuId, itemCode, itemNum);

    }

    public static void DoCompensationGain(long activiyuId, string itemCode, int itemNum)
    {
        if (Singleton<Client>.instance.CompensationGain != null)
			Singleton<Client>.instance.CompensationGain(activiyuId,itemCode,itemNum);
    }

    public static void DoCompensationQuery(List<S2CActivityItemQueryResult> results)
    {
        if (Singleton<Client>.instance.CompensationQuery != null)
            Singleton<Client>.instance.CompensationQuery(results);
    }

    public static void DoChargeAwardGain(long activiyuId, string itemCode, int itemNum)
    {
        if (Singleton<Client>.instance.ChargeAwardGain != null)
            Singleton<Client>.instance.ChargeAwardGain(activiyuId, itemCode, itemNum);
    }

    public static void DoChargeAwardQuery(List<S2CActivityItemQueryResult> results)
    {
        if (Singleton<Client>.instance.ChargeAwardQuery != null)
            Singleton<Client>.instance.ChargeAwardQuery(results);
    }

    public static void DoGetRandoeName(string Name)
    {
        if (Singleton<Client>.instance.GetRandomName != null)
            Singleton<Client>.instance.GetRandomName(Name);
    }

    public static void DoGetSlotMachineState(S2CSlotMachineStatus state)
    {
        if (Singleton<Client>.instance.GetSlotMachineState != null)
            Singleton<Client>.instance.GetSlotMachineState(state);
    }

    //银行

    public static void DoBankBalance(int number)
    {
        if (Singleton<Client>.instance.BankBalance != null)
            Singleton<Client>.instance.BankBalance(number);
    }

    public static void DoBankDraw()
    {
        if (Singleton<Client>.instance.BankDraw != null)
            Singleton<Client>.instance.BankDraw();
    }

    /// <summary>
    /// Only raises NetDisconnect. Unlike DoClearRole, it does not close the connection.
    /// </summary>
    public static void DoDisConnect()
    {
        if (Singleton<Client>.Instance.NetDisconnect != null)
            Singleton<Client>.Instance.NetDisconnect();
    }

    public static void DoTotalCharge()
    {
        if (Singleton<Client>.instance.TotalCharge != null)
            Singleton<Client>.instance.TotalCharge();
    }

    public static void DoTigerStopRoll()
    {
        if (Singleton<Client>.instance.TigerStopRoll != null)
            Singleton<Client>.instance.TigerStopRoll();
    }

	public static void DoGetAuthurMapLog(List<S2CAuthurMapAward> awards)
    {
        if (Singleton<Client>.instance.GetAuthurMapLog != null)
			Singleton<Client>.instance.GetAuthurMapLog(awards);
    }

	public static void DoGetAuthurMapSumLog(List<S2CAuthurMapAward> awards)
    {
        if (Singleton<Client>.instance.GetAuthurMapSumLog != null)
			Singleton<Client>.instance.GetAuthurMapSumLog(awards);
    }

    public static void DoGangBattleEnter()
    {
        if (Singleton<Client>.instance.GangBattleEnter != null)
            Singleton<Client>.instance.GangBattleEnter();
    }

    public static void DogangBattleEnterNotify()
    {
        if (Singleton<Client>.instance.GangBattleEnterNotify != null)
            Singleton<Client>.instance.GangBattleEnterNotify();
    }

    public static void DoGangBattleQuitNotify(long sessid)
    {
        if (Singleton<Client>.instance.GangBattleQuitNotify != null)
            Singleton<Client>.instance.GangBattleQuitNotify(sessid);
    }

    public static void DoGangBattleState(PlayerAttr player)
    {
        if (Singleton<Client>.instance.GangBattleState != null)
            Singleton<Client>.instance.GangBattleState(player);
    }

    public static void DoGangBattlePvpEnd()
    {
        if (Singleton<Client>.instance.GangBattlePvpEnd != null)
            Singleton<Client>.instance.GangBattlePvpEnd();
    }

    public static void DoGangBattlePlayerList(S2CGangBattlePlayerList list)
    {
        if (Singleton<Client>.instance.GangBattlePlayerList != null)
            Singleton<Client>.instance.GangBattlePlayerList(list);
    }

    public static void DoGangBattleKillOffPlayer(PBLong roleid)
    {
        if (Singleton<Client>.instance.GangBattleKillOffPlayer != null)
            Singleton<Client>.instance.GangBattleKillOffPlayer(roleid);
    }

    public static void DoGangBattleFight()
    {
        if (Singleton<Client>.instance.GangBattleFight != null)
            Singleton<Client>.instance.GangBattleFight();
    }

    public static void DoGangBattleFightCountDown()
    {
        if (Singleton<Client>.instance.GangBattleFightCountDown != null)
            Singleton<Client>.instance.GangBattleFightCountDown();
    }

    public static void DoGangBattleAward()
    {
        if (Singleton<Client>.instance.GangBattleAward != null)
            Singleton<Client>.instance.GangBattleAward();
    }

    /// <summary>
    /// VIP单抽功能
    /// </summary>
    /// <param name="awardType"></param>
    /// <param name="awardCount"></param>
    public static void DoVipSingleStart(int awardType, long awardCount, bool isContinue)
    {
        if (Singleton<Client>.instance.VipSingleStart != null)
            Singleton<Client>.instance.VipSingleStart(awardType, awardCount, isContinue);
    }

    public static void DoTigerLog(List<S2CSlotAward> awards)
    {
        if (Singleton<Client>.instance.TigerLog != null)
            Singleton<Client>.instance.TigerLog(awards);
    }

	public static void DoAutoRideStart()
    {
        if (Singleton<Client>.instance.AutoRideStart != null)
			Singleton<Client>.instance.AutoRideStart();
    }

	public static void DoAutoRideEnd(List<S2CAuthurMapAward> awards)
    {
        if (Singleton<Client>.instance.AutoRideEnd != null)
			Singleton<Client>.instance.AutoRideEnd(awards);
    }

    public static void DoAutoBtnOpen(bool isOpen)
    {
        if (Singleton<Client>.instance.AutoBtnOpen != null)
            Singleton<Client>.instance.AutoBtnOpen(isOpen);
    }

    //商城分页
    public static void DoOpenShop(int type)
    {
        if (Singleton<Client>.instance.OpenShop != null)
            Singleton<Client>.instance.OpenShop(type);
    }

    public static void DoStarUpgrade(PBStar data)
    {
        if (Singleton<Client>.instance.StarUpgrade != null)
            Singleton<Client>.instance.StarUpgrade(data);
    }

    public static void DoChargeOrder(string order)
    {
        if (Singleton<Client>.instance.ChargeOrder != null)
            Singleton<Client>.instance.ChargeOrder(order);
    }

    public static void DoCharge360(string order)
    {
        if (Singleton<Client>.instance.Charge360 != null)
            Singleton<Client>.instance.Charge360(order);
    }

    public static void DoGangTerritoryEnter(S2CGangBattleTerritoryList data)
    {
        if (Singleton<Client>.instance.GangTerritoryEnter != null)
            Singleton<Client>.instance.GangTerritoryEnter(data);
    }

    public static void DoGangTerritoryChange(S2CGangBattleTerritory data)
    {
        if (Singleton<Client>.instance.GangTerritoryChange != null)
            Singleton<Client>.instance.GangTerritoryChange(data);
    }

    public static void DoGangTerritoryGetAward()
    {
        if (Singleton<Client>.instance.GangTerritoryGetAward != null)
            Singleton<Client>.instance.GangTerritoryGetAward();
    }

    public static void DoGangBattleBid(PBGangBattleTerritoryBid data)
    {
        if (Singleton<Client>.instance.GangBattleBid != null)
            Singleton<Client>.instance.GangBattleBid(data);
    }

    public static void DoGangBattleSupport(PBGangBattleTerritorySupport data)
    {
        if (Singleton<Client>.instance.GangBattleSupport != null)
            Singleton<Client>.instance.GangBattleSupport(data);
    }

    public static void DoGetGangSupportAward()
    {
        if (Singleton<Client>.instance.GetGangSupportAward != null)
            Singleton<Client>.instance.GetGangSupportAward();
    }

    public static void DoEquipGhost(bool flag)
    {
        if (Singleton<Client>.instance.EquipGhost != null)
            Singleton<Client>.instance.EquipGhost(flag);
    }

    public static void DoSelectedGhost(List<long> itemIds)
    {
        if (Singleton<Client>.instance.SelectedGhost != null)
            Singleton<Client>.instance.SelectedGhost(itemIds);
    }

    public static void DoGhostMerge()
    {
        if (Singleton<Client>.instance.GhostMerge != null)
            Singleton<Client>.instance.GhostMerge();
    }

    public static void DoGhostFastTameStop()
    {
        if (Singleton<Client>.instance.GhostFastTameStop != null)
            Singleton<Client>.instance.GhostFastTameStop();
    }

    //附魂系统1期

    public static void DoSoulGetContract()
    {
        if (Singleton<Client>.instance.SoulGetContract != null)
            Singleton<Client>.instance.SoulGetContract();
    }

    public static void DoSoulRefresh()
    {
        if (Singleton<Client>.instance.SoulRefresh != null)
            Singleton<Client>.instance.SoulRefresh();
    }

    public static void DoSoulSelect(int pos)
    {
        if (Singleton<Client>.instance.SoulSelect != null)
            Singleton<Client>.instance.SoulSelect(pos);
    }

    public static void DoSoulDelete(int pos)
    {
        if (Singleton<Client>.instance.SoulDelete != null)
            Singleton<Client>.instance.SoulDelete(pos);
    }

    public static void DoSoulChallenge(int monster)
    {
        if (Singleton<Client>.instance.SoulChallenge != null)
            Singleton<Client>.instance.SoulChallenge(monster);
    }

    public static void DoSoulDirectGet(int monster)
    {
        if (Singleton<Client>.instance.SoulDirectGet != null)
            Singleton<Client>.instance.SoulDirectGet(monster);
    }

    public static void DoSoulChallengeWin(int win, int monsterid)
    {
        if (Singleton<Client>.instance.SoulChallengeWin != null)
            Singleton<Client>.instance.SoulChallengeWin(win, monsterid);
    }

    //附魂系统2期
    public static void DoGhostAccretaAward(S2CSoulPossess data)
    {
        if (Singleton<Client>.instance.GhostAccretaAward != null)
            Singleton<Client>.instance.GhostAccretaAward(data);
    }

    public static void DoGhostOperateSuccess()
    {
        if (Singleton<Client>.instance.GhostOperateSuccess != null)
            Singleton<Client>.instance.GhostOperateSuccess();
    }

    //冒险商店
    public static void DoLimitMarketOpen(int type)
    {
        if (Singleton<Client>.instance.LimitMarketOpen != null)
            Singleton<Client>.instance.LimitMarketOpen(type);
    }

    public static void DoSetLimitmarketData(S2COffshopShow data)
    {
        if (Singleton<Client>.instance.SetLimitmarketData != null)
            Singleton<Client>.instance.SetLimitmarketData(data);
    }

	public static void DoLimitMarketBuy(int index)
	{
		if(Singleton<Client>.instance.LimitMarketBuy != null)
			Singleton<Client>.instance.LimitMarketBuy(index);
	}

    /// <summary>
    /// Set of market buttons currently open. As a HashSet it ignores a duplicate open and treats
    /// hiding an absent id as a no-op, and ClearLogicData empties it.
    /// </summary>
    public HashSet<int> m_OpenMarketBtn = new HashSet<int>();
    public static void DoOpenMarketBtn(int data)
    {
        instance.m_OpenMarketBtn.Add(data);
        if (Singleton<Client>.instance.OpenMarketBtn != null)
            Singleton<Client>.instance.OpenMarketBtn(data);
    }

    public static void DoHideMarketBtn(int data)
    {
        instance.m_OpenMarketBtn.Remove(data);
        if (Singleton<Client>.instance.HideMarketBtn != null)
            Singleton<Client>.instance.HideMarketBtn(data);
    }

    //抽奖商城数据
    public static void DoOpenLotteryMarket(S2CAwardshopShow data)
    {
        if (Singleton<Client>.instance.OpenLotteryMarket != null)
            Singleton<Client>.instance.OpenLotteryMarket(data);
    }

    public static void DoBuyLotteryMarket(S2CAwardshopAward data)
    {
        if (Singleton<Client>.instance.BuyLotteryMarket != null)
            Singleton<Client>.instance.BuyLotteryMarket(data);
    }

    public static void DoGetServerTimeStamp(int time)
    {
        if (Singleton<Client>.instance.GetServerTimeStamp != null)
            Singleton<Client>.instance.GetServerTimeStamp(time);
    }

    //kakao
    public static void DoKakaoInviteInit(S2CKoreaSnsSendList data)
    {
        if (Singleton<Client>.instance.KakaoInviteInit != null)
            Singleton<Client>.instance.KakaoInviteInit(data);
    }

    public static void DoKakaoInviteAward(S2CKoreaSnsAward data)
    {
        if (Singleton<Client>.instance.KakaoInviteAward != null)
            Singleton<Client>.instance.KakaoInviteAward(data);
    }

    //退出游戏回到登录界面
    public static void DoClearRole()
    {
        // Raises ClearRole first so listeners run before the disconnect. It then closes the
        // connection, loads the login scene named by the platform manager through the loading
        // scene with a login state, and requests that unused assets be unloaded.
        if (Singleton<Client>.instance.ClearRole != null)
            Singleton<Client>.instance.ClearRole();

        Client.NetWork.DisConnect();

        Singleton<Client>.Instance.AsyncLoadLevel
            (PlatformLogicManager.SharedManager().CallGetProperty<string>("LoginSceneName"), 
            EClientState.E_CS_KakaoLogin);
        // UnloadUnusedAssets returns an AsyncOperation that is not waited on here.
        Resources.UnloadUnusedAssets();
    }
    public static void DoBuyGift()
    {
        if (Singleton<Client>.instance.BuyGift != null)
            Singleton<Client>.instance.BuyGift();
    }

    public static void DoGetGift(S2CGiftGet data)
    {
        if (Singleton<Client>.instance.GetGift != null)
            Singleton<Client>.instance.GetGift(data);
    }

    public static TreasureMarketManager Treasure { get { return instance.treasure; } }
    public static Trade20Manager Trade20 { get { return instance.trade20; } }
    public static BattleManager BattleMgr
    {
        get { return instance.m_BattleMgr; }

    }

    public static SceneAttibute CurrentScene
    {
        get { return instance.m_CurrentScene; }
    }

    /// <summary>
    /// Chat history that AddSystemMessage appends to and ClearLogicData empties. The entries added
    /// in this class are ChatCellData, but the ArrayList is untyped, so readers must cast.
    /// </summary>
    public static ArrayList Chats
    {
        get { return Singleton<Client>.Instance.chatList; }
    }

    public static string ChatGMMessage { get { return instance.chatGM; } set { instance.chatGM = value; } }
    public static ChatSpeed ChatSpeedControl { get { return instance.chatSpeed; } }

     /// <summary>
     /// Starts in Init, which IsGaming treats as not playing. In this state ClientListenNetWork and
     /// the ping prompt skip their disconnect handling.
     /// </summary>
     EClientState m_CurrentState = EClientState.E_CS_Init;
     /// <summary>
     /// Updated only by LoadLevel and AsyncLoadLevel, not when ClientListenNetWork switches to the
     /// reconnect state.
     /// </summary>
     EClientState m_LastState = EClientState.E_CS_Init;

     /// <summary>
     /// Parked offline experience, where 0 means nothing pending. DoOffLineExp sets it and
     /// HandleEnterGameHall flushes it.
     /// </summary>
     public long m_NotifyOffLineExp = 0;

     private int m_MaxAlchemyCountOfDay;

     private int m_CurAlchemyCountOfDay;

	 public ServerlistAnalyse ServerlistResult;
     private BundleManager m_BundleManager=null;

	public bool ShowupdateInfoStart = false;
	/// <summary>
	/// Created on first read of logfile.
	/// </summary>
	private Logger mLogger = null;
     /// <summary>
     /// Smoothed ping in milliseconds, updated only by getPing.
     /// </summary>
     private int mLastPingTime = 0;
     /// <summary>
     /// Seconds since the last answer or reset, counted only in the idle phase. Reaching 5 triggers
     /// SendPing.
     /// </summary>
     private float mTimeCount = 0;
     /// <summary>
     /// Seconds since the last ping was sent or resent, counted only while waiting. It is compared
     /// with sTimeOut and is the round-trip sample getPing uses.
     /// </summary>
     public float mPingTimgCount = 0;
     /// <summary>
     /// Count of consecutive timed-out pings. The prompt appears when it reaches 2, and getPing or
     /// exittologin reset it.
     /// </summary>
     public int sBadtime = 0;
}
