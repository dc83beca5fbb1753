/// <summary>
/// Server-to-client codes of the start-up and account messages (200001-200199).
/// </summary>
public partial class NetOpcodes_S2CEnum {

	public static readonly int S2C_AUTH_RESP = 200001; 
	public static readonly int S2C_CREATE_USER_RESP = 200002; 
	public static readonly int S2C_ROLE_LIST = 200003; 
	public static readonly int S2C_RANDOM_ROLE_NAME = 200004; 
	public static readonly int S2C_CREATE_ROLE_RESP = 200005; 
	public static readonly int S2C_ENTER_RESP = 200006; 
	public static readonly int S2C_PING_TIME_RESP = 200007; 
	public static readonly int S2C_GET_SERVER_TIME_RESP = 200008; 
	public static readonly int S2C_SERVER_TIMESTAMP = 200009; 
	public static readonly int S2C_PLAYER_LOGOUT = 200010; 
	public static readonly int S2C_CHANGE_PWD_RESP = 200011; 
	public static readonly int S2C_BIND_PASSPORT_RESP = 200012; 
	public static readonly int S2C_LOGIN_IN_OTHER_PLACE = 200013; 
	public static readonly int S2C_VERSION_CHANGE = 200014; 
	public static readonly int S2C_RECONNECT_RESP = 200015; 
	public static readonly int S2C_ERROR_CODE = 200016; 
	public static readonly int S2C_CLEAR_ROLE = 200017; 
}
