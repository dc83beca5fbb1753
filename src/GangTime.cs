/*
 * Updates the gang-battle countdown label once a second, only in the fight-countdown state while
 * the time left is not negative, and stops repeating on destroy.
 */
using UnityEngine;
//帮派战倒计时
public class GangTime : MonoBehaviour
{
	public UILabel LeftTime;
	// Use this for initialization
	void Start()
	{
		InvokeRepeating("SetLeftTime",0, 1);
	}
	private void SetLeftTime()
	{
		if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
		{
			if(Client.GangMgr.GetLeftTime() >= 0)
			{
				LeftTime.text = Client.GangMgr.GetFreeTime();
			}
		}
	}
	
	void OnDestroy()
	{
		CancelInvoke("SetLeftTime");
	}
}
