/*
 * Shows the ghost being viewed, with a coloured name, level, quality and an animated avatar, and
 * hosts the title, red and blue buttons shared by the ghost sub-panels. InitUIData stores a click
 * handler and sets the labels for one panel type. The red button, blue button and a successful
 * ghost operation report 0, 1 and 2 to that handler. While the object is enabled it listens for
 * GhostOperateSuccess, and CloseGhostInfo then tears the view down. Sub-panels call FlickerLevel
 * and UnFlickerLevel to preview and clear a level gain.
 */
using UnityEngine;


public class GhostInfoUI : MonoBehaviour
{
	public UILabel Title;
	public UILabel Lbl_Red;
	public UILabel Lbl_Blue;
	public UIImageButton RedBtn;
	public UIImageButton BlueBtn;
	public UILabel m_GhostName;
	public UILabel m_GhostLevel;
	public UILabel m_AddLevel;
	public UILabel m_GhostQuality;

	// Use this for initialization
	void OnEnable()
	{
		// The subscription is paired with the removal in OnDisable, so CloseGhostInfo only runs
		// while this panel is enabled.
		Singleton<Client>.Instance.GhostOperateSuccess += new Client.OnGhostOperateSuccess(CloseGhostInfo);
		RefreshUI();
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.GhostOperateSuccess -= new Client.OnGhostOperateSuccess(CloseGhostInfo);
	}
	public void RefreshUI()
	{
		// The ghost comes from GetViewGhostItem, not the equipped ghost that the merge and tame
		// panels read; with no view ghost, the labels keep their old text.
		CItem ghost = Client.GhostMar.GetViewGhostItem();
		if (ghost != null)
		{
			InitGhost(ghost);
			string color = WDB_GhostColor.GetGhostTameColor(ghost.ConstGhost.GetQualityLevel());

			int level = ghost.MutableGhost.Level;
			m_GhostName.text = string.Format("[{0}]{1}[-]", color, ghost.ConstGhost.GetName());
			m_GhostLevel.text = level.ToString();
			m_GhostQuality.text = GhostManager.FormatColorQuality(color, ghost.MutableGhost.QualityValue);
		}
	}
	/// <summary>
	/// Updates only the level text, leaving the name, quality and avatar alone; UnFlickerLevel uses
	/// it to put back the real level after a preview.
	/// </summary>
	void RefreshLevelUI()
	{
		CItem ghost = Client.GhostMar.GetViewGhostItem();
		if (ghost != null)
		{
			int level = ghost.MutableGhost.Level;
			m_GhostLevel.text = level.ToString();
		}
	}
	public GameObject m_AvatarParent;
	public GameObject m_AvatarPrefab;
	GhostAvatar avatar;
	/// <summary>
	/// Creates the avatar child once and reuses it on later refreshes; if no monster model matches
	/// the ghost's monster ID, neither the avatar nor the animation changes.
	/// </summary>
	void InitGhost(CItem item)
	{
		ModelPlayer racer = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
		if (racer != null)
		{
			string clip = Client.GhostMar.GetActorClipByID(racer.Actor);
			if (avatar == null)
			{
				GameObject child = NGUITools.AddChild(m_AvatarParent, m_AvatarPrefab);
				avatar = child.GetComponent<GhostAvatar>();
			}
			avatar.PlayAnimation(item.ConstGhost.GetID(), clip, racer.Before, racer.After, item.ConstGhost.GetShow());
		}
	}
	/// <summary>
	/// For example, addLv 3 shows "+3" beside the level, and both labels pulse.
	/// </summary>
	public void FlickerLevel(int addLv)
	{
		m_AddLevel.text = string.Format("+{0:d}", addLv);
		LabelColorEffect(m_GhostLevel);
		LabelColorEffect(m_AddLevel);
	}
	/// <summary>
	/// Starts green and tweens to black over 0.5 seconds in a ping-pong loop, so the pulse repeats
	/// until CloseTweenColor disables the tween.
	/// </summary>
	void LabelColorEffect(UILabel label)
	{
		label.color = Color.green;
		TweenColor color = TweenColor.Begin(label.gameObject, 0.5f, Color.black);
		color.method = UITweener.Method.Linear;
		color.style = UITweener.Style.PingPongLoop;
	}
	public void UnFlickerLevel()
	{
		m_AddLevel.text = string.Empty;
		CloseTweenColor(m_AddLevel);
		CloseTweenColor(m_GhostLevel);
		RefreshLevelUI();
	}
	void CloseTweenColor(UILabel label)
	{
		// Resetting to white matters because a disabled tween leaves the label at whatever colour
		// it had reached.
		label.color = Color.white;
		TweenColor color = label.GetComponent<TweenColor>();
		if (color != null)
		{
			color.enabled = false;
		}
	}
	void Update()
	{
	}

