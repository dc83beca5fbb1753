// Stand-in for NGUI's TweenTransform: moves, turns and scales its object from one transform's place to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		if (from == null || to == null) return;
		Transform t = transform;
		t.position = from.position * (1f - factor) + to.position * factor;
		t.rotation = NGUIMath.Slerp(from.rotation, to.rotation, factor);
		t.localScale = from.localScale * (1f - factor) + to.localScale * factor;
	}
}
