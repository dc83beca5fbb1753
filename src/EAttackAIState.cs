/// <summary>
/// Integer codes naming an attack AI's two states, move and attack.
/// </summary>
public class EAttackAIState
{
	public const int E_MOVE = 1;
	public const int E_ATTACK = 2;
}
