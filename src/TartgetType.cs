/// <summary>
/// Target side, as ETargetType numbers it.
/// </summary>
public enum TartgetType
{
    TT_Friend = 1,
}
