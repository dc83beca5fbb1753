/*
 * Defines a flat table of integer codes, one public static readonly field per named message, each
 * under a C2S_ prefix, plus a closing MAX value. Codes start at 100001 and mostly rise by one,
 * with small unused gaps, and then jump to a second block starting at 101000. The class keeps no
 * state and has no methods, so nothing depends on the order of calls; other code reads these
 * fields by name wherever a number for one of these messages is needed. Every value is different
 * from every other, so any number maps back to at most one name.
 */
using UnityEngine;
	


/// <summary>
/// Every member is static readonly rather than const. The values are therefore read from the field
/// at run time instead of being copied into callers when they compile. It also means C# will not
/// accept them as switch case labels, so code that branches on them has to compare with if/else or
/// key a dictionary by them. No instance state exists, so creating an instance of this class gives
/// nothing beyond the static fields.
/// </summary>
public class NetOpcodes_C2SEnum {

	/// <summary>
	/// The first block runs from 100001 upward in roughly alphabetical order of the name after the
	/// prefix. Because the numbers follow that order rather than the order names were added,
	/// slotting a new name between two existing ones would mean renumbering every later field and
	/// so changing values that other code may already hold.
	/// </summary>
	public static readonly int C2S_ACHI_GET_COMPLETE = 100001; 
	public static readonly int C2S_ACTIVITY_ENTER_SCENE = 100002; 
	public static readonly int C2S_ACTIVITY_OUT_SCENE = 100003; 
	public static readonly int C2S_ADD_BUFF = 100004; 
	public static readonly int C2S_ALCHEMY = 100005; 
	public static readonly int C2S_ARENA_ADD_DAYCOUNT = 100006; 
	public static readonly int C2S_ARENA_END = 100007; 
	public static readonly int C2S_ARENA_GET_RANK = 100008; 
	public static readonly int C2S_ARENA_OPEN = 100009; 
	public static readonly int C2S_ARENA_RANK_AWARDS = 100010; 
	public static readonly int C2S_ARENA_RECORD = 100011; 
	public static readonly int C2S_ARENA_START = 100012; 
	/// <summary>
	/// C2S_AUTH (100013), C2S_LOGIN (100121), C2S_ENTER (100050) and C2S_RECONNECT (100170) are
	/// four separate codes, not aliases of one another, so code has to pick the exact field it
	/// means.
	/// </summary>
	public static readonly int C2S_AUTH = 100013; 
	public static readonly int C2S_AUTHUR_MAP = 100014; 
	public static readonly int C2S_AUTHUR_MAP_COUNT_AWARD = 100015; 
	public static readonly int C2S_AUTHUR_MAP_END_BATCH = 100016; 
	public static readonly int C2S_AUTHUR_MAP_LIST_AWARD = 100017; 
	public static readonly int C2S_AUTHUR_MAP_PAY = 100018; 
	public static readonly int C2S_AUTHUR_MAP_RECOVERY_NOTIFY = 100019; 
	public static readonly int C2S_AUTHUR_MAP_START_BATCH = 100020; 
	public static readonly int C2S_AWARD_FRANCHISE_GAIN = 100021; 
	public static readonly int C2S_AWARD_LOGIN_GAIN = 100022; 
	public static readonly int C2S_AWARD_PANEL_CHARGE_AWARD_GAIN = 100023; 
	public static readonly int C2S_AWARD_PANEL_CHARGE_AWARD_QUERY = 100024; 
	public static readonly int C2S_AWARD_PANEL_COMPENSATION_GAIN = 100025; 
	public static readonly int C2S_AWARD_PANEL_COMPENSATION_QUERY = 100026; 
	public static readonly int C2S_AWARD_PANEL_SERIALCODE_AWARD_GAIN = 100027; 
	public static readonly int C2S_AWARD_VIP_GAIN = 100028; 
	public static readonly int C2S_AWARDSHOP_BUY = 100029; 
	public static readonly int C2S_AWARDSHOP_SHOW = 100030; 
	public static readonly int C2S_BANK_BALANCE = 100031; 
	public static readonly int C2S_BANK_DRAW = 100032; 
	public static readonly int C2S_BIND_DEVICE_PASSPORT = 100033; 
	public static readonly int C2S_BROADCAST = 100034; 
	public static readonly int C2S_BUY_TREASURE_MARKET = 100035; 
	public static readonly int C2S_CHANGE_PWD = 100036; 
	/// <summary>
	/// The field name includes the digits 360, but its value is the next number in sequence,
	/// 100037. The digits play no part in the value.
	/// </summary>
	public static readonly int C2S_CHARGE_360 = 100037; 
	public static readonly int C2S_CHARGE_ORDER = 100038; 
	public static readonly int C2S_CITY_ENTER = 100039; 
	public static readonly int C2S_CITY_HIDDEN = 100040; 
	public static readonly int C2S_CONSTELLATION_GET = 100041; 
	public static readonly int C2S_CONSTELLATION_OPEN_STAR = 100042; 
	public static readonly int C2S_CONSTELLATION_STAR_LEVELUP = 100043; 
	public static readonly int C2S_CREATE_DEVICE_PASSPORT = 100044; 
	public static readonly int C2S_CREATE_ROLE = 100045; 
	public static readonly int C2S_CREATE_USER = 100046; 
	public static readonly int C2S_DAILY_AWARD_DRAW = 100047; 
	public static readonly int C2S_DELETE_ITEM = 100048; 
	public static readonly int C2S_DELETE_ROLE = 100049; 
	public static readonly int C2S_ENTER = 100050; 
	public static readonly int C2S_EQUIP_CRAFT_DIRECT = 100051; 
	public static readonly int C2S_EQUIP_OFF_ITEM = 100052; 
	public static readonly int C2S_ESERVICE_INSERT_QUESTION_FROM_CLIENT = 100053; 
	public static readonly int C2S_ESERVICE_LIST_QUERY_GAME_QUESTIONS = 100054; 
	public static readonly int C2S_FIND_PLAYER_BY_NAME = 100055; 
	public static readonly int C2S_FRIEND_ADD = 100056; 
	public static readonly int C2S_FRIEND_ADD_NAME = 100057; 
	public static readonly int C2S_FRIEND_ATTR = 100058; 
	public static readonly int C2S_FRIEND_LIST = 100059; 
	public static readonly int C2S_FRIEND_REMOVE = 100060; 
	public static readonly int C2S_GANG_APPLY = 100061; 
	public static readonly int C2S_GANG_APPLY_LIST = 100062; 
	public static readonly int C2S_GANG_APPOINT = 100063; 
	public static readonly int C2S_GANG_APPROVE = 100064; 
	public static readonly int C2S_GANG_BATTLE_BID = 100065; 
	public static readonly int C2S_GANG_BATTLE_ENTER = 100066; 
	public static readonly int C2S_GANG_BATTLE_KICKOFF_PLAYER = 100067; 
	public static readonly int C2S_GANG_BATTLE_PLAYER_LIFE = 100068; 
	public static readonly int C2S_GANG_BATTLE_PLAYER_LIST = 100069; 
	public static readonly int C2S_GANG_BATTLE_PLAYER_STATE = 100070; 
	public static readonly int C2S_GANG_BATTLE_PVP_START = 100071; 
	public static readonly int C2S_GANG_BATTLE_QUIT = 100072; 
	public static readonly int C2S_GANG_BATTLE_SUPPORT = 100073; 
	public static readonly int C2S_GANG_BATTLE_SUPPORT_AWARD = 100074; 
	public static readonly int C2S_GANG_BATTLE_SUPPORT_QUERY = 100075; 
	public static readonly int C2S_GANG_BATTLE_TERRITORY_ENTER = 100076; 
	public static readonly int C2S_GANG_BATTLE_TERRITORY_GET_AWARD = 100077; 
	public static readonly int C2S_GANG_BATTLE_TERRITORY_QUIT = 100078; 
	public static readonly int C2S_GANG_BUILD_GET_BASE_DATA = 100079; 
	public static readonly int C2S_GANG_BUILD_UPGRADE_BUILDING = 100080; 
	public static readonly int C2S_GANG_BUILD_UPGRADE_SKILL = 100081; 
	public static readonly int C2S_GANG_CHANGE_LEADER = 100082; 
	public static readonly int C2S_GANG_CHAT_MESSAGE = 100083; 
	public static readonly int C2S_GANG_CREATE = 100084; 
	public static readonly int C2S_GANG_DISBAND = 100085; 
	public static readonly int C2S_GANG_DISMISS = 100086; 
	public static readonly int C2S_GANG_DONATE = 100087; 
	public static readonly int C2S_GANG_DONATE_LIST = 100088; 
	public static readonly int C2S_GANG_ENTER = 100089; 
	public static readonly int C2S_GANG_GET = 100090; 
	public static readonly int C2S_GANG_GET_MEMBER_DATA = 100091; 
	public static readonly int C2S_GANG_INTRO_MODIFY = 100092; 
	public static readonly int C2S_GANG_LEVELUP = 100093; 
	public static readonly int C2S_GANG_LIST = 100094; 
	public static readonly int C2S_GANG_PRAY = 100095; 
	public static readonly int C2S_GANG_PRAY_LIST = 100096; 
	public static readonly int C2S_GANG_QUIT = 100097; 
	public static readonly int C2S_GANG_REJECT = 100098; 
	public static readonly int C2S_GANG_SHOP_CHARGE = 100099; 
	public static readonly int C2S_GANG_SHOP_DATA_GET = 100100; 
	public static readonly int C2S_GANG_SHOP_DIAMOND_FLUSH = 100101; 
	public static readonly int C2S_GEM_EMBED = 100102; 
	public static readonly int C2S_GEM_MAKE_SLOT = 100103; 
	public static readonly int C2S_GEM_MERGE = 100104; 
	public static readonly int C2S_GEM_UNLOAD = 100105; 
	public static readonly int C2S_GET_PLAYER_ATTR = 100106; 
	public static readonly int C2S_GET_RANDOM_ROLE = 100107; 
	/// <summary>
	/// C2S_GET_SERVER_TIME (100108) and C2S_GET_SERVER_TIMESTAMP (100109) are adjacent but distinct
	/// values, so one field cannot be swapped for the other.
	/// </summary>
	public static readonly int C2S_GET_SERVER_TIME = 100108; 
	public static readonly int C2S_GET_SERVER_TIMESTAMP = 100109; 
	public static readonly int C2S_GET_TREASURE_MARKET_LIST = 100110; 
	public static readonly int C2S_HANG_ACCELERATE = 100111; 
	public static readonly int C2S_HANG_ACTION = 100112; 
	public static readonly int C2S_HANG_BEGIN = 100113; 
	public static readonly int C2S_HANG_CANCEL = 100114; 
	public static readonly int C2S_HANG_OFFLINE_ACTION = 100115; 
	/// <summary>
	/// The four INCREASE_*_BAG fields take consecutive values 100116 to 100119, one per bag name,
	/// and none of them is shared.
	/// </summary>
	public static readonly int C2S_INCREASE_BAG = 100116; 
	public static readonly int C2S_INCREASE_GEM_BAG = 100117; 
	public static readonly int C2S_INCREASE_GODPOWER_BAG = 100118; 
	public static readonly int C2S_INCREASE_RUNE_BAG = 100119; 
	public static readonly int C2S_INVENTORY_REARRANGE = 100120; 
	public static readonly int C2S_LOGIN = 100121; 
	/// <summary>
	/// The sequence skips a value here. C2S_MONITOR_ALIVE is 100122 and C2S_OFFSHOP_BUY is 100124,
	/// so 100123 is not assigned to any field in this class.
	/// </summary>
	public static readonly int C2S_MONITOR_ALIVE = 100122; 
	public static readonly int C2S_OFFSHOP_BUY = 100124; 
	public static readonly int C2S_OFFSHOP_SHOW = 100125; 
	/// <summary>
	/// Three ping-time names exist with different numbers: C2S_PING_TIME is 100126,
	/// C2S_PLAYER_PING_TIME is 100129 and C2S_SCENE_PING_TIME is 100214. A comparison against one
	/// of them will not match the other two.
	/// </summary>
	public static readonly int C2S_PING_TIME = 100126; 
	public static readonly int C2S_PLAYER_BATTLE_ATTR = 100127; 
	public static readonly int C2S_PLAYER_LOGOUT = 100128; 
	public static readonly int C2S_PLAYER_PING_TIME = 100129; 
	public static readonly int C2S_POWER_COLLECT = 100130; 
	public static readonly int C2S_POWER_ENABLE_NPC = 100131; 
	public static readonly int C2S_POWER_EQUIP = 100132; 
	public static readonly int C2S_POWER_EXCHANGE = 100133; 
	public static readonly int C2S_POWER_GENERATE = 100134; 
	public static readonly int C2S_POWER_GENERATE_BATCH = 100135; 
	public static readonly int C2S_POWER_LOCK = 100136; 
	public static readonly int C2S_POWER_MERGE = 100137; 
	public static readonly int C2S_POWER_MOVE = 100138; 
	public static readonly int C2S_POWER_OFFLOAD = 100139; 
	public static readonly int C2S_POWER_SELL = 100140; 
	public static readonly int C2S_POWER_SELL_IN_BAG = 100141; 
	public static readonly int C2S_POWER_UNLOCK = 100142; 
	public static readonly int C2S_PRIVATE_CHAT_MESSAGE = 100143; 
	public static readonly int C2S_PVE_CREATE_ROOM = 100144; 
	public static readonly int C2S_PVE_ENTER_ROOM = 100145; 
	public static readonly int C2S_PVE_GAME_END = 100146; 
	public static readonly int C2S_PVE_GAME_NEXT_ORDER = 100147; 
	public static readonly int C2S_PVE_GAME_SCENE_LOADED = 100148; 
	public static readonly int C2S_PVE_GET_ROOM_LIST = 100149; 
	public static readonly int C2S_PVE_LEAVE_ROOM = 100150; 
	public static readonly int C2S_PVE_OPERATE_ROOM_SEAT = 100151; 
	public static readonly int C2S_PVE_PLAYER_DEAD = 100152; 
	public static readonly int C2S_PVE_PLAYER_DEAD_RELIVE = 100153; 
	public static readonly int C2S_PVE_ROOM_START = 100154; 
	public static readonly int C2S_PVP_ADD_DAYCOUNT = 100155; 
	public static readonly int C2S_QUEST_ABANDON = 100156; 
	public static readonly int C2S_QUEST_COMPLETE_QUEST = 100157; 
	public static readonly int C2S_QUEST_DAILY_QUEST = 100158; 
	public static readonly int C2S_QUEST_DAILY_QUEST_FULLSTAR = 100159; 
	public static readonly int C2S_QUEST_DATA = 100160; 
	public static readonly int C2S_QUEST_FINISH_DAILY_QUEST = 100161; 
	public static readonly int C2S_QUEST_FINISH_DAILY_QUEST_DIRECT = 100162; 
	public static readonly int C2S_QUEST_LIST = 100163; 
	public static readonly int C2S_QUEST_NPC_DIALOG = 100164; 
	public static readonly int C2S_QUEST_TAKE_DAILY_QUEST = 100165; 
	public static readonly int C2S_QUEST_TAKE_QUEST = 100166; 
	public static readonly int C2S_QUEST_UPDATE_LEVEL = 100167; 
	public static readonly int C2S_RANK_LIST = 100168; 
	public static readonly int C2S_RANK_SET_STATE = 100169; 
	public static readonly int C2S_RECONNECT = 100170; 
	public static readonly int C2S_REMOVE_BUFF = 100171; 
	/// <summary>
	/// The ROOM_ fields (100172 to 100189) and the ROOOM_ fields with three O's (100190 to 100203)
	/// are two separate groups of numbers. For example, C2S_ROOM_QUIT is 100188 and C2S_ROOOM_QUIT
	/// is 100199, so a one-letter slip in the name changes which value is used.
	/// </summary>
	public static readonly int C2S_ROOM_BROADCAST = 100172; 
	public static readonly int C2S_ROOM_ENTER_ROOM = 100173; 
	public static readonly int C2S_ROOM_FAST_ENTER_ROOM = 100174; 
	public static readonly int C2S_ROOM_GAME_LOAD = 100175; 
	public static readonly int C2S_ROOM_KICK_ROLE = 100176; 
	public static readonly int C2S_ROOM_LIST = 100177; 
	public static readonly int C2S_ROOM_MOVE_SEAT = 100178; 
	public static readonly int C2S_ROOM_OUT_ROOM = 100179; 
	public static readonly int C2S_ROOM_PLAYER_DEAD = 100180; 
	public static readonly int C2S_ROOM_PLAYER_READY = 100181; 
	public static readonly int C2S_ROOM_PLAYER_UNREADY = 100182; 
	public static readonly int C2S_ROOM_PVP_AWARD = 100183; 
	public static readonly int C2S_ROOM_PVP_ENTER_MATCH = 100184; 
	public static readonly int C2S_ROOM_PVP_OPEN_ROOM = 100185; 
	public static readonly int C2S_ROOM_PVP_QUIT_MATCH = 100186; 
	public static readonly int C2S_ROOM_PVP_TIMEUP_SUMMARY = 100187; 
	public static readonly int C2S_ROOM_QUIT = 100188; 
	public static readonly int C2S_ROOM_START_GAME = 100189; 
	/// <summary>
	/// The ROOOM_ names sort after every ROOM_ name, which is why this group sits after
	/// C2S_ROOM_START_GAME and before the RUNE_ fields. Each of these names must be typed exactly
	/// as written here.
	/// </summary>
	public static readonly int C2S_ROOOM_CREATE = 100190; 
	public static readonly int C2S_ROOOM_ENTER = 100191; 
	public static readonly int C2S_ROOOM_FAST_ENTER = 100192; 
	public static readonly int C2S_ROOOM_KICK_PLAYER = 100193; 
	public static readonly int C2S_ROOOM_LIST = 100194; 
	public static readonly int C2S_ROOOM_OPERATE_SEAT = 100195; 
	public static readonly int C2S_ROOOM_PLAYER_DEAD = 100196; 
	public static readonly int C2S_ROOOM_PLAYER_READY = 100197; 
	public static readonly int C2S_ROOOM_PLAYER_UNREADY = 100198; 
	public static readonly int C2S_ROOOM_QUIT = 100199; 
	public static readonly int C2S_ROOOM_QUIT_GAME = 100200; 
	public static readonly int C2S_ROOOM_SCENE_LOADED = 100201; 
	public static readonly int C2S_ROOOM_SCENE_PASSED = 100202; 
	public static readonly int C2S_ROOOM_START_GAME = 100203; 
	/// <summary>
	/// The RUNE_ fields run from 100204 to 100209 with no gap. Adding one among them would collide
	/// with the SCENE_ values that start at 100210.
	/// </summary>
	public static readonly int C2S_RUNE_EMBED = 100204; 
	public static readonly int C2S_RUNE_FRESH_ATTR = 100205; 
	public static readonly int C2S_RUNE_INHERIT = 100206; 
	public static readonly int C2S_RUNE_LOCK_ATTR = 100207; 
	public static readonly int C2S_RUNE_OPEN_ATTR = 100208; 
	public static readonly int C2S_RUNE_UNLOAD = 100209; 
	public static readonly int C2S_SCENE_ADD_DAY_COUNT = 100210; 
	public static readonly int C2S_SCENE_BATTLE_AWARD = 100211; 
	public static readonly int C2S_SCENE_ENTER_SCENE = 100212; 
	public static readonly int C2S_SCENE_OUT_SCENE = 100213; 
	public static readonly int C2S_SCENE_PING_TIME = 100214; 
	public static readonly int C2S_SCENE_PLAYER_DEAD = 100215; 
	public static readonly int C2S_SCENE_RELIVE = 100216; 
	public static readonly int C2S_SHOP_BUY_ITEM = 100217; 
	public static readonly int C2S_SKILL_EQUIP = 100218; 
	public static readonly int C2S_SKILL_GET = 100219; 
	public static readonly int C2S_SKILL_UNLOAD = 100220; 
	public static readonly int C2S_SKILL_UPDATE = 100221; 
	public static readonly int C2S_SLOT_AWARD_LIST = 100222; 
	public static readonly int C2S_SLOT_MACHINE_STATUS = 100223; 
	public static readonly int C2S_SLOT_SINGLE_OPER = 100224; 
	public static readonly int C2S_SLOTMACHINE_ADD_DAYCOUNT = 100225; 
	public static readonly int C2S_SLOTMACHINE_NEW = 100226; 
	public static readonly int C2S_SLOTMACHINE_START = 100227; 
	public static readonly int C2S_SOLD_ITEM = 100228; 
	public static readonly int C2S_SOUL_CHALLENGE_BEGIN = 100229; 
	public static readonly int C2S_SOUL_CHALLENGE_END = 100230; 
	public static readonly int C2S_SOUL_DELETE = 100231; 
	public static readonly int C2S_SOUL_DRAW = 100232; 
	public static readonly int C2S_SOUL_EJECT = 100233; 
	public static readonly int C2S_SOUL_EQUIP = 100234; 
	public static readonly int C2S_SOUL_GET_CONTRACT = 100235; 
	public static readonly int C2S_SOUL_MERGE = 100236; 
	public static readonly int C2S_SOUL_POSSESS = 100237; 
	public static readonly int C2S_SOUL_REFRESH = 100238; 
	public static readonly int C2S_SOUL_TAME = 100239; 
	public static readonly int C2S_SPRITE_ADVANCE = 100240; 
	public static readonly int C2S_SPRITE_ADVANCE_PROBABILITY = 100241; 
	public static readonly int C2S_SPRITE_FEED = 100242; 
	public static readonly int C2S_SPRITE_GET = 100243; 
	public static readonly int C2S_SPRITE_SAVE_TRAINING = 100244; 
	public static readonly int C2S_SPRITE_SKILL_EQUIP = 100245; 
	public static readonly int C2S_SPRITE_SKILL_GEN = 100246; 
	public static readonly int C2S_SPRITE_STIRPS = 100247; 
	public static readonly int C2S_SPRITE_TRAINING = 100248; 
	public static readonly int C2S_STAMINA_BUY = 100249; 
	public static readonly int C2S_STR_EQUIP = 100250; 
	/// <summary>
	/// After C2S_TEST_0 at 100251 the sequence skips five values, so 100252 through 100256 are
	/// unassigned. C2S_TOTEM_MAKEUP continues the sequence at 100257.
	/// </summary>
	public static readonly int C2S_TEST_0 = 100251; 
	public static readonly int C2S_TOTEM_MAKEUP = 100257; 
	public static readonly int C2S_UNFREEZE_SYSCD = 100258; 
	public static readonly int C2S_USE_ITEM = 100259; 
	public static readonly int C2S_VIP_GET_TREASURE_MARKET_LIST = 100260; 
	/// <summary>
	/// C2S_WORLD_CHAT_MESSAGE, at 100261, is the highest value in the first block. The first block
	/// holds 255 codes in all: 122 before the gap at 100123, 128 up to 100251, and 5 after the
	/// later gap.
	/// </summary>
	public static readonly int C2S_WORLD_CHAT_MESSAGE = 100261; 
	/// <summary>
	/// A second block starts here at 101000. It is not in alphabetical order: C2S_SNS_SEND comes
	/// before C2S_SNS_INIT, and C2S_CLEAR_ROLE comes after both. The values 100262 through 100999
	/// between the two blocks are unassigned. Placing a new code in that range or at 101004 keeps
	/// every value unique, but a code at or above 101004 lands on or past MAX.
	/// </summary>
	public static readonly int C2S_SNS_SEND = 101000; 
	public static readonly int C2S_SNS_INIT = 101001; 
	public static readonly int C2S_CLEAR_ROLE = 101002; 
	public static readonly int C2S_GIFTSHOP_BUY_ITEM = 101003; 
	/// <summary>
	/// MAX is one above the highest code, 101003, so every field above is strictly less than it. It
	/// is not a count of the codes: there are 259 of them (255 in the first block plus 4 here), far
	/// below 101004. If a new code is added above 101003, MAX has to be raised to stay above it.
	/// </summary>
	public static readonly int MAX = 101004; 
}
