/// <summary>
/// ActionControl.CurrStatus values under the names SkillControl uses; the shared ones are ActionStatus values.
/// </summary>
public class EActionControl
{
    public const int EC_ATTACK_ING = (int)ActionStatus.Attack;
    public const int EC_USE_SKILL_ATTACK = (int)ActionStatus.Skill;
    public const int EC_STRUCK = (int)ActionStatus.UnderAttack;
    public const int EC_DEAD = (int)ActionStatus.Death;
    public const int EC_DIZZY = 30;
}
