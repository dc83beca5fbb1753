/// <summary>
/// Which summary a battle award belongs to.
/// </summary>
public enum BattleResultAwardType
{
    BRAT_Win = 1,
    BRAT_LOse = 2,
}
