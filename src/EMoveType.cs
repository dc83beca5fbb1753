/// <summary>
/// Holds two integer constants, E_MOVE = 1 and E_FLY = 2, for callers to compare.
/// </summary>
public class EMoveType
{
	public const int E_MOVE=1;
	public const int E_FLY=2;
}
