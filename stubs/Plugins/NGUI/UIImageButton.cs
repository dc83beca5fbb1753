// Stand-in for NGUI's UIImageButton: a button that shows its normal, pressed or disabled sprite; a disabled one takes no taps.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disableSprite;

	bool mEnabled = true;

	public bool enable
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetSprite(value ? normalSprite : disableSprite);
		}
	}

	void Awake()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnPress(bool pressed)
	{
		if (mEnabled) SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void SetSprite(string sprite)
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}
