// Stand-in for NGUI's UIDragObject: moves its target by the drag that the object receives.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public Transform target;

	/// <summary>Keeps the target inside its panel's clip area while dragging.</summary>
	public bool restrictWithinPanel;

	void OnDrag(Vector2 delta)
	{
		if (target == null || !enabled) return;
		target.localPosition = target.localPosition + new Vector3(delta.x, delta.y, 0f);
		if (restrictWithinPanel)
		{
			UIPanel panel = NGUITools.FindInParents<UIPanel>(target.gameObject);
			if (panel != null)
			{
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, target);
				Vector3 offset = panel.CalculateConstrainOffset(b.min, b.max);
				target.localPosition = target.localPosition + offset;
			}
		}
	}
}
