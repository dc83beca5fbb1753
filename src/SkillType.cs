/// <summary>
/// Skill kinds of the skill table (Skill_Type): the skill page's active skills (1) are the ones a
/// position is equipped with.
/// </summary>
public enum SkillType
{
    Culture = 1,
}
