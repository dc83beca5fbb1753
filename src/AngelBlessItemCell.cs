/*
 * Shows one slot of the blessing panel: an item's animation, name and lock marker, or a locked or
 * empty state. It turns clicks, drags and drops into server requests. AngelBlessUI fills slots
 * through Lock, Clear, SetItem and the tip methods, and sets Group. OnDrag registers the slot as
 * the panel's drag source; OnDrop on another slot reads that source, fills the panel's shared MOVE
 * record, sends a move request and resets the panel's drag state. A click goes through ToolTips,
 * which may offer a bag expansion, toggle a lock or show the item tooltip.
 */
using System;
using EasyMotion2D;
using UnityEngine;
using net_protocol;

public class AngelBlessItemCell : MonoBehaviour
{
	protected CItem m_Item;

	[SerializeField]
	private bool mbLeft;

	public UISpriteAnimation_Ex m_SpriteAnim;

	public AngelBlessLockSprite mSpriteLock;

	public UILabel mLblName;

	public UILabel m_LimitTips;

	public AngelBlessUI BlessUI;

	/// <summary>
	/// True after Lock and false after Clear or SetItem; a locked slot ignores drops and, on the
	/// right side, offers the bag expansion prompt on click.
	/// </summary>
	protected bool m_bLock = true;

	private int mGroup = -1;

	[SerializeField]
	private int mIndex = -1;

	public int BagCost = ClientValueConfig.Bag_FirstCost;

	/// <summary>
	/// Kept so that Init, which runs on Awake and OnEnable, restores the level tip's visibility
	/// instead of always hiding it.
	/// </summary>
	private bool isDisplayTips;

	public int Group
	{
		get
		{
			return this.mGroup;
		}
		set
		{
			this.mGroup = value;
		}
	}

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

	public bool Left
	{
		get
		{
			return this.mbLeft;
		}
		set
		{
			this.mbLeft = value;
		}
	}

	public void Awake()
	{
		this.Init();
	}

	private void Init()
	{
		if (this.m_SpriteAnim != null)
		{
			this.m_SpriteAnim.Lock();
		}
		if (this.mSpriteLock != null)
		{
			this.mSpriteLock.gameObject.SetActiveRecursively(false);
		}
		if (this.mLblName != null)
		{
			this.mLblName.gameObject.SetActiveRecursively(false);
		}
		this.m_LimitTips.gameObject.SetActiveRecursively(this.isDisplayTips);
	}

	public void OnEnable()
	{
		this.Init();
	}

