/// <summary>
/// Persistent per-player counters keyed by these ids; the numbers must match the server and are
/// never reused.
/// </summary>
public enum DataCountEnum
{
    /// <summary>
    /// PVP胜利次数
    /// </summary>
    PVP_WIN = 1,
    /// <summary>
    /// PVP失败次数
    /// </summary>
    PVP_LOSE = 2,
    /// <summary>
    /// 开启背包次数统计
    /// </summary>
    OPEN_INVENTORY_BAG = 3,

    /// <summary>
    /// 开启主神经验背包次数统计
    /// </summary>
    OPEN_GODPOWER_BAG = 4,
    /// <summary>
    /// 天界试练次数（当前）
    /// </summary>
    ARENA_COUNT = 5,
    /// <summary>
    /// PVP次数，每天
    /// </summary>
    PVP_COUNT = 6,
    /// <summary>
    /// PVAI胜利次数
    /// </summary>
    PVAI_WIN = 7,
    /// <summary>
    /// 天界试炼，排名上升累计数（最大值）
    /// </summary>
    RANK_UP = 8,
    /// <summary>
    /// 天界试炼，排名上升累计条件（每次排名提升1，该值增加1，当前最大值等于RANK_UP）
    /// </summary>
    RANK_UP_CONDITION = 9,

    /// <summary>
    /// 密聊黑名单
    /// </summary>
    SHUTUP_TIME = 10,

    /// <summary>
    /// 开启宝石背包次数统计
    /// </summary>
    OPEN_GEM_BAG = 11,

    /// <summary>
    /// 连续登陆X天
    /// </summary>
    LOGIN_ONGOING_DAY_NUM = 12,

    /// <summary>
    /// 当前最新登陆时间
    /// </summary>
    LAST_LOGIN_TIME = 13,
    /// <summary>
    /// 领取VIP相关礼包情况
    /// </summary>
    AWARD_VIP_STATUS = 14,

    /// <summary>
    /// 帮派商店刷新天
    /// </summary>
    GANG_SHOP_FLUSH_DAY = 15,

    /// <summary>
    /// 获得的神力经验总量
    /// </summary>
    GEN_GODPOWER = 16,

    /// <summary>
    /// 开启符文背包次数统计
    /// </summary>
    OPEN_RUNE_BAG = 17,
}

/// <summary>
/// Per-day counters kept apart from DataCountEnum, so equal numbers in the two enums refer to
/// different counters. Ids 19 to 21 and 23 are not assigned here.
/// </summary>
public enum DayCountEnum
{
    /// <summary>
    /// 当日已PVP的总次数
    /// </summary>
    DC_PVP = 1,
    /// <summary>
    /// 当日已天界试炼的总次数
    /// </summary>
    DC_ARENA = 2,
    /// <summary>
    /// 当日已完成的有次数限制的任务次数
    /// </summary>
    DC_DAILY_QUEST = 3,
    /// <summary>
    /// 当日字节购买的体力次数
    /// </summary>
    DC_STAMINA_BUY = 4,
    /// <summary>
    /// 当日银币挑战次数
    /// </summary>
    DC_ALCHEMY = 5,
    /// <summary>
    /// 玩家领取签到奖励的次数
    /// </summary>
    DC_LOGIN_AWARD = 6,
    /// <summary>
    /// 天界返回奖励领取标记
    /// </summary>
    DC_ARENA_RANK_AWARD = 7,
    /// <summary>
    /// 当日领取爵位俸禄次数
    /// </summary>
    DC_PEERAGE_AWARD = 8,
    /// <summary>
    /// 当日购买天界可用次数
    /// </summary>
    DC_ARENA_COUNT_BUY = 9,
    /// <summary>
    /// 当日购买PVP可用次数
    /// </summary>
    DC_PVP_COUNT_BUY = 10,
    /// <summary>
    /// 当日使用老虎机的次数
    /// </summary>
    DC_SLOT_MACHINE = 11,
    /// <summary>
    /// 玩家完成任务的总次数
    /// </summary>
    DC_DAILY_QUEST_COUNT = 12,
    /// <summary>
    /// 玩家领取签到奖励的次数
    /// </summary>
    DC_LOGIN_ONGOING_AWARD = 13,
    /// <summary>
    /// 符文当日刷新次数
    /// </summary>
    RUNE_REFRESH_COUNT = 14,
    /// <summary>
    /// 购买副本次数
    /// </summary>
    BUY_SCENE_DAY_COUNT = 15,
    /// <summary>
    /// 神力启用超级助手
    /// </summary>
    GODPOWER_ENABLE_NPC = 16,
    /// <summary>
    /// 转生次数
    /// </summary>
    FRANCHISE = 17,
    /// <summary>
    /// 本日祈祷次数
    /// </summary>
    DAY_PRAY_COUNT = 18,

