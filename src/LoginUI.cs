/*
 * Provides a login screen drawn with immediate-mode GUI. Awake attaches a bundle manager to the
 * client. Once InitCallBack has stored any downloaded data, initialised the client and loaded the
 * saved user name, OnGUI shows address, port and name fields. The Login button saves the name and
 * connects, and Update pumps the client only after a connect call returned true.
 */
using net_protocol;
using System;
using UnityEngine;

public class LoginUI : MonoBehaviour
{    
    private string mSaveUserName;
    private bool isInited = false;
    private bool m_bConnect = false;
    private string m_strIp = "203.0.113.10";
    private string m_strPort = "13897";    

    void Awake()
    {
        GameObject tempObj = new GameObject("BundleManagerObj");
        Singleton<Client>.Instance.BundleManager = tempObj.AddComponent<BundleManager>();
    }

    private void InitCallBack(WWW www)
    {
        if (www != null)
        {
            Singleton<DataLoader>.Instance.mWWWdata = www;
        }

        Singleton<Client>.Instance.Init();

        mSaveUserName = PlayerPrefs.GetString("username");

        if (string.IsNullOrEmpty(mSaveUserName))
        {
            // A missing or empty saved name defaults to "0001".
            mSaveUserName = "0001";
        }

        isInited = true;
    }           

    private void OnGUI()
    {
        if (!isInited)
        {
            return;
        }

        GUI.Label(new Rect(200, 200, 100, 20), "IP:");
        m_strIp = GUI.TextField(new Rect(300, 200, 100, 20), m_strIp);   
        GUI.Label(new Rect(410, 200, 50, 20), "PORT:");
        m_strPort = GUI.TextField(new Rect(450, 200, 90, 20), m_strPort);   
        GUI.Label(new Rect(200, 240, 100, 20), "User_Name:");
        // The name field is limited to 32 characters.
        mSaveUserName = GUI.TextField(new Rect(300, 240, 240, 20), mSaveUserName, 32);   

        if (GUI.Button(new Rect(300, 300, 100, 40), "Login"))
        {
            GUI.enabled = false;
            PlayerPrefs.SetString("username", mSaveUserName);            
            PlayerPrefs.Save();
            Singleton<CClientConfig>.Instance.UserName = mSaveUserName;            
            // Convert.ToUInt16 throws if the port text is not a number from 0 to 65535.
            m_bConnect = Client.NetWork.Connect(m_strIp, Convert.ToUInt16(m_strPort));            
        }      
    }     

    private void Update()
    {        
        if (!isInited)
        {
            return;
        }

        if (m_bConnect)
        {
            Singleton<Client>.Instance.Update();
        }        
    }       
}
