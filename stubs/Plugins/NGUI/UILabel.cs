// Stand-in for NGUI's UILabel: a text widget that keeps its text, font and gradient colours (nothing renders).
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";
	UIFont mFont;
	Color mTopColor = Color.white;
	Color mBottomColor = Color.white;

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText != v) { mText = v; mChanged = true; }
		}
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; mChanged = true; }
	}

	public Color TopColor
	{
		get { return mTopColor; }
		set { mTopColor = value; mChanged = true; }
	}

	public Color BottomColor
	{
		get { return mBottomColor; }
		set { mBottomColor = value; mChanged = true; }
	}

	/// <summary>Whether [RRGGBB] colour tags in the text are read as colours rather than printed.</summary>
	public bool supportEncoding = true;

	/// <summary>Extra space between lines, in pixels.</summary>
	public float lineSpacingY;

	/// <summary>The text as it is printed: the text itself (no line wrapping is done).</summary>
	public string processedText { get { return mText; } }

	/// <summary>The printed size in font-size units.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			Vector2 size = UIFont.MeasureText(mText, lineSpacingY, supportEncoding, mFont != null ? mFont.size : 0);
			return new Vector2(Mathf.Max(size.x, 1f), Mathf.Max(size.y, 1f));
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mFont != null)
		{
			Vector3 scale = transform.localScale;
			scale.x = mFont.size;
			scale.y = mFont.size;
			scale.z = 1f;
			transform.localScale = scale;
		}
	}
}
