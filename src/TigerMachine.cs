/*
 * Drives a four-reel slot machine UI whose results come from the server. Awake asks for the
 * current status, and ReStartSlot rebuilds reels, stake and buttons from the reply. The start
 * button leads to OP_SLOT_BEGIN. When the server echoes it, OnSlotMachineNewOper starts reel 0.
 * The handle trigger (OnStopGroupMove) requests the current reel's result and starts the next
 * reel. The echoed result stops that reel on the server's slot, and RollStop advances
 * mCurrentStopGroupNum until it reaches 4. The three check buttons buy stake doublings, which
 * double mAddInputTimes when the server confirms them.
 */
using UnityEngine;
using net_protocol;
using System;

#region TigerMachine
public class TigerMachine : MonoBehaviour
{
	/// <summary>
	/// (C2S)上传小游戏消息,以回调处理各次数据
	/// </summary>
	private enum C2S_PCode
	{
		/// <summary>
		/// These codes are sent as C2SSlotMachineNew.op_code, and OnSlotMachineNewOper compares
		/// echoed ops against the same values.
		/// </summary>
		OP_SLOT_BEGIN = 10024,
		OP_SLOT_GET_FIRST = 10025,
		OP_SLOT_GET_SECOND = 10026,
		OP_SLOT_GET_THIRD = 10027,
		OP_SLOT_GET_FOURTH = 10028,
		OP_SLOT_ADD_INPUT = 10029,
		OP_SLOT_GET_AWARD = 10030,				//! 领取奖励
	}
	
	public GameObject Times;
	public GroupMoving[] Groups = new GroupMoving[4];
	public UILabel Award;
	public BoxCollider Trigger;
	public GameObject CossBlueDiamondy;
	/// <summary>
	/// Set when a spin is requested or restored, and cleared only when RollStop sees all four reels
	/// stopped. OnBeginAndBuyTimes ignores clicks while it is set.
	/// </summary>
	private bool mWorking = false;
	/// <summary>
	/// Index of the reel that is rolling or waiting for its result, from 0 to 3. The value 4 means
	/// every reel has stopped. It selects which GET op is sent and which reel an echoed op applies
	/// to.
	/// </summary>
	private int mCurrentStopGroupNum = 0;
	public SpeedTriangle mTriangle;
	public UIPanel TigerTips;
	/// <summary>
	/// Stake multiplier shown on the award label: 0 with no doubling, then 2, 4 and 8.
	/// TigerVipStart writes 8 here directly.
	/// </summary>
	public int mAddInputTimes = 0;
	/// <summary>
	/// Remembers which check button was clicked last, so the add-input confirmation from the server
	/// marks that button as done.
	/// </summary>
	private int mAddInputBtnIdx = 0;
	
	public TigerStartBtnController StartBtnController;
	
	/// <summary>
	/// TigerMachineButtonClick
	/// </summary>
	public TigerMachineButtonClick[] Check = new TigerMachineButtonClick[3];
	
	private bool b_showTimes = true;
	
