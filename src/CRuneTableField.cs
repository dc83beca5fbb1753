/// <summary>
/// Value of Rune.TABLE according to the sequence number of field 
/// </summary>
public class CRuneTableField
{
    #region Field Name
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int SuitID;
    #endregion

    /// <summary>
    /// Runs once on first access. A null Rune table leaves ID, Name and SuitID all at 0.
    /// </summary>
    static CRuneTableField()
    {
        WDBData table = CDataMgr.Rune;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out CRuneTableField.ID);
        table.GetFieldByName("Name", out CRuneTableField.Name);
        // SuitID is the index of the column whose value links a rune to its row in the rune suit
        // table.
        table.GetFieldByName("SuitID", out CRuneTableField.SuitID);
    }
}
