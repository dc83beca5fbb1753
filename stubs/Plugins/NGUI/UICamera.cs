// Stand-in for NGUI's UICamera: the UI camera and the state of the last touch, which the game reads.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The UI object being pressed (null when none), so world-touch code ignores the press.</summary>
	public static GameObject TouchPressObject;

	public static Camera lastCamera;
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition;

	static UICamera mMain;

	/// <summary>The camera of the first UI camera, which draws the UI.</summary>
	public static Camera mainCamera
	{
		get
		{
			if (mMain == null) mMain = (UICamera)FindObjectOfType(typeof(UICamera));
			return mMain != null ? mMain.GetComponent<Camera>() : null;
		}
	}
}
