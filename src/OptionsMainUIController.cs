/*
 * Sets up the main options buttons for the current platform type, and handles logout and quit
 * confirmations. OnEnable shows the account button for type 5 or App Store builds, the logout
 * button for type 24, Btn91 for type 6 and the Kakao logout button for type 15. Logout goes
 * through a confirm box and then an SDK call. The SDK reports back through OnSdk2UnityLogout or
 * OnSdk2UnityLogoutError. For non-24 platforms, a one-shot Logout handler then reloads the login
 * scene after the client quits.
 */
using System;
using UnityEngine;
using LitJson;

public class OptionsMainUIController : MonoBehaviour {
	public GameObject BtnAcount;
	public GameObject Btn91;
	public GameObject KakaoLogoutBtn = null;
	public GameObject BtnLogout;
	
	void OnEnable()
    {
		if( GameDefine.PingTaiType == 5  || GameDefine.IsAppstore() )
			Helper.SetGameObjVisibleIfNot(BtnAcount,true);
		else
			Helper.SetGameObjVisibleIfNot(BtnAcount,false);

		if( GameDefine.PingTaiType == 24  )
			Helper.SetGameObjVisibleIfNot(BtnLogout,true);
		else
			Helper.SetGameObjVisibleIfNot(BtnLogout,false);
		
		Helper.SetGameObjVisibleIfNot(Btn91,GameDefine.PingTaiType == 6);

		// Btn91's child label gets the login label text even when the button is hidden.
		if (Btn91.GetComponentInChildren<UILabel>() != null) {
			Btn91.GetComponentInChildren<UILabel>().text = GameDefine.LoinInBtnLabel;
		}
		
		Helper.SetGameObjVisibleIfNot(KakaoLogoutBtn, GameDefine.PingTaiType == 15);
	}

    //渠道方面要求添加退出游戏按钮
    void GoLogin()
    {
        MessageBox mb = new MessageBox();
        // Text E_CT_319 is formatted with the number 2. Confirming quits the game; cancel does
        // nothing.
        mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2), this.gameObject, delegate
        {
            Singleton<Client>.Instance.QuitGame();
        }, null);
    }

    void OnKakaoLogout()
    {
        MessageBox mb = new MessageBox();
        mb.Show(CDataMgr.GetText(EClientText.E_CT_8409), this.gameObject, delegate
        {
			// The name is registered so the SDK's logout reply can reach this object by name.
			PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(gameObject.name);
			Singleton<PlatformCall>.Instance.Call("U3dLoginOut");
        }, null);
    }
	
	private void OnSdk2UnityLogout(string message){

		// Type 24 just quits. Other platforms turn off the client's default quit message box and
		// hook OnClientQuitGameForKakao before quitting, so the quit ends in a reload of the login
		// scene.
		if( GameDefine.PingTaiType == 24 ) {
			Debug.Log("OnSdk2UnityLogout ++++++++++++Called indeed");
            Singleton<Client>.Instance.QuitGame();
		} else {
			//supress client quite game udefault message box
			Singleton<Client>.Instance.isUsedDefaultQuiteGame = false;
			Singleton<Client>.Instance.Logout += new Client.OnLogout(OnClientQuitGameForKakao);
			Singleton<Client>.Instance.QuitGame();
		}
	}

    void OnSdkLogout()
    {
        MessageBox mb = new MessageBox();
        mb.Show(CDataMgr.GetText(8427), this.gameObject, delegate
        {
            PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(gameObject.name);
			Singleton<PlatformCall>.Instance.Call("U3dLogout");
        }, null);
    }

	private void OnSdk2UnityLogoutError(string message){
		
		// Undoes the setup from OnSdk2UnityLogout, then shows a message built from the reply's
		// "status" field.
		Singleton<Client>.Instance.isUsedDefaultQuiteGame = true;
		Singleton<Client>.Instance.Logout -= OnClientQuitGameForKakao;
		
		
		JsonData kakaoOutCallback = JsonMapper.ToObject(message);
		string exceptionCode = kakaoOutCallback["status"].ToString();
		
		string localizedErrorMessage = GetStateMessage(exceptionCode);
		
		if( string.IsNullOrEmpty(message) ) {
			localizedErrorMessage = kakaoOutCallback["message"].ToString();
		}
		Client.DoTishiCentre(0, localizedErrorMessage, 0);

	}

	private string GetStateMessage(string state)
	{
		string message = null;
		try
		{
			int key = System.Convert.ToInt16(state);
			// For example, status "-3" gives key "KakaoStateCodeMessage_N_3" and "5" gives
			// "KakaoStateCodeMessage_P_5". Text that is not a number or does not fit in a 16-bit
			// value throws, and the method returns null.
			string messageKey = string.Format("KakaoStateCodeMessage_{0}_{1}", key >= 0 ? "P" : "N" , Mathf.Abs(key));
			message = Singleton<InnerLocalization>.Instance.GetLocalizationText(messageKey, string.Empty);
		}
		catch (Exception)
		{
		}
		
		return message;
	}
	
	private void OnClientQuitGameForKakao(){
		
		// Restores the default quit box and unsubscribes itself, so it runs once per logout. It
		// then loads the login scene in the Kakao login state.
		Singleton<Client>.Instance.isUsedDefaultQuiteGame = true;
		Singleton<Client>.Instance.Logout -= OnClientQuitGameForKakao;
		Singleton<Client>.Instance.AsyncLoadLevel(PlatformLogicManager.SharedManager().CallGetProperty<string>("LoginSceneName"),
            EClientState.E_CS_KakaoLogin);
        Resources.UnloadUnusedAssets();
	}
}
