/// <summary>
/// Field access order of the soul city configure table
/// </summary>
public class WDB_SoulCityField
{
    #region Filed detail discription
    /// <summary>
    /// MAXSOUL must stay above Souls. Static initializers run in textual order, so moving Souls
    /// first would size its array with MAXSOUL still 0.
    /// </summary>
    public static readonly int MAXSOUL = 4;
    public static readonly int CityID;
    public static readonly int CityName;
    public static readonly int BackGround;
    public static readonly int EnterPos;
    public static readonly int NpcPos;
    public static readonly int NpcAnim1;
    public static readonly int NpcAnim2;
    public static readonly int NpcScale;
    public static readonly int SoulBattlePos;
    public static readonly int SoulBattleRadiusX;
    public static readonly int SoulBattleRadiusY;
    public static readonly int SceneID;
    /// <summary>
    /// This always holds MAXSOUL elements. Only the array reference is readonly, which lets the
    /// static constructor write into each slot through out.
    /// </summary>
    public static readonly int[] Souls = new int[MAXSOUL];
    public static readonly int RefreshPos;
    #endregion
    static WDB_SoulCityField()
    {
        WDBData table = CDataMgr.SoulCity;
        // When CDataMgr.SoulCity is null, every index stays 0 and Souls remains four zeros.
        if (null != table)
        {
            table.GetFieldByName("CityID", out WDB_SoulCityField.CityID);
            table.GetFieldByName("CityName", out WDB_SoulCityField.CityName);
            table.GetFieldByName("BackGround", out WDB_SoulCityField.BackGround);
            table.GetFieldByName("EnterPos", out WDB_SoulCityField.EnterPos);
            table.GetFieldByName("NpcPos", out WDB_SoulCityField.NpcPos);
            table.GetFieldByName("NpcAnim1", out WDB_SoulCityField.NpcAnim1);
            table.GetFieldByName("NpcAnim2", out WDB_SoulCityField.NpcAnim2);
            table.GetFieldByName("NpcScale", out WDB_SoulCityField.NpcScale);
            table.GetFieldByName("SoulBattlePos", out WDB_SoulCityField.SoulBattlePos);
            table.GetFieldByName("SoulBattleRadiusX", out WDB_SoulCityField.SoulBattleRadiusX);
            table.GetFieldByName("SoulBattleRadiusY", out WDB_SoulCityField.SoulBattleRadiusY);
            table.GetFieldByName("SceneID", out WDB_SoulCityField.SceneID);
            table.GetFieldByName("RefreshPos", out WDB_SoulCityField.RefreshPos);
            // Column names are numbered from 1. For example, i = 0 builds "SoulPos1" and stores
            // its index in Souls[0], and i = 3 builds "SoulPos4".
            for (int i = 0; i < MAXSOUL; ++i)
            {
                table.GetFieldByName(string.Format("SoulPos{0:d}", i + 1), out WDB_SoulCityField.Souls[i]);
            }
        }
    }
}
