/// <summary>
/// Skill kinds of the skill table (ESkillType: 1 initiative, 2 passive).
/// </summary>
public enum SkillType
{
    Culture = 3,
}
