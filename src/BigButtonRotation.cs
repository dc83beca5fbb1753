using UnityEngine;

/// <summary>
/// Script to be placed on a UI element (collider required).
/// </summary>

public class BigButtonRotation : MonoBehaviour
{
	/// <summary>
	/// 需要在y轴上旋转的对象
	/// </summary>
	public Transform tweenTarget;


    private Quaternion mRot;
	private bool mInitDone = false;
    
	private void Init ()
	{
		mInitDone = true;
		mRot = tweenTarget.localRotation;
	}


    public Vector3 click = Vector3.zero;
    public float duration = 0.2f;

	bool mDoRotated = true;
	/// <summary>
	/// Each click toggles between the starting rotation plus click and the starting rotation, which
	/// is taken on the first click.
	/// </summary>
	private void OnClick()
	{
		if (enabled)
		{
			if (!mInitDone) Init();
			TweenRotation tc = TweenRotation.Begin(tweenTarget.gameObject, duration, mDoRotated ? mRot * Quaternion.Euler(click): mRot);
			tc.method = UITweener.Method.EaseInOut;
			mDoRotated = !mDoRotated;
		}
	}
}
