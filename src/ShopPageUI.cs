/*
 * Closes an open shop item tooltip when the first touch lands outside it, and also whenever this
 * component is enabled, disabled or destroyed. The touch is tested against a rectangle built from
 * the tooltip background's scale and the tooltip's screen position.
 */
using UnityEngine;

public class ShopPageUI : MonoBehaviour {
	public ShopItemToolTips tips;
	Camera ui_camera;
	public Transform ui_root;

	// Use this for initialization
	void Start () {
		ui_camera = CityControl.mSelf.mUICamera;
		ui_root = GameObject.Find ("UI Root (2D)").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (tips != null && Input.touchCount > 0) {
			Vector2 pos = Input.GetTouch (0).position;
			if (!In(pos.x, pos.y))
				clearTips ();
		}
	}

	Vector3 WH
	{
		get {
			return tips.m_Background.transform.localScale;
		}
	}
	Vector3 scaleLocalScale(Vector3 scale)
	{
		// Projects the scale as a world point through the UI camera, then removes half the screen
		// so the result acts as a width and height in pixels.
		scale = ui_camera.WorldToScreenPoint (scale * ui_root.localScale.x);
		scale.x -= Screen.width/2f;
		scale.y -= Screen.height/2f;
		return scale;
	}

	bool In(float x,float y)
	{
		Vector3 wh = scaleLocalScale (WH);
		Vector3 point = ui_camera.WorldToScreenPoint (tips.gameObject.transform.position);

		// The left and bottom edges count as inside, but the right and top edges do not.
		if (x >= point.x - wh.x/2f &&
		    x < point.x +wh.x/2f && y >= point.y - wh.y/2f && y < point.y+ wh.y/2f)
						return true;
				return false;	
	}

	void OnEnable()
	{
		clearTips ();
	}

	void OnDisable()
	{
		clearTips ();
	}

	void OnDestroy()
	{
		clearTips ();
	}
	void clearTips()
	{
		if(tips != null)
			Destroy (tips.gameObject);
	}
}
