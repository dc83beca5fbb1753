/// <summary>
/// The access order of field
/// List source file each column
/// { “ID”, “PopUpType”, “PopUpParam”, “WindowName”, “Text”, 
/// “OffsetX”, “OffsetY”, “NextPopUp” };
/// </summary>
public class WDB_PopUpField
{
    #region Field Name
    public static readonly int Id;

    /// <summary>
    /// Window type
    /// </summary>
    public static readonly int PopUpType;

    /// <summary>
    /// List corresponding window parameter 
    /// </summary>
    public static readonly int PopUpParam;
    public static readonly int WindowName;

    /// <summary>
    /// dialog content
    /// </summary>
    public static readonly int Text;
    public static readonly int OffsetX;
    public static readonly int OffsetY;

    /// <summary>
    /// followed by ejection in ID
    /// </summary>
    public static readonly int NextPopUp;
    #endregion

    /// <summary>
    /// One-shot lookup on first access. A null PopUp table leaves every index at 0.
    /// </summary>
    static WDB_PopUpField()
    {
        WDBData table = CDataMgr.PopUp;

        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_PopUpField.Id);
        table.GetFieldByName("PopUpType", out WDB_PopUpField.PopUpType);
        table.GetFieldByName("PopUpParam", out WDB_PopUpField.PopUpParam);
        table.GetFieldByName("WindowName", out WDB_PopUpField.WindowName);
        table.GetFieldByName("Text", out WDB_PopUpField.Text);
        table.GetFieldByName("OffsetX", out WDB_PopUpField.OffsetX);
        table.GetFieldByName("OffsetY", out WDB_PopUpField.OffsetY);
        // NextPopUp holds the index of a column whose value is another popup's ID, so popups can
        // be chained from row to row.
        table.GetFieldByName("NextPopUp", out WDB_PopUpField.NextPopUp);
    }
}
