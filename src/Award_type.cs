/// <summary>
/// Award types of PBAward.type (BattleStarAwardContorller: 1 exp, 2 gold, 3 item).
/// </summary>
public class Award_type
{
    public const int AWARD_TYPE_EXP = 1;
    public const int AWARD_TYPE_GOLD = 2;
    public const int AWARD_TYPE_ITEM = 3;
    public const int AWARD_TYPE_GEM = 4;
    public const int AWARD_TYPE_PUTONGFUBEN_TIAOZHAN = 5;
}
