/// <summary>
/// Описание данных из TABLE_GuideHint.xml таблицы,
/// Изменение переменных, как показано в таблице ниже 
/// DEFINE_WDB_INFO_макроопределения наименований строк сверху-вниз Вниз 
/// и название столбца, таблице, как показано слева направо соответствующих отношений。
///  
///   WDB_GuideHint = { "ID","Title", "Icon","Message","LinkButton","Priority"}
/// </summary>
public class WDB_GuideHint
{
    #region≥возможные имена полей“TABLE_GuideHint.xml“
    /// <summary>
    /// id
    /// </summary>
    public static readonly int Id;

    /// <summary>
    /// title
    /// </summary>
    public static readonly int Title;

    /// <summary>
    /// icon
    /// </summary>
    public static readonly int Icon;

    /// <summary>
    /// Message
    /// </summary>
    public static readonly int Message;

    /// <summary>
    /// link button
    /// </summary>
    public static readonly int LinkButton;

    /// <summary>
    /// priority
    /// </summary>
    public static readonly int Priority;
    #endregion

    /// <summary>
    /// Same one-shot rule: these indices are fixed by whatever CDataMgr.GuideHint holds on first
    /// access. A null table leaves them all 0.
    /// </summary>
    static WDB_GuideHint()
    {
        WDBData table = CDataMgr.GuideHint;

        if (table != null)
        {
            // Only name lookups, so the order of these calls does not matter.
            table.GetFieldByName("ID", out WDB_GuideHint.Id);
            table.GetFieldByName("Title", out WDB_GuideHint.Title);
            table.GetFieldByName("Icon", out WDB_GuideHint.Icon);
            table.GetFieldByName("Message", out WDB_GuideHint.Message);
            table.GetFieldByName("LinkButton", out WDB_GuideHint.LinkButton);
            table.GetFieldByName("Priority", out WDB_GuideHint.Priority);
        }
    }
}
