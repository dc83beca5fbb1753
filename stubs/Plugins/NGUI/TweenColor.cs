// Stand-in for NGUI's TweenColor: changes the colour of the widget on its object from one colour to another.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	UIWidget Widget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget;
		}
	}

	protected override void OnUpdate(float factor)
	{
		UIWidget w = Widget;
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		UIWidget w = comp.Widget;
		comp.from = w != null ? w.color : Color.white;
		comp.to = color;
		return comp;
	}
}
