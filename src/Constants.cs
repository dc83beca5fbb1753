/// <summary>
/// Result codes the server returns; SUCCESS is the only positive value and every error is negative,
/// grouped by thousands per area. Values are sent over the wire, so changing one desynchronizes
/// client and server.
/// </summary>
public enum Constants
    {
        // 解锁出错
        ERROR_LEVEL_UNLOCK = -10000, //"The Level is not unlocked"   
        // 副本不存在
        ERROR_SCENE_IS_NOT_EXIST = -10001, //"Scene not exsit"
        // 副本未开启
        ERROR_SCENE_IS_UNLOCK = -10002, //"Scene is unlocked"
        // 用户未进入副本
        ERROR_PLAYER_IS_NOT_IN_SCENE = -10003, //"PLayer isn't in Scene"
        // 用户未选择关卡
        ERROR_IS_NOT_CHOOSE_SCENE = -10004,
        // 关卡未开启
        ERROR_BATTLE_IS_UNLOCK = -10005, //"Battle is lock"

        // 任务不存在
        ERROR_QUEST_IS_NOT_EXIST = -10100,  //"Quest isn't exist"
        // 任务不能接
        ERROR_QUEST_CAN_NOT_TAKE = -10102,	//"Quest can't take"
        // 任务已经接取
        ERROR_QUEST_IS_TAKED = -10103,	//"Quest is taked already"
        // 任务未完成
        ERROR_QUEST_IS_NOT_COMPLETE = -10104,	//"Quest is not complete"

        // 用户状态不正确
        ERROR_INVALID_PLAYER_STATE = -20000,//非法用户状态
        // 初始化用户数据错误
        ERROR_INIT_DATA = -20001,
        //成功
        SUCCESS = 1, //成功
        // 技能无效
        ERROR_INVALID_SKILL = -21001,//技能无效
        // 技能开启等级不够
        ERROR_SKILL_UNLOCK_LEVEL = -21002,//技能开启等级不足
        // 技能已满级
        ERROR_SKILL_MAX_LEVEL = -21003,//技能等级已满
        // 技能未学习
        ERROR_SKILL_HAVE_NOT_STUDY = -21004,//技能未学习
        // 还能过CD时间
        ERROR_SKILL_WAIT_TIME = -21005,//技能冷却时间未到
        // 技能使用失败
        ERROR_USE_SKILL_FAILED = -21006,//使用技能失败
        // 金钱不足
        ERROR_MONEY_LACK = -21007,//金币不足
        // 剧情次数不足
        ERROR_STORY_LACK = -21008, // 剧本次数不足

        /************************************************************************/
        /* 房间错误码                                                                     */
        /************************************************************************/

        // 房间已上锁
        ERROR_ROOM_IS_LOCK = -10310,
        // 用户没有权限进入房间
        ERROR_PLAYER_CANNOT_ENTER_ROOM = -10311,
        // 房间已关闭
        ERROR_ROOM_IS_COLSE = -10312,
        // 尚有用户未准备
        ERROR_ROOM_IS_NOT_ALLPLAYER_READY = -10313,
        // 用户已经身处其他房间
        ERROR_PLAYER_IS_IN_OTHER_ROOM = -10314,

        // 房间已满
        ERROR_ROOM_IS_FULL = -10300,

        // 房间不存在
        ERROR_ROOM_NOT_EXIST = -10301,

        // 用户不在该房间
        ERROR_PLAYER_NOT_IN_ROOM = -10302,

        // 已经准备成功，不能再切换房间属性
        ERROR_PLAYER_IS_READY = -10303,

        // 没有可以进入的房间
        ERROR_NO_FREE_ROOM = -10304,

        // 房间已开打，不能修改难度和进入
        ERROR_ROOM_IS_FIGHTING = -10305,

        // 房间未开启状态
        ERROR_ROOM_IS_NOT_OPEN = -10306,

        // 房间座位已被使用
        ERROR_ROOM_SEAT_IS_USED = -10307,
        // 房间未开启
        ERROR_OPEN_ROOM = -10308,
        /// <summary>
        /// Room codes are not in numeric order here: -10310 to -10314 are listed before -10300 to
        /// -10309. Insert a new one by value, not by position, to avoid reusing a number.
        /// </summary>
        ERROR_ENTER_ROOM_LEVEL_PARAM = -10309,

    }
