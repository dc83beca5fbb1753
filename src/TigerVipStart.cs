/*
 * A VIP auto-play button that runs VipPlayTigerNum slot spins on TigerMachine at the maximum
 * stake. After the cost dialog is confirmed, SetTigerUI(true) locks the normal controls, sets the
 * multiplier to 8 and starts the reels one second apart; the fourth start sends the first spin.
 * Each VipSingleStart award updates the award label. While spins remain and the server says to
 * continue, the next spin is sent two seconds later; a zero award or the end restores the
 * controls. m_Block stays enabled until TigerStopRoll has fired four times.
 */
using UnityEngine;
using System.Collections;

public class TigerVipStart : MonoBehaviour
{
	public delegate void callback(int index);
	
	/// <summary>
	/// The fixed multiplier for VIP spins, equal to three doublings.
	/// </summary>
	private const int maxAddCount = 8;
	public TigerMachine Target;
	
	public Collider m_Block;
	/// <summary>
	/// stopCount and beginCount count to 4 per run. playNum is the number of spins still to send;
	/// all three are reset when the dialog is confirmed.
	/// </summary>
	private int stopCount = 0;
	private int beginCount = 0;
	private int playNum = 0;
	
	void Awake()
	{
		Client.Instance.TigerStopRoll += new Client.OnTigerStopRoll(DisplayMessage);
		Client.Instance.VipSingleStart += new Client.OnVipSingleStart(DisplayAward);
	}
	
	void OnDestroy()
	{
		Client.Instance.TigerStopRoll -= new Client.OnTigerStopRoll(DisplayMessage);
		Client.Instance.VipSingleStart -= new Client.OnVipSingleStart(DisplayAward);
	}
	
