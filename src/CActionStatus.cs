/// <summary>
/// ActionControl.CurrStatus values under the names MoveControl and SkillControl use; the shared ones are ActionStatus values.
/// </summary>
public class CActionStatus
{
    public const int AS_Stand = (int)ActionStatus.Stand;
    public const int AS_Move = (int)ActionStatus.Move;
    public const int AS_Attack = (int)ActionStatus.Attack;
    public const int AS_Skill = (int)ActionStatus.Skill;
    public const int AS_Intermission = (int)ActionStatus.Intermission;
    public const int AS_Skill_Move = (int)ActionStatus.SkillMove;
    public const int AS_Ready = 20;
    public const int AS_Born = 21;
    public const int AS_Skill_Shoot = 22;
}
