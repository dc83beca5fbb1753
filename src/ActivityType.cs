/// <summary>
/// Kinds of activity in the activity list.
/// </summary>
public enum ActivityType
{
    AT_Battle = 1,
    PvpZSZZ = 2,
}
