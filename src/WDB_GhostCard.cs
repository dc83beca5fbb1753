/*
 * Looks up the CardID and CardName field numbers of CDataMgr.GhostCard on first use; both stay 0
 * if the table is null.
 */
using System.Xml.Serialization;

//鬼怪图卡表
//Client_Data/WDB_GhostCard.xml
public class WDB_GhostCard
{
    public static readonly int CardID;
    public static readonly int CardName;
    static WDB_GhostCard()
    {
        WDBData _data = CDataMgr.GhostCard;
        if (_data != null)
        {
            _data.GetFieldByName("CardID", out CardID);
            _data.GetFieldByName("CardName", out CardName);
        }
    }
}
