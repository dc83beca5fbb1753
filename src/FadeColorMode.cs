/// <summary>
/// Direction of a colour fade.
/// </summary>
public enum FadeColorMode
{
    E_FCM_In = 0,
    E_FCM_Out = 1,
    E_FCM_Pingpong = 2,
}
