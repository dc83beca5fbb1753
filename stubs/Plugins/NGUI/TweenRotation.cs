// Stand-in for NGUI's TweenRotation: turns its object's local rotation from one rotation to another.
using UnityEngine;

public class TweenRotation : UITweener
{
	Quaternion mFrom = Quaternion.identity;
	Quaternion mTo = Quaternion.identity;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = NGUIMath.Slerp(mFrom, mTo, factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.mFrom = go.transform.localRotation;
		comp.mTo = rot;
		return comp;
	}
}
