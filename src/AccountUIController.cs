/*
 * Validates a registration form held in NGUI labels and submits it only when every check passes.
 * The checks run in a fixed order and stop at the first failure, which shows a centred tip:
 * connection, empty fields, trimmed length limits, password match, account pattern, then password
 * characters. A submission either goes through a platform bridge with the raw password, or is sent
 * as a create-user message carrying an MD5 digest.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class AccountUIController: MonoBehaviour 
{
    public UILabel account;
    public UILabel pwd;
    public UILabel pwd_again;
    public UILabel mail;

    /// <summary>
    /// The account must start with a letter or digit, and later characters may also be a dot, @,
    /// underscore or hyphen. For example "ab.c@d" passes and "_abc" fails.
    /// </summary>
    Regex r = new Regex("^[a-zA-Z0-9]+[.a-zA-Z0-9@_-]*$");

    /// <summary>
    /// A match rejects the password, so any whitespace, carriage return or character in the CJK
    /// ideograph range makes it invalid.
    /// </summary>
    Regex passwordRegex = new Regex(@"\s+|\r+|[一-龥]+");

    void OnDoAccount()
    {
        if (!Client.NetWork.IsConnected())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-201), 0);
            return;
        }

        if (account.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_47), 0);
            return;
        }

        if (pwd.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
            return;
        }

        // Trimmed lengths from 6 to 31 inclusive are accepted.
        if (account.text.Trim().Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100019), 0);
            return;
        }

        if (account.text.Trim().Length > 31)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100021), 0);
            return;
        }

        if (pwd.text.Trim().Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100020), 0);
            return;
        }

        if (pwd.text.Trim().Length > 31)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100022), 0);
            return;
        }

        if (pwd.text != pwd_again.text)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(51), 0);
            return;
        }

        if (!r.IsMatch(account.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100007), 0);
            return;
        }
                
        if (passwordRegex.IsMatch(pwd.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
            return;
        }

        if (GameDefine.PingTaiType == 20)
        {
            Singleton<PlatformCall>.Instance.Call("U3dRegister", account.text, pwd.text);
        }
        else
        {
            int platformType = GameDefine.PingTaiType;
            // The digest input is the lower-cased account, a space, then the password. For account
            // "Bob1" and password "pw" it is "bob1 pw", so the account's letter case never changes
            // the hash.
            CClientSendMessage.SendCreateUser(account.text, MD5.Encrypt(account.text.ToLower() + " " + pwd.text), platformType);
        }
    }
}
