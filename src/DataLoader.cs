using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// Serves the game data of data.pkg, the zip archive that BundleManager downloads into mWWWdata.
/// A name such as "Data/Texts" is looked up as an archive entry: "Data/Texts.txt" is a table and
/// comes back as a WDBAsset, "Data/ClipBullet.xml" or "Data/Scenes/x.bytes" as a TextAsset. A name
/// with no entry, or no package, gives null.
///
/// A table file is tab-separated text: the first line holds the column names, the second the
/// column types (int, float or string), every further line one row. An empty cell is 0 or "".
/// A table under "Data/BattleMap/" is a battle's world map (a BattleMapAsset): a row a stage, its
/// sceneId, its flag's place (flagX, flagY) and the dots of the path to it ("x,y;x,y").
/// </summary>
public class DataLoader : Singleton<DataLoader>
{
    public WWW mWWWdata;

    ZipArchive m_Package;
    WWW m_PackageSource;

    static readonly string[] TextExtensions = new string[] { ".xml", ".bytes" };

    /// <summary>
    /// Drops the package; Load gives null until mWWWdata is set again.
    /// </summary>
    public void CloseData()
    {
        if (m_Package != null)
        {
            m_Package.Dispose();
            m_Package = null;
        }
        m_PackageSource = null;
        mWWWdata = null;
    }

    public UnityEngine.Object Load(string name)
    {
        ZipArchive package = GetPackage();
        if (package == null)
        {
            return null;
        }

        ZipArchiveEntry entry = package.GetEntry(name + ".txt");
        if (entry != null && name.StartsWith("Data/BattleMap/", StringComparison.Ordinal))
        {
            return ReadBattleMap(ReadTable(ReadText(entry)), name);
        }
        if (entry != null)
        {
            WDBAsset asset = new WDBAsset();
            asset.name = name;
            asset.InitStream(ReadTable(ReadText(entry)));
            return asset;
        }

        for (int i = 0; i < TextExtensions.Length; i++)
        {
            entry = package.GetEntry(name + TextExtensions[i]);
            if (entry != null)
            {
                TextAsset text = new TextAsset(ReadBytes(entry));
                text.name = name;
                return text;
            }
        }
        return null;
    }

    ZipArchive GetPackage()
    {
        if (mWWWdata != m_PackageSource)
        {
            if (m_Package != null)
            {
                m_Package.Dispose();
                m_Package = null;
            }
            m_PackageSource = mWWWdata;
            if (mWWWdata != null && mWWWdata.bytes != null && mWWWdata.bytes.Length > 0)
            {
                try
                {
                    m_Package = new ZipArchive(new MemoryStream(mWWWdata.bytes), ZipArchiveMode.Read);
                }
                catch (InvalidDataException e)
                {
                    Debug.LogError("data.pkg is not a package: " + e.Message);
                }
            }
        }
        return m_Package;
    }

    static byte[] ReadBytes(ZipArchiveEntry entry)
    {
        using (Stream stream = entry.Open())
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }
    }

    static string ReadText(ZipArchiveEntry entry)
    {
        using (StreamReader reader = new StreamReader(entry.Open(), System.Text.Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    static WDBData ReadTable(string text)
    {
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        string[] names = lines[0].Split('\t');
        string[] types = lines.Length > 1 ? lines[1].Split('\t') : new string[0];
        WDBData data = new WDBData(names);
        for (int i = 2; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            WDBSheetLine line = new WDBSheetLine();
            line.m_Line = new object[names.Length];
            for (int c = 0; c < names.Length; c++)
            {
                string cell = c < cells.Length ? cells[c] : string.Empty;
                string type = c < types.Length ? types[c].Trim() : "string";
                line.m_Line[c] = ReadCell(cell, type);
            }
            data.m_Lines.Add(line);
        }
        return data;
    }

    static BattleMapAsset ReadBattleMap(WDBData table, string name)
    {
        BattleMapAsset map = new BattleMapAsset();
        map.name = name;
        int scene = Array.IndexOf(table.m_FieldNames, "sceneId");
        int x = Array.IndexOf(table.m_FieldNames, "flagX");
        int y = Array.IndexOf(table.m_FieldNames, "flagY");
        int path = Array.IndexOf(table.m_FieldNames, "path");
        foreach (WDBSheetLine line in table.m_Lines)
        {
            SceneData data = new SceneData();
            data.sceneId = (int)line.m_Line[scene];
            data.flag = new Vector2((int)line.m_Line[x], (int)line.m_Line[y]);
            foreach (string dot in ((string)line.m_Line[path]).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = dot.Split(',');
                data.path.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
            }
            map.m_Data.Add(data);
        }
        return map;
    }

    static object ReadCell(string cell, string type)
    {
        switch (type)
        {
            case "int":
                return cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
            case "float":
                return cell.Length == 0 ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
            default:
                return cell;
        }
    }
}
