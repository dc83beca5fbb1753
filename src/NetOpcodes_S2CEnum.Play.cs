/// <summary>
/// Server-to-client codes of the town, quest, stage, room, PvP, arena and leaderboard messages
/// (200200-200599).
/// </summary>
public partial class NetOpcodes_S2CEnum {

	public static readonly int S2C_CITY_ENTER = 200200; 
	public static readonly int S2C_CITY_ENTER_NOTIFY = 200201; 
	public static readonly int S2C_CITY_QUIT = 200202; 
	public static readonly int S2C_CITY_EQUIP = 200203; 
	public static readonly int S2C_CITY_SPRITE = 200204; 
	public static readonly int S2C_CITY_HIDDEN = 200205; 
	public static readonly int S2C_CITY_PLAYER_UPDATE = 200206; 
	public static readonly int S2C_CITY_RANK = 200207; 
	public static readonly int S2C_OFFLINE_EXP = 200208; 

	public static readonly int S2C_QUEST_DATA = 200220; 
	public static readonly int S2C_QUEST_LIST = 200221; 
	public static readonly int S2C_QUEST_TAKE_QUEST = 200222; 
	public static readonly int S2C_QUEST_COMPLETE_QUEST = 200223; 
	public static readonly int S2C_QUEST_DAILY_QUEST = 200224; 
	public static readonly int S2C_QUEST_TAKE_DAILY_QUEST = 200225; 
	public static readonly int S2C_QUEST_ABANDON = 200226; 
	public static readonly int S2C_QUEST_UPDATE_LEVEL = 200227; 
	public static readonly int S2C_QUEST_DAILY_QUEST_FULLSTAR = 200228; 
	public static readonly int S2C_QUEST_FINISH_DAILY_QUEST = 200229; 
	public static readonly int S2C_QUEST_FINISH_DAILY_QUEST_DIRECT = 200230; 

	public static readonly int S2C_ACTIVITY_LIST = 200240; 
	public static readonly int S2C_ACTIVITY_START = 200241; 
	public static readonly int S2C_ACTIVITY_END = 200242; 
	public static readonly int S2C_ACTIVITY_STATE = 200243; 
	public static readonly int S2C_ACTIVITY_ENTER_SCENE = 200244; 
	public static readonly int S2C_ACTIVITY_OUT_SCENE = 200245; 

	public static readonly int S2C_SCENE_ENTER_SCENE = 200260; 
	public static readonly int S2C_SCENE_PASSED = 200261; 
	public static readonly int S2C_SCENE_ADD_DAY_COUNT = 200262; 
	public static readonly int S2C_SCENE_RELIVE = 200263; 
	public static readonly int S2C_SCENE_BATTLE_AWARD = 200264; 
	public static readonly int S2C_HANG_BEGIN = 200265; 
	public static readonly int S2C_HANG_CANCEL = 200266; 
	public static readonly int S2C_HANG_ACTION = 200267; 
	public static readonly int S2C_HANG_ACCELERATE = 200268; 
	public static readonly int S2C_HANG_OFFLINE_ACTION = 200269; 

	public static readonly int S2C_PVE_GET_ROOM_LIST = 200280; 
	public static readonly int S2C_PVE_CREATE_ROOM = 200281; 
	public static readonly int S2C_PVE_ENTER_ROOM = 200282; 
	public static readonly int S2C_PVE_ENTER_ROOM_SEAT = 200283; 
	public static readonly int S2C_PVE_OPERATE_ROOM_SEAT = 200284; 
	public static readonly int S2C_PVE_ROOM_START = 200285; 

	public static readonly int S2C_ROOOM_LIST = 200300; 
	public static readonly int S2C_ROOOM_CREATE = 200301; 
	public static readonly int S2C_ROOOM_ENTER = 200302; 
	public static readonly int S2C_ROOOM_PLAYERS = 200303; 
	public static readonly int S2C_ROOOM_KICK_PLAYER = 200304; 
	public static readonly int S2C_ROOOM_START_GAME = 200305; 
	public static readonly int S2C_ROOOM_SCENE_AWARD = 200306; 

	public static readonly int S2C_ROOM_LIST = 200320; 
	public static readonly int S2C_ROOM_PVP_OPEN_ROOM = 200321; 
	public static readonly int S2C_ROOM_ENTER_ROOM = 200322; 
	public static readonly int S2C_ROOM_FAST_ENTER_ROOM = 200323; 
	public static readonly int S2C_ROOM_PLAYERS = 200324; 
	public static readonly int S2C_ROOM_OUT_ROOM = 200325; 
	public static readonly int S2C_ROOM_MOVE_SEAT = 200326; 
	public static readonly int S2C_ROOM_PLAYER_READY = 200327; 
	public static readonly int S2C_ROOM_KICK_ROLE = 200328; 
	public static readonly int S2C_ROOM_PVP_ENTER_MATCH = 200329; 
	public static readonly int S2C_ROOM_PVP_QUIT_MATCH = 200330; 
	public static readonly int S2C_ROOM_PVP_MATCH_SUCCESS = 200331; 
	public static readonly int S2C_ROOM_START_GAME = 200332; 
	public static readonly int S2C_ROOM_PVP_END = 200333; 
	public static readonly int S2C_ROOM_PVP_AWARD = 200334; 
	public static readonly int S2C_PVP_ADD_DAYCOUNT = 200335; 

	public static readonly int S2C_ARENA_OPEN = 200350; 
	public static readonly int S2C_ARENA_RECORD = 200351; 
	public static readonly int S2C_ARENA_START = 200352; 
	public static readonly int S2C_ARENA_END = 200353; 
	public static readonly int S2C_ARENA_ADD_DAYCOUNT = 200354; 
	public static readonly int S2C_ARENA_GET_RANK = 200355; 
	public static readonly int S2C_DAILY_AWARD_DRAW = 200356; 

	public static readonly int S2C_RANK_LIST = 200370; 
	public static readonly int S2C_RANK_SET_STATE = 200371; 
}
