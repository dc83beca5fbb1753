/*
 * Base for XML-backed tables: subclasses add asset paths in their constructor, and Init loads each
 * path in list order and hands the parsed document to the subclass's ParseXml.
 */
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public abstract class CXmlBase
{
    protected ArrayList mXmlFileNameList = new ArrayList();

    protected CXmlBase()
    {
    }

    public void Init()
    {
        this.ParseAllXml();
    }

    public void ParseAllXml()
    {
        for (int i = 0; i < this.mXmlFileNameList.Count; i++)
        {
            this.ParseXml((string) this.mXmlFileNameList[i]);
        }
    }

    public void ParseXml(string strXmlFileName)
    {
        Debug.Log("-----strXmlFileName = " + strXmlFileName);
        TextAsset content = Singleton<DataLoader>.Instance.Load(strXmlFileName) as TextAsset;
        if (content == null)
        {
            // An asset that fails to load is skipped silently.
            return;
        }
        byte[] bytes = content.bytes;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        // The leading byte-order mark is trimmed so LoadXml sees the root element first.
        string xml = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        doc.LoadXml(xml);
        this.ParseXml(doc, strXmlFileName);
        doc = null;
    }

    protected abstract void ParseXml(XmlDocument doc, string strFileName);
}
