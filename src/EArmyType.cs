/// <summary>
/// Kinds of unit given to PlayerAIControl.Init: monsters take EPlayerType's number; NPC takes the
/// next free one after EPlayerType's.
/// </summary>
public class EArmyType
{
    public const int MONSTER = EPlayerType.E_MONSTER;
    public const int NPC = 4;
}
