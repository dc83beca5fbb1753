/// <summary>
/// Reason codes of ItemOperator for an equip request.
/// </summary>
public enum EEquipTips
{
    E_ET_Mine = 0,
    E_ET_Fairy = 1,
    E_ET_Craft = 2,
    E_ET_Passive = 3,
    E_ET_Skill = 4,
}
