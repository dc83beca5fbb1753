using UnityEngine;
using System;

public class PluginTool : Singleton<PluginTool>
{
    AndroidJavaObject m_Obj_Activity;
    public string errorTitle = string.Empty;
    public string okLabel = string.Empty;
    public string[] errorInfos;

    public bool Init()
    {
#if UNITY_ANDROID
        return InitAndroidPlugin();
#endif
        return true;
    }

    bool InitAndroidPlugin()
    {
        if (m_Obj_Activity == null)
        {
            m_Obj_Activity = new AndroidJavaObject("com.lk.arthur.PluginTool");
            m_Obj_Activity.Set<string>("alertTitle", errorTitle);
            m_Obj_Activity.Set<string>("okBtnLabel", okLabel);

            //error list
            if (errorInfos != null)
            {
                for (int i = 0, jlen = errorInfos.Length; i < jlen; ++i)
                {
                    m_Obj_Activity.Call("SetInfoString", i, errorInfos[i]);
                }
            }

            if (!m_Obj_Activity.Call<bool>("Init"))
            {
                return false;
            }
        }
        return true;
    }

    public void HitHard()
    {
        //震动通过设置控制
        if (Singleton<Client>.Instance.systemConfig != null && Singleton<Client>.Instance.systemConfig.Shake)
        {
#if UNITY_ANDROID
            m_Obj_Activity.Call("HitHard");
#endif
        }
    }

    /// <summary>
    /// 数据包检测
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns>文件是否存在</returns>
    public bool HasDataFile(string path)
    {
        return m_Obj_Activity.Call<bool>("DataExist", new object[] { path });
    }

    /// <summary>
    /// 检测文件
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <returns>是否存在</returns>
    public bool HasFile(string path)
    {
        return m_Obj_Activity.Call<bool>("FileExist", new object[] { path });
    }

    /// <summary>
    /// 解压apk中的文件
    /// </summary>
    /// <param name="path">源文件</param>
    /// <param name="destPath">目标文件</param>
    public int GetDataFiles(string path, string destPath)
    {
        return m_Obj_Activity.Call<int>("BeginCopyDataFile", path, destPath);
    }

    /// <summary>
    /// 复制文件
    /// </summary>
    /// <param name="destPath">目标文件路径</param>
    public int CopyFile(string destPath)
    {
        return m_Obj_Activity.Call<int>("CopyAFile", destPath);
    }
    
    public int CheckFont()
    {
        return m_Obj_Activity.Call<int>("GetFontResult");
    }

    void DisableLockScreen()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass up = new AndroidJavaClass("com.lk.arthur.PluginTool"))
        {
            up.CallStatic("DisableLockScreen");
        }
#endif
    }

    static int TraceMemory()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass up = new AndroidJavaClass("com.lk.arthur.PluginTool"))
        {
            return up.CallStatic<int>("GetMemoryUsed");
        }
#endif
        return 0;
    }

    void EnableLockScreen()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass up = new AndroidJavaClass("com.lk.arthur.PluginTool"))
        {
            up.CallStatic("EnableLockScreen");
        }
#endif
    }

    public void LockScreen(bool bEnable)
    {
        if (bEnable)
            EnableLockScreen();
        else
            DisableLockScreen();
    }

    public void TraceMemoryInfo(string info)
    {
        if (info != null)
        {
            MonoBehaviour.print(info);
        }
        MonoBehaviour.print("gc use: " + GC.GetTotalMemory(true) / 1024 / 1024 + "M");

        TraceMemory();
    }

    public int GetMemory()
    {
        return TraceMemory();
    }

    public void Install(string file)
    {
        m_Obj_Activity.Call("InstallApk", file);
    }

    public string GetMacAddress()
    {
        string macAddr = string.Empty;

#if UNITY_IPHONE && UNITY_EDITOR
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.obvorio.common.PluginTool"))
            {
                macAddr = jc.CallStatic<string>("GetMacAddress");
            }
        }
        catch
        {

        }
#elif UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obvorio.common.PluginTool"))
        {
            macAddr = jc.CallStatic<string>("GetMacAddress");
        }
#elif UNITY_WSAPLAYER && !UNITY_EDITOR
        Debug.Log("WSA Host Name: " + Windows.Networking.Connectivity.NetworkInformation.GetHostNames()[0].CanonicalName  +  "\n");
#elif UNITY_WEBPLAYER
        macAddr = string.Empty;
#elif UNITY_EDITOR || UNITY_STANDALONE_WIN
        macAddr = string.Empty;
#endif

        return macAddr;
    }
}