    /// <summary>
    /// 灵魂当日刷新次数
    /// </summary>
    SOUL_REFRESH_COUNT = 22,
    /// <summary>
    /// 寻宝次数一级
    /// </summary>
    DC_Lottery_Market_LevelOne = 24,
    /// <summary>
    /// 寻宝次数二级
    /// </summary>
    DC_Lottery_Market_LevelTwo = 25,
    /// <summary>
    /// 寻宝次数三级
    /// </summary>
    DC_Lottery_Market_LevelThree = 26,
}

/// <summary>
/// 具体的背包栏
/// </summary>
public enum EBagSection			// 在参考HERO_WORLD后修改
{
    /// <summary>
    /// Sections 0 to 5 take sequential values; anything added after E_BS_GHOST_BAG would continue
    /// at 6, so give new members explicit values to keep 8 free for equipment.
    /// </summary>
    E_BS_INVENTORY = 0,   // 背包
    E_BS_BANK,		  // 仓库
    E_BS_GEMINVENTORY,// 宝石背包
    E_BS_RUNE,        // 符文栏
    E_BS_ANGEL_BAG,
    E_BS_GHOST_BAG,
    E_BS_EQUIP = 8,		  // 装备栏
    //幻灵装备栏
    E_BS_SPRITE_EQUIP_MIN = 16,
    /// <summary>
    /// Sprite equipment spans 16 to 23 inclusive, eight sections, so range checks need an inclusive
    /// upper bound. E_BS_MAX follows as 24.
    /// </summary>
    E_BS_SPRITE_EQUIP_MAX = 23,

    //最大值
    E_BS_MAX
}

/// <summary>
/// 聊天室
/// </summary>
public enum EChannel
{
    E_CT_System = 0,  //系统
    E_CT_World,       //世界
    E_CT_Kinght,      //帮派
    E_CT_Personal,    //私聊
    E_CT_GM,          //GM跨帮
    /// <summary>
    /// Count sentinel; with channels numbered 0 to 4 it equals 5 and suits sizing arrays indexed by
    /// channel. New channels go before it.
    /// </summary>
    E_CT_MAX,		  // 最大数目
}

/// <summary>
/// 登录类型
/// </summary>
public enum EClientLoginType
{
    /// <summary>
    /// Values 1 to 3 are not assigned; login types are matched by number, not position.
    /// </summary>
    E_CLT_DEFAULT = 0,
    E_CLT_FASTLOGIN = 4,
    E_CLT_LINEKONG = 5, //台服LINE登录
    E_CLT_DANGLE = 6, //Android当乐登录(测试使用)
    E_CLT_UC = 7, //安卓UC服
}

/// <summary>
/// 客户端的状态
/// </summary>
public enum EClientState
{
    /// <summary>
    /// Reconnect is the only negative state, so E_CS_Login takes 0 and each later screen counts up
    /// from there. Inserting a member shifts every value after it.
    /// </summary>
    E_CS_Reconect = -1,
    E_CS_Login,     // 登录界面
    E_CS_Hall,      // 大厅界面
    E_CS_PVPUI,     // PVP界面
    E_CS_Fairy,     // 神界
    E_CS_PVEOne,    // PVE单人
    E_CS_PVEMore,   // PVE多人
    E_CS_PVEMulity, // PVE(war3启动时间+段位赛)
    E_CS_PVP,       // PVP竞技
    E_CS_PVPAsync,  // PVP异步竞技
    E_CS_Angel,     // 神界堕落布鲁安
    E_CS_Star,      // 精灵系统
    E_CS_Rune,      // 符文系统

    E_CS_Tower, //未知

    E_CS_Activity,   //活动系统
    E_CS_RoomScene,//组队系统
    E_CS_GangScene,  /*帮派场景*/
    /*仓库系统*/
    E_CS_StoreHouse,

    /* 帮派城系统*/
    E_CS_GangCity,
    E_CS_Soul, //灵魂系统
    E_CS_Ghost, //残魂系统
    E_CS_KakaoLogin,	//KAKAO登录	
    E_CS_Init,
}

/// <summary>
/// 替身类型
/// </summary>
public enum EDiamondTypes
{
    E_DIAMOND_RED = 3,
    E_DIAMOND_BLUE = 4,
}

/// <summary>
/// 交易类型
/// </summary>
public enum EItemCostType
{
    /// <summary>
    /// Same numbering as EItemCostTypes; the two enums stay interchangeable only while both keep 0
    /// to 3 aligned.
    /// </summary>
    E_ICT_COIN = 0, //金币
    E_ICT_IB = 1, //钻石
    E_ICT_CREDIT = 2, //功勋
    E_ICT_HONOUR = 3, //荣誉
}

