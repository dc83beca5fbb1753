/// <summary>
/// ActionControl.CurrStatus values under the names ComAttackControl uses; the shared ones are ActionStatus values.
/// </summary>
public class EActionPlayerState
{
    public const int Attacking = (int)ActionStatus.Attack;
    public const int BeHit = (int)ActionStatus.UnderAttack;
    public const int Dizziness = EActionControl.EC_DIZZY;
    public const int Bling = 31;
    public const int Hegemony = 32;
}
