/*
 * Downloads the product configuration once into the shared gConfig, then hands its product IDs to
 * the native billing layer through PlatformCall, choosing the calls by store and PingTaiType. The
 * native side reports purchases as a receipt:productId string to onPayFinish, which posts them to
 * the charging server. On an ok reply the native transaction is finished and the product's price,
 * found through the matching money_ key, is reported back. A separate helper posts arbitrary JSON
 * to a URL, one request at a time. Both posts send their JSON Base64-encoded in a form field named
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CustomPayDownload : MonoBehaviour
{
    public static GemConfig gConfig = null;

    public void DownloadProduct()
    {
        // Runs only while gConfig is null. The tick count appended as the id query makes each
        // request URL different.
        if (gConfig == null)
        {
            string url = string.Format(GameDefine.m_PidURL);
            url = url + "?id=" + System.DateTime.Now.Ticks;
            if (!string.IsNullOrEmpty(url))
            {
                StartCoroutine("DownloadProductID", url);
            }
        }
    }

    private IEnumerator DownloadProductID(string url)
    {
        WWW www = new WWW(Uri.EscapeUriString(url));
        // Yielding the WWW resumes the coroutine once the request has finished, with either error
        // or text set.
        yield return www;
        bool errorFlag = true;
        if (www.error == null)
        {
            if (gConfig == null)
            {
                // gConfig stays assigned even if Analyze then fails, so DownloadProduct will not
                // start another download. Only the retry from the message box reloads it, into the
                // same object.
                gConfig = new GemConfig();
            }
            gConfig.Load(www.text);
            bool flag = gConfig.Analyze();
            if (flag)
            {
                errorFlag = false;
            }
        }
        if (errorFlag)
        {
            // 下载PID文件出错
            MessageBox mb = new MessageBox();
            mb.Show(CDataMgr.GetText(EClientText.E_CT_3098), this.gameObject, delegate
            {
                // The retry reuses the same URL, tick query included, and is offered again each
                // time the download or analysis fails.
                this.StartCoroutine("DownloadProductID", url);
            }, null);
        }
        else
        {
            if (GameDefine.IsAppstore() || (GameDefine.PingTaiType == 15 && Application.platform == RuntimePlatform.IPhonePlayer))
            {
                Singleton<PlatformCall>.Instance.Call("addTransObserver");
                Singleton<PlatformCall>.Instance.Call("U3dSetKakaoMessageObjName", this.gameObject.name);
                Singleton<PlatformCall>.Instance.Call("setAlertWithKeyAndMessage", "isTasking", Singleton<InnerLocalization>.Instance.GetLocalizationText("isTasking", string.Empty));
                Singleton<PlatformCall>.Instance.Call("setAlertWithKeyAndMessage", "comfirm", Singleton<InnerLocalization>.Instance.GetLocalizationText("comfirm", string.Empty));
                Singleton<PlatformCall>.Instance.Call("setAlertWithKeyAndMessage", "transfailed", Singleton<InnerLocalization>.Instance.GetLocalizationText("transfailed", string.Empty));
                Singleton<PlatformCall>.Instance.Call("setAlertWithKeyAndMessage", "transsuccess", Singleton<InnerLocalization>.Instance.GetLocalizationText("transsuccess", string.Empty));
                Singleton<PlatformCall>.Instance.Call("setAlertWithKeyAndMessage", "noproduct", Singleton<InnerLocalization>.Instance.GetLocalizationText("noproduct", string.Empty));
                int j = 0;
                string check = string.Empty;
                // Product IDs are read from product_0, product_1 and so on until the first missing
                // key, then joined with # without a trailing one. For example, product_0 = a and
                // product_1 = b give a#b.
                while (true)
                {
                    string productid = gConfig.GetString("product_" + j, string.Empty);
                    if(productid == string.Empty)
                    {
                        Singleton<PlatformCall>.Instance.Call("U3dInitProduct", check.Substring(0, check.Length - 1));
                        break;
                    }
                    else
                    {
                        check += productid + "#";
                    }
                    j++;
                }
            }
            else
            {
                if (GameDefine.PingTaiType == 24)
                {
                    string strPidList = string.Empty;
                    // Here at most 100 IDs are joined with colons. The trailing colon is dropped
                    // when the first empty key ends the list.
                    for (int i = 0; i < 100; i++)
                    {
                        string pid = gConfig.GetString("product_" + i, string.Empty);
                        if (string.IsNullOrEmpty(pid))
                        {
                            if (strPidList.Length > 0)
                            {
                                strPidList = strPidList.Remove(strPidList.Length - 1);
                            }
                            break;
                        }
                        strPidList += pid + ":";
                    }
                    Singleton<PlatformCall>.Instance.Call("U3dInitInappBilling", PlayerPrefs.GetString("arther_user"), strPidList);
                }
                // This call is made for any store outside the first branch when both URLs are set,
                // including after the PingTaiType 24 call above.
                if (!string.IsNullOrEmpty(GameDefine.m_PayloadUrl) && !string.IsNullOrEmpty(GameDefine.m_PurchaseCheckUrl))
                {
                    Singleton<PlatformCall>.Instance.Call("U3dInitInappBilling", GameDefine.m_PayloadUrl, GameDefine.m_PurchaseCheckUrl);
                }
            }
        }
    }

    private void onPayFinish(string transcation)
    {
        Debug.Log(transcation);
        // The receipt and product ID arrive joined by one colon, so r1:p1 commits product p1 with
        // receipt r1. A string that splits into any other number of parts is only logged.
        string[] res = transcation.Split(new char[] { ':' });
        if (res.Length == 2)
        {
            CommitToServer(res[1], res[0]);
        }
        else
        {
            Debug.Log("OnPayFinish error!");
        }
    }

    private void onPaymentFailed(string msg)
    {

    }

    private IEnumerator Commit(string pid, string transcation)
    {

        // Doubled braces come out of string.Format as literal JSON braces. The receipt is
        // Base64-encoded before it is inserted, and the whole JSON is encoded again for the data
        // field.
        string json = "{{\"userName\" : \"{0}\",\"gameId\" : \"{1}\",\"gatewayId\" : \"{2}\",\"productId\" : \"{3}\",\"transactionReceipt\" : \"{4}\",\"time\" : \"{5}\"}}";

        byte[] trans = System.Text.Encoding.UTF8.GetBytes(transcation);
        transcation = System.Convert.ToBase64String(trans);
        WWWForm form = new WWWForm();
        json = string.Format(json, PlayerPrefs.GetString("arther_user"), GameDefine.m_GameId.ToString(), PlayerPrefs.GetInt("lastServerID").ToString(), pid, transcation,"0");
        Debug.Log(json);

        byte[] buf = System.Text.Encoding.UTF8.GetBytes(json);
        form.AddField("data", System.Convert.ToBase64String(buf));
        WWW w = new WWW("https://pay.game.example/union/mps/kakao/charging_app.php", form);

        yield return w;
        if (w.error == null)
        {
            Debug.Log(w.text);

            JSONObject jsonObj = JSONConvert.DeserializeObject(w.text);
            // On ok, the native transaction is finished with the server's transaction_id, and the
            // price is reported if product_id is returned. Any other status finishes it with
            // error. A network error only logs and makes no finish call.
            if (jsonObj["status"].ToString() == "ok")
            {
                Singleton<PlatformCall>.Instance.Call("U3dFinishTransaction", jsonObj["transaction_id"].ToString());
                if (jsonObj.ContainsKey("product_id"))
                {
                    string productID = jsonObj["product_id"].ToString();
                    OnSdk2UnityBillingSuccess(productID);
                }
            }
            else
            {
                Debug.Log("Transaction Error + " + jsonObj["code"].ToString());
                Singleton<PlatformCall>.Instance.Call("U3dFinishTransaction", "error");
            }
        }
        else
        {
            Debug.Log(w.error);
        }
    }

    public void CommitToServer(string pid, string transcation)
    {
        StartCoroutine(Commit(pid, transcation));
    }

    public delegate void Response(bool bSucceed);

    /// <summary>
    /// Guards CommitJsonToHttp so that only one post is in flight. Calls made meanwhile are dropped
    /// without invoking their callback.
    /// </summary>
    private bool mCommitJson = false;
    public void CommitJsonToHttp(string url, string json, Response resp)
    {
        if (mCommitJson == false)
        {
            mCommitJson = true;
            Debug.Log(json);


            byte[] buf = System.Text.Encoding.UTF8.GetBytes(json);

            WWWForm form = new WWWForm();
            form.AddField("data", System.Convert.ToBase64String(buf));

            StartCoroutine(CommitJson(form, url, resp));
        }
    }

    private IEnumerator CommitJson(WWWForm form, string url, Response resp)
    {
        WWW w = new WWW(url, form);

        yield return w;
        // Cleared before the result is checked, so a new post is accepted after any completion.
        // resp is called only with true and only when the body is exactly 1; it is never called on
        // failure.
        mCommitJson = false;
        if (w.error == null)
        {
            if (resp != null && w.text == "1")
            {
                resp(true);
            }
        }
        else
        {
            Debug.Log(w.error);
        }
    }

    //SDK充值成功后回调
    void OnSdk2UnityBillingSuccess(string pid)
    {
        // Finds the config key whose value equals the bought product ID and takes the index after
        // its single underscore (product_3 gives 3). It then reports the price stored under
        // money_3. Keys with a different number of parts, or with no money entry, are skipped, and
        // the first match ends the search.
        Dictionary<string, string>.KeyCollection keys = gConfig.Getkeys();
        Debug.Log("---- Success buy item.To Find Price for pid = " + pid);
        foreach (string key in keys)
        {
            string value = gConfig.GetString(key, string.Empty);
            if (value.Length > 0 && value.Equals(pid))
            {
                string[] array2 = key.Split(new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                if (array2 != null && array2.Length == 2)
                {
                    string str3 = gConfig.GetString("money_" + array2[1].Trim(), string.Empty);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        Debug.Log("---- Success buy item. pid = " + pid + "   price = " + str3);
                        Singleton<PlatformCall>.Instance.Call("U3dBillingSuccess", pid, str3);
                        break;
                    }
                }
            }
        }
    }
}
