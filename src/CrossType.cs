/// <summary>
/// Kinds of scene cross (door, blood and gold pick-ups).
/// </summary>
public enum CrossType
{
    CrossTeleport = 1,
    CrossBlood = 2,
    CrossGold = 3,
}
