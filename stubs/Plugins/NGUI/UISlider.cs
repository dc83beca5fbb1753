// Stand-in for NGUI's UISlider (old sliderValue API): keeps a 0..1 value and tells its receiver when the value changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
	}

	public Direction direction = Direction.Horizontal;

	/// <summary>The bar that grows with the value: its x scale is fullSize.x times the value.</summary>
	public Transform foreground;

	/// <summary>Size of the bar at value 1, in local units; taken from the foreground's scale when not set.</summary>
	public Vector2 fullSize = Vector2.zero;

	/// <summary>Receives functionName(float value) when the value changes.</summary>
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	/// <summary>The value itself, set without telling the receiver.</summary>
	public float rawValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); UpdateForeground(); }
	}

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UpdateForeground();
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	void UpdateForeground()
	{
		if (foreground == null) return;
		Vector3 scale = foreground.localScale;
		if (fullSize == Vector2.zero) fullSize = new Vector2(scale.x, scale.y);
		scale.x = fullSize.x * mValue;
		foreground.localScale = scale;
	}
}
