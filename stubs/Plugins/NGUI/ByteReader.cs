// Stand-in for NGUI's ByteReader: reads text bytes line by line and a dictionary of "key = value" lines.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ByteReader
{
	string mText;

	public ByteReader(byte[] bytes)
	{
		mText = bytes != null ? new UTF8Encoding(false).GetString(bytes) : "";
		if (mText.Length > 0 && mText[0] == '\uFEFF') mText = mText.Substring(1);
	}

	public ByteReader(TextAsset asset) : this(asset != null ? asset.bytes : null)
	{
	}

	/// <summary>
	/// Reads every "key = value" line: key and value are trimmed, a literal \n in the value becomes a
	/// line break, a later line replaces an earlier one with the same key. Blank lines, lines starting
	/// with "//" and lines without '=' are skipped.
	/// </summary>
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		string[] lines = mText.Split('\n');
		foreach (string raw in lines)
		{
			string line = raw.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length == 0) continue;
			string value = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			dict[key] = value;
		}
		return dict;
	}
}
