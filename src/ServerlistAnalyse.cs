/*
 * Parses a UTF-8 XML server list into a version, update and link URLs, feature switches, a list of
 * ServerNode entries and an update package for the platform. Analyse walks the root's children: a
 * serverlist element supplies attributes and server children, and an updatepkg element supplies
 * the md5 and URL of the first package whose platform matches. Results stay in fields read through
 * the properties, and servers is appended to on each call, so repeated calls add entries instead
 * of replacing them.
 */
using System;
using System.Collections;
using System.Xml;

public class ServerNode
{
    public string server_name;
    public int server_ID;
    public int is_new = -1;
    /// <summary>
    /// status keeps -1 when a server element has no status attribute.
    /// </summary>
    public int status = -1;
    public string serverIp;
}

public class ServerlistAnalyse
{
    private GameVersion mGameVersion;
    private string mUpdatePath;
    private string mURl = string.Empty;
    public bool ActiveCodeOpen = true;
    public string GiftInfoURL = string.Empty;
    public string mUpdateinfoURL = string.Empty;
    public string mUrllist = string.Empty;
    public string pkgURL = string.Empty;
    public string pkgMD5 = string.Empty;

    public bool mPresentAward = true;

    public string LinkURL
    {
        get
        {
            return this.mURl;
        }
    }

    public ArrayList serverList
    {
        get
        {
            return servers;
        }
    }

    public GameVersion gameversion
    {
        get
        {
            return this.mGameVersion;
        }
    }

    public string updatepath
    {
        get
        {
            return this.mUpdatePath;
        }
    }

    /// <summary>
    /// Analyse sets this to "android" at its start, and that is the value update packages are
    /// matched against.
    /// </summary>
    string platform = "windows";

    public bool Analyse(byte[] data)
    {
        platform = "android";

        XmlDocument xmlDoc = new XmlDocument();
        // With a null XmlResolver, LoadXml does not resolve external resources such as DTDs.
        xmlDoc.XmlResolver = null;
        string strData = System.Text.Encoding.UTF8.GetString(data);
        // A payload without the "?xml" text is rejected before parsing; any other malformed XML
        // reaches LoadXml, which throws an XmlException.
        if (strData.IndexOf("?xml") == -1)
        {
            return false;
        }
        xmlDoc.LoadXml(strData);
        XmlElement serverRoot = xmlDoc.DocumentElement;
        foreach (XmlNode node0 in serverRoot)
        {
            if (node0.Name == "serverlist")
            {
                XmlNode server_root = node0;
                // The version, updateserver and linkurl attributes are required, because a missing
                // one makes Attributes[...] null and reading .Value throws; the attributes checked
                // below are optional and keep their defaults when absent.
                this.mGameVersion = GameVersion.AnalyseVersion(server_root.Attributes["version"].Value);
                this.mUpdatePath = server_root.Attributes["updateserver"].Value;
                this.mURl = server_root.Attributes["linkurl"].Value;
                if (server_root.Attributes["urllist"] != null)
                {
                    this.mUrllist = server_root.Attributes["urllist"].Value;
                }
                if (server_root.Attributes["updateinfourl"] != null)
                {
                    mUpdateinfoURL = server_root.Attributes["updateinfourl"].Value;
                }
                if (server_root.Attributes["giftinfo"] != null)
                {
                    GiftInfoURL = server_root.Attributes["giftinfo"].Value;
                }

                //兑换码开关
                if (server_root.Attributes["activecode"] != null)
                {
                    string attrVal = server_root.Attributes["activecode"].Value;
                    // Only the exact lowercase text "true" turns the switch on, so "True" or "1"
                    // turns it off.
                    ActiveCodeOpen = attrVal.Equals("true");
                }

                //预赠送开关
                if (server_root.Attributes["presentaward"] != null)
                {
                    // bool.TryParse accepts "true" or "false" in any case; on failure it sets
                    // mPresentAward to false, not back to its default of true.
                    bool.TryParse(server_root.Attributes["presentaward"].Value,out this.mPresentAward);
                    
                }


                if (node0.HasChildNodes)
                {
                    for (int j = 0; j < node0.ChildNodes.Count; j++)
                    {
                        XmlNode node1 = node0.ChildNodes.Item(j);
                        // Only children named server become entries; server_name, server_ID, new
                        // and game are required, and a server_ID or new value that is not a number
                        // makes Convert.ToInt32 throw.
                        if (node1.Name == "server")
                        {
                            ServerNode node = new ServerNode();
                            node.server_name = node1.Attributes["server_name"].Value;
                            node.server_ID = Convert.ToInt32(node1.Attributes["server_ID"].Value);
                            node.is_new = Convert.ToInt32(node1.Attributes["new"].Value);
                            if (node1.Attributes["status"] != null)
                            {
                                node.status = Convert.ToInt32(node1.Attributes["status"].Value);
                            }
                            node.serverIp = node1.Attributes["game"].Value;
                            this.servers.Add(node);
                        }
                    }
                }
            }
            else if (node0.Name == "updatepkg" && node0.HasChildNodes)
            {
                for (int m = 0; m < node0.ChildNodes.Count; m++)
                {
                    XmlNode pkg_node = node0.ChildNodes.Item(m);
                    // Each child of updatepkg must carry a platform attribute, and the loop stops
                    // at the first match, so a later package for the same platform is ignored.
                    if (pkg_node.Attributes["platform"].Value.Equals(platform))
                    {
                        this.pkgMD5 = pkg_node.Attributes["md5"].Value;
                        this.pkgURL = pkg_node.Attributes["url"].Value;
                        break;
                    }
                }
            }
        }
        // Returns true whenever parsing finishes, even if no serverlist element was found; in that
        // case gameversion stays null and the list stays as it was.
        return true;
    }

    /// <summary>
    /// An untyped list, so callers cast each item read through serverList back to ServerNode.
    /// </summary>
    private System.Collections.ArrayList servers = new System.Collections.ArrayList();
}