	void OnEnable()
	{
		m_Block.enabled = false;
		// Without the VIP gambling right, the whole button object is hidden.
		if (Client.VipMgr.Vip.Gambling > 0) {
			gameObject.SetActiveRecursively(true);
			string str = string.Format(CDataMgr.GetText(EClientText.E_CT_3065), CPlayerConfig.VipPlayTigerNum);
			gameObject.GetComponentInChildren<UILabel>().text = str;
		} else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update()
	{	
	}
	
	void OnClick()
	{
		if (Client.VipMgr.Vip.Gambling > 0) {
			MessageBox msgBox = new MessageBox();
			string strSpend = string.Empty;
			int sspend = 0;
			// The price is VipPlayTigerNum times TigerMachine_Coefficient in blue diamonds. sspend
			// holds any blue shortfall. red adds sspend to that price and subtracts free plays
			// times TigerMachine_Double. For example, a price of 50 with 80 blue and 1 free play
			// at 10 gives sspend 0 and red 40.
			int blue = CPlayerConfig.VipPlayTigerNum * ClientValueConfig.TigerMachine_Coefficient;
			if(Client.BlueDiamond >= blue) {
				strSpend += string.Format("{0:d}{1}", blue, CDataMgr.GetText(EClientText.E_CT_7006));						
			} else {
				sspend = CPlayerConfig.VipPlayTigerNum * ClientValueConfig.TigerMachine_Coefficient - Client.BlueDiamond;
				if(Client.BlueDiamond > 0) {
					strSpend += string.Format("{0:d}{1}", Client.BlueDiamond, CDataMgr.GetText(EClientText.E_CT_7006));
				}
			}
			int red = sspend + CPlayerConfig.VipPlayTigerNum * ClientValueConfig.TigerMachine_Coefficient - Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) * ClientValueConfig.TigerMachine_Double;
			if(Client.RedDiamond > red)
			{
				strSpend += string.Format("{0:d}{1}", red, CDataMgr.GetText(EClientText.E_CT_3073));
			}
			else
			{
				// Shown in red markup when the player's red diamonds do not exceed the amount
				// needed.
				strSpend += string.Format("[ff0000]{0:d}{1}[-]", red, CDataMgr.GetText(EClientText.E_CT_3073));
			}
			string strMsg = string.Format(CDataMgr.GetText((EClientText.E_CT_3066)), CPlayerConfig.VipPlayTigerNum, strSpend);
			msgBox.Show(strMsg, gameObject, delegate() {
				// red is captured by the closure, so the check uses the figure computed when the
				// dialog opened.
				if (Client.RedDiamond > red) {
					stopCount = 0;
					beginCount = 0;
					playNum = CPlayerConfig.VipPlayTigerNum;
					m_Block.enabled = true;
					SetTigerUI(true);
				} else {
					MessageBox alerMsg = new MessageBox();
					alerMsg.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_3089), gameObject);
				}
			}, null);
		}
	}
	
	private void DisplayAward(int type, long count, bool isContinue)
	{
		// A zero award ends the run at once and restores the controls.
		if (count == 0) {
			SetTigerUI(false);
			return;
		}
		Target.UpdateAwardNew(type, count, maxAddCount);
		if (isContinue && playNum > 0) {
			// The wait is 1 + 1 = 2 seconds, and playNum drops only when the next spin is actually
			// sent.
			StartCoroutine(WaitAndRoll(1, delegate(int param) {
				CClientSendMessage.SendVipSingleStart();
				playNum--;
			}));
		} else {
			SetTigerUI(false);
		}
	}
	
	private void SetTigerUI(bool state)
	{
		// While running, the VIP button, the start button and its animation are all disabled.
		gameObject.GetComponent<UIImageButton>().enable = !state;
		Target.StartBtnController.SetEnable(!state);
		Target.PlayBuyBtnAnimation(!state);
		if (state) {
			Target.mAddInputTimes = maxAddCount;
			Target.UpdateAddInput(maxAddCount);
			for (int i = 0; i < Target.Groups.Length; i++) {
				// Reel i starts after 1 + i seconds (1 to 4 s). The callback reads param rather
				// than i, because the loop variable is shared and a closure over it would see its
				// final value.
				StartCoroutine(WaitAndRoll(i, delegate(int param) {
					Target.Groups[param].BeginRoll();
					beginCount++;
					if (beginCount == 4) {
						CClientSendMessage.SendVipSingleStart();
						playNum--;
					}
				}));
			}
			for (int i = 0; i < Target.Check.Length; i++) {
				// OK marks appear at 2, 3 and 4 seconds; param - 1 maps each delay back to its
				// check index.
				StartCoroutine(WaitAndRoll(i + 1, delegate(int param) {
					Target.Check[param - 1].okSprite.gameObject.SetActiveRecursively(true);
				}));
			}
		} else {
			// Clears the stake, stops every reel and removes all OK marks.
			Target.mAddInputTimes = 0;
			Target.UpdateAddInput(0);
			for (int i = 0; i < Target.Groups.Length; i++) {
				Target.Groups[i].MessageFlag = false;
				Target.Groups[i].StopRoll();
			}
			for (int i = 0; i < Target.Check.Length; i++) {
				Target.Check[i].okSprite.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	IEnumerator WaitAndRoll(int index, callback cb) 
	{
		// Waits 1 + index seconds, then passes the same index to the callback.
		yield return new WaitForSeconds(1 + index);
		cb(index);
	}
	
	private void DisplayMessage()
	{
		// Only the fourth stop clears the block; later stops keep counting without effect until
		// the next run resets stopCount.
		if ((++stopCount) == 4) {
			m_Block.enabled = false;
		}
	}
	
	/// <summary>
	/// 构建字符串
	/// </summary>
	/// <param name='awardType'>
	/// 类型值
	/// </param>
	public string BuildStrByAward(int awardType)
	{		
		string strs = string.Empty;
		switch (awardType) {
		case 0:
			strs = CDataMgr.GetText(4031);
			break;
		case 1:
			strs = CDataMgr.GetText(3004);
			break;
		case 2:
			strs = CDataMgr.GetText(7006);
			break;
		case 3:
			strs = CDataMgr.GetText(3005);
			break;
		}
		
		return strs;
	}
}
