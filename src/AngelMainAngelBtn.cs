/*
 * Button for one angel on the main screen. Init takes the angel's active and inactive sprite
 * names, money and name, and starts in the inactive look. SetActive switches the look and the
 * effect, and a click requests creation for this index only while active is 1.
 */
using System;
using net_protocol;
using UnityEngine;

public class AngelMainAngelBtn : MonoBehaviour
{
	public UISprite mSprite;

	public Gold mMoney;

	public UILabel mLblName;

	public UISprite mEffectSprite;

	private string mStrActiveSpriteName;

	private string mStrUnactiveSprteName;

	private int mIndex;

	private int mActive;

	public int Index
	{
		get
		{
			return this.mIndex;
		}
		set
		{
			this.mIndex = value;
		}
	}

	public int Active
	{
		get
		{
			return this.mActive;
		}
	}

	/// <summary>
	/// A null angel leaves the button untouched, including its index.
	/// </summary>
	public void Init(Angel angle, int k)
	{
		if (angle != null)
		{
			this.mStrActiveSpriteName = angle.GetActiveImage();
			this.mStrUnactiveSprteName = angle.GetUnActiveImage();
			this.mSprite.spriteName = this.mStrUnactiveSprteName;
			this.mMoney.Money = angle.GetMoney();
			this.mLblName.text = angle.GetName();
			this.mIndex = k;
			this.mEffectSprite.gameObject.SetActiveRecursively(false);
		}
	}

	public void HideName()
	{
		if (this.mLblName != null)
		{
			this.mLblName.gameObject.SetActiveRecursively(false);
		}
		if (this.mMoney != null)
		{
			this.mMoney.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Returns false when no name label is assigned.
	/// </summary>
	public bool isNameActive()
	{
		return this.mLblName != null && this.mLblName.gameObject.active;
	}

	/// <summary>
	/// Only 1 counts as active; any other value shows the inactive sprite and hides the effect. The
	/// sprite is resized to its pixel size after each switch.
	/// </summary>
	public void SetActive(int active)
	{
		if (active == 1)
		{
			this.mSprite.spriteName = this.mStrActiveSpriteName;
			this.mEffectSprite.gameObject.SetActiveRecursively(true);
		}
		else
		{
			this.mSprite.spriteName = this.mStrUnactiveSprteName;
			this.mEffectSprite.gameObject.SetActiveRecursively(false);
		}
		this.mSprite.MakePixelPerfect();
		this.mActive = active;
	}

	public void OnClick()
	{
		if (this.mActive == 1)
		{
			CClientSendMessage.SendRequestPowerCreate(this.mIndex);
		}
	}
}
