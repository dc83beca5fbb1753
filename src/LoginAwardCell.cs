/*
 * Builds the tooltip for one day of the login reward track when its cell is clicked. OnClick reads
 * the LoginAward row for this cell and turns each award entry into a Lable XML element through
 * GetXmlContent, MakeItemXml and MakeXMLLable. It wraps the elements in a root element with
 * MakeXMLLast and hands the markup to the tooltip at the cell's position.
 */
using UnityEngine;

public class LoginAwardCell : MonoBehaviour
{
    /// <summary>
    /// Zero-based cell index; the LoginAward row key is this value plus one, so cell 0 reads row 1.
    /// </summary>
    public int m_BtnIndex;

    void Start()
    {
        
    }

    void Update()
    {
    }

    void OnClick(object o)
    {
        WDBSheetLine line = CDataMgr.LoginAward.GetData(m_BtnIndex + 1);
        int num = line.m_Line.Length;
        string tips = MakeXMLLable(Color.yellow, 24, CDataMgr.GetText(EClientText.E_CT_3042));
        // Entries start at column 1 and take three columns each, of which only the first two, type
        // and parameter, are read here; the loop stops at the first empty type cell.
        for (int i = 1; i < num; i += 3)
        {
            object type = line.GetData(i);
            if (type == null)
            {
                break;
            }
            string param = line.GetData<string>(i + 1);
            tips += GetXmlContent((int)type, param);
        }

        Client.DoLoginAwardToolTips(MakeXMLLast(tips), base.gameObject.transform.position, 0);
    }

    string GetXmlContent(int type, string param)
    {
        string xmlContent = string.Empty;
        string extraStr = string.Empty;
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:
                extraStr = CDataMgr.GetText(EClientText.E_CT_3003);
                // Non-item awards put the parameter text from the table before the award's label,
                // in white at size 20; types not listed return an empty string.
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Money:
                extraStr = CDataMgr.GetText(EClientText.E_CT_3004);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Item:
                xmlContent = MakeItemXml(param);
                break;
            case AwardType.AT_Honour:
                extraStr = CDataMgr.GetText(EClientText.E_CT_3005);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_StarStone:
                extraStr = CDataMgr.GetText(EClientText.E_CT_3006);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Diamond:
                extraStr = CDataMgr.GetText(EClientText.E_CT_7006);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Prestige:
                extraStr = CDataMgr.GetText(EClientText.E_CT_6005);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Tili:
                extraStr = CDataMgr.GetText(EClientText.E_CT_43);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
            case AwardType.AT_Luck:
                extraStr = CDataMgr.GetText(EClientText.E_CT_7011);
                xmlContent = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, extraStr));
                break;
        }

        return xmlContent;
    }

    string MakeItemXml(string param)
    {
        string xml = string.Empty;
        // Item parameters list "itemId,count" pairs separated by semicolons; "1001,2;1002,5"
        // yields two labels, each the count followed by the item's name. Pairs without exactly two
        // parts are skipped.
        string[] strArr = param.Split(';');
        for (int i = 0; i < strArr.Length; ++i)
        {
            string[] str = strArr[i].Split(',');
            if (str.Length == 2)
            {
                int itemid = System.Convert.ToInt32(str[0]);
                string itemName = CDataMgr.Item.GetData<string>(itemid, CItemTableField.ItemName);
                string strArrs = string.Format("{0}{1}", str[1], itemName);
                xml += MakeXMLLable(Color.white, 20, strArrs);
            }
        }

        return xml;
    }

    string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // The attributes carry the font size, the text, the colour as four floats, and the
        // Separator and Compose values, which default to 0. Each element ends with a newline so
        // several can be concatenated inside the root.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"" +
            "  Compose=\"{7:d}\" />\n", fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
}
