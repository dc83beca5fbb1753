// Stand-in for NGUI's UICamera: hands a tap to the object under it as NGUI does (OnPress(true), OnPress(false), OnClick by SendMessage).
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

	/// <summary>
	/// Taps the object: it gets OnPress(true), OnPress(false) and OnClick, as a finger that lands on
	/// its collider and lifts. An inactive object, or one whose collider is disabled, takes no tap.
	/// Returns whether the tap was handed over.
	/// </summary>
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.active) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		lastCamera = mainCamera;
		TouchPressObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go.active)
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		TouchPressObject = null;
		return true;
	}
}
