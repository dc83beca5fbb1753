/*
 * Keeps the saved account details in PlayerPrefs and in CClientConfig.Instance in step. Create
 * loads them at start-up, OnCreateResp stores a newly issued account, OnClearUser blanks both
 * copies, and ChangePassword replaces only the password.
 */
using UnityEngine;

using LitJson;
using net_protocol;

public class CreatePassport : Singleton<CreatePassport>
{
	/// <summary>
	/// Returns true when no user name was saved, after handing off to Client.DoLogin. Otherwise it
	/// copies the saved values into CClientConfig and returns false. Client.DoAccountLogin(true)
	/// runs on both paths.
	/// </summary>
	public bool Create()
	{
		Client.DoAccountLogin(true);
		
		string user = PlayerPrefs.GetString("arther_user");
		if ( string.IsNullOrEmpty(user) )
		{
			Client.DoLogin();
			return true;
		}
		
		CClientConfig.Instance.UserName = user;
		CClientConfig.Instance.PassWord = PlayerPrefs.GetString("arther_pwd");
		CClientConfig.Instance.UserType = PlayerPrefs.GetInt("arther_type");
		string userId = PlayerPrefs.GetString("arther_userId");
		// An empty stored id becomes 0. A non-numeric one makes Int64.Parse throw.
		if ( string.IsNullOrEmpty(userId) )
		{
			CClientConfig.Instance.UserId = 0;
		}
		else
		{
			CClientConfig.Instance.UserId = System.Int64.Parse(userId);
		}
		
		CClientConfig.Instance.UserBind = PlayerPrefs.GetInt("arther_bind");
	
		return false;
	}
	
	public void OnCreateResp(string user, string pwd, int type, long userId, int bind)
	{
		PlayerPrefs.SetString("arther_user", user);
		PlayerPrefs.SetString("arther_pwd", pwd);
		PlayerPrefs.SetInt("arther_type", type);
		// The id is stored as a string because PlayerPrefs has no long setter, and Create parses
		// it back.
		PlayerPrefs.SetString("arther_userId", userId.ToString());
		PlayerPrefs.SetInt("arther_bind", bind);
		PlayerPrefs.Save();
		
		CClientConfig.Instance.UserName = user;
		CClientConfig.Instance.PassWord = pwd;
		CClientConfig.Instance.UserType = type;
		CClientConfig.Instance.UserId = userId;
		CClientConfig.Instance.UserBind = bind;
		
    }
	
	public void OnClearUser()
	{
		PlayerPrefs.SetString("arther_user", string.Empty);
		PlayerPrefs.SetString("arther_pwd", string.Empty);
		PlayerPrefs.SetInt("arther_type", 0);
		PlayerPrefs.SetString("arther_userId", string.Empty);
		PlayerPrefs.SetInt("arther_bind", 0);
		PlayerPrefs.Save();

		CClientConfig.Instance.UserName = string.Empty;
		CClientConfig.Instance.PassWord = string.Empty;
		CClientConfig.Instance.UserType = 0;
		CClientConfig.Instance.UserId = 0;
		CClientConfig.Instance.UserBind = 0;
	}
	
	public void ChangePassword(string pwd)
	{
		// Unlike the other writers, this does not call PlayerPrefs.Save.
		PlayerPrefs.SetString("arther_pwd", pwd);
		CClientConfig.Instance.PassWord = pwd;
	}
}
