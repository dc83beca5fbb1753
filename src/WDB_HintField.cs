/// <summary>
/// Fills two column indices from CDataMgr.Hint. Desc is looked up under the column name "Dec", and
/// both stay 0 when the table is null.
/// </summary>
public class WDB_HintField
{
    #region≥возможные имена полей“TABLE_CHAT_HINT.xml“
    public static readonly int Id;
    public static readonly int Desc;
    #endregion

    static WDB_HintField()
    {
        WDBData table = CDataMgr.Hint;
        if (table != null)
        {
            table.GetFieldByName("ID", out WDB_HintField.Id);
            table.GetFieldByName("Dec", out WDB_HintField.Desc);
        }
    }
}
