/*
 * Checks a typed user name and password and sends an authentication request. Start clears both
 * fields and picks the user type and hashing mode. OnLoginOK then runs a chain of checks. Each
 * failed check shows a centre tip and stops. If every check passes, the credentials either go to a
 * platform call or the password is hashed and sent with the user type.
 */
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;

public class LoginPageUI : MonoBehaviour
{           
    public UILabel UserNameInput;
    public UILabel PasswordInput;

    public UILabel UserNameLable;
    public UILabel PasswordLable;

    private EClientLoginType type;

    private int mPingTaiType;
    private int mPingTaiEncryption; 

    /// <summary>
    /// User names must start with a letter or digit, then may hold letters, digits, dots, @,
    /// underscores and hyphens; e.g. "a.b@c" passes, while ".ab" and "_ab" fail.
    /// </summary>
    private Regex r = new Regex(@"^[a-zA-Z0-9]+[.a-zA-Z0-9@_-]*$");
    
    /// <summary>
    /// Matches if the password contains any whitespace, carriage return or CJK ideograph in U+4E00
    /// to U+9FA5; a match rejects the password.
    /// </summary>
    private Regex passwordRegex = new Regex(@"\s+|\r+|[\u4E00-\u9FA5]+");

    private readonly int mIndexPingTaiName = 400;

    private void Start () {
        initLoginUI();
    }

    // Update is called once per frame
    private void Update () {
	
	}

    void initLoginUI()
    {
        UserNameInput.text = string.Empty;
        PasswordInput.text = string.Empty;

        // A configured user type of 0 falls back to GameDefine.PingTaiType; any other value
        // overrides it.
        if (Singleton<CClientConfig>.Instance.UserType == 0)
        {
            mPingTaiType = GameDefine.PingTaiType;
        }
        else
        {
            mPingTaiType = Singleton<CClientConfig>.Instance.UserType;
        }
        mPingTaiEncryption = GameDefine.PingTaiEncryption;

        // Label text ids are offset by 400, so user type 3 reads text 403.
        UserNameLable.text = CDataMgr.GetText(mIndexPingTaiName + mPingTaiType);
        if (CDataMgr.GetText(EClientText.E_CT_42) != string.Empty)
        {
            PasswordLable.text = CDataMgr.GetText(EClientText.E_CT_42);
        }
    }

    private void OnLoginOK()
    {
        if (!Client.NetWork.IsConnected())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-201), 0);            
            return;
        }

        if (string.IsNullOrEmpty(UserNameInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_47), 0);
            return;
        }

        if (string.IsNullOrEmpty(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
            return;
        }

        // Catches passwords made only of whitespace, which the empty check above lets through.
        if (PasswordInput.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
            return;
        }

        string tempUserName = PlayerPrefs.GetString("arther_user");
        string tempPassWord = PlayerPrefs.GetString("arther_pwd");

        // Rejects a login whose name and password both equal the pair stored under the arther_
        // keys, but only when a stored name exists.
        if (!string.IsNullOrEmpty(tempUserName) &&
              tempUserName.Equals(UserNameInput.text) && tempPassWord.Equals(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_45), 0);
            return;
        }

        if (!r.IsMatch(UserNameInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100007), 0);
            return;
        }

        if (passwordRegex.IsMatch(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
            return;
        }

        // For type 20 the platform call takes over the login, and no auth message is sent from
        // here.
        if (GameDefine.PingTaiType == 20)
        {
            Singleton<PlatformCall>.Instance.Call("U3dLogin",UserNameInput.text,PasswordInput.text);
            return;
        }

        // For type 24 on iPhone the platform is called too, but unlike type 20 execution falls
        // through and the auth message is still sent.
        if (GameDefine.PingTaiType == 24 && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Singleton<PlatformCall>.Instance.Call("U3dLogin", UserNameInput.text, PasswordInput.text);
        }
             

        string sUsername = UserNameInput.text;
        string sPassword = PasswordInput.text;

        string encryptionPwd = string.Empty;
        // Mode 0 hashes the lowercased name, a space and the password, e.g. "Bob" and "pw" hash
        // "bob pw". Mode 1 hashes only the password. Any other mode sends an empty string.
        if (mPingTaiEncryption == 0)
        {
            encryptionPwd = MD5.Encrypt(sUsername.ToLower() + " " + sPassword);
        }
        else if (mPingTaiEncryption == 1)
        {
            encryptionPwd = sha256(sPassword);            
        }
        
        CClientSendMessage.SendAuth(sUsername, encryptionPwd, mPingTaiType,string.Empty );
    }

    private string sha256(string rawString)
    {
        SHA256 sha = new SHA256Managed();
        byte[] input = System.Text.Encoding.UTF8.GetBytes(rawString);
        byte[] enc = sha.ComputeHash(input);
        // BitConverter gives uppercase hex pairs joined by hyphens; removing the hyphens leaves a
        // 64-character uppercase hex string for the 32-byte hash.
        string hash = BitConverter.ToString(enc).Replace("-", String.Empty); 
        
        return hash;
    }
}
