using UnityEngine;

/// <summary>
/// The soul area's scene controller: keeps the soul dialog that soul NPCs open.
/// </summary>
public class SoulControl : MonoBehaviour
{
	public GameObject SoulDialog;
	private static SoulControl mSelf = null;

	public static SoulControl GetSoulControl()
	{
		return mSelf;
	}

	void Awake()
	{
		mSelf = this;
	}

	void OnDestroy()
	{
		if (mSelf == this)
			mSelf = null;
	}
}
