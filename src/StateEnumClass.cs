/// <summary>
/// Decisions of a monster AI.
/// </summary>
public class StateEnumClass
{
    public const int Stand = 1;
    public const int Walk = 2;
    public const int Biao = 3;
    public const int S_A_W = 4;
    public const int Flee = 5;
    public const int Skill = 6;
    public const int Attack = 7;
    public const int Back_Attack = 8;
    public const int Keep_Dis = 9;
}