/// <summary>
/// 交易类型
/// </summary>
public enum EItemCostTypes
{
    E_ICT_GLOD = 0, //金币
    E_ICT_DIAMOND = 1, //钻石
    E_ICT_PRESTIGE = 2, //威望
    E_ICT_HONOR = 3,//荣誉
    /// <summary>
    /// Takes 4 implicitly, one past E_ICT_HONOR.
    /// </summary>
    E_ICT_CONTRIBUTE, //帮派贡献
}

/// <summary>
/// 丢弃信息 0 允许 1 不允许
/// </summary>
public enum EItemDesertInfo
{
    E_IDI_PERMIT = 0,
    E_IDI_FORBID = 1,

}

public enum EItemProfession
{
    /// <summary>
    /// Powers of two, so professions can be combined as a bit mask; for example 1 | 8 = 9 stands
    /// for warrior or bowman.
    /// </summary>
    E_IP_WARRIOR = 1, //战士
    E_IP_ROBBER = 2, //上贼
    E_IP_RABBI = 4, //牧师
    E_IP_BOWMAN = 8, //弓箭手
}

/// <summary>
/// 出售信息
/// </summary>
public enum EItemSoldInfo
{
    E_ISI_PERMIT = 0,
    E_ISI_FORBID = 1,
}

/// <summary>
/// 使用信息位域
/// </summary>
public enum EItemUsableFieldBit
{
    //消耗类物品，该物品可否使用，与别的也许关联度不大
    E_IUF_PVP = 0,
    /// <summary>
    /// These are bit positions, not masks: PVE is tested as (flags &gt;&gt; 1) &amp; 1, so mask 1
    /// &lt;&lt; 2 = 4 means usable in the world.
    /// </summary>
    E_IUF_PVE = 1,
    E_IUF_WOLRD = 2,
}

/// <summary>
/// 活动
/// </summary>
public enum ENUM_ACTIVITY
{
    ENUM_ACTIVITY_NONE = 0,
    ENUM_ACTIVITY_PVP = 1,
    ENUM_ACTIVITY_HAPPYTRIGER = 2,
    ENUM_ACTIVITY_PVE = 3,
    ENUM_ACTIVITY_YSWBZ = 4,
    ENUM_ACTIVITY_SLZT = 5,
    ENUM_ACTIVITY_GWGC = 6,
    ENUM_ACTIVITY_BJSH = 7,
    ENUM_ACTIVITY_JTZ = 8,
    ENUM_ACTIVITY_ZSZZ = 9, // 争霸赛
}

/// <summary>
/// 操作类型
/// </summary>
public enum ENUM_ANGEL_OPERATE
{
    //初始值
    ENUM_ANGEL_OPEARTE_NONE = 0,
    //恶魔召唤(Sell)
    ENUM_ANGEL_OPEARTE_SELL = 1,
    //灵魂碎片(PickUp)
    ENUM_ANGEL_OPEARTE_PICKUP = 2
}

/// <summary>
/// 战斗状态
/// </summary>
public enum ENUM_BATTLE_STATE
{
    /// <summary>
    /// States follow each other in ascending order from 1 to 4, so comparing values orders the
    /// phases.
    /// </summary>
    ENUM_BATTLE_STATE_NONE = 0,   ///< 无效
    ENUM_BATTLE_STATE_READY = 1,    ///< 准备
    ENUM_BATTLE_STATE_FIGHT_COUNTDOWN = 2,  // 战斗开始倒计时状态 
    ENUM_BATTLE_STATE_START = 3, ///< 开始战斗
    ENUM_BATTLE_STATE_END = 4, ///< 刷怪
}

/// <summary>
/// 进入帮派战类型
/// </summary>
public enum ENUM_ENTERGANGBATTLE
{
    /// <summary>
    /// -1 marks that no entry path has been chosen; 0 and 1 are the actual ways in.
    /// </summary>
    ENUM_ENTERGANGBATTLE_NONE = -1,	//初始状态
    ENUM_ENTERGANGBATTLE_CITY = 0, //从城内进入帮派战
    ENUM_ENTERGANGBATTLE_PVP = 1, //直接进入帮派战
}

/// <summary>
/// 怪物AI态
/// </summary>
public enum ENUM_MONSTERSTATE
{
    /// <summary>
    /// -1 means no AI state has been set, kept apart from idle at 0.
    /// </summary>
    ENUM_MONSTERSTATE_NONE = -1,
    ENUM_MONSTERSTATE_IDLE = 0,
    ENUM_MONSTERSTATE_WALK = 1,
}
