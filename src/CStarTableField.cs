/// <summary>
/// Access order of defined field in configure table Star
/// </summary>
public class CStarTableField
{
    #region Field Name
    /// <summary>
    /// star mark
    /// </summary>
    public static readonly int Number;
    /// <summary>
    /// Each field is a column index into CDataMgr.Star. Several field names differ from their
    /// column names, so the string passed in the static constructor is what counts.
    /// </summary>
    public static readonly int UnLock;
    public static readonly int Type;
    public static readonly int Location;
    public static readonly int ParentNum;
    public static readonly int Size;
    public static readonly int Enable;
    /// <summary>
    /// XSitZ and YSitZ are resolved from the columns "Xsitz" and "Ysitz", whose spelling differs in
    /// case.
    /// </summary>
    public static readonly int XSitZ;
    public static readonly int YSitZ;
    public static readonly int Bit_1;
    public static readonly int Bit_1_1;

    /// <summary>
    /// Star level  
    /// </summary>
    public static readonly int StarLevel;
    public static readonly int StarCord;
    public static readonly int Pro1;
    public static readonly int Pro2;
    public static readonly int Pro3;
    public static readonly int Level_1;
    public static readonly int Level_1_1;
    public static readonly int Level_2;
    public static readonly int Level_2_1;
    #endregion
    /// <summary>
    /// This runs once, on first access. If CDataMgr.Star is null then, the indices stay 0 for good,
    /// because they are readonly.
    /// </summary>
    static CStarTableField()
    {
        WDBData table = CDataMgr.Star;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("Number", out CStarTableField.Number);
        // UnLock reads the "Unlock" column, so the field name and the column name differ in case.
        table.GetFieldByName("Unlock", out CStarTableField.UnLock);
        table.GetFieldByName("Type", out CStarTableField.Type);
        table.GetFieldByName("Location", out CStarTableField.Location);
        table.GetFieldByName("ParentNum", out CStarTableField.ParentNum);
        table.GetFieldByName("Size", out CStarTableField.Size);
        // Enable reads the column named "Enabled", not "Enable".
        table.GetFieldByName("Enabled", out CStarTableField.Enable);
        table.GetFieldByName("Xsitz", out CStarTableField.XSitZ);
        table.GetFieldByName("Ysitz", out CStarTableField.YSitZ);
        table.GetFieldByName("Bit_1", out CStarTableField.Bit_1);
        table.GetFieldByName("Bit_1_1", out CStarTableField.Bit_1_1);
        table.GetFieldByName("StarLevel", out CStarTableField.StarLevel);
        table.GetFieldByName("Pro1", out CStarTableField.Pro1);
        table.GetFieldByName("Pro2", out CStarTableField.Pro2);
        table.GetFieldByName("Pro3", out CStarTableField.Pro3);
        table.GetFieldByName("Level_1", out CStarTableField.Level_1);
        table.GetFieldByName("Level_1_1", out CStarTableField.Level_1_1);
        table.GetFieldByName("Level_2", out CStarTableField.Level_2);
        table.GetFieldByName("Level_2_1", out CStarTableField.Level_2_1);
        // StarCord is looked up last, after Level_2_1, even though it is declared earlier. Each
        // lookup writes only its own field.
        table.GetFieldByName("StarCord", out CStarTableField.StarCord);
    }
}
