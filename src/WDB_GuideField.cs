/// <summary>
/// Описание данных из TABLE_Guide.xml таблицы,
/// Изменение переменных, как показано в таблице ниже 
/// DEFINE_WDB_GUIDE_макроопределения наименований строк сверху-вниз Вниз 
/// и название столбца, таблице, как показано слева направо соответствующих отношений。
///  
/// 
///   WDB_GuideField = {"ID","Trigger","TriggerParam","FinishableQuest","PopUp","Extra","GuideHint"  }
/// </summary>
public class WDB_GuideField
{
    #region≥возможные имена полей“TABLE_Guide.xml“
    /// <summary>
    /// id
    /// </summary>
    public static readonly int Id;

    /// <summary>
    /// trigger
    /// </summary>
    public static readonly int Trigger;

    /// <summary>
    /// trigger parameter
    /// </summary>
    public static readonly int TriggerParam;

    /// <summary>
    /// finishable quest
    /// </summary>
    public static readonly int FinishableQuest;

    /// <summary>
    /// pop up
    /// </summary>
    public static readonly int PopUp;

    /// <summary>
    /// extra
    /// </summary>
    public static readonly int Extra;

    /// <summary>
    /// GuideHint id
    /// </summary>
    public static readonly int GuideHint;
    #endregion

    /// <summary>
    /// Runs once, on first access to any member. If CDataMgr.Guide is null at that point, every
    /// index stays 0 and aliases column 0 for the rest of the session.
    /// </summary>
    static WDB_GuideField()
    {
        // The Guide table must be loaded before this class is first touched; a later load is never
        // picked up.
        WDBData table = CDataMgr.Guide;

        if (table != null)
        {
            // Columns are found by name, so they may be reordered in the sheet. Renaming a column
            // here or in the sheet means changing the other to match.
            table.GetFieldByName("ID", out WDB_GuideField.Id);
            table.GetFieldByName("Trigger", out WDB_GuideField.Trigger);
            table.GetFieldByName("TriggerParam", out WDB_GuideField.TriggerParam);
            table.GetFieldByName("FinishableQuest", out WDB_GuideField.FinishableQuest);
            table.GetFieldByName("PopUp", out WDB_GuideField.PopUp);
            table.GetFieldByName("Extra", out WDB_GuideField.Extra);
            table.GetFieldByName("GuideHint", out WDB_GuideField.GuideHint);
        }
    }
}
