/// <summary>
/// Two integer states for walking to a portal, then entering it.
/// </summary>
public  class EIntermissionState
{
    public const int E_MOVE = 1; //还未走到门口
    public const int E_INTERMISSION = 2; //已经走到门口，就要进入传送门，做传送门动作了
}
