/*
 * On click, looks up the treasure row for m_RoomID and shows a tooltip built as a small XML
 * document. The document holds two white Lable nodes, the description at font size 24 and the type
 * name at size 20, wrapped in a root element. An id with no row shows nothing.
 */
using UnityEngine;

public class RoomTips : MonoBehaviour {

    public int m_RoomID = 0;

    void Start()
    {
    }

    void OnClick()
    {
        WDBSheetLine line = CDataMgr.Treasure.GetData(m_RoomID);
        if (line != null)
        {
            string nodes = MakeXMLLable(Color.white, 24, line.GetData<string>(WDB_TreasureField.miaoshu));
            nodes += MakeXMLLable(Color.white, 20, line.GetData<string>(WDB_TreasureField.Typename));

            Client.DoLoginAwardToolTips(MakeXMLLast(nodes), gameObject.transform.position, 0);
        }
    }

    string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // Colour channels use the {:f} format, so white gives r="1.00"; Separator and Compose
        // default to 0.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n"
                              , fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
}
