/// <summary>
/// Platform codes, the numbers that GameDefine.PingTaiType holds.
/// </summary>
public enum PlatformDefine
{
    Platform_kakao = 1,
}
