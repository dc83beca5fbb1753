/*
 * Looks up the field numbers of the button-open table once on first use; Id is looked up under the
 * column name ID, and all stay 0 if CDataMgr.ButtonOpen is null.
 */
using System.Xml.Serialization;

public class WDB_ButtonOpen
{
    public static readonly int Id;
    public static readonly int OpenName;
    public static readonly int FuctionName;
    public static readonly int QuestID;

    static WDB_ButtonOpen()
    {
        WDBData _data = CDataMgr.ButtonOpen;
        if (_data != null)
        {
            _data.GetFieldByName("ID", out Id);
            _data.GetFieldByName("OpenName", out OpenName);
            _data.GetFieldByName("FuctionName", out FuctionName);
            _data.GetFieldByName("QuestID", out QuestID);
        }
    }
}
