/// <summary>
/// Numeric codes that the server puts on the messages it sends, one for each message the client
/// handles. The server uses the same table. The codes from 300001 are the room broadcasts that one
/// client sends and the server passes on to the others in the room.
/// </summary>
public partial class NetOpcodes_S2CEnum {

	public static readonly int S2C_ATTACK_START_NOTIFY = 300001; 
	public static readonly int S2C_BUFFERS = 300002; 
	public static readonly int S2C_BULLET_CLEAR_NOTIFY = 300003; 
	public static readonly int S2C_CITY_MOVE_NOTIFY = 300004; 
	public static readonly int S2C_DEATH_NOTIFY = 300005; 
	public static readonly int S2C_GANG_BATTLE_MOVE_NOTIFY = 300006; 
	public static readonly int S2C_INTERIM_NOTIFY = 300007; 
	public static readonly int S2C_PLAYER_RELIVE = 300008; 
	public static readonly int S2C_PLAY_EFFECT = 300009; 
	public static readonly int S2C_PVE_ADD_MONSTER = 300010; 
	public static readonly int S2C_PVE_BEFORE_INIT = 300011; 
	public static readonly int S2C_PVE_CLEAR_CROSS = 300012; 
	public static readonly int S2C_PVE_CROSS = 300013; 
	public static readonly int S2C_PVE_END = 300014; 
	public static readonly int S2C_PVE_GAME_INIT_SCENE = 300015; 
	public static readonly int S2C_PVE_GAME_POSITION = 300016; 
	public static readonly int S2C_PVE_GAME_SET_LEFT = 300017; 
	public static readonly int S2C_PVE_GO = 300018; 
	public static readonly int S2C_PVE_LOAD_SCENE_CONFIG = 300019; 
	public static readonly int S2C_ROOOM_PING_NOTIFY = 300020; 
	public static readonly int S2C_SKILL_START_NOTIFY = 300021; 
	public static readonly int S2C_SKILL_WALK_NOTIFY = 300022; 
	public static readonly int S2C_SKILL_WALK_STOP_NOTIFY = 300023; 
	public static readonly int S2C_UNDER_ATTACK_COLOR_NOTIFY = 300024; 
	public static readonly int S2C_UNDER_ATTACK_FLY_NOTIFY = 300025; 
	public static readonly int S2C_UNDER_ATTACK_MOVE_NOTIFY = 300026; 
	public static readonly int S2C_UNDER_ATTACK_NOTIFY = 300027; 
	public static readonly int S2C_WALK_NOTIFY = 300028; 
	public static readonly int S2C_WALK_STOP_NOTIFY = 300029; 
}
