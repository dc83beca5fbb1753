/// <summary>
/// State of a player on the gang battlefield, as PlayerAttr.state carries it.
/// </summary>
public enum ENUM_PLAYER_STATE
{
    ENUM_PLAYER_STATE_INIT = 0,
    ENUM_PLAYER_STATE_NORAML = 1,
    ENUM_PLAYER_STATE_BATTLING = 2,
    ENUM_PLAYER_STATE_DEAD = 3,
    ENUM_PLAYER_STATE_SOUL = 4,
    ENUM_PLAYER_STATE_NOENEMY = 5,
}
