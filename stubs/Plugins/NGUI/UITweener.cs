// Stand-in for NGUI's UITweener: the base of the tweens; it advances a 0..1 factor with Time.deltaTime and says when it is done.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseOut,
		EaseInOut,
		/// <summary>Starts slow and speeds up (factor squared).</summary>
		Acceler,
	}

	/// <summary>
	/// Once: 0 to 1, then finished. Loop: 0 to 1 over and over. PingPong: 0 to 1 and back to 0, then
	/// finished. PingPongLoop: 0 to 1 and back, over and over.
	/// </summary>
	public enum Style
	{
		Once,
		Loop,
		PingPong,
		PingPongLoop,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;

	/// <summary>Gets callWhenFinished(this tween) when the tween ends; the tween's own object when not set.</summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	/// <summary>callWhenWait is sent once, waitTime seconds after the tween starts.</summary>
	public string callWhenWait;
	public float waitTime;

	float mFactor;
	float mDirection = 1f;
	float mElapsed;
	bool mWaitSent;

	/// <summary>Applies the tween at the given eased factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>Starts the tween over from its beginning.</summary>
	public void Reset()
	{
		mFactor = 0f;
		mDirection = 1f;
		mElapsed = 0f;
		mWaitSent = false;
	}

	void Update()
	{
		float delta = Time.deltaTime;
		mElapsed += delta;
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;

		bool finished = false;
		if (mFactor >= 1f)
		{
			switch (style)
			{
				case Style.Once: mFactor = 1f; finished = true; break;
				case Style.Loop: mFactor -= Mathf.Floor(mFactor); break;
				default: mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -1f; break;
			}
		}
		else if (mFactor <= 0f && mDirection < 0f)
		{
			mFactor = Mathf.Clamp01(-mFactor);
			mDirection = 1f;
			if (style == Style.PingPong) { mFactor = 0f; finished = true; }
		}

		Sample(mFactor);

		if (!mWaitSent && !string.IsNullOrEmpty(callWhenWait) && mElapsed >= waitTime)
		{
			mWaitSent = true;
			Notify(callWhenWait);
		}

		if (finished)
		{
			enabled = false;
			Notify(callWhenFinished);
		}
	}

	void Sample(float factor)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseOut: f = Mathf.Sin(f * Mathf.PI * 0.5f); break;
			case Method.EaseInOut: f = f * f * (3f - 2f * f); break;
			case Method.Acceler: f = f * f; break;
		}
		OnUpdate(f);
	}

	void Notify(string function)
	{
		if (string.IsNullOrEmpty(function)) return;
		GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
		receiver.SendMessage(function, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Gets (or adds) the tween of type T on the object and starts it over with the given duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.Reset();
		comp.enabled = true;
		return comp;
	}
}
