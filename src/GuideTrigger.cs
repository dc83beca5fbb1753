/// <summary>
/// What starts a guide step; the Guide table's Trigger column holds these numbers.
/// </summary>
public enum GuideTrigger
{
    GuideTrigger_None = 0,
    GT_AcceptQuest,
    GT_FinishQuest,
    GT_EnterHall,
    GT_EnterPVPUI,
    GT_PVEFailed,
    GT_LevelUp,
    GT_UnlockHeroScene,
    GT_ObtainBetterItem,
    GT_ObtainCraft,
}
