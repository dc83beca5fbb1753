using UnityEngine;

/// <summary>
/// A bar that slides from an old value to a new one (0..1) over m_Duration seconds.
/// </summary>
public class UISliderAnimation : MonoBehaviour
{
	public UISlider m_Slider;
	public float m_Duration = 0.5f;
	private float mFrom;
	private float mTo;
	private float mTime = -1f;

	UISlider GetSlider()
	{
		if (m_Slider == null)
			m_Slider = GetComponent<UISlider>();
		return m_Slider;
	}

	public void Set(float oldValue, float newValue)
	{
		mFrom = oldValue;
		mTo = newValue;
		mTime = 0;
		if (GetSlider() != null)
			m_Slider.sliderValue = oldValue;
	}

	void Update()
	{
		if (mTime < 0 || GetSlider() == null)
			return;
		mTime += Time.deltaTime;
		float t = m_Duration > 0 ? Mathf.Clamp01(mTime / m_Duration) : 1f;
		m_Slider.sliderValue = Mathf.Lerp(mFrom, mTo, t);
		if (t >= 1f)
			mTime = -1f;
	}
}
