/// <summary>
/// Attack phase of a monster AI.
/// </summary>
public class AttackStateEnumClass
{
    public const int NoAttack = 1;
    public const int AttackingBegin = 2;
    public const int Sucsspet = 3;
}
