/// <summary>
/// Server-to-client codes of the character growth messages (200600-200999): inventory, role
/// attributes, gems, skills, cooldowns, runes, stars, companion, angel realm, ghost and soul.
/// </summary>
public partial class NetOpcodes_S2CEnum {

	public static readonly int S2C_INVENTORY = 200600; 
	public static readonly int S2C_ITEM_CREATED = 200601; 
	public static readonly int S2C_ITEM_DELETED = 200602; 
	public static readonly int S2C_ITEM_MOVED = 200603; 
	public static readonly int S2C_ITEM_QUANTITY = 200604; 
	public static readonly int S2C_ITEM_DATA = 200605; 
	public static readonly int S2C_ITEM_CHANGE = 200606; 
	public static readonly int S2C_BAG_SIZE = 200607; 
	public static readonly int S2C_USE_ITEM = 200608; 
	public static readonly int S2C_ROLE_ATTR = 200610; 
	public static readonly int S2C_DIAMOND = 200611; 
	public static readonly int S2C_PLAYER_BATTLE_ATTR = 200612; 
	public static readonly int S2C_SYSTEM_CD = 200613; 
	public static readonly int S2C_GEM_MERGE = 200620; 
	public static readonly int S2C_GEM_MAKE_SLOT = 200621; 
	public static readonly int S2C_GEM_EMBED = 200622; 
	public static readonly int S2C_GEM_UNLOAD = 200623; 
	public static readonly int S2C_SKILL_GET = 200630; 
	public static readonly int S2C_SKILL_UPDATE = 200631; 
	public static readonly int S2C_SKILL_UNLOAD = 200632; 
	public static readonly int S2C_SPRITE_SKILL_EQUIP = 200633; 
	public static readonly int S2C_RUNE_UPDATE = 200640; 
	public static readonly int S2C_RUNE_OPEN_ATTR = 200641; 
	public static readonly int S2C_CONSTELLATION_GET = 200650; 
	public static readonly int S2C_CONSTELLATION_OPEN_STAR = 200651; 
	public static readonly int S2C_STAR_OPEN_PRO = 200652; 
	public static readonly int S2C_CONSTELLATION_STAR_LEVELUP = 200653; 
	public static readonly int S2C_SPRITE_GET = 200660; 
	public static readonly int S2C_SPRITE_UPDATE = 200661; 
	public static readonly int S2C_SPRITE_TRAINING = 200662; 
	public static readonly int S2C_SPRITE_SAVE_TRAINING = 200663; 
	public static readonly int S2C_SPRITE_STIRPS = 200664; 
	public static readonly int S2C_SPRITE_FEED = 200665; 
	public static readonly int S2C_SPRITE_ADVANCE = 200666; 
	public static readonly int S2C_SPRITE_ADVANCE_PRO = 200667; 
	public static readonly int S2C_POWER_GENERATE = 200670; 
	public static readonly int S2C_POWER_SELL = 200671; 
	public static readonly int S2C_POWER_COLLECT = 200672; 
	public static readonly int S2C_POWER_GENERATE_BATCH = 200673; 
	public static readonly int S2C_POWER_EQUIP = 200674; 
	public static readonly int S2C_POWER_EQUIP_OPEN_SIZE = 200675; 
	public static readonly int S2C_POWER_MERGE = 200676; 
	public static readonly int S2C_SOUL_GET_CONTRACT = 200680; 
	public static readonly int S2C_SOUL_REFRESH = 200681; 
	public static readonly int S2C_SOUL_SELECT = 200682; 
	public static readonly int S2C_SOUL_EJECT = 200683; 
	public static readonly int S2C_SOUL_CHALLENGE_BEGIN = 200684; 
	public static readonly int S2C_SOUL_DRAW = 200685; 
	public static readonly int S2C_SOUL_CHALLENGE_END = 200686; 
	public static readonly int S2C_SOUL_MERGE = 200687; 
	public static readonly int S2C_GHOST_FAST_TAME_STOP = 200688; 
	public static readonly int S2C_SOUL_POSSESS = 200689; 
	public static readonly int S2C_SOUL_EQUIP = 200690; 
}
