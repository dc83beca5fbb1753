/*
 * Runs the account page of the options screen. Start shows the role name and the last server name,
 * keeps the bind label's original text and subscribes to the client's BindSuccess event. OnDestroy
 * removes that subscription. The bind state is always re-read from the "arther_bind" PlayerPrefs
 * key, where 1 means bound, rather than kept between calls. OnSafeAccount opens a web view for the
 * safe-account page. On Android the back key closes it; a message from the page's script also
 * closes it.
 */
using UnityEngine;
using System;

public class AcountManagerController : MonoBehaviour 
{
	
	/// UI
	/// 角色名
	public UILabel lblName;
	/// 服务器
	public UILabel lblServerNumber;
	
	/// 角色绑定
	public UIButtonOutScript btn;
	/// 绑定UI上的label
	public UILabel lblBind;
	/// 绑定UI上的用户名label
	public UILabel lblBendName;
	/// <summary>
	/// Bound flag, refreshed from PlayerPrefs in Start, ShowBindUI and BindFinish.
	/// </summary>
	bool mBind;
	
	/// 绑定的文字
	string mText;
	private WebViewObject mWebView;
	// Use this for initialization
	void Start () 
	{
		Singleton<Client>.Instance.BindSuccess += BindFinish;
		// Must run before SetBindBtn, which writes this saved text back.
		mText = lblBind.text;
		lblName.text = Client.ClientRole.name;
		lblServerNumber.text = PlayerPrefsEx.GetString( "lastServerName" );

		mBind = PlayerPrefs.GetInt("arther_bind")==1;
		SetBindBtn() ;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.BindSuccess -= BindFinish;
	}

	void SetBindBtn()
	{
		lblBind.text = mText;

		// Shows the bound user name stored under "arther_user"; an empty string if none is stored.
		lblBendName.text = PlayerPrefs.GetString( "arther_user" );
	}

//	发送绑定信息
	void ShowBindUI()
	{
		mBind = PlayerPrefs.GetInt("arther_bind")==1;
		// If not bound, opens the bind dialog. If already bound, shows text 9037 and refreshes the
		// labels instead.
		if ( !mBind )
			Client.DoUINodeShow("AccountUI", true);
		else
		{
			Client.DoTishiCentre( 0, CDataMgr.GetText(9037), 0 ) ;
			SetBindBtn() ;
		}
	}

//	接收绑定消息
	void BindFinish()
	{
		Client.DoUINodeShow("AccountUI", false);
		Client.DoTishiCentre( 0, CDataMgr.GetText(EClientText.E_CT_3051),0 ) ;

		mBind = PlayerPrefs.GetInt("arther_bind")==1;
		SetBindBtn();
	}

	void ShowPwdUI()
	{
		Client.DoUINodeShow( "PasswordUI", true );
	}

	void ModifyPwdFinish()
	{
		Client.DoUINodeShow( "PasswordUI", false );
		Client.DoTishiCentre( 0, CDataMgr.GetText( EClientText.E_CT_3056 ),0 );
	}

	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// On Android the Escape key is the back button, so pressing it destroys an open web
			// view.
			if (mWebView != null && Input.GetKeyDown (KeyCode.Escape)) {
				UnityEngine.Component.Destroy (mWebView);
				mWebView = null;
			}
		}
	}

	void OnSafeAccount() {
		String url = Uri.EscapeUriString (GameDefine.m_SafeAccountURL);
		mWebView = gameObject.GetComponent<WebViewObject> ();
		// A new view is set up only when none is attached. If one already exists, nothing is
		// reloaded or shown again.
		if (mWebView == null) {
			mWebView = gameObject.AddComponent<WebViewObject> ();
			// Any message sent from the page's script is logged and then closes the web view.
			mWebView.Init (delegate(string msg) {
				Debug.Log (String.Format ("CallFromJS[{0}]", msg));
				UnityEngine.Component.Destroy (mWebView);
				mWebView = null;
				return;
			});
			// On iOS, this script defines window.Unity.call on page load. It sends a message by
			// adding a short-lived iframe whose source is "unity:" plus the message.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				mWebView.EvaluateJS (
				"window.addEventListener('load', function() {" +
				"\twindow.Unity = {" +
				"\t\tcall:function(msg) {" +
				"\t\t\tvar iframe = document.createElement('IFRAME');" +
				"\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
				"\t\t\tdocument.documentElement.appendChild(iframe);" +
				"\t\t\tiframe.parentNode.removeChild(iframe);" +
				"\t\t\tiframe = null;" +
				"\t\t}" +
				"\t}}, false);" +
				"");
			}
			mWebView.LoadURL (url);
			mWebView.SetVisibility (true);
		}
	}
}
