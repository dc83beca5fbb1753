/// <summary>
/// Column positions in the RankOrder table, read by row number (rank type - 1): the id is column
/// 0 and the Order RankModel sorts by is column 1.
/// </summary>
public class CHeroRank
{
    public enum EHeroRank
    {
        RH_SPRITE_NAME = 2,
        RH_WING_IMAGE = 3,
    }
}
