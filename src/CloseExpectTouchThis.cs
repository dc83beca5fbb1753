using UnityEngine;

/// <summary>
/// While enabled, a touch anywhere except on this object or its children hides this object.
/// </summary>
public class CloseExpectTouchThis : MonoBehaviour
{
	void Update()
	{
		if (!Input.GetMouseButtonDown(0))
			return;
		GameObject pressed = UICamera.TouchPressObject;
		if (pressed != null && IsSelfOrChild(pressed.transform))
			return;
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Closes it as a touch outside does: the tool tip's buttons and the cooldown tip send "Hide"
	/// when they are done.
	/// </summary>
	void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	bool IsSelfOrChild(Transform t)
	{
		while (t != null)
		{
			if (t == transform)
				return true;
			t = t.parent;
		}
		return false;
	}
}
