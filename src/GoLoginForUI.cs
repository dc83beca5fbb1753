/*
 * Returns the player to the login scene. The client's logout event loads that scene directly. The
 * confirm box from GoLogin either loads it as well or, in the hall, sends a logout request
 * instead.
 */
using UnityEngine;

public class GoLoginForUI : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		Client.Instance.Logout += new Client.OnLogout(OnLoadLogout);
		
	}
	
	void OnDestroy()
	{
		Client.Instance.Logout -= new Client.OnLogout(OnLoadLogout);
	}

	void GoLogin()
	{
        MessageBox box = new MessageBox();
        string str = string.Format(CDataMgr.GetText(EClientText.E_CT_319),2);
        box.Show(str, gameObject, delegate()
                   {
                       Exit();
                   }, null);
	}



	void OnLoadLogout()
	{
        MobclickAgent.UmengRecord = false; //登录界面不用统计  收到退出游戏消息 就终止统计
        Client.Instance.AsyncLoadLevel("LoginUI",EClientState.E_CS_Login);
	}
	
	void Exit()
	{
		// Outside the hall the scene loads right away; in the hall, only the logout message is
		// sent here.
		if(Client.Instance.CurrentState != EClientState.E_CS_Hall)
		{
			Client.Instance.AsyncLoadLevel("LoginUI",EClientState.E_CS_Login);
		}
		else
		{
			CClientSendMessage.SendLogout();
        }
    }
}
