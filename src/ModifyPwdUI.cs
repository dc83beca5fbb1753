/*
 * Validates a change-password form and sends the request. The client singleton's success event,
 * subscribed in Start and removed in OnDestroy, hides the PasswordUI node and shows a confirmation
 * tip. The checks stop at the first failure with a centred tip: new passwords differ, new equals
 * old, new is empty, then both passwords face the same trimmed 6–31 length limits and character
 * rule.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class ModifyPwdUI : MonoBehaviour
{
    public UILabel newPwd;
    public UILabel oldPwd;
    public UILabel newPwdAgain;

    /// <summary>
    /// Uses the same rejection pattern as registration: whitespace, carriage returns or CJK
    /// ideographs.
    /// </summary>
    Regex passwordRegex = new Regex(@"\s+|\r+|[一-龥]+");

    void Start()
    {
        Singleton<Client>.Instance.ChangePwdSuccess += ModifyPwdFinish;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ChangePwdSuccess -= ModifyPwdFinish;
    }

    void ModifyPwdFinish()
    {
        Client.DoUINodeShow("PasswordUI", false);

        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3056), 0);
    }

    void OnModifyPwd()
    {
        if (newPwd.text != newPwdAgain.text)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100010), 0);
            return ;
        }

        // This compares untrimmed texts, after the two new entries are already known to match.
        if (newPwd.text == oldPwd.text)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_40), 0);
            return;
        }

        if (newPwd.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
            return;
        }
        
        if (oldPwd.text.Trim().Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100020), 0);
            return;
        }

        if (newPwd.text.Trim().Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100020), 0);
            return;
        }

        if (oldPwd.text.Trim().Length > 31)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100022), 0);
            return;
        }

        if (newPwd.text.Trim().Length > 31)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100022), 0);
            return;
        }

        if (passwordRegex.IsMatch(oldPwd.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
            return;
        }

        if (passwordRegex.IsMatch(newPwd.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
            return;
        }

        // The request is sent only when a user id is stored; otherwise nothing is sent and no tip
        // appears. Both digests use the stored user name, lower-cased, followed by a space and the
        // password, the same form used at registration.
        if (Singleton<CClientConfig>.Instance.UserId != 0)
        {
            CClientSendMessage.SendChangePassword(MD5.Encrypt(Singleton<CClientConfig>.Instance.UserName.ToLower() + " " + oldPwd.text), MD5.Encrypt(Singleton<CClientConfig>.Instance.UserName.ToLower() + " " + newPwd.text), Singleton<CClientConfig>.Instance.UserId);
        }
    }
}
