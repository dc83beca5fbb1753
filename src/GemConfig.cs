using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reader of the key/value configuration texts (gameDefine.txt, Data/Player, the pay id list):
/// one "key = value" a line; blank lines and lines starting with '#' or "//" are skipped. Load
/// takes the text, Analyze parses it; the getters answer the default for an absent or unreadable
/// key. List values are separated by ','.
/// </summary>
public class GemConfig
{
    string mText;
    Dictionary<string, string> mValues = new Dictionary<string, string>();

    public GemConfig()
    {
    }

    /// <summary>
    /// Takes the text of the asset at path: a data.pkg entry, else a Resources asset.
    /// </summary>
    public GemConfig(string path)
    {
        TextAsset asset = Singleton<DataLoader>.Instance.Load(path) as TextAsset;
        if (asset == null)
        {
            asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        }
        if (asset != null)
        {
            mText = asset.text;
        }
    }

    public void Load(string text)
    {
        mText = text;
    }

    /// <summary>
    /// False when there is no text or it holds no key.
    /// </summary>
    public bool Analyze()
    {
        mValues.Clear();
        if (string.IsNullOrEmpty(mText))
        {
            return false;
        }
        string[] lines = mText.Replace("\r", string.Empty).Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//"))
            {
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            mValues[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        return mValues.Count > 0;
    }

    public Dictionary<string, string>.KeyCollection Getkeys()
    {
        return mValues.Keys;
    }

    public bool HasName(string key)
    {
        return mValues.ContainsKey(key);
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        if (mValues.TryGetValue(key, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public int GetInt(string key, int defaultValue)
    {
        int value;
        string text;
        if (mValues.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public float GetFloat(string key, float defaultValue)
    {
        float value;
        string text;
        if (mValues.TryGetValue(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// Null for an absent key; an unreadable item counts 0.
    /// </summary>
    public int[] GetInts(string key)
    {
        string text;
        if (!mValues.TryGetValue(key, out text))
        {
            return null;
        }
        string[] items = text.Split(',');
        int[] values = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            int.TryParse(items[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
        }
        return values;
    }

    public float[] GetFloats(string key)
    {
        string text;
        if (!mValues.TryGetValue(key, out text))
        {
            return null;
        }
        string[] items = text.Split(',');
        float[] values = new float[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            float.TryParse(items[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
        }
        return values;
    }
}
