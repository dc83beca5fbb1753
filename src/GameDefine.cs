/*
 * Holds process-wide settings in static fields that the constructor fills from config text parsed
 * by GemConfig, so other code reading these statics depends on the constructor having run first.
 * The platform code is split into PingTaiType and PingTaiEncryption before any key that embeds
 * PingTaiType is read. InitTheUrls separately parses a line-based URL list into the VIP and
 * charge-activity URLs plus an activity date window. AtTime then tests the server's time against
 * such a window.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class GameDefine
{
	#region 路径定义
	public const string SCENES_RESOURCES_PATH = "Assets/Resources/BundleTest/Scene/";     //场景路径
    public const string SYSTEM_COMPART_CHAR = "/";        //文件夹分割符
	#endregion

    public static string BUNDLE_LOCAL_CACHE_PATH = string.Empty;
    public static string BUNDLE_SERVER_URL = string.Empty;
    public static string BUNDLE_DEVECE_KIND = string.Empty;

    public static int PingTaiType = 0;
    public static int PingTaiEncryption = 0;

    public static string PingTaiCode = string.Empty;
    //specially use for advertising system
    public static string PlatformInit = string.Empty;
    public static string m_AdvCode = string.Empty;
    public static string m_CashURL = string.Empty;
    public static string m_SafeAccountURL = string.Empty;
    /// <summary>
    /// The same number is the GetInt default in the constructor, so a missing config key keeps this
    /// value.
    /// </summary>
    public static int m_DownFullArthurAfterSceneId = 1008;
    public static string m_FullVersionURL = string.Empty;
    public static string m_ActiveCodeURL = string.Empty;
    public static string m_PidURL = string.Empty;
    public static string m_ActiveUnionCode = string.Empty;
    public static string m_ActiveKey = string.Empty; //依照服务器不同而不同
    public static int m_ClientPublishType = 0; //是否是release版本
    public static int m_GameId = 0; //用于闭测提交不同版本
    public static string BUN_LOCAL_ASSET_PATH = string.Empty;
    public static string BUN_LOCAL_ASSET_PATH_NO_FILE = string.Empty;
    
    public static string SERVERLIST_URL_IN = string.Empty;
    public static string SERVERLIST_URL_OUT = string.Empty;
    public static string RESOURSE_VERSION = string.Empty;

    /// <summary>
    /// Set only when a URL list line carries a third field; otherwise both keep default(DateTime).
    /// </summary>
    public static DateTime ActivityBeginTime;
    public static DateTime ActivityEndTime;
    public static string CLIENTTYPE = "0";
    public static string URL_Vip = string.Empty;
    public static string URL_ChargeActivity = string.Empty;

    public static string m_PayloadUrl = string.Empty;
    public static string m_PurchaseCheckUrl = string.Empty;

    public static string LoinInBtnLabel
    {
        get
        {
            // The key depends on the platform type: for example, PingTaiType 3 looks up
            // "StrLabelBtnLogin_3".
            string langKey = string.Format("StrLabelBtnLogin_{0}", PingTaiType);
            return Singleton<InnerLocalization>.Instance.GetLocalizationText(langKey);
        }
    }

    public static string GoodsName
    {
        get
        {
            // Same per-platform scheme as the login label: PingTaiType 3 reads "GoodsName_3".
            string langKey =string.Format("GoodsName_{0}",PingTaiType);
			return Singleton<InnerLocalization>.Instance.GetLocalizationText(langKey);
        }
    }

    public GameDefine(string txt)
	{
        GemConfig config = new GemConfig();
        config.Load(txt);

        // If Analyze fails, every static keeps its initializer or any value set earlier.
        if (config.Analyze())
		{
            PingTaiCode = config.GetString("pingtaicode", string.Empty);
            // Must run before the keys below that append PingTaiType; otherwise they would use the
            // previous type.
            SplitPingTaiCode(PingTaiCode);

            string strplatform = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
                    strplatform = "android";
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    strplatform = "ios";
        
             // On Android with PingTaiType 2 this reads "platform_android_2"; on any platform
             // other than Android or iPhone, strplatform stays empty, giving "platform__2".
             PlatformInit = config.GetString("platform_" + strplatform + "_" + PingTaiType, string.Empty);

            //更新URl 以及路径
            BUN_LOCAL_ASSET_PATH = "jar:file://" + Application.dataPath + "!/assets/assetbundles/";
            // Both asset paths point into the package's assets/assetbundles folder through a
            // jar:file URL, and the cache path, bundle URL and device kind below use the Android
            // keys whatever platform is running.
            BUN_LOCAL_ASSET_PATH_NO_FILE ="jar:file://" + Application.dataPath + "!/assets/assetbundles/";

            BUNDLE_LOCAL_CACHE_PATH = config.GetString("android_cache_path", string.Empty);
            BUNDLE_SERVER_URL =  config.GetString("android_bundle_url", string.Empty);
            BUNDLE_DEVECE_KIND = "android/assetbundles/";
  
  			SERVERLIST_URL_IN = config.GetString("inside_serverlist_url", string.Empty);
			SERVERLIST_URL_OUT = config.GetString("outside_serverlist_url_" + PingTaiType, string.Empty);

            RESOURSE_VERSION = config.GetString("version", "0.0.0");
            m_AdvCode = config.GetString("AdvCode", string.Empty);
            m_CashURL = config.GetString("CashURL", string.Empty);
            m_SafeAccountURL = config.GetString("SafeAccountURL", string.Empty);
            m_DownFullArthurAfterSceneId = config.GetInt("DownFullArthurAfterSceneId", 1008);
            m_FullVersionURL = config.GetString("FullVersionURL", string.Empty);
            // Every '-' in the configured value becomes '=' before it is stored.
            m_ActiveCodeURL = config.GetString("ActiveCodeURL_" + PingTaiType, string.Empty).Replace("-", "=");
            m_PidURL = config.GetString("PidURL_" + PingTaiType, string.Empty);
            m_ClientPublishType = config.GetInt("ClientPublishType", 0);
            m_ActiveKey = config.GetString("ActiveKey", string.Empty);
            m_ActiveUnionCode = config.GetString("ActiveUnionCode", string.Empty);
            m_GameId = config.GetInt("GameId", 0);

            CLIENTTYPE = config.GetString("ClientType","0");
            m_PayloadUrl = config.GetString("PayloadUrl", string.Empty);
                m_PurchaseCheckUrl = config.GetString("PurchaseCheckUrl", string.Empty);
        }
    }

    private void SplitPingTaiCode(string pingtaicode)
    {
        // Expects at least three ':'-separated parts with integers at indexes 1 and 2. Fewer parts
        // throw IndexOutOfRangeException, and non-numbers throw FormatException; either exception
        // aborts the constructor.
        string[] strarr = pingtaicode.Split(':');
        PingTaiType = int.Parse(strarr[1]);
        PingTaiEncryption = int.Parse(strarr[2]);
    }

    /// <summary>
    /// 设置截获歌Url中的内容
    /// </summary>
    private static void SetUrlStrs(string[] urls)
    {
        // urls is one line split on spaces and '='. A third token holds the activity window as two
        // dates joined by "##", and getTimeFromString parses each date.
        if (urls.Length == 3)
        {
                string[] strs = urls[2].Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                ActivityBeginTime = getTimeFromString(strs[0]);

                ActivityEndTime = getTimeFromString(strs[1]);
        }
        // Unknown names are ignored, so only VipUrl and ChargeActivity lines set a URL.
        switch (urls[0])
            {
                case "VipUrl":
                        URL_Vip = urls[1];
                        break;
                case "ChargeActivity":
                        URL_ChargeActivity = urls[1];
                break;
            }
    }

    public static void InitTheUrls(string urllist)
    {
        char[] charcut = new char[] { '\r', '\n' };
        // The first character of the whole list is dropped before it is split into lines.
        urllist = urllist.Remove(0, 1);
        string[] strs = urllist.Split(charcut, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string span in strs)
        {
            // Lines starting with '#' are treated as comments.
            if (span.StartsWith("#"))
                    continue;
            char[] charcut2 = new char[] { ' ', '=' };
            // For example, "VipUrl = U" yields ["VipUrl", "U"] because the empty entries between '
            // ' and '=' are removed.
            string[] span2 = span.Split(charcut2, StringSplitOptions.RemoveEmptyEntries);
            SetUrlStrs(span2);
        }
    }

    public static bool IsAppstore()
    {
        // Platform types 1 and 2 count as app-store builds.
        return (PingTaiType == 1 || PingTaiType == 2);
    }

    static DateTime getTimeFromString(string timeStr)
    {
        char[] charCute = { '-' };
        string[] s = timeStr.Split(charCute, StringSplitOptions.RemoveEmptyEntries);

        // Expects numeric year, month and day parts; the result is midnight of that day with
        // unspecified kind.
        DateTime d = new DateTime(System.Convert.ToInt32(s[0]), System.Convert.ToInt32(s[1]), System.Convert.ToInt32(s[2]), 0, 0, 0);
        return d;
    }

    public static bool AtTime(DateTime start , DateTime End)
    {
        DateTime d = Singleton<Client>.Instance.Info.ServerTime.GetServerTimeChina();
        Debug.Log(d);
        // Both bounds are inclusive, compared by ticks against the server's China time.
        if (start.Ticks <= d.Ticks && End.Ticks >= d.Ticks)
        {
            Debug.Log("true: " + start.ToString() + "||" + d.ToString() + "||" + End.ToString());
            return true;
        }
        Debug.Log("false: " + start.ToString() + "||" + d.ToString() + "||" + End.ToString());
        return false;
    }

}
