/*
 * Rescales this object once, in its first LateUpdate, then removes the component. The local scale
 * times the root's scale is projected to screen, and the offset from screen center divides the
 * squared scale.
 */
using UnityEngine;

public class AutoSize : MonoBehaviour
{
	public Camera cam;
	public Transform root;

	public bool ScaleX = true;
	public bool ScaleY = true;

	void LateUpdate ()
	{
		Transform trans = transform;
		Vector3 scale = trans.localScale;
		Vector3 newScale = scale;

		scale.x *= root.localScale.x;
		scale.y *= root.localScale.y;
		scale.z = 0;
		scale = cam.WorldToScreenPoint(scale);

		if (ScaleX) {
			scale.x = (newScale.x * newScale.x / 960) * Screen.width / (scale.x - Screen.width * 0.5f);
		}
		else scale.x = newScale.x;

		if (ScaleY) {
			scale.y = (newScale.y * newScale.y / 640) * Screen.height / (scale.y - Screen.height * 0.5f);
		}
		else scale.y = newScale.y;
		trans.localScale = scale;
		Destroy(this);
	}
}
