/*
 * On click, wraps content in a single white Lable element of size 20 inside a root element and
 * shows it with Client.DoLoginAwardToolTips at the object's world position; empty content shows
 * nothing.
 */
using UnityEngine;

public class VipGiftCell : MonoBehaviour
{

    void Start()
    {

    }

    
    void Update()
    {

    }
    public string content = string.Empty;
    void OnClick(object o)
    {
        if (!string.IsNullOrEmpty(content))
            Client.DoLoginAwardToolTips(MakeXMLLast(MakeXMLLable(Color.white, 20, content)), this.gameObject.transform.position,0);
    }

    private string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // Colour channels use fixed-point format, which defaults to two decimals, and the integer
        // fields use d.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
            fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    private string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
}
