// Stand-in for NGUI's UIFont: a font's pixel size and the measuring of text printed with it.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	/// <summary>The font's line height in pixels.</summary>
	public int size = 20;

	/// <summary>Printed size of the text in units of the font size: a wide (CJK) glyph is one unit, others half a unit; one unit a line.</summary>
	public Vector2 CalculatePrintedSize(string text, float lineSpacingY, bool encoding)
	{
		return MeasureText(text, lineSpacingY, encoding, size);
	}

	/// <summary>
	/// Breaks the text into lines no wider than maxWidth (in font-size units, measured as above);
	/// without multiLine only the first line is kept. Colour tags take no width when encoding is on.
	/// </summary>
	public string WrapText(string text, float maxWidth, bool multiLine, bool encoding)
	{
		if (string.IsNullOrEmpty(text)) return text ?? "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		float width = 0f;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (encoding && c == '[')
			{
				int skip = NGUITools.ParseSymbol(text, i);
				if (skip > 0)
				{
					sb.Append(text, i, skip);
					i += skip - 1;
					continue;
				}
			}
			float w = c == '\n' ? 0f : (c < 0x2E80 ? 0.5f : 1f);
			if (c == '\n' || (width + w > maxWidth && width > 0f))
			{
				if (!multiLine) break;
				sb.Append('\n');
				width = 0f;
				if (c == '\n') continue;
			}
			sb.Append(c);
			width += w;
		}
		return sb.ToString();
	}

	internal static Vector2 MeasureText(string text, float lineSpacingY, bool encoding, int fontSize)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float maxWidth = 0f, width = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\n')
			{
				++lines;
				width = 0f;
				continue;
			}
			if (encoding && c == '[')
			{
				int skip = NGUITools.ParseSymbol(text, i);
				if (skip > 0) { i += skip - 1; continue; }
			}
			width += c < 0x2E80 ? 0.5f : 1f;
			if (width > maxWidth) maxWidth = width;
		}
		float height = lines;
		if (fontSize > 0 && lines > 1) height += (lines - 1) * lineSpacingY / fontSize;
		return new Vector2(maxWidth, height);
	}
}
