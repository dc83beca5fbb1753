using System;

/// <summary>
/// Column positions in the compensate table: the row's order (activity_id, matched with digits 3
/// and 4 of a gift id or with CompensationType), its title (explain), its text (title_note) and
/// the caption of its take button (operation_btn).
/// </summary>
public class WDB_CompensateField
{
    public static readonly int Order;
    public static readonly int Title;
    public static readonly int Content;
    public static readonly int Obtain;

    static WDB_CompensateField()
    {
        WDBData _data = CDataMgr.Compensate;
        if (_data != null)
        {
            _data.GetFieldByName("activity_id", out Order);
            _data.GetFieldByName("explain", out Title);
            _data.GetFieldByName("title_note", out Content);
            _data.GetFieldByName("operation_btn", out Obtain);
        }
    }
}
