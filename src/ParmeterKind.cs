/// <summary>
/// Platform ids that gameDefine.txt's pingtaicode gives as GameDefine.PingTaiType; 0 is the
/// game's own account system.
/// </summary>
public enum ParmeterKind
{
    enmPlatformID_None = 0,
    enmPlatformID_91 = 1,
}
