using UnityEngine;

/// <summary>
/// Hides the widgets under this object while they are outside the soft-clip area of the parent
/// panel, and shows them again when they come back inside.
/// </summary>
public class ClipOccur : MonoBehaviour
{
	public UIPanel parent;

	void Update()
	{
		if (parent == null)
			return;
		Vector4 clip = parent.clipRange;
		Vector3 pos = parent.transform.InverseTransformPoint(transform.position);
		bool inside = Mathf.Abs(pos.x - clip.x) <= clip.z / 2f && Mathf.Abs(pos.y - clip.y) <= clip.w / 2f;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets)
		{
			if (w.enabled != inside)
				w.enabled = inside;
		}
	}
}
