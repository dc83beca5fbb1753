/*
 * Posts login or registration details as form fields to fixed endpoints and parses the JSON reply.
 * Each public method builds a field dictionary and passes it, with a reply handler, to the
 * SendHttpRequest coroutine running on this MonoBehaviour. A transport error shows the
 * failed-request notice and skips the handler, while a successful reply sends onLoginFinish with
 * the returned username to the platform SDK message object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

using UnityEngine;

public class HttpLoginController : MonoBehaviour
{
	/// <summary>
	/// Receives the trimmed response body, and is invoked only when the request had no transport
	/// error.
	/// </summary>
	public delegate void ResponseCallBack (String resText);

	public static readonly string LoginURL = "https://web.gameportal.example/en/user/mobilelogin";
	public static readonly string RedisterURL = "https://web.gameportal.example/en/user/mobileregister";
	public static readonly string UserCheckURL = "https://web.gameportal.example/user/mobileucheck";
	public static readonly string GetPwdURL = "https://web.gameportal.example/en/user/ajaxSendGetPassEmail";
	
	public void SendUserLogin (string username, string password)
	{
		Dictionary<string, string> dict = new Dictionary<string, string > ();
		dict.Add ("username", username);
		dict.Add ("password", password);
		// StartCoroutine ties the request to this component, so the coroutine stops if its object
		// is destroyed or deactivated.
		StartCoroutine (SendHttpRequest (LoginURL, dict, delegate(String res) {
			JsonData jsonObj = JsonMapper.ToObject (res);
			// Any reply carrying "status" is treated as a failure and shows the failed-request
			// notice; otherwise "username" is read.
			if (jsonObj.ContainsKey ("status")) {
				string status = jsonObj ["status"].ToString ();
				if (status.Equals ("-1")) {
				} else if (status.Equals ("-2")) {
				}
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
			} else {
				string uname = jsonObj ["username"].ToString ();
				// DontRequireReceiver means no error is raised if nothing on that object handles
				// onLoginFinish.
				PlatformSdkMessageController.SharedInstance().gameObject
				.SendMessage ("onLoginFinish", uname, SendMessageOptions.DontRequireReceiver);

				
			}
		}));
	}

	public void SendUserRegister (string username, string password, string email)
	{
		Dictionary<string, string> dict = new Dictionary<string, string > ();
		dict.Add ("username", username);
		dict.Add ("password", password);
		dict.Add ("email", email);
		StartCoroutine (SendHttpRequest (RedisterURL, dict, delegate(String res) {
			JsonData jsonObj = JsonMapper.ToObject (res);
			// A successful registration reports onLoginFinish just like a login; a refused one shows
			// the server's description.
			if (jsonObj.ContainsKey ("error_code")) {
				string error = jsonObj ["error_code"].ToString ();
				string msg = jsonObj ["error_description"].ToString ();
				Client.DoTishiCentre(0, msg, 0);
			} else {
				string uname = jsonObj ["username"].ToString ();
				PlatformSdkMessageController.SharedInstance().gameObject
				.SendMessage ("onLoginFinish",uname, SendMessageOptions.DontRequireReceiver);

			}
		}));

	}

	/// <summary>
	/// Yielding the WWW object resumes the coroutine once the response arrives, so the handler runs
	/// on Unity's main thread and can touch scene objects.
	/// </summary>
	private IEnumerator SendHttpRequest (string url, Dictionary<string, string> dict, ResponseCallBack callback)
	{
		WWWForm form = new WWWForm ();
		foreach (KeyValuePair<string, string> kv in dict) {
			form.AddField (kv.Key, kv.Value);
		}
		WWW www = new WWW (url, form);
		yield return www;
		if (www.error == null) {
			callback (www.text.Trim());
		} else {
			Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
		}
	}
	
	
}
