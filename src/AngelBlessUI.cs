/*
 * Drives the blessing panel. It lays out the role, ghost and fairy slot arrays from the angel
 * manager's god power list, shows the fairy and ghost avatars and the total power, and coordinates
 * drags between slots. OnEnable subscribes to client events, resets the drag state and rebuilds
 * everything through Refresh; OnDisable unsubscribes. Slots register a drag source here and fill
 * the shared SMOVE record on drop, and ResetMouse clears both. A merge notice from the server
 * becomes a confirmation box, and confirming sends the merge again with the notice's move
 * parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using net_protocol;

/// <summary>
/// Pending move request, filled by a slot's OnDrop. A value of -1 in every field marks it unset,
/// and Reset restores that state.
/// </summary>
public class SMOVE
{
	public int ifrom;

	public int ito;

	public int src_id;

	public int des_id;

	public int grp;

	public SMOVE()
	{
		this.Reset();
	}

	public void Reset()
	{
		this.ifrom = -1;
		this.ito = -1;
		this.src_id = -1;
		this.des_id = -1;
		this.grp = -1;
	}
}

public class AngelBlessUI : MonoBehaviour, IAngelBlessEquipPartOwner
{
	private AngelBelssEquipPart m_Equip;

	private SMOVE mMove = new SMOVE();

	/// <summary>
	/// Slot a drag started from; null when no drag is in progress.
	/// </summary>
	private AngelBlessItemCell mSrcItemCell;

	public RoleAvatar Avatar;

	public GhostAvatar ghostAvatar;

	public GameObject AngelSpriteAnimObj;

	public UILabel LblToalPower;

	public UILabel LblRemind;

	public UILabel LblRemindGhost;

	public AngelBlessItemCell[] RoleItemCells;

	public AngelBlessItemCell[] FairyItemCells;

	public AngelBlessItemCell[] GhostItemCells;

	public UIPageController PageControl;

	public UICheckBox_Ex ChecBox;

	/// <summary>
	/// Last merge notice, kept so that OnMessageBoxClickOK can send its move parameters back.
	/// </summary>
	private S2CGodPowerMergeMessage m_MergeMsg;

	/// <summary>
	/// Check box found lazily among the children by IsCheckLockBtn and UnLockBtn; it is a separate
	/// field from the public ChecBox.
	/// </summary>
	private UICheckBox_Ex mChecBox;

	public SMOVE MOVE
	{
		get
		{
			return this.mMove;
		}
		set
		{
			this.mMove = value;
		}
	}

	public AngelBlessUI()
	{
		this.m_Equip = new AngelBelssEquipPart(this, 8);
	}

	/// <summary>
	/// Only weapon and body parts change the avatar. Other parts, a missing avatar, a null item or
	/// an item without Const data are ignored.
	/// </summary>
	void IAngelBlessEquipPartOwner.SetEquipAvatar(CItem equip)
	{
		if (this.Avatar != null && equip != null && equip.Const != null)
		{
			int num = equip.Const.GetPartID();
			if (num == EquipSlot.WEAPON)
			{
				this.Avatar.SetWeaponEquip(equip.Const.GetEquipModel());
			}
			else if (num == EquipSlot.BODY)
			{
				this.Avatar.SetBodyEquip(equip.Const.GetEquipModel());
			}
		}
	}

	void IAngelBlessEquipPartOwner.ClearEquipAvator(int partID)
	{
		if (this.Avatar != null)
		{
			if (partID == EquipSlot.WEAPON)
			{
				this.Avatar.SetWeaponEquip(string.Empty);
			}
			else if (partID == EquipSlot.BODY)
			{
				this.Avatar.SetBodyEquip(string.Empty);
			}
		}
	}

	public AngelBlessItemCell GetSrcItemCell()
	{
		return this.mSrcItemCell;
	}

	public void SetAngelBlessItemCell(AngelBlessItemCell cell)
	{
		this.mSrcItemCell = cell;
	}

	/// <summary>
	/// Ends any drag: clears MOVE, forgets the source slot and hides the drag cursor.
	/// </summary>
	public void ResetMouse()
	{
		this.MOVE.Reset();
		this.SetAngelBlessItemCell(null);
		UICursor.UnActive();
	}

	public bool IsCheckLockBtn()
	{
		if (this.mChecBox == null)
		{
			this.mChecBox = base.GetComponentInChildren<UICheckBox_Ex>();
		}
		return this.mChecBox.isChecked;
	}

	public void UnLockBtn()
	{
		if (this.mChecBox == null)
		{
			this.mChecBox = base.GetComponentInChildren<UICheckBox_Ex>();
		}
		// Simulates a click on the check box by sending it OnClick; no error is raised if nothing
		// receives the message.
		this.mChecBox.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Runs each slot's Awake from here, so every slot in the three arrays starts with a locked
	/// animation and a hidden name and lock marker.
	/// </summary>
	private void Awake()
	{
		AngelBlessItemCell[] roleItemCells = this.RoleItemCells;
		for (int i = 0; i < roleItemCells.Length; i++)
		{
			AngelBlessItemCell angelBlessItemCell = roleItemCells[i];
			angelBlessItemCell.Awake();
		}
		AngelBlessItemCell[] fairyItemCells = this.FairyItemCells;
		for (int j = 0; j < fairyItemCells.Length; j++)
		{
			AngelBlessItemCell angelBlessItemCell2 = fairyItemCells[j];
			angelBlessItemCell2.Awake();
		}
		AngelBlessItemCell[] ghostItemCells = this.GhostItemCells;
		for (int k = 0; k < ghostItemCells.Length; k++)
		{
			AngelBlessItemCell angelBlessItemCell3 = ghostItemCells[k];
			angelBlessItemCell3.Awake();
		}
	}

	private void OnEnable()
	{
		// Each handler added here is removed in OnDisable. Removing a new delegate for the same
		// method works because delegates compare by target and method.
		Singleton<Client>.Instance.EnterResp += new Client.OnEnterResp(this.OnEnterResp);
		Singleton<Client>.Instance.GodPowerEquipUpdate += new Client.OnGodPowerEquipUpdate(this.OnGodPowerEquipUpdate);
		Singleton<Client>.Instance.GodPowerMerge += new Client.OnGodPowerMerge(this.OnGodPowerMerger);
		this.SetRoleOccupation();
		this.ResetMouse();
		this.ChecBox.Set(false);
		this.m_Equip.Enable();
		this.Refresh();
		CFairy fairy = Client.FairyMgr.GetFairy();
		if (fairy != null)
		{
			// Both remind labels use text 7091 with the quality value divided by 100. When no
			// ghost is equipped, the ghost label shows text 7124 instead.
			this.LblRemind.text = string.Format(CDataMgr.GetText(7091), fairy.TrainingAttr.FairyQualityPercent / 100);
		}
		if (Client.GhostMar.CurEquipItemID > 0L)
		{
			this.LblRemindGhost.text = string.Format(CDataMgr.GetText(7091), Client.GhostMar.GetGodQuality() / 100);
		}
		else
		{
			this.LblRemindGhost.text = CDataMgr.GetText(7124);
		}
	}

	private void OnDisable()
	{
		Singleton<Client>.Instance.EnterResp -= new Client.OnEnterResp(this.OnEnterResp);
		Singleton<Client>.Instance.GodPowerEquipUpdate -= new Client.OnGodPowerEquipUpdate(this.OnGodPowerEquipUpdate);
		Singleton<Client>.Instance.GodPowerMerge -= new Client.OnGodPowerMerge(this.OnGodPowerMerger);
		this.m_Equip.Disable();
	}

	private void OnEnterResp()
	{
		this.SetRoleOccupation();
	}

	private void OnGodPowerEquipUpdate()
	{
		this.Refresh();
	}

	/// <summary>
	/// Builds the confirmation text from both item rows. Column 3 picks a quality colour string and
	/// column 1 gives the name, which is wrapped in text 5424 and in NGUI colour tags. The big item
	/// comes first, joined to the small one by text 5422, then the exp line and, only when level is
	/// above 0, a level line in ffcc00. If either row is missing, no box appears.
	/// </summary>
	private void OnGodPowerMerger(S2CGodPowerMergeMessage msg)
	{
		this.m_MergeMsg = msg;
		MessageBox messageBox = new MessageBox();
		WDBSheetLine data = CDataMgr.Item.GetData(msg.big_godpower);
		WDBSheetLine data2 = CDataMgr.Item.GetData(msg.small_godpower);
		if (data != null && data2 != null)
		{
			int index = -1;
			index = (int)data2.GetData(3);
			string text = CItemProto.QuanlityColorString[index];
			string text2 = (string)data2.GetData(1);
			index = (int)data.GetData(3);
			string text3 = CItemProto.QuanlityColorString[index];
			string text4 = (string)data.GetData(1);
			string text5 = Client.GetText(5424);
			text4 = string.Format(text5, text4);
			text3 = string.Format("[{0:s}]{1:s}{2:s}", text3, text4, "[-]");
			text2 = string.Format(text5, text2);
			text = string.Format("[{0:s}]{1:s}{2:s}", text, text2, "[-]");
			string text6 = null;
			string text7 = Client.GetText(5422);
			text6 = text3 + text7 + text;
			string text8 = Client.GetText(5423);
			text8 = string.Format(text8, msg.exp);
			string text9 = string.Empty;
			if (msg.level > 0)
			{
				text9 = Client.GetText(5318);
				text9 = string.Format(text9, msg.level);
				text9 = string.Format("[{0:s}]{1:s}{2:s}", "ffcc00", text9, "[-]");
			}
			text6 = text6 + "\r\n \r\n" + text8 + "\r\n\r\n" + text9;
			messageBox.Show(text6, base.gameObject, base.gameObject);
		}
	}

	/// <summary>
	/// Sends the merge with the from, to, ids and group stored in m_MergeMsg.
	/// </summary>
	private void OnMessageBoxClickOK()
	{
		CClientSendMessage.SendRequestPowerMerge(this.m_MergeMsg.move_param.from, this.m_MergeMsg.move_param.to, this.m_MergeMsg.move_param.src_id, this.m_MergeMsg.move_param.dest_id, this.m_MergeMsg.move_param.group);
	}

	private void SetRoleOccupation()
	{
		if (Client.ClientRole != null && this.Avatar != null)
		{
			this.Avatar.SetProfession(Client.ClientRole.occupation);
		}
	}

	/// <summary>
	/// Lays out one group. Every slot gets the group, the first OpenSize slots become open and
	/// empty, the tip moves from slot 0 to the first unopened slot, and items are placed at their
	/// Pos. With 10 slots and OpenSize 3, slots 0 to 2 are cleared, slots 3 to 9 stay locked from
	/// the outer Refresh, and slot 3 shows its tip. Items whose Pos is past the array are skipped.
	/// </summary>
	private void Refresh(AngelBlessItemCell[] ItemCells, GodPowerEquip equip, int group)
	{
		AngelBlessItemCell[] array = ItemCells;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].Group = group;
		}
		for (int j = 0; j < equip.OpenSize; j++)
		{
			ItemCells[j].Clear();
		}
		// Slot 0's tip was opened by the outer Refresh; if OpenSize is 0, the next step opens it
		// again.
		ItemCells[0].CloseTips();
		if (equip.OpenSize < ItemCells.Length)
		{
			ItemCells[equip.OpenSize].OpenTips();
		}
		for (int k = 0; k < equip.m_ItemList.Count; k++)
		{
			CItem cItem = equip.m_ItemList[k] as CItem;
			if (cItem != null)
			{
				if (cItem.GodGold_Mutable.Pos < ItemCells.Length)
				{
					ItemCells[cItem.GodGold_Mutable.Pos].SetItem(cItem);
				}
			}
		}
	}

	/// <summary>
	/// Locks every slot and opens the tip on each array's first slot, so a group missing from the
	/// list stays fully locked.
	/// </summary>
	private void Refresh()
	{
		AngelBlessItemCell[] roleItemCells = this.RoleItemCells;
		for (int i = 0; i < roleItemCells.Length; i++)
		{
			AngelBlessItemCell angelBlessItemCell = roleItemCells[i];
			angelBlessItemCell.Lock();
		}
		AngelBlessItemCell[] fairyItemCells = this.FairyItemCells;
		for (int j = 0; j < fairyItemCells.Length; j++)
		{
			AngelBlessItemCell angelBlessItemCell2 = fairyItemCells[j];
			angelBlessItemCell2.Lock();
		}
		AngelBlessItemCell[] ghostItemCells = this.GhostItemCells;
		for (int k = 0; k < ghostItemCells.Length; k++)
		{
			AngelBlessItemCell angelBlessItemCell3 = ghostItemCells[k];
			angelBlessItemCell3.Lock();
		}
		this.RoleItemCells[0].OpenTips();
		this.FairyItemCells[0].OpenTips();
		this.GhostItemCells[0].OpenTips();
		ArrayList godPowerList = Client.AngelMgr.GetGodPowerList();
		for (int l = 0; l < godPowerList.Count; l++)
		{
			GodPowerEquip godPowerEquip = godPowerList[l] as GodPowerEquip;
			// Group 0 goes to the role slots, 1 to the ghost slots and any other value to the
			// fairy slots.
			if (godPowerEquip.Group == 0)
			{
				this.Refresh(this.RoleItemCells, godPowerEquip, godPowerEquip.Group);
			}
			else if (godPowerEquip.Group == 1)
			{
				this.Refresh(this.GhostItemCells, godPowerEquip, godPowerEquip.Group);
			}
			else
			{
				this.Refresh(this.FairyItemCells, godPowerEquip, godPowerEquip.Group);
			}
		}
		this.RefreshFairyAvatar();
		this.RefreshGhostAvatar();
		this.LblToalPower.text = Client.AngelMgr.GetToalGodPower().ToString();
	}

	/// <summary>
	/// Plays the equipped ghost's model animation; nothing happens if no ghost is equipped or its
	/// model is not found.
	/// </summary>
	private void RefreshGhostAvatar()
	{
		CItem equipGhostItem = Client.GhostMar.GetEquipGhostItem();
		if (equipGhostItem != null)
		{
			ModelPlayer monsterModel = Client.GhostMar.GetMonsterModel(equipGhostItem.ConstGhost.GetMonsterID());
			if (monsterModel != null)
			{
				string actorClipByID = Client.GhostMar.GetActorClipByID(monsterModel.Actor);
				this.ghostAvatar.PlayAnimation(equipGhostItem.ConstGhost.GetID(), actorClipByID, monsterModel.Before, monsterModel.After, 1f);
			}
		}
	}

	/// <summary>
	/// Runs after the bundle download. The Unity null check stops it if this panel was destroyed in
	/// the meantime, and the fairy is looked up again here.
	/// </summary>
	private void RefreshFairyAvatarCallback(object obj)
	{
		if (this == null || base.gameObject == null)
		{
			return;
		}
		CFairy fairy = Client.FairyMgr.GetFairy();
		SpriteAnimation spriteAnimation = this.AngelSpriteAnimObj.GetComponent<SpriteAnimation>();
		SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + fairy.AnimationPath + ".asset", string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
		spriteAnimation.Clear();
		spriteAnimation.Stop();
		spriteAnimation.AddClip(clip);
		spriteAnimation.Play(clip.name);
	}

	/// <summary>
	/// Loads the fairy's animation bundle asynchronously and plays it in the callback. With no
	/// fairy, the animation is cleared and stopped at once.
	/// </summary>
	public void RefreshFairyAvatar()
	{
		CFairy fairy = Client.FairyMgr.GetFairy();
		SpriteAnimation spriteAnimation = this.AngelSpriteAnimObj.GetComponent<SpriteAnimation>();
		if (fairy != null)
		{
			List<string> list = new List<string>();
			list.Add("Assets/Resources/" + fairy.AnimationPath + ".asset");
			Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(list, new BundleManager.DownLoadCallBack(this.RefreshFairyAvatarCallback), null);
		}
		else
		{
			spriteAnimation.Clear();
			spriteAnimation.Stop();
		}
	}

	/// <summary>
	/// Shows a slot's name and lock marker only when its object is active and it holds an item;
	/// every other slot gets Show(false).
	/// </summary>
	private void TurnRefresh()
	{
		AngelBlessItemCell[] roleItemCells = this.RoleItemCells;
		for (int i = 0; i < roleItemCells.Length; i++)
		{
			AngelBlessItemCell angelBlessItemCell = roleItemCells[i];
			if (angelBlessItemCell.gameObject.active)
			{
				if (angelBlessItemCell.GetItem() == null)
				{
					angelBlessItemCell.Show(false);
				}
				else
				{
					angelBlessItemCell.Show(true);
				}
			}
			else
			{
				angelBlessItemCell.Show(false);
			}
		}
		AngelBlessItemCell[] fairyItemCells = this.FairyItemCells;
		for (int j = 0; j < fairyItemCells.Length; j++)
		{
			AngelBlessItemCell angelBlessItemCell2 = fairyItemCells[j];
			if (angelBlessItemCell2.gameObject.active)
			{
				if (angelBlessItemCell2.GetItem() == null)
				{
					angelBlessItemCell2.Show(false);
				}
				else
				{
					angelBlessItemCell2.Show(true);
				}
			}
			else
			{
				angelBlessItemCell2.Show(false);
			}
		}
		AngelBlessItemCell[] ghostItemCells = this.GhostItemCells;
		for (int k = 0; k < ghostItemCells.Length; k++)
		{
			AngelBlessItemCell angelBlessItemCell3 = ghostItemCells[k];
			if (angelBlessItemCell3.gameObject.active)
			{
				if (angelBlessItemCell3.GetItem() == null)
				{
					angelBlessItemCell3.Show(false);
				}
				else
				{
					angelBlessItemCell3.Show(true);
				}
			}
			else
			{
				angelBlessItemCell3.Show(false);
			}
		}
	}

	/// <summary>
	/// Releasing the left mouse button while a drag source is set cancels the drag.
	/// </summary>
	private void Update()
	{
		if (Input.GetMouseButtonUp(0) && this.mSrcItemCell != null)
		{
			this.ResetMouse();
		}
	}

	public void TurnPage(int page)
	{
		this.PageControl.SimulatorOnClickTurnPageImmediately(page);
	}

	/// <summary>
	/// Refreshes slot visibility for the new page and records it as the last page in the angel
	/// manager.
	/// </summary>
	private void OnTurnPage(int page)
	{
		this.TurnRefresh();
		Client.AngelMgr.SetLastPage(page);
	}
}
