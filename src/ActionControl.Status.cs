/// <summary>
/// The names under which the AI, model and win code read ActionControl.CurrStatus; each stands
/// for an ActionStatus value. Being hit is UnderAttack, or Fly when knocked into the air, so the
/// three hurt names together cover both.
/// </summary>
public partial class ActionControl
{
    public class SType
    {
        public const int STAND = (int)ActionStatus.Stand;
        public const int BEGIN_ATTACK = (int)ActionStatus.Attack;
        public const int SKILL = (int)ActionStatus.Skill;
        public const int BEGIN_BEHIT = (int)ActionStatus.UnderAttack;
        public const int HIT = (int)ActionStatus.UnderAttack;
        public const int STOP_HURT = (int)ActionStatus.Fly;
        public const int DEATH = (int)ActionStatus.Death;
    }

    public class STATUS
    {
        public const int ST_STAND = (int)ActionStatus.Stand;
        public const int ST_DEAD = (int)ActionStatus.Death;
    }

    public class Status
    {
        public const int Win = (int)ActionStatus.Win;
    }
}
