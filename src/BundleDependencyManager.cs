/*
 * Keeps an in-memory tree of bundle dependencies read from XML, taken either from the local file
 * under Assets/VersionData or from a string passed in, and answers lookups against it. Start
 * parses the Root element's children into top-level BundleDepend entries and recurses into nested
 * elements. End writes the same tree back to the file and then empties it, so lookups only find
 * entries between the two calls. Lookups collect entries typed Leaf and walk through entries of
 * any other type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;

public class BundleDependencyManager:Singleton<BundleDependencyManager>
{
	
	private const string DirectName = "Assets/VersionData/";
	private const string FileName	= "Assets/VersionData/bundleDepend.xml";

	/// <summary>
	/// Top-level entries keyed by their Name attribute; each holds its own child map, which
	/// together form the tree that End serialises.
	/// </summary>
	private Dictionary<string, BundleDepend> bdList = new Dictionary<string, BundleDepend>();
	
	public BundleDependencyManager()
	{
		
	}

	/// <summary>
	/// Entries are merged into bdList without clearing it first; a Name already present keeps its
	/// first entry, and the repeated element is skipped with its whole subtree. If the local file
	/// is missing, the document stays empty, no Root is found, and nothing is loaded.
	/// </summary>
	public void Start(bool isStarFromLocal, string xml = "")
	{
		Debug.Log("BundleDependencyManager Star local?" + isStarFromLocal);
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		if (isStarFromLocal)
		{
			if (File.Exists(FileName))
			{
				xmlDoc.Load(FileName);
			}
		}
		else
		{
			xmlDoc.LoadXml(xml);
		}

		XmlNode xn = xmlDoc.SelectSingleNode ("Root");
		if (xn == null)
			return;

		XmlNodeList xnl = xn.ChildNodes;
		foreach (XmlNode xn1 in xnl) 
		{ 
			XmlElement xe = (XmlElement)xn1; 											// 转换类型
			if (!bdList.ContainsKey(xe.GetAttribute("Name")))
			{
				BundleDepend bundledepend = new BundleDepend(xe.GetAttribute("Name"));	// 创建BundleDepend
				bundledepend.bundleDependType = xe.GetAttribute("Type");				// 标记类型
				bdList.Add(xe.GetAttribute("Name"), bundledepend);					// 添加到bd列表中

				XmlNodeList xnl2 = xe.ChildNodes;
				AddChildElement(xnl2, bundledepend);									// 添加子节点
			}
		} 
	}

	/// <summary>
	/// Builds the nested levels the same way as Start, but checks duplicates only among the
	/// siblings of one parent, so one name may appear under several parents.
	/// </summary>
	private void AddChildElement(XmlNodeList xmlNodeList, BundleDepend parent)
	{
		foreach (XmlNode xn1 in xmlNodeList) 
		{ 
			XmlElement xe = (XmlElement)xn1; 											// 转换类型
			if (!parent.bdList.ContainsKey(xe.GetAttribute("Name")))
			{
				BundleDepend bundledepend = new BundleDepend(xe.GetAttribute("Name"));	// 创建BundleDepend
				bundledepend.bundleDependType = xe.GetAttribute("Type");				// 标记类型
				parent.bdList.Add(xe.GetAttribute("Name"), bundledepend);					// 添加到bd列表中

				XmlNodeList xnl2 = xe.ChildNodes;
				AddChildElement(xnl2, bundledepend);									// 添加子节点
			}
		} 
	}

	/// <summary>
	/// Rewrites the file from bdList, with one File element per entry and nested File elements for
	/// its children, then clears bdList; lookups return null until Start runs again.
	/// </summary>
	public void End()
	{
		Debug.Log("BundleDependencyManager End");

		if (!Directory.Exists(DirectName))
		{
			Directory.CreateDirectory(DirectName);
		}

		XmlDocument xmlDoc = new XmlDocument();
		XmlNode xmlNode=xmlDoc.CreateNode(XmlNodeType.XmlDeclaration,string.Empty,string.Empty);  
		xmlDoc.AppendChild(xmlNode);

		XmlElement xmlElem = xmlDoc.CreateElement("Root");
		xmlDoc.AppendChild(xmlElem);

		foreach (KeyValuePair<string, BundleDepend> kvp in bdList) 
		{
			BundleDepend bd = kvp.Value;

			XmlElement xmlfile = xmlDoc.CreateElement("File");
			xmlfile.SetAttribute("Name", bd.name);
			xmlfile.SetAttribute("Type", bd.bundleDependType);
			xmlElem.AppendChild(xmlfile);
			
			AddChildBundleDepend(bd, xmlfile, xmlDoc);
		}

		xmlDoc.Save(FileName);

		bdList.Clear();
	}

	private void AddChildBundleDepend(BundleDepend bd, XmlElement parent, XmlDocument xmlDoc)
	{
		foreach (KeyValuePair<string, BundleDepend> kvp in bd.bdList) 
		{
			BundleDepend bdchild = kvp.Value;
			
			XmlElement xmlfile = xmlDoc.CreateElement("File");
			xmlfile.SetAttribute("Name", bdchild.name);
			xmlfile.SetAttribute("Type", bdchild.bundleDependType);
			parent.AppendChild(xmlfile);
			AddChildBundleDepend(bdchild, xmlfile, xmlDoc);
		}
	}

	/// <summary>
	/// Returns null when the name is not a top-level entry, otherwise the distinct Leaf names
	/// reachable below it, in visit order. Example: if A has children B (Leaf) and C, and C has
	/// child D (Leaf), the result is [B, D]; C itself is not listed.
	/// </summary>
	public List<string> GetDependencyList(string name)
	{
		List<string> bds = null;
		if (bdList.ContainsKey(name))
		{
			bds = new List<string>();
			BundleDepend bd = bdList[name];
			GetDependencyList(bd, bds);
		}

		return bds;
	}

	private void GetDependencyList(BundleDepend bd, List<string> bds)
	{
		foreach (KeyValuePair<string, BundleDepend> kvp in bd.bdList) 
		{
			if (kvp.Value.bundleDependType == "Leaf") 
			{
				if (!bds.Contains(kvp.Key))
				{
					bds.Add(kvp.Key);
				}
			}
			else
			{
				GetDependencyList(kvp.Value, bds);
			}
		}
	}
	
	/// <summary>
	/// Unlike GetDependencyList, this lists only the direct children of the entry, whatever their
	/// Type, and does not recurse; it returns null when the name is unknown.
	/// </summary>
	public List<string> GetSpriteAnimationTexture(string name)
	{
		List<string> strs = null;
		if (bdList.ContainsKey(name))
		{
			strs = new List<string>();
			BundleDepend bd = bdList[name];
			foreach (KeyValuePair<string, BundleDepend> b in bd.bdList) 
			{
				strs.Add(b.Key);
			}
		}
		
		return strs;
	}
}


public class BundleDepend
{
	public string bundleDependType;
	public string name;
	public Dictionary<string, BundleDepend> bdList = new Dictionary<string, BundleDepend>();
	public BundleDepend (string name)
	{
		this.name = name;
	}
}
