/*
 * Looks up the Grade and Experience field numbers of CDataMgr.Exp once on first use; both stay 0
 * if the table is null then.
 */
using System.Xml.Serialization;

//经验表字段
//Client_Data/WDB_ExpTable.xml
public class CExpField
{
    public static readonly int Grade;
    public static readonly int Experience;

    static CExpField()
    {
        WDBData _data = CDataMgr.Exp;
        if (null != _data)
        {
            _data.GetFieldByName("Grade", out Grade);
            _data.GetFieldByName("Experience", out Experience);
        }
    }
}
