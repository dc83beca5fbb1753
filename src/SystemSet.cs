/*
 * Settings handlers: the first three each write one fixed preference, exit asks for confirmation
 * before logging out and quitting, and changing player loads scene index 1.
 */
using UnityEngine;

public class SystemSet : MonoBehaviour {
	
	static MessageBox.OnOK js;
	void OnMusicSet(){  PlayerPrefs.SetString("Music_Back","Off"); }
	
	void OnMusicEffectSet(){ PlayerPrefs.SetString("Music_Effect","Off"); }
	
	void OnNetPlayerSet() { PlayerPrefs.SetInt("NetPlayer_Num" , 15 ); }
	
	void OnExitGame()
	{	
		MessageBox msg = new MessageBox();
		// Logout and quit run only if the OK action of the box is chosen.
		msg.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319) , 2) , gameObject , () => 
		         {
			CClientSendMessage.SendLogout();
			Application.Quit();
			      }
		, null );
	}
	
	void OnChangePlayer()
	{
		MobclickAgent.UmengRecord = false;
		Application.LoadLevel(1);
	}
}
