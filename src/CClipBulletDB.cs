/*
 * Collects the Clip elements of the Data/ClipBullet XML into a dictionary keyed by their name
 * attribute, exposed through ClipNodes.
 */
using System.Collections.Generic;
using System.Xml;
using LitJson;

public class CClipBulletDB : CXmlBase
{
    private Dictionary<string, XmlNode> m_clipNode = new Dictionary<string, XmlNode>();

    public Dictionary<string, XmlNode> ClipNodes
    {
        get
        {
            return this.m_clipNode;
        }
    }

    public CClipBulletDB()
    {
        // Registering the path here lets the base class Init load and parse it.
        base.mXmlFileNameList.Add("Data/ClipBullet");
    }

    protected override void ParseXml(XmlDocument doc, string strFileName)
    {
        XmlElement documentElement = doc.DocumentElement;
        if (this.m_clipNode == null)
        {
            this.m_clipNode = new Dictionary<string, XmlNode>();
        }
        foreach (XmlNode node in documentElement)
        {
            string name = node.Name;
            if (name == "Clip")
            {
                // Every Clip element needs a name attribute, and a later element with the same
                // name replaces the earlier one.
                string key = node.Attributes["name"].Value;
                if (!this.m_clipNode.ContainsKey(key))
                {
                    this.m_clipNode.Add(key, node);
                }
                else
                {
                    this.m_clipNode[key] = node;
                }
            }
        }
    }
}
