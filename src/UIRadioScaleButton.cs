using UnityEngine;

/// <summary>
/// Radio button that shows the checked one enlarged by checkedScale.
/// </summary>
public class UIRadioScaleButton : UIRadioButton
{
	public float checkedScale = 1.2f;
	private Vector3 mNormalScale = Vector3.zero;

	protected override void ShowState()
	{
		base.ShowState();
		if (mNormalScale == Vector3.zero)
			mNormalScale = transform.localScale;
		transform.localScale = check ? mNormalScale * checkedScale : mNormalScale;
	}
}
