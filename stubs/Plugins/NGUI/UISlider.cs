// Stand-in for NGUI's UISlider (old sliderValue API): keeps a 0..1 value and tells its receiver when the value changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public Direction direction = Direction.Horizontal;

	/// <summary>Size of the bar at value 1, in local units.</summary>
	public Vector2 fullSize = Vector2.zero;

	/// <summary>Receives functionName(float value) when the value changes.</summary>
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	/// <summary>The value itself, set without telling the receiver.</summary>
	public float rawValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}
