/// <summary>
/// Defines four integer codes, 0 through 3, as named constants.
/// </summary>
public class EUnderType
{
	public const int E_COMMON = 0;
	public const int E_SKILL = 1;
	public const int E_AI_ATTACK = 2;
	public const int E_NO = 3;
}
