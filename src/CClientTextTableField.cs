/*
 * Looks up the field numbers of the Text, Priority and Color columns of CDataMgr.Text once, on
 * first use of the class; all stay 0 if that table is null then.
 */
using System.Xml.Serialization;

public class CClientTextTableField
{
    public static readonly int m_nText;
    public static readonly int m_nPriority;
    public static readonly int m_nColor;

    static CClientTextTableField()
    {
        WDBData _data = CDataMgr.Text;
        if (null != _data)
        {
            _data.GetFieldByName("Text", out m_nText);
            _data.GetFieldByName("Priority", out m_nPriority);
            _data.GetFieldByName("Color", out m_nColor);
        }
    }
}
