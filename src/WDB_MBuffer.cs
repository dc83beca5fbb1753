/// <summary>
/// value the field access order stipulated be of WDB_MBuffer of MBuffertable
/// </summary>
public class WDB_MBuffer
{
    #region Field
    public static readonly int Id;
    public static readonly int Name;

    /// <summary>
    /// Among two camps is divided into state ,Call "outlaw state"  
    /// </summary>
    public static readonly int Level;
    public static readonly int Affect;
    public static readonly int Use_Area;

    /// <summary>
    /// Survival period 
    /// </summary>
    public static readonly int nTime;

    /// <summary>
    /// Time to earlier ,Holding buff to disappear for earlier
    /// after battle battle begin will earlier begin can use buff
    /// </summary>
    public static readonly int BeginTime;

    /// <summary>
    /// Number of times using ,For entity state is floor number ,For camp state is kill number
    /// </summary>
    public static readonly int Use_Number;
    public static readonly int Reduce;
    public static readonly int Interval;
    public static readonly int PubEffect_Id;

    /// <summary>
    /// Reduce the value of parameters
    /// </summary>
    public static readonly int Param_1;

    /// <summary>
    /// Add values
    /// </summary>
    public static readonly int Param_2;
    public static readonly int Param_3;
    public static readonly int Param_4;
    #endregion
    /// <summary>
    /// One-shot lookup on first access. If CDataMgr.MBuffers is null, every index stays 0.
    /// </summary>
    static WDB_MBuffer()
    {
        WDBData table = CDataMgr.MBuffers;

        if (null == table)
        {
            return;
        }
        // This table's id column is "Id", not "ID" as in most other tables.
        table.GetFieldByName("Id", out WDB_MBuffer.Id);
        table.GetFieldByName("Name", out WDB_MBuffer.Name);
        table.GetFieldByName("Level", out WDB_MBuffer.Level);
        table.GetFieldByName("Affect", out WDB_MBuffer.Affect);
        table.GetFieldByName("Use_Area", out WDB_MBuffer.Use_Area);
        // The sheet column is "Time"; it is stored in nTime.
        table.GetFieldByName("Time", out WDB_MBuffer.nTime);
        table.GetFieldByName("BeginTime", out WDB_MBuffer.BeginTime);
        table.GetFieldByName("Use_Number", out WDB_MBuffer.Use_Number);
        table.GetFieldByName("Reduce", out WDB_MBuffer.Reduce);
        table.GetFieldByName("Interval", out WDB_MBuffer.Interval);
        table.GetFieldByName("PubEffect_Id", out WDB_MBuffer.PubEffect_Id);
        // Param_1 to Param_4 are separate columns looked up by name. What each holds depends on
        // the row, as the notes above say.
        table.GetFieldByName("Param_1", out WDB_MBuffer.Param_1);
        table.GetFieldByName("Param_2", out WDB_MBuffer.Param_2);
        table.GetFieldByName("Param_3", out WDB_MBuffer.Param_3);
        table.GetFieldByName("Param_4", out WDB_MBuffer.Param_4);
    }
}
