// Stand-in for NGUI's UIPanel: the parent of a group of widgets; it keeps its clipping and clip rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	/// <summary>Clip area: x, y are the centre, z, w the width and height, in the panel's local space.</summary>
	public Vector4 clipRange = Vector4.zero;

	/// <summary>Set when a widget's material changed, so the panel would rebuild its draw calls.</summary>
	public bool ChangeMtl;

	public Transform cachedTransform { get { return transform; } }

	/// <summary>Widgets keep their own transforms; there is nothing cached to bring up to date.</summary>
	public void UpdateTransforms() { }

	/// <summary>Has every widget under the panel rebuild its geometry.</summary>
	public void UpdateWidgets()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.MarkAsChanged();
	}

	/// <summary>Nothing renders, so there are no draw calls to rebuild.</summary>
	public void UpdateDrawcalls() { }

	/// <summary>How far the bounds must move to lie inside the clip area (zero when not clipped).</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		if (clipping == UIDrawCall.Clipping.None) return Vector3.zero;
		float halfW = clipRange.z * 0.5f;
		float halfH = clipRange.w * 0.5f;
		Vector2 areaMin = new Vector2(clipRange.x - halfW, clipRange.y - halfH);
		Vector2 areaMax = new Vector2(clipRange.x + halfW, clipRange.y + halfH);
		// Content wider than the area keeps its left edge on the area's; taller content keeps its top edge.
		return new Vector3(ConstrainAxis(min.x, max.x, areaMin.x, areaMax.x, true), ConstrainAxis(min.y, max.y, areaMin.y, areaMax.y, false), 0f);
	}

	static float ConstrainAxis(float min, float max, float areaMin, float areaMax, bool keepMin)
	{
		if (max - min > areaMax - areaMin) return keepMin ? areaMin - min : areaMax - max;
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}
}