	public void Show(bool bFlag)
	{
		if (this.mLblName != null)
		{
			this.mLblName.gameObject.SetActiveRecursively(bFlag);
		}
		if (this.mSpriteLock != null)
		{
			// The lock marker needs both the flag and an item whose Lock value is 1.
			this.mSpriteLock.gameObject.SetActiveRecursively(bFlag && this.m_Item != null && this.m_Item.GodGold_Mutable.Lock == 1);
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Gives the level shown in the tip for the slot at mIndex. Slots 0 to 5 give 10 to 60 (slot 3
	/// gives (3+1)*10 = 40), slots 6 to 9 give 65, 70, 75 and 80, and any other index gives 0.
	/// </summary>
	private int GetLmitLevel()
	{
		int result = 0;
		switch (this.mIndex)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			result = (this.mIndex + 1) * 10;
			break;
		case 6:
			result = 65;
			break;
		case 7:
			result = 70;
			break;
		case 8:
			result = 75;
			break;
		case 9:
			result = 80;
			break;
		}
		return result;
	}

	public void OpenTips()
	{
		this.isDisplayTips = true;
		this.m_LimitTips.gameObject.SetActiveRecursively(true);
		this.m_LimitTips.text = string.Format(Client.GetText(3105), this.GetLmitLevel());
	}

	public void CloseTips()
	{
		this.isDisplayTips = false;
		this.m_LimitTips.gameObject.SetActiveRecursively(false);
	}

	public void SetItem(CItem item)
	{
		this.m_bLock = false;
		this.m_Item = item;
		this.mSpriteLock.gameObject.SetActiveRecursively(false);
		if (item == null)
		{
			this.m_SpriteAnim.Clear();
			this.mLblName.gameObject.SetActiveRecursively(false);
		}
		else
		{
			string effectName = item.GodPowerData.GetEffectName();
			int colorSeq = item.GodPowerData.GetColorSeq();
			int speed = item.GodPowerData.GetSpeed();
			// Restarts the animation only when the effect name changes, so refreshing a slot with
			// the same item keeps it running.
			if (this.m_SpriteAnim.namePrefix != effectName)
			{
				this.m_SpriteAnim.SetAnim(effectName, colorSeq, speed);
			}
			// Name and lock marker are activated only while the parent object is active; the
			// label's text and colour are set either way.
			if (base.GetComponent<Transform>().parent.gameObject.active)
			{
				if (item.GodGold_Mutable.Lock == 1)
				{
					this.mSpriteLock.gameObject.SetActiveRecursively(true);
				}
				this.mLblName.gameObject.SetActiveRecursively(true);
			}
			this.mLblName.text = item.GetName();
			this.mLblName.color = item.GetQuatityColor();
		}
	}

	public void SetSlot(int Slot)
	{
		this.mIndex = Slot;
	}

	public CItem GetItem()
	{
		return this.m_Item;
	}

	public void Clear()
	{
		this.m_bLock = false;
		this.m_Item = null;
		this.m_SpriteAnim.Clear();
		// Falls back to the first UILabel under this object when none is assigned.
		if (this.mLblName == null)
		{
			this.mLblName = base.GetComponentInChildren<UILabel>();
		}
		this.mLblName.gameObject.SetActiveRecursively(false);
		this.mSpriteLock.gameObject.SetActiveRecursively(false);
	}

	public void Lock()
	{
		this.m_bLock = true;
		this.m_Item = null;
		// Unlike Clear, this shows the animation's locked state and makes the slot refuse drops.
		this.m_SpriteAnim.Lock();
		if (this.mLblName == null)
		{
			this.mLblName = base.GetComponentInChildren<UILabel>();
		}
		this.mLblName.gameObject.SetActiveRecursively(false);
		this.mSpriteLock.gameObject.SetActiveRecursively(false);
	}

	private void OnClick()
	{
		this.ToolTips();
	}

	private void OnDrag()
	{
		if (this.m_Item != null)
		{
			this.BlessUI.SetAngelBlessItemCell(this);
			UICursor.Active();
			UICursor.SetAnim(this.m_Item.GodPowerData.GetEffectName(), this.m_Item.GodPowerData.GetColorSeq(), this.m_Item.GodPowerData.GetSpeed());
		}
	}

	private void OnDrop()
	{
		if (this.m_bLock)
		{
			return;
		}
		AngelBlessItemCell srcItemCell = this.BlessUI.GetSrcItemCell();
		if (srcItemCell != null)
		{
			// Side is sent as 1 for a left slot and 0 for a right one, for both the source and the
			// destination.
			if (srcItemCell.Left)
			{
				this.BlessUI.MOVE.ifrom = 1;
			}
			else
			{
				this.BlessUI.MOVE.ifrom = 0;
			}
			if (this.Left)
			{
				this.BlessUI.MOVE.ito = 1;
			}
			else
			{
				this.BlessUI.MOVE.ito = 0;
			}
			this.BlessUI.MOVE.src_id = srcItemCell.Index;
			this.BlessUI.MOVE.des_id = this.Index;
			this.BlessUI.MOVE.grp = Client.AngelMgr.GetGroup();
			Debug.Log("Client.AngelMgr.GetGroup()=" + Client.AngelMgr.GetGroup());
			CClientSendMessage.SendRequestPowerMove(this.BlessUI.MOVE.ifrom, this.BlessUI.MOVE.ito, this.BlessUI.MOVE.src_id, this.BlessUI.MOVE.des_id, this.BlessUI.MOVE.grp);
			this.BlessUI.ResetMouse();
		}
	}

	protected bool ToolTips()
	{
		// The count entry with id 4 sets the price. A count from 0 to 9 gives Bag_EachCostAdd
		// times (count + 1), so a count of 2 gives three times it; any other count gives
		// Bag_MaxCost. Confirming sends the bag increase request.
		if (!this.mbLeft && this.m_bLock)
		{
			int num = 0;
			foreach (PBCount current in Singleton<Client>.Instance.mDataCountList)
			{
				if (current.id == 4)
				{
					num = current.count;
					break;
				}
			}
			if (num >= 0 && num < 10)
			{
				this.BagCost = ClientValueConfig.Bag_EachCostAdd * (num + 1);
			}
			else
			{
				this.BagCost = ClientValueConfig.Bag_MaxCost;
			}
			MessageBox messageBox = new MessageBox();
			messageBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_318), this.BagCost), base.gameObject, delegate
			{
				CClientSendMessage.SendIncreaseAngelBag();
			}, null);
		}
		// A locked slot holds no item, so after the prompt it returns here without showing a
		// tooltip.
		if (this.m_Item == null)
		{
			return false;
		}
		// With the lock check box on, a right-side click sends unlock if the marker is showing and
		// lock if it is not. It then clicks the check box through UnLockBtn.
		if (this.BlessUI.IsCheckLockBtn() && !this.mbLeft)
		{
			if (this.mSpriteLock.gameObject.active)
			{
				CClientSendMessage.SendRequestUnLock(this.Index);
				this.BlessUI.UnLockBtn();
				return true;
			}
			if (!this.mSpriteLock.gameObject.active)
			{
				CClientSendMessage.SendRequestLock(this.Index);
				this.BlessUI.UnLockBtn();
				return true;
			}
		}
		// The tooltip is placed at the slot, with half the animation's x scale.
		Client.DoItemTooltips(this.m_Item, base.gameObject.transform.position, this.m_SpriteAnim.gameObject.transform.localScale.x / 2f);
		return true;
	}
}
