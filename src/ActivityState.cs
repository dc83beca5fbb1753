/// <summary>
/// Display state of an activity.
/// </summary>
public enum ActivityState
{
    AS_Show = 1,
}
