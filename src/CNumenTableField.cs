/// <summary>
/// The field definition coincidence value of Pet.xml;
/// </summary>
public class CNumenTableField
{
    #region 
    /// <summary>
    /// Each int here holds a column index into CDataMgr.Numen and is filled by the static
    /// constructor. The = 0 initializers are what remain if that table is null.
    /// </summary>
    public static readonly int FairyID = 0;
    public static readonly int FairyName = 0;

    /// <summary>
    /// Fairy mating branch ,Breeding fairy ,Evolution
    /// Fusion to grow 
    /// </summary>
    public static readonly int FairyStirps = 0;

    /// <summary>
    /// Fairy animation 
    /// </summary>
    public static readonly int FairyAnimation = 0;
    public static readonly int FairyImage = 0;
    public static readonly int FairyGroup = 0;
    public static readonly int FairyNext = 0;

    /// <summary>
    /// Fairy Description 
    /// </summary>
    public static readonly int FairyDescription = 0;

    /// <summary>
    /// Consume feed number of next level
    /// </summary>
    public static readonly int FairyNeedFoodForNextLV = 0;
    public static readonly int FairyLevel = 0;
    public static readonly int FairyQuality = 0;
    public static readonly int FairyPullulate_Min = 0;
    public static readonly int FairyPullulate_Max = 0;
    public static readonly int FairyRise_Min = 0;
    public static readonly int FairyRise_Max = 0;
    /// <summary>
    /// This is a fixed count, not a column index. It is set to 12 before the table check, so it
    /// keeps that value even when CDataMgr.Numen is missing.
    /// </summary>
    public static readonly int MAX_MATERIALSTARTLINE;

    /// <summary>
    /// Probability of next level
    /// </summary>
    public static readonly int LevelUpProbability = 0;

    /// <summary>
    /// feed to lose more proportion experience of fairy
    /// </summary>
    public static readonly int LostExpForAdvanceFailed = 0;
    public static readonly int Tribe = 0;
    #endregion
    /// <summary>
    /// This runs once, on first use of the class. Because the fields are readonly, loading
    /// CDataMgr.Numen afterwards cannot update them.
    /// </summary>
    static CNumenTableField()
    {
        MAX_MATERIALSTARTLINE = 12;

        WDBData wdbData = CDataMgr.Numen;
        if (null == wdbData)
        {
            return;
        }

        wdbData.GetFieldByName("ID", out CNumenTableField.FairyID);
        wdbData.GetFieldByName("Name", out CNumenTableField.FairyName);
        wdbData.GetFieldByName("stirps", out CNumenTableField.FairyStirps);
        // The column name differs from the field name here: FairyAnimation takes the index of the
        // "Prefab" column.
        wdbData.GetFieldByName("Prefab", out CNumenTableField.FairyAnimation);
        wdbData.GetFieldByName("Image", out CNumenTableField.FairyImage);
        wdbData.GetFieldByName("Group", out CNumenTableField.FairyGroup);
        wdbData.GetFieldByName("Next", out CNumenTableField.FairyNext);
        wdbData.GetFieldByName("Description", out CNumenTableField.FairyDescription);
        // FairyNeedFoodForNextLV is read from the "experience" column. This and the later
        // lowercase names must be written exactly as the table spells them.
        wdbData.GetFieldByName("experience", out CNumenTableField.FairyNeedFoodForNextLV);
        wdbData.GetFieldByName("Level", out CNumenTableField.FairyLevel);
        wdbData.GetFieldByName("Quality", out CNumenTableField.FairyQuality);
        wdbData.GetFieldByName("Pullulate_Min", out CNumenTableField.FairyPullulate_Min);
        wdbData.GetFieldByName("Pullulate_Max", out CNumenTableField.FairyPullulate_Max);
        wdbData.GetFieldByName("Rise_Min", out CNumenTableField.FairyRise_Min);
        wdbData.GetFieldByName("Rise_Max", out CNumenTableField.FairyRise_Max);
        // LevelUpProbability and LostExpForAdvanceFailed also come from differently named columns,
        // "probability" and "lost_experience".
        wdbData.GetFieldByName("probability", out CNumenTableField.LevelUpProbability);
        wdbData.GetFieldByName("lost_experience", out CNumenTableField.LostExpForAdvanceFailed);
        wdbData.GetFieldByName("tribe", out CNumenTableField.Tribe);
    }
}