	public delegate void OnBtnClickHandle(int idx);
	OnBtnClickHandle mClickHandle;
	/// <summary>
	/// Each panel type picks three text IDs for the title, red label and blue label; an unknown
	/// type leaves the labels as they were. Both buttons are enabled whatever the type.
	/// </summary>
	public void InitUIData(SUI_SelectUIType type, OnBtnClickHandle handle)
	{
		mClickHandle = handle;
		switch (type)
		{
			case SUI_SelectUIType.SUI_GhostDetailUI:
				SetLblText(CDataMgr.GetText(7104),CDataMgr.GetText(7105),CDataMgr.GetText(7106));
				break;
			case SUI_SelectUIType.SUI_GhostMergeUI:
				SetLblText(CDataMgr.GetText(7107), CDataMgr.GetText(7108), CDataMgr.GetText(7107));
				break;
			case SUI_SelectUIType.SUI_GhostTameUI:
				SetLblText(CDataMgr.GetText(7099), CDataMgr.GetText(7100), CDataMgr.GetText(7098));
				break;
			case SUI_SelectUIType.SUI_GhostAccretaUI:
				SetLblText(CDataMgr.GetText(7102), CDataMgr.GetText(7103), CDataMgr.GetText(7102));
				break;
			default:
				break;
		}
		// SType 0 is the red button and 1 the blue button, matching SetEnable.
		for (int SType = 0; SType <= 1; SType++)
		{
			SetEnable(true, SType);
		}
	}
	void SetLblText(string titleStr, string RedStr,string BlueStr)
	{
		Title.text = titleStr;
		Lbl_Red.text = RedStr;
		Lbl_Blue.text = BlueStr;
	}
	/// <summary>
	/// Does nothing unless InitUIData has supplied a handler; otherwise it reports index 2, clears
	/// the viewed item ID and hides the whole parent object.
	/// </summary>
	void CloseGhostInfo()
	{
		if (mClickHandle != null)
		{
			mClickHandle(2);
			Client.GhostMar.m_ViewItemID = 0;
			// The avatar exists only if InitGhost has already created it.
			if (avatar != null)
			{
				UnityEngine.Object.Destroy(avatar.gameObject);
				avatar = null;
			}
			gameObject.transform.parent.gameObject.SetActiveRecursively(false);
		}
	}
	void OnBlueBtnClick()
	{
		if (mClickHandle != null)
			mClickHandle(1);
	}
	void OnRedBtnClick()
	{
		if (mClickHandle != null)
			mClickHandle(0);
	}
	/// <summary>
	/// A type of 0 means the red button, and any other value means the blue button.
	/// </summary>
	public void SetEnable(bool bShow, int type)
	{
		if (type == 0)
		{
			if (bShow)
			{
				RedBtn.enable = true;
			}
			else
			{
				RedBtn.enable = false;
			}
		}
		else
		{
			if (bShow)
			{
				BlueBtn.enable = true;
			}
			else
			{
				BlueBtn.enable = false;
			}
		}
	}
}
