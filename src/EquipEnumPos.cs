/// <summary>
/// Where an equipment item is shown for gem inlay.
/// </summary>
public enum EquipEnumPos
{
    EquipEnumPos_NONE = 0,
    EquipEnumPos_Equip = 1,
    EquipEnumPos_LAYINBOTTOM = 2,
}
