/*
 * Runs a settings panel with a GM button and a discussion button. On start it may show the
 * platform user id, shows or hides the discussion button depending on whether a localized label
 * exists for the current platform, and binds both buttons. The GM button opens a signed URL in an
 * in-app web view. The discussion button opens a URL from the platform layer, or falls back to the
 * platform's own forum entry. The web view is destroyed when the page sends a message or, on
 * Android, when the back key is pressed.
 */
using UnityEngine;
using System;

public class GmInfoController: MonoBehaviour
{
    public GameObject BtnGm;
    public GameObject BtnDisCuss;
    public UILabel KakaoUserIDLabel;
    /// <summary>
    /// Seconds since 1970 as a string; JumpTo sets it before the signature is computed, because the
    /// signature includes it.
    /// </summary>
    string nowtime;
    WebViewObject mWebView;
    void Start()
    {
        if (GameDefine.PingTaiType == (int)PlatformDefine.Platform_kakao)
        {
            Int64 userid = PlatformLogicManager.SharedManager().CallGetProperty<long>("LocalUserID");
            KakaoUserIDLabel.text = "UserID: " + userid.ToString();
        }
    
        SetDiscussStatuse(GameDefine.PingTaiType);
        
        Button.SetDelegateToButton(BtnGm,JumpTo);
        Button.SetDelegateToButton(BtnDisCuss, OpenDisCuss);
    }

    void OpenDisCuss()
    {
        string openWEBURL = Singleton<PlatformCall>.Instance.CallToReturnVal("GetBBSURL") as string;
        if (string.IsNullOrEmpty(openWEBURL))
        {
            Singleton<PlatformCall>.Instance.Call("EnterBBS");
        }
        else
        {
            JumpToURL(openWEBURL);
        }
    }

    void SetDiscussStatuse(int PingTaiType)
    {
        //fetch discuss of this paingtaiType
        string strLable = Singleton<InnerLocalization>.Instance.GetLocalizationText("Discuss_" + PingTaiType.ToString(),string.Empty);
        // A missing or empty "Discuss_" plus platform-number entry hides the button; otherwise
        // that text becomes the button's caption.
        if (string.IsNullOrEmpty(strLable))
        {
            Helper.SetGameObjVisibleIfNot(BtnDisCuss, false);
        }
        else
        {
            Helper.SetGameObjVisibleIfNot(BtnDisCuss, true);
            UILabel lbl = BtnDisCuss.GetComponentInChildren<UILabel>();
            lbl.text = strLable;
        }
    }
    void JumpTo()
    {
        // Ticks are 100 ns units, so dividing by 10000 and then 1000 yields whole seconds:
        // 10,000,000 ticks after the epoch become "1".
        nowtime = ((Int64)((DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000 / 1000)).ToString();

        string URL = GameDefine.URL_Vip + "?playerId=" + Singleton<CClientConfig>.Instance.UserId + "&playerAccount=" +
                    Singleton<CClientConfig>.Instance.UserName + "&gameRole=" + Client.ClientRole.name + "&gameServerId=" + PlayerPrefs.GetInt("lastServerID") + "&gameServer=" + PlayerPrefsEx.GetString("lastServerName") + "&key=" + getmd5byNameAndKey() + "&time=" + nowtime;
         
        URL = Uri.EscapeUriString(URL);

        mWebView = gameObject.GetComponent<WebViewObject>();
        // A web view that already exists is left as is, and no new URL is loaded.
        if (mWebView == null)
        {
            mWebView = gameObject.AddComponent<WebViewObject>();
            // Any message from the page is logged and then closes the web view.
            mWebView.Init((msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
                Destroy(mWebView);
                mWebView = null;
            });

            // On iPhone the page gets a window.Unity.call function, which passes a message by
            // briefly inserting an iframe whose source is "unity:" followed by the message.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

                mWebView.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                        "\twindow.Unity = {" +
                            "\t\tcall:function(msg) {" +
                                "\t\t\tvar iframe = document.createElement('IFRAME');" +
                                "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                                "\t\t\tdocument.documentElement.appendChild(iframe);" +
                                "\t\t\tiframe.parentNode.removeChild(iframe);" +
                                "\t\t\tiframe = null;" +
                            "\t\t}" +
                        "\t}" +
                    "}, false);");
            }

            mWebView.LoadURL(URL);
            mWebView.SetVisibility(true);
        }
    }
    void JumpToURL(string URL)
    {
        // Same web-view setup as JumpTo, but for an unsigned URL given by the caller.
        mWebView = gameObject.GetComponent<WebViewObject>();
        if (mWebView == null)
        {
            mWebView = gameObject.AddComponent<WebViewObject>();
            mWebView.Init((msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
                Destroy(mWebView);
                mWebView = null;
            });

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

                mWebView.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                    "\t\tcall:function(msg) {" +
                    "\t\t\tvar iframe = document.createElement('IFRAME');" +
                    "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                    "\t\t\tdocument.documentElement.appendChild(iframe);" +
                    "\t\t\tiframe.parentNode.removeChild(iframe);" +
                    "\t\t\tiframe = null;" +
                    "\t\t}" +
                    "\t}" +
                    "}, false);");
            }

            mWebView.LoadURL(URL);
            mWebView.SetVisibility(true);
        }
    }
    string getmd5byNameAndKey()
    {
        string userName = Singleton<CClientConfig>.Instance.UserName;
        string encryKey = "YOUR_VIP_SIGN_KEY";
        // The signature is the MD5 of user name, fixed key and nowtime, joined in that order, so
        // nowtime must already be set.
        return MD5.Encrypt(userName+ encryKey + nowtime);
    }

    private static MessageBox.OnOK ie;
    void Update()
    {
        //for android
        if (Application.platform == RuntimePlatform.Android)
        {
            if (mWebView != null)
            {
                // On Android the Escape key, which is the back button, closes an open web view.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Destroy(mWebView);
                    mWebView = null;
                }
            }
        }
    }
    void OnClearRole()
    {
        MessageBox mbx = new MessageBox();
        // Text 8714 asks for confirmation; only OK calls the platform's unregister entry.
        mbx.Show(CDataMgr.GetText(8714), gameObject, delegate()
        {
            Singleton<PlatformCall>.Instance.Call("U3dUnregister");
        }, null);
    }
}
