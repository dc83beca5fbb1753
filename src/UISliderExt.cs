/*
 * Adds a blinking middle bar to a slider. On enable it hides the bar and records the slider's
 * direction and full size and the bar's colour. SetMiddle scales the bar to a fraction of that
 * size and starts a colour tween, which HiddenMiddle stops.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class UISliderExt : MonoBehaviour {

	public GameObject m_middleGround;
	Vector2 fullSize = Vector2.zero;
	UISlider.Direction m_direct;
	Transform mForeTrans;

	
	Color m_color;

	void OnEnable()
	{
		if(m_middleGround != null)
		{
			HiddenMiddle();
			UISlider m = gameObject.GetComponent<UISlider>();
			m_direct = m.direction;
			fullSize = m.fullSize;
			mForeTrans = m_middleGround.transform;
			m_color = m_middleGround.GetComponent<UISlicedSprite>().color;

		}
	}

	void Update()
	{
	}

	public void SetMiddle(float input)
	{
		m_middleGround.SetActiveRecursively(true);
		// Input is clamped to 0..1: with a horizontal full size of 200 by 20, 0.25 gives 50 by 20
		// and 1.3 gives 200 by 20.
		float rate = Mathf.Clamp01(input);
		Vector3 newScale = fullSize;
		if(m_direct == UISlider.Direction.Horizontal)
		{
			newScale.x *= rate;
		}
		else
		{
			newScale.y *= rate;
		}
		if(mForeTrans != null)
		{
			mForeTrans.localScale = newScale;
			// Restores the recorded colour first, so each new tween starts from it rather than
			// from a mid-tween colour.
			m_middleGround.GetComponent<UISlicedSprite>().color = m_color;
			TweenColor tweenColor = TweenColor.Begin(m_middleGround.gameObject, 0.5f, Color.black);
			tweenColor.method = UITweener.Method.Linear;
			tweenColor.style = UITweener.Style.PingPongLoop;
		}
	}

	public void HiddenMiddle()
	{
        if (m_middleGround != null)
        {
            TweenColor tweenColor = m_middleGround.GetComponent<TweenColor>();
            if (tweenColor != null)
            {
                tweenColor.enabled = false;
            }
            m_middleGround.SetActiveRecursively(false);
        }
	}

}
