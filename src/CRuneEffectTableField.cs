/// <summary>
/// Definition name of field in configure table  
/// </summary>
public class CRuneEffectTableField
{
    #region Field name

    /// <summary>
    /// column number of continuous field
    /// </summary>
    public static readonly int MAX_PARAM_COUNT;
    /// <summary>
    /// Mark for loading the table 
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// Effect corresponding to soul ring
    /// </summary>
    public static readonly int Effect;
    public static readonly int Name;
    public static readonly int Quality;

    /// <summary>
    /// Parameter of soul ring 
    /// </summary>
    public static readonly int[,] PercentParam;
    #endregion

    /// <summary>
    /// The array is allocated before the null check, so PercentParam is never null, only all zeros
    /// when the table is missing.
    /// </summary>
    static CRuneEffectTableField()
    {
        MAX_PARAM_COUNT = 9;
        // One row per parameter slot. The second index is 0 for Rise_Min, 1 for Rise_Max, 2 for
        // Colour and 3 for Percent.
        PercentParam = new int[MAX_PARAM_COUNT, 4];


        WDBData table = CDataMgr.RuneEffect;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out CRuneEffectTableField.ID);
        table.GetFieldByName("Effect", out CRuneEffectTableField.Effect);
        table.GetFieldByName("Name", out CRuneEffectTableField.Name);
        table.GetFieldByName("Quality", out CRuneEffectTableField.Quality);

        // Column suffixes start at 0, so slots 0 to 8 read "Rise_Min0" to "Rise_Min8". Changing
        // MAX_PARAM_COUNT needs matching columns in the sheet.
        for (int i = 0; i < MAX_PARAM_COUNT; ++i)
        {
            table.GetFieldByName(string.Format("Rise_Min{0:d}", i), out CRuneEffectTableField.PercentParam[i, 0]);
            table.GetFieldByName(string.Format("Rise_Max{0:d}", i), out CRuneEffectTableField.PercentParam[i, 1]);
            table.GetFieldByName(string.Format("Colour{0:d}", i), out CRuneEffectTableField.PercentParam[i, 2]);
            table.GetFieldByName(string.Format("Percent{0:d}", i), out CRuneEffectTableField.PercentParam[i, 3]);
        }
    }
}
