/// <summary>
/// What an actor is doing; ActionControl.CurrStatus holds it as an int. Numbered like EPlayerAction.
/// </summary>
public enum ActionStatus
{
    Stand = 1,
    Move = 2,
    OnlyMove = 3,
    Attack = 4,
    Skill = 5,
    UnderAttack = 6,
    Fly = 7,
    Death = 8,
    Win = 10,
    Intermission = 11,
    SkillMove = 12,
}
