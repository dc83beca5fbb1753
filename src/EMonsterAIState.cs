/// <summary>
/// Monster mode codes; each value is distinct, running one through nine, so a new mode needs an
/// unused number.
/// </summary>
public class EMonsterAIState
{
	public const int E_ATTACK = 1;//攻击
	public const int E_WALKROUND = 2;//带路
	public const int E_STAND = 3;//站立
	public const int E_ATTACK2 = 4;//2阶段的攻击
	public const int E_SKILL = 5;//使用技能
	public const int E_FLEE = 6;//逃跑
	public const int E_KEEP = 7;//其他具体状态
	public const int E_WAITING = 8;//等待
	public const int E_INTERIM = 9;//抬起状态
}
