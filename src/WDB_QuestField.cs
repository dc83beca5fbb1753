/// <summary>
/// value the field access order stipulated byTable of WDB_Quest 
/// </summary>
public class WDB_QuestField
{
    #region Field Name

    /// <summary>
    /// TaskID
    /// </summary>
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int Type;
    /// <summary>
    /// Previous task is complete need ID 
    /// </summary>
    public static readonly int UnLockQuest;

    /// <summary>
    /// Received npc 
    /// </summary>
    public static readonly int AcceptNpc;

    /// <summary>
    /// Submit npc
    /// </summary>
    public static readonly int FinishNpc;

    /// <summary>
    /// Task dialogue  
    /// </summary>
    public static readonly int Dialog;

    /// <summary>
    /// Description
    /// </summary>
    public static readonly int Desc;

    /// <summary>
    /// Text prompts to complete the task information
    /// </summary>
    public static readonly int Direct;

    /// <summary>
    /// Complete the task index data 
    /// </summary>
    public static readonly int Target;
    #endregion

    /// <summary>
    /// The quest indices are looked up in CDataMgr.Quest, by the column names below.
    /// </summary>
    static WDB_QuestField()
    {
        WDBData table = CDataMgr.Quest;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out WDB_QuestField.Id);
        table.GetFieldByName("Name", out WDB_QuestField.Name);
        table.GetFieldByName("Type", out WDB_QuestField.Type);
        table.GetFieldByName("UnLockQuest", out WDB_QuestField.UnLockQuest);
        // The sheet columns "Start", "End" and "Simple" feed AcceptNpc, FinishNpc and Desc.
        table.GetFieldByName("Start", out WDB_QuestField.AcceptNpc);
        table.GetFieldByName("End", out WDB_QuestField.FinishNpc);
        table.GetFieldByName("Dialog", out WDB_QuestField.Dialog);
        table.GetFieldByName("Simple", out WDB_QuestField.Desc);
        table.GetFieldByName("Direct", out WDB_QuestField.Direct);
        table.GetFieldByName("Target", out WDB_QuestField.Target);
    }
}
