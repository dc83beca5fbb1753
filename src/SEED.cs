/// <summary>
/// Professions under the server's names; the numbers are the role occupations of EPlayerProfession
/// (the order AddMoneyEffect and DisplayRankAndVip give their per-profession offsets in).
/// </summary>
public class SEED
{
    public enum SEED_PROFESSION
    {
        PROFESSION_FENGJIAN = EPlayerProfession.E_WARRIOR,
        PROFESSION_SHENGZHE = EPlayerProfession.E_ROBBER,
        PROFESSION_SHUANGDAO = EPlayerProfession.E_RABBI,
        PROFESSION_YAOJING = EPlayerProfession.E_BOWMAN,
    }
}
