/// <summary>
/// Skill kinds of the skill table (ESkillType: 1 initiative, 2 passive).
/// </summary>
public enum Skill_Type
{
    Active = 1,
    Passive = 2,
}
