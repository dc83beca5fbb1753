/// <summary>
/// Kind of thing that pops up when a button unlocks.
/// </summary>
public enum PopUpType
{
    PT_Icon = 0,
    PT_NPC = 1,
    PT_GameHallBGIcon = 2,
    PT_PVPMainUI = 3,
    PT_OpenButton = 4,
}
