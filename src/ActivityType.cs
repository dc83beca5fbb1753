/// <summary>
/// Kinds of activity in the activity list.
/// </summary>
public enum ActivityType
{
    AT_Battle = (int)ENUM_ACTIVITY.ENUM_ACTIVITY_GWGC,
    PvpZSZZ = (int)ENUM_ACTIVITY.ENUM_ACTIVITY_ZSZZ,
}
