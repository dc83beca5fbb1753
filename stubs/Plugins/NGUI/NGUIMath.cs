// Stand-in for NGUI's NGUIMath: the bounds of the widgets under an object, in another object's local space.
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			Vector2 offset = PivotOffset(w.pivot);
			float x0 = -offset.x * size.x, y0 = -offset.y * size.y;
			float x1 = x0 + size.x, y1 = y0 + size.y;
			Transform wt = w.transform;
			Vector3[] corners =
			{
				new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f),
			};
			foreach (Vector3 c in corners)
			{
				Vector3 p = root.InverseTransformPoint(wt.TransformPoint(c));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>Where the pivot lies in the widget's rectangle: x from the left, y from the bottom, 0..1.</summary>
	static Vector2 PivotOffset(UIWidget.Pivot pivot)
	{
		switch (pivot)
		{
			case UIWidget.Pivot.TopLeft: return new Vector2(0f, 1f);
			case UIWidget.Pivot.Top: return new Vector2(0.5f, 1f);
			case UIWidget.Pivot.TopRight: return new Vector2(1f, 1f);
			case UIWidget.Pivot.Left: return new Vector2(0f, 0.5f);
			case UIWidget.Pivot.Right: return new Vector2(1f, 0.5f);
			case UIWidget.Pivot.BottomLeft: return new Vector2(0f, 0f);
			case UIWidget.Pivot.Bottom: return new Vector2(0.5f, 0f);
			case UIWidget.Pivot.BottomRight: return new Vector2(1f, 0f);
			default: return new Vector2(0.5f, 0.5f);
		}
	}

	/// <summary>Turns evenly from rotation a to rotation b along the shorter way (t from 0 to 1).</summary>
	internal static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		if (dot < 0f)
		{
			b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			dot = -dot;
		}
		float wa, wb;
		if (dot > 0.9995f)
		{
			wa = 1f - t;
			wb = t;
		}
		else
		{
			double theta = System.Math.Acos(dot);
			double sin = System.Math.Sin(theta);
			wa = (float)(System.Math.Sin((1 - t) * theta) / sin);
			wb = (float)(System.Math.Sin(t * theta) / sin);
		}
		Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		float len = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return len > 0f ? new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len) : Quaternion.identity;
	}
}
