/// <summary>
/// star mark field accessing order defined in configure table 
/// </summary>
public class CStarAwardTableField
{
    #region Field Name
    /// <summary>
    /// These are column indices into CDataMgr.StarAward. Award/Attribute, Award1/Attribute1 and
    /// Award2/Attribute2 are read as three pairs of same-named columns.
    /// </summary>
    public static readonly int StarNo;
    public static readonly int StarName;
    public static readonly int Number;
    public static readonly int Award;
    public static readonly int Attribute;
    public static readonly int Award1;
    public static readonly int Attribute1;
    public static readonly int Award2;
    public static readonly int Attribute2;
    #endregion

    /// <summary>
    /// This runs once, before first use of any member. If CDataMgr.StarAward is null at that
    /// moment, every index stays 0 for the rest of the run, because readonly fields cannot be set
    /// later.
    /// </summary>
    static CStarAwardTableField()
    {
        WDBData table = CDataMgr.StarAward;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("StarNo", out CStarAwardTableField.StarNo);
        table.GetFieldByName("StarName", out CStarAwardTableField.StarName);
        table.GetFieldByName("Number", out CStarAwardTableField.Number);
        // Unsuffixed "Award" and "Attribute" form the first pair. The numbered columns follow with
        // suffixes 1 and 2.
        table.GetFieldByName("Award", out CStarAwardTableField.Award);
        table.GetFieldByName("Attribute", out CStarAwardTableField.Attribute);
        table.GetFieldByName("Award1", out CStarAwardTableField.Award1);
        table.GetFieldByName("Attribute1", out CStarAwardTableField.Attribute1);
        table.GetFieldByName("Award2", out CStarAwardTableField.Award2);
        table.GetFieldByName("Attribute2", out CStarAwardTableField.Attribute2);

    }
}