	private void Awake()
	{
		string[] SpriteNames = new string[]{"ui_fang_01", "ui_fang_02", "ui_fang_03", "ui_fang_04", "ui_fang_05", "ui_fang_06"};
		// Assumes Check holds three buttons; Groups is likewise indexed 0 to 3 throughout.
		for (int i = 0; i < 3; i ++) {
			InitSpriteAnimation(Check[i].SpriteAnimation, SpriteNames);
		}
		//初始化开始按钮动画组件
		InitSpriteAnimation(StartBtnController.SpriteAnimation, SpriteNames);
		
		//初始化奖励提示信息
		Award.text = CDataMgr.GetText(EClientText.E_CT_7034) + " x0";
		// The reply is handled by OnGetSlotMachineState, which passes it to ReStartSlot.
		Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SLOT_MACHINE_STATUS);	//!注册监听状态返回
	}
	
	// Use this for initialization
	private void Start()
	{
		//监听TigerMachine活动状态
		Client.Instance.GetSlotMachineState += OnGetSlotMachineState;
		//监听TigerMachine操作推送
		Client.Instance.SlotMachineNewOper += OnSlotMachineNewOper;
		//监听TigerMachine奖励推送
		Client.Instance.SlotMachineNewAward += OnSlotMachineNewAward;
		
		Client.Instance.DayCountUpdate += OnUpdateTimes;
		Client.Instance.DayCountReset += UpdateTimes;
	}
	
	void OnDestroy()
	{
		Client.Instance.GetSlotMachineState -= OnGetSlotMachineState;
		Client.Instance.SlotMachineNewOper -= OnSlotMachineNewOper;
		Client.Instance.SlotMachineNewAward -= OnSlotMachineNewAward;
		Client.Instance.DayCountUpdate -= OnUpdateTimes;
		Client.Instance.DayCountReset -= UpdateTimes;
	}
	
	void OnEnable()
	{
		UpdateTimes();
		TigerTips.gameObject.SetActiveRecursively(false);
		CossBlueDiamondy.SetActiveRecursively(false);
		
		// With no free plays left, the play count label is replaced by the diamond cost display.
		if (Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) <= 0) {
			b_showTimes = false;
			UpdateTimesLable();
		}
		
		// All three check buttons start disabled and without their OK mark; ReStartSlot or
		// add-input replies turn them back on.
		for (int i = 0; i < 3; i++) {
			ChangeCheckBoxState(i, false);
			ChangeCheckBoxOKState(i, false);
		}
	}
	
	private void OnGetSlotMachineState(S2CSlotMachineStatus msg)
	{
		ReStartSlot(msg);
	}
	
	/// <summary>
	/// 重启Slot
	/// </summary>
	private void ReStartSlot(S2CSlotMachineStatus state)
	{
		// Any status other than 1 resets the machine to idle through InitSlot. slot.Count is the
		// number of reels whose result is already known.
		if (state.status == 1) {
			// All four results are known, so nothing is rolling. The handle is disabled and the
			// indicator parked at 0.
			if (state.slot.Count == 4) {
				TriangleStopPsiotion(0);
				ChangeHandleState(false);
			} else {
				mWorking = true;
				StartBtnController.SetEnable(false);
				
				// opCounts counts the doublings already bought. It is later mapped 0 to 0, 1 to 2,
				// 2 to 4 and 3 to 8, matching the doubling done live in OnSlotMachineNewOper.
				int opCounts = 0;
				if (state.first_add == 1) {
					opCounts ++;
					ChangeCheckBoxState(0, false);
					
					// A check button is only offered at its own stage. For example, with the first
					// doubling bought and two reels known, button 1 becomes available.
					if (state.slot.Count == 2) {
						ChangeCheckBoxState(1, true);
					}
					ChangeCheckBoxOKState(0, true);
				}
				
				if (state.second_add == 1) {
					opCounts ++;
					ChangeCheckBoxState(1, false);
					
					if (state.slot.Count == 3) {
						ChangeCheckBoxState(2, true);
					}
					ChangeCheckBoxOKState(1, true);
				}
				
				if (state.third_add == 1) {
					opCounts ++;
					ChangeCheckBoxState(2, false);
					ChangeCheckBoxOKState(2, true);
				}
				
				if (state.first_add != 1) {
					if (state.slot.Count == 1) {
						ChangeCheckBoxState(0, true);
					}
				}
				// Known results are replayed onto reels 0 to Count-1, and reel Count starts
				// rolling. For example, Count 2 gives reels 0 and 1 slot[0] and slot[1], reel 2
				// rolls, and mCurrentStopGroupNum becomes 2.
				if (state.slot.Count > 0) {
					if (state.slot.Count < 4) {
						for (int i = 0; i < state.slot.Count; i++) {
							Groups[i].Notice = this.gameObject;
							Groups[i].SendMessage("ReferenceSlotCount", state.slot[i],SendMessageOptions.DontRequireReceiver);
						}
						mCurrentStopGroupNum = state.slot.Count;
						if (mCurrentStopGroupNum <= 3 && mCurrentStopGroupNum >= 0) {
							Groups[mCurrentStopGroupNum].BeginRoll();
							Groups[mCurrentStopGroupNum].Notice = this.gameObject;
						}
					}
				} else {
					// No reel result yet, so the spin resumes from reel 0.
					Groups[0].BeginRoll();
					Groups[0].Notice = this.gameObject;
				}
				
				mAddInputTimes = 0;
				mAddInputTimes = opCounts == 1 ? 2 : mAddInputTimes;
				mAddInputTimes = opCounts == 2 ? 4 : mAddInputTimes;
				mAddInputTimes = opCounts == 3 ? 8 : mAddInputTimes;
				UpdateAddInput(mAddInputTimes);
				ChangeHandleState(true);
				// Index 4 is what this class passes whenever a reel is rolling and the handle is
				// live, as also in RollStop and OnSlotMachineNewOper.
				TriangleStopPsiotion(4);
			}
		} else {
			InitSlot();
		}
	}
	
	/// <summary>
	/// 初始化拉杆机
	/// </summary>
	private void InitSlot()
	{
		ChangeHandleState(false);
		TriangleStopPsiotion(0);
		StartBtnController.SetEnable(true);
		PlaySpriteAnimation(StartBtnController.SpriteAnimation, true);
	}
	
	/// <summary>
	/// 初始化SpriteAnimation
	/// </summary>
	private void InitSpriteAnimation(BoultAnimation ani, string[] spriteName)
	{
		// Leaves the animation hidden. The scale is forced to 102 by 36, and each name is passed
		// to SetSpriteName in array order.
		if (ani.gameObject.active) {
			ani.gameObject.SetActiveRecursively(false);
		}
		for (int i = 0; i < spriteName.Length; i++) {
			Vector3 s = ani.transform.localScale;
			s.x = 102;
			s.y = 36;
			ani.transform.localScale = s;
			ani.SetSpriteName(spriteName[i]);
		}
	}
	
	/// <summary>
	/// 播放开始按钮动画
	/// </summary>
	/// <param name='ani'>
	/// BoultAnimation
	/// </param>
	/// <param name='state'>
	/// true开启效果 false关闭动画
	/// </param>
	private void PlaySpriteAnimation(BoultAnimation ani, bool state)
	{
		// Starting activates the object before Play; stopping calls Stop before deactivating it.
		if (state) {
			if (!ani.gameObject.active) {
				ani.gameObject.SetActiveRecursively(true);
			}
			ani.Play();
		} else {
			ani.Stop();
			if (ani.gameObject.active) {
				ani.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	//! 购买次数按钮特效播放
	public void PlayBuyBtnAnimation(bool state)
	{
		PlaySpriteAnimation(StartBtnController.SpriteAnimation, state);
	}
	
	private void UpdateTimes()
	{
		OnUpdateTimes(DayCountEnum.DC_SLOT_MACHINE);	
	}
	
	/// <summary>
	/// 更新奖励信息
	/// </summary>
	/// <param name="awTyp">
	/// 奖励类型
	/// </param>
	///  /// <param name="awVau">
	/// 奖励数值
	/// </param>
	///  /// <param name="addCount">
	/// 排除当前点击按钮系数后的总加注系数
	/// </param>
	public void UpdateAwardNew(int awTyp, long awVau, int addCount)
	{
		// Shows the plain award when there is no doubling, or for award type 1 worth 10000.
		// Otherwise it shows a breakdown. For example, awVau 800 with addCount 8 gives "100 x8 =
		// 800 ...". addCount must be nonzero on this path.
		if (mAddInputTimes == 0 || (awTyp == 1 && awVau == 10000)) {
			Award.text = CDataMgr.GetText(EClientText.E_CT_7035) + " " + BuildAwardNewStr(awTyp, awVau);
		} else {
			// awVau is cast to int before the division, so the base amount is truncated.
			int shotCount = (int)awVau / addCount;
			Award.text = CDataMgr.GetText(EClientText.E_CT_7035) + " " + string.Format("{0:d}", shotCount) + " x" + string.Format("{0:d}", addCount) + " = " + BuildAwardNewStr(awTyp, awVau);
		}
	}
	
	/// <summary>
	/// 更新加注按钮信息
	/// </summary>
	/// <param name="mNum">
	/// 累计加注点击次数
	/// </param>
	public void UpdateAddInput(int mNum)
	{
		// Replaces the award text with the current multiplier until an award message overwrites
		// it.
		Award.text = CDataMgr.GetText(7045) + " x" + string.Format("{0:d}", mNum);
	}
	
	private void UpdateTimesLable()
	{
		Times.SetActiveRecursively(false);
		CossBlueDiamondy.SetActiveRecursively(true);
	}
	
	private void OnUpdateTimes(DayCountEnum daycount)
	{
		// Other day counters raise the same event and are ignored here.
		if (daycount == DayCountEnum.DC_SLOT_MACHINE) {
			int tigerPlayCount = Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE);
			// Zero remaining plays shows the diamond cost. Otherwise the remaining count is
			// formatted into text 306 on the Times label.
			if (tigerPlayCount == 0) {
				UpdateTimesLable();
			} else {
				b_showTimes = true;
				CossBlueDiamondy.SetActiveRecursively(false);
				Times.SetActiveRecursively(true);
				Times.GetComponentInChildren<UILabel>().text = string.Format(CDataMgr.GetText(306), tigerPlayCount);
			}
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
	
	/// <summary>
	/// 指示器停止
	/// </summary>
	private void TriangleStopPsiotion(int triangleIdx)
	{
		// No error is raised if mTriangle has no StopTriangle receiver.
		mTriangle.SendMessage("StopTriangle", triangleIdx, SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnStopGroupMove()
	{
		// Acts only while the current reel is looping, so repeated handle triggers during a stop
		// are ignored. The next reel starts immediately, except after the last one. For example,
		// with mCurrentStopGroupNum at 1, reel 2 starts, check 0 turns off, check 1 turns on, and
		// OP_SLOT_GET_SECOND is sent.
		if (mCurrentStopGroupNum >= 0 && mCurrentStopGroupNum <= 3
			&& Groups[mCurrentStopGroupNum].RollState == GroupMoving.State.Loop) {
			if (mCurrentStopGroupNum < 3) {
				Groups[mCurrentStopGroupNum + 1].BeginRoll();
				Groups[mCurrentStopGroupNum + 1].Notice = gameObject;
			}
			ChangeHandleState(false);
			TriangleStopPsiotion(mCurrentStopGroupNum);
			// For reel 0 this passes -1, which ChangeCheckBoxState ignores through its range
			// check.
			ChangeCheckBoxState(mCurrentStopGroupNum - 1, false);
			ChangeCheckBoxState(mCurrentStopGroupNum, true);
			switch (mCurrentStopGroupNum) {
			case 0:
				SendMsgToServer((int) C2S_PCode.OP_SLOT_GET_FIRST);
				break;
			case 1:
				SendMsgToServer((int) C2S_PCode.OP_SLOT_GET_SECOND);
				break;
			case 2:
				SendMsgToServer((int) C2S_PCode.OP_SLOT_GET_THIRD);
				break;
			case 3:
				SendMsgToServer((int) C2S_PCode.OP_SLOT_GET_FOURTH);
				break;
			}
		}
	}
	
	private void OnClickTips()
	{
		TigerTips.gameObject.SetActiveRecursively(false);
	}
	
	private void OnSlotMachineNewOper(int slot, int op)
	{
		// Because && binds tighter than ||, each GET op matches only while its own reel is
		// current. A stale or duplicate echo falls through to the other branches.
		if (op == (int) C2S_PCode.OP_SLOT_GET_FIRST && mCurrentStopGroupNum == 0
			|| (op == (int) C2S_PCode.OP_SLOT_GET_SECOND && mCurrentStopGroupNum == 1
			|| (op == (int) C2S_PCode.OP_SLOT_GET_THIRD && mCurrentStopGroupNum == 2
			|| op == (int) C2S_PCode.OP_SLOT_GET_FOURTH && mCurrentStopGroupNum == 3))) {
			Groups[mCurrentStopGroupNum].StopRoll();
			if (mCurrentStopGroupNum >= 0 && mCurrentStopGroupNum <= 3) {
				if (mTriangle.MovingRoll != null) {
					mTriangle.MovingRoll = null;
				}
				// The stopping reel is handed to the indicator, replacing any earlier one.
				mTriangle.MovingRoll = Groups[mCurrentStopGroupNum];
			}
			Groups[mCurrentStopGroupNum].SendMessage("StopTargetUISprite", slot, SendMessageOptions.DontRequireReceiver);
		} else if (op == (int) C2S_PCode.OP_SLOT_BEGIN) {
			Groups[0].BeginRoll();
			Groups[0].Notice = gameObject;
			mCurrentStopGroupNum = 0;
			StartBtnController.SetEnable(false);
			PlaySpriteAnimation(StartBtnController.SpriteAnimation, false);
			
			mAddInputTimes = 0;
			UpdateAddInput(mAddInputTimes);
			TriangleStopPsiotion(4);
			ChangeHandleState(true);
			
			for (int i = 0; i < 3; i ++) {
				ChangeCheckBoxOKState(i, false);
			}
		} else if (op == (int) C2S_PCode.OP_SLOT_ADD_INPUT) {
			// The first confirmed doubling gives 2, and each later one doubles it: 2, 4, 8.
			if (mAddInputTimes == 0) {
				mAddInputTimes = 2;
			} else {
				mAddInputTimes = mAddInputTimes * 2;
			}
			UpdateAddInput(mAddInputTimes);
			
			// These are separate ifs, but mAddInputBtnIdx holds a single value, so at most one of
			// them runs.
			if (mAddInputBtnIdx == 0) {
				ChangeCheckBoxState(0, false);
				ChangeCheckBoxOKState(0, true);
			} if (mAddInputBtnIdx == 1) {
				ChangeCheckBoxState(1, false);
				ChangeCheckBoxOKState(1, true);
			} if (mAddInputBtnIdx == 2) {
				ChangeCheckBoxState(2, false);
				ChangeCheckBoxOKState(2, true);
			}
		}
	}
	
	private void OnSlotMachineNewAward(int awardType, long awardValue, int addCount)
	{
		// The server reports the number of doublings (1 to 3), mapped to the multipliers 2, 4 and
		// 8. Any other value passes through unchanged as the divisor.
		if (addCount == 1) {
			addCount = 2;
		} else if (addCount == 2) {
			addCount = 4;
		} else if (addCount == 3) {
			addCount = 8;
		}
		UpdateAwardNew(awardType, awardValue, addCount);
	}
	
	/// <summary>
	/// 开始滚动
	/// </summary>
	private void OnBeginAndBuyTimes()
	{
		if (mWorking) {
			return;
		}
		
		// When no free plays remain, the spin needs at least TigerMachine_AddTime red diamonds.
		// Otherwise a tip is shown and nothing is sent.
		if (Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) <= 0) {
			if (Client.RedDiamond < ClientValueConfig.TigerMachine_AddTime) {
				Client.DoTishiCentre((int) Tips_CtrlType.TYPE_BUG_RDM, CDataMgr.GetText(-1445), 2);
				return;
			}
			b_showTimes = false;
			UpdateTimesLable();
		}
		SendMsgToServer((int) C2S_PCode.OP_SLOT_BEGIN);
		// mWorking is set as soon as the request is sent, before the server echoes OP_SLOT_BEGIN.
		mWorking = true;
	}
	
	/// <summary>
	/// 发送消息到服务
	/// </summary>
	private void SendMsgToServer(int m_Msg)
	{
		C2SSlotMachineNew msg = new C2SSlotMachineNew();
		msg.op_code = m_Msg;
		Client.NetWork.SendNetMessage<C2SSlotMachineNew>(NetOpcodes_C2SEnum.C2S_SLOTMACHINE_NEW, msg);
	}
	
	/// <summary>
	/// t is the clicked button's local x from TigerMachineButtonClick, so buttons are told apart by
	/// exact x and must sit at distinct positions. Buttons 0 and 1 accept blue plus red diamonds;
	/// button 2 accepts red only. An x matching no button still sends the request with the previous
	/// index.
	/// </summary>
	private void OnMachineButton(float t)
	{
		if (t == Check[0].transform.localPosition.x) {
			mAddInputBtnIdx = 0;
			if (Client.BlueDiamond + Client.RedDiamond < ClientValueConfig.TigerMachine_Double) {
				Client.DoTishiCentre((int) Tips_CtrlType.TYPE_BUG_RDM, CDataMgr.GetText(-1444), 2);
				return;
			}
		}
		if (t == Check[1].transform.localPosition.x) {
			mAddInputBtnIdx = 1;
			if (Client.BlueDiamond + Client.RedDiamond < ClientValueConfig.TigerMachine_Double) {
				Client.DoTishiCentre((int) Tips_CtrlType.TYPE_BUG_RDM, CDataMgr.GetText(-1444), 2);
				return;
			}
		}
		if (t == Check[2].transform.localPosition.x) {
			mAddInputBtnIdx = 2;
			if (Client.RedDiamond < ClientValueConfig.TigerMachine_Double) {
				Client.DoTishiCentre((int) Tips_CtrlType.TYPE_BUG_RDM, CDataMgr.GetText(-1445), 2);
				return;
			}
		}
		SendMsgToServer((int) C2S_PCode.OP_SLOT_ADD_INPUT);
	}
	
	/// <summary>
	/// 滚动栏巡回
	/// </summary>
	private void RollStop()
	{
		// Advances to the next reel. On the fourth stop the game ends: checks clear, the indicator
		// goes to 3, and the start button is re-enabled.
		mCurrentStopGroupNum++;
		if (mCurrentStopGroupNum == 4) {
			mWorking = false;
			for (int i = 0; i < 3; i ++) {
				ChangeCheckBoxState(i, false);
			}
			ChangeHandleState(false);
			TriangleStopPsiotion(3);
			StartBtnController.SetEnable(true);
			PlaySpriteAnimation(StartBtnController.SpriteAnimation, true);
			
		} else {
			TriangleStopPsiotion(4);
			ChangeHandleState(true);
		}
	}
	
	/// <summary>
	/// 更新指示器状态
	/// </summary>
	private void ChangeCheckBoxState(int idx, bool boxState)
	{
		// Out-of-range indices are ignored, which lets callers pass -1 or 3 safely.
		if (idx >= 0 && idx < 3) {
			Check[idx].SetEnable(boxState);
			PlaySpriteAnimation(Check[idx].SpriteAnimation, boxState);
		}
	}
	
	/// <summary>
	/// 更新指示器Ok状态
	/// </summary>
	private void ChangeCheckBoxOKState(int _idx, bool bOK)
	{
		if (_idx >= 0 && _idx < 3) {
			Check[_idx].okSprite.gameObject.SetActiveRecursively(bOK);
		}
	}
	
	/// <summary>
	/// 控制拉杆状态
	/// </summary>
	private void ChangeHandleState(bool m_state)
	{
		Trigger.enabled = m_state;
	}
	
	/// <summary>
	/// Awards of type 0 to 3 become the value, a space and the type text. Any other type gives an
	/// empty string.
	/// </summary>
	public static string BuildAwardNewStr(int awType, long awValue)
	{
		string ret = string.Empty;
		if (awType == 0) {
			ret = ret + string.Format("{0:d}", awValue) + " " + CDataMgr.GetText(4031);
		} else if (awType == 1) {
			ret = ret + string.Format("{0:d}", awValue) + " " + CDataMgr.GetText(3004);
		} else if (awType == 2) {
			ret = ret + string.Format("{0:d}", awValue) + " " + CDataMgr.GetText(7006);
		} else if (awType == 3) {
			ret = ret + string.Format("{0:d}", awValue) + " " + CDataMgr.GetText(3005);
		}
		return ret;
	}
	
	/// <summary>
	/// Item awards show the item name looked up by param1 instead of a count. Unmatched types
	/// return an empty string, and no space separates the number from the text.
	/// </summary>
	public static string BuildStrByAAward(PBAward aw)
	{
		string ret = string.Empty;
		if (aw.type == (int) RoleProperty.ATTRIBUTE_BLUE_DMD) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(3003);
		}else if (aw.type == (int) RoleProperty.ATTRIBUTE_RED_DMD) {	
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(3004);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_LECOIN) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(3005);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_ITEM) {
			ret += (string) CDataMgr.Item.GetData((int)aw.param1, CItemTableField.ItemName);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_DIAMOND) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(4031);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_RMB_DMD) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(7006);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_POINT) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(6005);
		} else if (aw.type == (int) RoleProperty.ATTRIBUTE_CHIP) {
			ret = ret + string.Format("{0:d}", aw.param1) + CDataMgr.GetText(43);
		}
		return ret;
	}
}
#endregion
