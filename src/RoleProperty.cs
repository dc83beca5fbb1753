/// <summary>
/// Award types of PBAward.type (2 is gold coin, 3 an item, as PVPSummary and BattleStarAwardContorller read them).
/// </summary>
public enum RoleProperty
{
    ATTRIBUTE_LECOIN = 2,
    ATTRIBUTE_ITEM = 3,
    ATTRIBUTE_BLUE_DMD = 6,
    ATTRIBUTE_RED_DMD = 7,
    ATTRIBUTE_DIAMOND = 8,
    ATTRIBUTE_RMB_DMD = 9,
    ATTRIBUTE_POINT = 10,
    ATTRIBUTE_CHIP = 11,
}
