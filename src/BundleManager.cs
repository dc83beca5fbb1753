/*
 * Runs the game's asset-bundle version check and download flow from one Unity MonoBehaviour. On
 * Start it fetches a server list. VerSionCheckAndUpdate then compares versions and loads the
 * version table, the dependency bundle and the data package in nested WWW coroutines, each started
 * only after the previous one succeeds. Every download path shares the server table m_mCacheMd5
 * (MD5 and size) and the local table m_mLocalCacheMd5: a file is read from the local cache when
 * the two MD5s match and from HttpBaseUrl otherwise, and a successful remote download updates the
 * local table, which a repeating timer writes to version.txt. DownLoadManager queues missions with
 * at most five requests in flight, ForceDownLoadManager runs one mission at a time with three
 * requests and per-URL retries, and loaded bundles stay in m_mCacheBundle until unloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Must sit on a GameObject, because every download, including those started by the nested
/// managers, runs as a coroutine started on this component.
/// </summary>
public class BundleManager : MonoBehaviour
{

    /// <summary>
    /// These base names are joined with an extension to form file names, for example BUND_VERSION +
    /// ".assetbundle" or BUND_DATA + ".pkg".
    /// </summary>
    public const string BUND_VERSION = "version";
    public const string BUND_BUNDLE_DEPEND = "bundleDepend";
    public const string BUND_DATA = "data";
    private const int ErrorTryTime = 3;

    /// <summary>
    /// Receives the loaded object; the DownLoadMp3 overloads that take this callback pass an
    /// AudioClip.
    /// </summary>
    public delegate void LoaderCallback(UnityEngine.Object obj, System.Object userData);
    public delegate void DownLoadCallBack(System.Object userData);
    /// <summary>
    /// listCount is the number of items in the mission and index is how many have completed or
    /// failed so far.
    /// </summary>
    public delegate void DownLoadCallBackPerAsset(System.Object userData, int listCount, int index);
    /// <summary>
    /// Receives the finished WWW, whose error was null.
    /// </summary>
    public delegate void SucceedCallBack(WWW connect);
    public delegate void FailCallBack(string Url, string error);
    public delegate void ForceFailCallBack(ForceUrl url, string error);
    /// <summary>
    /// Called by a DownLoadMission after each of its items finishes or fails; DownLoadManager
    /// passes DoNextMission here.
    /// </summary>
    public delegate void FinishiMissionCAllBack(DownLoadMission miss);
    public delegate void BeginCallBack(WWW bconnect);
    public delegate void BeginMissionCallBack();
    public delegate void UpdateOkCallBack();
    public delegate void WWWDataCallBack(WWW www, float progress);

    /// <summary>
    /// Type of m_bIsDone and m_bIsDoneInBack, which both start as Init; GetIsDone exposes
    /// m_bIsDone.
    /// </summary>
    public enum LoadResultEnum
    {
        SUCC = 0,
        LOADING = 1,
        FAIL = 2,
        Init = 3
    }

    public string mDeviceString = string.Empty;

    private bool inited = false;
    [HideInInspector]
    public Dictionary<string, AssetBundle> m_mCacheBundle = new Dictionary<string, AssetBundle>();
    public Dictionary<string, FileStruct> m_mCacheMd5 = new Dictionary<string, FileStruct>();//version.assetbundle解析出来的服务器存储文件MD5信息
    /// <summary>
    /// Filled from version.txt during the version check and then updated by UpdataLocalMd5 after
    /// each kept download.
    /// </summary>
    public Dictionary<string, BundleFileInfo> m_mLocalCacheMd5 = new Dictionary<string, BundleFileInfo>();//本地的MD5信息
    /// <summary>
    /// Replaced with the server list's updatepath once the server list parses successfully.
    /// </summary>
    public string HttpBaseUrl = GameDefine.BUNDLE_SERVER_URL;//根地址
    public string DeciceKind = GameDefine.BUNDLE_DEVECE_KIND;
    public BundleLocalIOManager m_resIOMrg = new BundleLocalIOManager();
    /// <summary>
    /// Start calls Init with DownMissionList, so the manager and Reset work on the same list
    /// object.
    /// </summary>
    public DownLoadManager DManager = new DownLoadManager();//每次会初始化的
    public List<DownLoadMission> DownMissionList = new List<DownLoadMission>();
    public ForceDownLoadManager ForceDManager = new ForceDownLoadManager();
    //下载背景资源
    private int m_DownInBackIndex = 0;
    private LoadResultEnum m_bIsDoneInBack = LoadResultEnum.Init;
    private LoadResultEnum m_bIsDone = LoadResultEnum.Init;
    /// <summary>
    /// Holds the bundle names in version-file order; GetDownLoadBackResourse removes names from the
    /// front, so the list shrinks as background downloads proceed.
    /// </summary>
    private List<string> m_bundleList = new List<string>();
    /// <summary>
    /// Total expected size of the files GetNeedDownBundleList last reported, recomputed from zero
    /// on every call.
    /// </summary>
    public int mBundlelistSize = 0;

    // widgetPath使用于该路径下的Bundle在黑匣子中显示
    private ArrayList mWidgetPaths = new ArrayList();


    /// <summary>
    /// ArrayList keeps duplicates, so adding the same path twice stores it twice; OnDestroy and
    /// DestoryAllBundle clear the list.
    /// </summary>
    public void AddWidget(string path)
    {
        mWidgetPaths.Add(path);
    }

    public bool IsContainWidget(string path)
    {
        return mWidgetPaths.Contains(path);
    }
    public bool Inited
    {
        get
        {
            return inited;
        }
    }


    /// <summary>
    /// Set by UpdataLocalMd5 and cleared by WriteToTheVersionTxt, so the file is only rewritten
    /// after the local table changes.
    /// </summary>
    bool mNeedToWriteVersionTxt = false;
    GameObject mLoadingUI = null;
    /// <summary>
    /// Builds the loading prefab only once, parents it under the scene's UIRoot at local z -100,
    /// and reuses it afterwards; if no UIRoot exists, nothing is created or toggled.
    /// </summary>
    public void ShowLoadingUI(bool bShow)
    {
        UIRoot root = (UIRoot)FindObjectOfType(typeof(UIRoot));

        if (root != null)
        {
            if (mLoadingUI == null)
            {
                GameObject prefab = (GameObject)Resources.Load("Prefab/UILoading", typeof(GameObject));

                mLoadingUI = (GameObject)Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
                mLoadingUI.transform.parent = root.gameObject.transform;
                mLoadingUI.transform.localScale = new Vector3(1, 1, 1);
                mLoadingUI.transform.localPosition = new Vector3(0f, 0f, -100f);
            }

            if (mLoadingUI != null)
            {
                mLoadingUI.SetActiveRecursively(bShow);
            }
        }
    }

    /// <summary>
    /// DoInit only starts a coroutine whose callbacks run on a later frame, so both managers are
    /// initialised before any download result arrives; the version file is flushed 30 s after start
    /// and then every 10 s.
    /// </summary>
    void Start()
    {
        Singleton<Client>.Instance.VersionChange += VerSionDiffQuit;
        //初始化从serlist URL开始 相当于逻辑的开始了
        DoInit();
        InvokeRepeating("WriteToTheVersionTxt", 30, 10);

        DManager.Init(DownMissionList, this);
        ForceDManager.Init(this);


    }
    /// <summary>
    /// Disposes every mission and empties the shared list, which also empties DownLoadManager's
    /// queue because both refer to the same List.
    /// </summary>
    public void Reset()
    {
        foreach (DownLoadMission miss in DownMissionList)
        {
            miss.DisPose();
        }
        DownMissionList.Clear();
    }

    /// <summary>
    /// Overwrites version.txt with one line per local entry in the form name$md5$1, e.g.
    /// "Prefab/a.assetbundle$abc$1".
    /// </summary>
    public void WriteToTheVersionTxt()
    {
        if (mNeedToWriteVersionTxt)
        {
            StreamWriter sw = new StreamWriter(GameDefine.BUNDLE_LOCAL_CACHE_PATH + "version.txt");
            StringBuilder str = new StringBuilder();
            foreach (string strKey in m_mLocalCacheMd5.Keys)
            {
                // A fresh builder for each key keeps earlier entries from piling onto the next
                // line.
                str = new StringBuilder();
                str.Append(strKey);
                str.Append("$");
                str.Append(m_mLocalCacheMd5[strKey].MD5);
                str.Append("$");
                str.Append("1");
                sw.WriteLine(str.ToString());
            }
            sw.Flush();
            sw.Close();
            mNeedToWriteVersionTxt = false;
        }
    }

    /// <summary>
    /// Unloads every cached bundle together with the objects loaded from it, and detaches the
    /// version-change handler registered in Start.
    /// </summary>
    void OnDestroy()
    {
        mWidgetPaths.Clear();

        DestoryAllBundle(true);
        Singleton<Client>.Instance.VersionChange -= VerSionDiffQuit;


        mLoadingUI = null;
    }

    /// <summary>
    /// Schedules QuitGame three seconds later instead of quitting inside the event.
    /// </summary>
    private void VerSionDiffQuit()
    {
        InvokeRepeating("QuitGame", 3, 0);

    }

    //这里会据说会闪退 所以 改成3秒后退出
    private void QuitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Null entries are skipped but still removed; the widget path list is cleared together with
    /// the cache.
    /// </summary>
    public void DestoryAllBundle(bool unloadAllLoadObjects)
    {
        foreach (KeyValuePair<string, AssetBundle> pair in m_mCacheBundle)
        {
            AssetBundle bundle = pair.Value;
            if (bundle != null)
            {
                bundle.Unload(unloadAllLoadObjects);
            }
        }
        m_mCacheBundle.Clear();
        mWidgetPaths.Clear();

    }

    /// <summary>
    /// 通过bundle名文字获取它所资源的路径
    /// </summary>
    /// <param name="name">"Prefab/start_ui"</param>
    /// <returns></returns>
    public static string GetDownLoadAssetPath(string name)
    {
        if (name == null || name == string.Empty)
        {
            return string.Empty;
        }
        else
        {
            return "Assets/Resources/" + name + ".asset";
        }
    }

    /// <summary>
    /// Does nothing unless bundleName is cached, even when unloadDependency is true. Each
    /// dependency is unloaded only if it is cached, using its own flag, whether or not other cached
    /// bundles also list it.
    /// </summary>
    public void DestroyBundle(string bundleName, bool unloadAllLoadObjects, bool unloadDependency, bool unloadAllLoadDependencyObjects)
    {
        if (m_mCacheBundle.ContainsKey(bundleName))
        {
            AssetBundle bundle = m_mCacheBundle[bundleName];
            bundle.Unload(unloadAllLoadObjects);
            m_mCacheBundle.Remove(bundleName);

            //同时卸载依赖的bundle资源
            if (unloadDependency)
            {
                BundleDependencyManager m_BundleDependencyIns = Singleton<BundleDependencyManager>.Instance;
                List<string> dependencyList = m_BundleDependencyIns.GetDependencyList(bundleName);
                if (dependencyList != null)
                {
                    foreach (string depend in dependencyList)
                    {
                        if (m_mCacheBundle.ContainsKey(depend))
                        {
                            AssetBundle dependBundle = m_mCacheBundle[depend];
                            dependBundle.Unload(unloadAllLoadDependencyObjects);
                            m_mCacheBundle.Remove(depend);
                        }
                    }
                }
            }
        }
    }

    string GetServerListUrl()
    {
        return GameDefine.SERVERLIST_URL_OUT;
    }
    /// <summary>
    /// bc runs right after the WWW is created and before it completes, so the caller can poll its
    /// progress. After the yield, a null error means success; both callbacks may be null, and there
    /// is no retry at this level.
    /// </summary>
    IEnumerator WWWDownLoad(BeginCallBack bc, string Url, SucceedCallBack success, FailCallBack failed)
    {
        WWW u = new WWW(Url);
        if (bc != null)
        {
            bc(u);
        }
        yield return u;

        if (u.error == null)
        {
            if (success != null)
            {
                success(u);
            }
        }
        else
        {
            CheckDownLoadError(u.error);
            if (failed != null)
            {
                failed(Url, u.error);
            }
        }
    }

    void CheckDownLoadError(string errstr)
    {

    }

    /// <summary>
    /// Only logs; the download methods that pass it give the caller no failure callback.
    /// </summary>
    void DownLoadError(string Url, string error)
    {
        Debug.LogWarning("down error " + Url);
        Debug.LogWarning(error);
    }
    /// <summary>
    /// Besides logging, shows a box whose Retry button reruns DoInit, restarting from the server
    /// list.
    /// </summary>
    void UpdateError(string Url, string error)
    {
        Debug.LogWarning("update error " + Url);
        Debug.LogWarning(error);

        ShowUpdateErrorMessageBox();
    }
    /// <summary>
    /// When the platform ID matches, the platform's U3dInit is called, with PlatformInit split on
    /// commas as arguments or with none if it is empty, and the method returns. Otherwise a notice
    /// is shown and the SelfUpdate scene loads three seconds later.
    /// </summary>
    void UpdateSelf(string LinkURL)
    {
        if (GameDefine.PingTaiType == (int)ParmeterKind.enmPlatformID_91)
        {
            if (GameDefine.PlatformInit.Length == 0)
            {
                Singleton<PlatformCall>.Instance.Call("U3dInit");
            }
            else
            {
                // The string[] from Split is assigned to object[] through array covariance, so
                // each argument is passed as a string.
                System.Object[] paralist = GameDefine.PlatformInit.Split(',');
                Singleton<PlatformCall>.Instance.CallWithArray("U3dInit", paralist);
            }

            Debug.Log("this is 91 update by him self");


            return;
        }

        bool isInJailbreak = false;
        isInJailbreak = true;

        Debug.Log("self update");
        if (isInJailbreak)
        {
            Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateNeed") + "...", 1);
            InvokeRepeating("GotoUpdateSelf", 3, 0);
        }
        else
        {
            MessageBox box = new MessageBox();

            box.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateImport"), GameObject.Find("Main"), delegate
            {
                Application.OpenURL(LinkURL);
                Application.Quit();
            }, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateDown"));
        }
    }

    void GotoUpdateSelf()
    {
        Application.LoadLevel("SelfUpdate");
    }
    /// <summary>
    /// Chooses which version to compare with the server using GameVersion's == and &gt; operators.
    /// Equal versions return the cache version. The same Main and Sub return whichever has the
    /// higher Tiny, e.g. default 1.2.5 and cache 1.2.7 give 1.2.7. A cache above the default
    /// returns a copy marked -2, and any other case is marked -1.
    /// </summary>
    GameVersion GetLocalVersionIfNew()
    {
        GameVersion DefaultVer = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
        GameVersion cacheVer = GameVersion.AnalyseVersion(m_resIOMrg.ReadCacheVersionFile());
        if (cacheVer == DefaultVer)
        {
            return cacheVer;
        }
        else if ((DefaultVer.Main == cacheVer.Main) && (DefaultVer.Sub == cacheVer.Sub))
        {
            return (DefaultVer.Tiny > cacheVer.Tiny) ? DefaultVer : cacheVer;
        }
        else if (cacheVer > DefaultVer)
        {
            cacheVer.Main = cacheVer.Sub = cacheVer.Tiny = -2;
            return cacheVer;
        }
        else
        {
            cacheVer.Main = cacheVer.Sub = cacheVer.Tiny = -1;
            return cacheVer;
        }
    }



    /// <summary>
    /// Returns 1 to download resources from the server, 0 to use local copies, and -1 after
    /// starting a self-update. For example, local 1.2.3 and server 1.2.5 give 1 through the Tiny
    /// check, while server 1.3.0 gives -1 through the Sub check.
    /// </summary>
    int NeedToUpdate(GameVersion ServerVersion, string LinkURL)
    {

        GameVersion gamever = null;

        if (!m_resIOMrg.CacheVerionIsExist())
        {
            gamever = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
            Debug.Log("no chahe");
        }
        else
        {
            gamever = GetLocalVersionIfNew();
            // The -1 mark means the cache is behind the built-in version in Main or Sub; the
            // built-in version is then compared with the server directly.
            if (gamever.Tiny == -1)
            {

                Debug.Log("cache is old");
                GameVersion localver = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
                if (localver > ServerVersion)
                {
                    Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateNew"), 1);
                    return 0;
                }
                else
                {
                    Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateNeed"), 1);
                    return 1;
                }
            }
            else if (gamever.Tiny == -2)
            {
                // The -2 mark means the cached version is ahead of the built-in one in Main or
                // Sub, which is handled as a self-update.
                UpdateSelf(LinkURL);
                return -1;
            }

        }

        // A local version above the server's needs no download.
        if (gamever > ServerVersion)
        {
            Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateNew"), 1);
            return 0;
        }

        if (ServerVersion.Sub > gamever.Sub || ServerVersion.Main > gamever.Main)
        {


            UpdateSelf(LinkURL);
            return -1;
        }
        else if (ServerVersion.Tiny > gamever.Tiny)
        {
            Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateNeed"), 1);
            return 1;
        }


        //因为当前的public serlist是用第三方的工具上传上去的，该工具会把在下载的apk中版本号取回的serlist中。所以会使用新的apk的版本号。
        //当新的apk需要下载资源的时候 所以 做了对模拟器的特殊处理

        //正常的逻辑
        if (m_resIOMrg.CacheVerionIsExist())
        {
            // Reached only when the Tiny values match. With a cached version file the local copies
            // are used; without one the method falls through to return 1, so resources are
            // downloaded even though the numbers are equal.
            Debug.Log("no update" + ServerVersion.ToString());
            return 0;
        }

        //特殊逻辑
        return 1;
    }

    /// <summary>
    /// The Ticks query string makes each request URL different from the last, so a cached server
    /// list is not reused.
    /// </summary>
    public void DoInit()
    {
        string serverlistUrl = GetServerListUrl() + "?id=" + System.DateTime.Now.Ticks;

        if (!string.IsNullOrEmpty(serverlistUrl))
        {
            Singleton<DataLoader>.Instance.CloseData();

            // Success continues in ServerlistDownLoadSucess; failure shows the retry box through
            // UpdateError.
            StartCoroutine(WWWDownLoad(null, serverlistUrl, new SucceedCallBack(ServerlistDownLoadSucess), new FailCallBack(UpdateError)));
        }
        else
        {
            Debug.Log("serverlist url is NULL");
        }
    }

    /// <summary>
    /// Retrying reruns DoInit from the start, so the server list is fetched again.
    /// </summary>
    private void ShowUpdateErrorMessageBox()
    {
        MessageBox box = new MessageBox();

        box.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError"), GameObject.Find("Main"), delegate
        {
            DoInit();
        }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry"));
    }

    /// <summary>
    /// Needs Client.ServerlistResult, which ServerlistDownLoadSucess sets; without it the retry box
    /// is shown. Reset runs first so that missions left over from an earlier check are discarded.
    /// </summary>
    public void VerSionCheckAndUpdate(BeginCallBack bc, UpdateOkCallBack okcall)
    {
        Reset();
        //负责自更新和资源的下载：资源会存在缓存中（m_resIOMrg）

        ServerlistAnalyse result = Singleton<Client>.Instance.ServerlistResult;


        if (result == null)
        {
            Debug.Log("check the m_serverListWWW");

            ShowUpdateErrorMessageBox();
            return;
        }

        GameVersion ServerVersion = result.gameversion;



        //判断是否需要自动升级
        int isNewVersion = NeedToUpdate(ServerVersion, result.LinkURL);
        string versionWebUrl;
        string versionBundleWebUrl;
        // Result 1 builds server URLs under updatepath and the device folder, with a Ticks query;
        // result 0 reads both files from the local cache; result -1 returns without ever calling
        // okcall.
        if (isNewVersion == 1)
        {
            Debug.Log("downfile from net");
            Singleton<Client>.Instance.ShowupdateInfoStart = true;

            versionWebUrl = result.updatepath + DeciceKind + BUND_VERSION + ".assetbundle" + "?id=" + System.DateTime.Now.Ticks;
            versionBundleWebUrl = result.updatepath + DeciceKind + BUND_BUNDLE_DEPEND + ".assetbundle" + "?id=" + System.DateTime.Now.Ticks;
        }
        else if (isNewVersion == 0)
        {
            Singleton<Client>.Instance.ShowupdateInfoStart = false;

            versionWebUrl = m_resIOMrg.GetLocalPath(BUND_VERSION + ".assetbundle");
            versionBundleWebUrl = m_resIOMrg.GetLocalPath(BUND_BUNDLE_DEPEND + ".assetbundle");
        }
        else//处理自更新 从Url上得到相应的连接方便用户自升级，本地不受理
        {
            return;
        }


        // Each step starts the next only from its success callback: version table, then dependency
        // table, then local MD5 table, then data.pkg. Any failure goes to UpdateError, and okcall
        // is never reached.
        StartCoroutine(WWWDownLoad(bc, versionWebUrl,

           (WWW connect1) =>
           {
               //把version.assetbundle写入缓存，下次直接读取
               Debug.Log("down version ok");
               // The bytes are written even when they came from the local path, so the cache copy
               // is always the one that was just parsed.
               m_resIOMrg.Write(connect1.bytes, BUND_VERSION + ".assetbundle");// version.assetbundle
               // Fills m_mCacheMd5 and m_bundleList, which every later download decision reads.
               ParseVersionData(connect1.assetBundle, m_mCacheMd5, m_bundleList);


               StartCoroutine(WWWDownLoad(bc, versionBundleWebUrl,
                   (WWW connect2) =>
                   {
                       //bundleDepend.assetbundle


                       m_resIOMrg.Write(connect2.bytes, BUND_BUNDLE_DEPEND + ".assetbundle");
                       ParseBundleDepend(connect2.assetBundle);

                       // Loaded only after the server table is parsed, so IsLocalNewVersion can
                       // compare the two tables for data.pkg.
                       m_mLocalCacheMd5 = m_resIOMrg.ReadVersionText(BUND_VERSION + ".txt");

                       //关闭数据库后读取
                       Singleton<DataLoader>.Instance.CloseData();


                       // data.pkg comes from the local cache only when both tables hold it with
                       // equal MD5s; otherwise it is fetched from updatepath.
                       bool isLocalNewMd5 = IsLocalNewVersion(BUND_DATA + ".pkg");
                       string dataPkgURL;
                       if (isLocalNewMd5)
                       {
                           dataPkgURL = m_resIOMrg.GetLocalPath(BUND_DATA + ".pkg");
                       }
                       else
                       {
                           dataPkgURL = result.updatepath + DeciceKind + BUND_DATA + ".pkg?id=" + System.DateTime.Now.Ticks;
                       }

                       StartCoroutine(WWWDownLoad(bc, dataPkgURL,
                               (WWW connect3) =>
                               {
                                   BackMusic.Instance.Init();

                                   // Only a downloaded copy is written and recorded; a local copy
                                   // is already up to date.
                                   if (!isLocalNewMd5)
                                   {
                                       m_resIOMrg.Write(connect3.bytes, BUND_DATA + ".pkg");
                                       UpdataLocalMd5(BUND_DATA + ".pkg");
                                   }

                                   // The data WWW is handed to DataLoader before the version is
                                   // saved and the data, text and config systems are initialised;
                                   // okcall runs last, once all of them are ready.
                                   Singleton<DataLoader>.Instance.mWWWdata = connect3;
                                   WriteNewVersion(isNewVersion == 1, ServerVersion);
                                   Singleton<Client>.Instance.InitData();
                                   Singleton<CDataMgr>.Instance.InitText();
                                   Singleton<CClientConfig>.Instance.Init();
                                   okcall();
                               }, new FailCallBack(UpdateError)));

                   }, new FailCallBack(UpdateError)));


           }, new FailCallBack(UpdateError)));
    }

    /// <summary>
    /// The cached version file is written only after a network update, but Client.gameversion is
    /// set in both cases.
    /// </summary>
    void WriteNewVersion(bool flag, GameVersion version)
    {
        if (flag)
        {
            m_resIOMrg.WriteCacheVersionFile(version.ToString());
        }

        Singleton<Client>.Instance.gameversion = version;
    }

    /// <summary>
    /// The text is copied out before the bundle is unloaded together with its objects, so the
    /// TextAsset is no longer needed once Start has the string.
    /// </summary>
    void ParseBundleDepend(AssetBundle ab)
   {
	   TextAsset txtAsset = ab.mainAsset as TextAsset;
	   string str = txtAsset.text;
	   Singleton<BundleDependencyManager>.Instance.Start(false, str);
       ab.Unload(true);
    }
    /// <summary>
    /// Each line has the form name$md5$size, e.g. "Prefab/a.assetbundle$&lt;md5&gt;$2048" becomes
    /// key "Prefab/a.assetbundle" with Size 2048. Lines with fewer than three fields are logged and
    /// skipped. A repeated name makes Dictionary.Add throw, and a size that is not an integer makes
    /// int.Parse throw.
    /// </summary>
    void ParseVersionData(AssetBundle ab, Dictionary<string, FileStruct> cacheMd5, List<string> backlist)
    {
        TextAsset txtAsset = ab.mainAsset as TextAsset;
        MemoryStream VersionMS = new MemoryStream(txtAsset.bytes);
        StreamReader VersionReader = new StreamReader(VersionMS);
        cacheMd5.Clear();
        backlist.Clear();
        while (!VersionReader.EndOfStream)
        {

            string key = VersionReader.ReadLine();
            string[] keys = key.Split('$');


            if (keys.Length < 3)
            {
                Debug.Log("waring%%%" + "" + keys[0] + "have no the size info redown");

            }
            else
            {
                FileStruct fileStruct;
                fileStruct = new FileStruct();
                fileStruct.Md5 = keys[1];
                fileStruct.Size = int.Parse(keys[2]);
                cacheMd5.Add(keys[0], fileStruct);
                backlist.Add(keys[0]);
            }
        }
        VersionReader.Close();
        ab.Unload(true);
    }


    void DownLoadResourcesInBack()
    {

        if (m_DownInBackIndex <= m_bundleList.Count - 1
            && m_bIsDone != LoadResultEnum.LOADING
            && m_bIsDoneInBack != LoadResultEnum.LOADING)
        {
            string bundleName = m_bundleList[m_DownInBackIndex];//"Prefab/start_ui/start_ui.assetbundle";

            if (!m_mLocalCacheMd5.ContainsKey(bundleName) ||
                m_mLocalCacheMd5[bundleName].MD5 != m_mCacheMd5[bundleName].Md5)
            {
                m_bIsDoneInBack = LoadResultEnum.LOADING;
                StartCoroutine(DoDownLoadResourcesInBack(bundleName));
            }

            m_DownInBackIndex++;
        }
    }

    IEnumerator DoDownLoadResourcesInBack(string bundleName)
    {
        yield return 0;
    }
    /// <summary>
    /// Names equal to BUND_VERSION or BUND_BUNDLE_DEPEND are skipped, as are names missing from the
    /// server table. Otherwise the server MD5 is copied into the local table with FileFrom.cache,
    /// and version.txt is flagged for the next write.
    /// </summary>
    void UpdataLocalMd5(string bundleName)
    {

        //version.assetbundle不加入到缓存信息
        if (BUND_VERSION == bundleName || bundleName == BUND_BUNDLE_DEPEND)
        {
            return;
        }

        string Md5 = string.Empty;
        if (m_mCacheMd5.ContainsKey(bundleName))
        {
            Md5 = m_mCacheMd5[bundleName].Md5;
        }
        else
        {
            return;
        }

        BundleFileInfo Md5File = new BundleFileInfo();
        Md5File.SetInfo(Md5, FileFrom.cache);
        m_mLocalCacheMd5[bundleName] = Md5File;

        mNeedToWriteVersionTxt = true;
    }


    public LoadResultEnum GetIsDone()
    {
        return m_bIsDone;
    }

    public bool CheckBundleExist(string bundleName)
    {
        return m_mCacheBundle.ContainsKey(bundleName);
    }

    /// <summary>
    /// Never downloads: it returns null unless the bundle is already in m_mCacheBundle. Otherwise
    /// it returns the main asset, or loads resName as the given type.
    /// </summary>
    public UnityEngine.Object LoadBundleResource(string bundleName, string resName, bool isMainAsset, System.Type type)
    {
        AssetBundle assetBundle = GetBundle(bundleName);

        if (assetBundle == null)
        {
            return null;
        }

        UnityEngine.Object um = null;
        if (isMainAsset)
        {
            um = assetBundle.mainAsset;
        }
        else
        {
            //资源的逻辑名。
            //使用Load隔离目录效果，目录增及会影响assetbundle导出资源，有BUG，先隔离掉
            um = assetBundle.Load(resName, type);
        }

        return um;
    }

    /// <summary>
    /// TryGetValue leaves ab null when the name is not cached.
    /// </summary>
    public AssetBundle GetBundle(string bundName)
    {
        AssetBundle ab = null;
        m_mCacheBundle.TryGetValue(bundName, out ab);
        return ab;
    }



    /// <summary>
    /// True only when both tables hold the name and the MD5 strings match; a name missing from
    /// either table counts as not current.
    /// </summary>
    bool IsLocalNewVersion(string bundleName)
    {
        if (!m_mLocalCacheMd5.ContainsKey(bundleName))
        {
            return false;
        }
        string localMd5 = m_mLocalCacheMd5[bundleName].MD5;

        if (!m_mCacheMd5.ContainsKey(bundleName))
        {
            return false;
        }

        string severMD5 = m_mCacheMd5[bundleName].Md5;
        if (localMd5 == severMD5)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Each bundle's dependencies come before the bundle itself, and empty names are dropped. For
    /// example, A with dependencies [B, C] and D with [C] give [B, C, A, D]. A dependency already
    /// in the list is skipped, but a requested name is appended even if it is already there as a
    /// dependency.
    /// </summary>
    public bool DownLoadBundlesAndDependency(List<string> bundleList, DownLoadCallBack callback, System.Object userData)
    {
        List<string> dependList = new List<string>();
        BundleDependencyManager BDMI = Singleton<BundleDependencyManager>.Instance;
        foreach (string bundleName in bundleList)
        {
            //加载的预处理。
            List<string> list = BDMI.GetDependencyList(bundleName);
            if (list != null)
            {
                foreach (string s in list)
                {
                    //color/recolor.mp3
                    if (s != String.Empty && !dependList.Contains(s))
                    {
                        dependList.Add(s);
                    }
                }
            }

            if (bundleName != String.Empty)
                dependList.Add(bundleName);

        }

        return DManager.DownLoadBundles(dependList, callback, null, userData, null);
    }

    /// <summary>
    /// Builds the same ordered list, passes the per-file and begin callbacks through, and ignores
    /// the manager's result.
    /// </summary>
    public void DownLoadBundlesAndDependencyPerCallback(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin)
    {
        List<string> dependList = new List<string>();
        BundleDependencyManager BDMI = Singleton<BundleDependencyManager>.Instance;
        foreach (string bundleName in bundleList)
        {
            //加载的预处理。
            List<string> list = BDMI.GetDependencyList(bundleName);
            if (list != null)
            {
                foreach (string s in list)
                {
                    //color/recolor.mp3
                    if (s != String.Empty && !dependList.Contains(s))
                    {
                        dependList.Add(s);
                    }
                }
            }

            if (bundleName != String.Empty)
                dependList.Add(bundleName);
        }

        DManager.DownLoadBundles(dependList, callback, percallback, userData, begin);

    }

    /// <summary>
    /// Passes the list on without adding dependencies and without callbacks.
    /// </summary>
    public bool DownLoadBundles(List<string> bundleList)
    {
        return DManager.DownLoadBundles(bundleList, null, null, null, null);
    }
    //后台下载器
    public bool DownLoadOneBundleInBack(string url, SucceedCallBack callback, FailCallBack faild)
    {
        DManager.BenginDownOne();


        bool isNewVersion = IsLocalNewVersion(url);
        string[] strs = url.Split('.');
        string bundName = String.Empty;
        if (strs[1].Equals("mp3") || strs[1].Equals("ogg") || strs[1].Equals("MP3"))
        {
            bundName = url;
        }
        else
        {
            bundName = strs[0] + ".assetbundle";
        }

        string Path;
        if (isNewVersion)
        {
            Debug.Log("error have need't to down this" + url);

            Path = m_resIOMrg.GetLocalPath(bundName);
        }
        else
        {
            Path = HttpBaseUrl + DeciceKind + bundName;
        }

        // EscapeUriString percent-encodes characters such as spaces in the path before the request
        // is made.
        StartCoroutine(WWWDownLoad(null, Uri.EscapeUriString(Path), (connect) =>
        {


            if (!isNewVersion)
            {
                if (connect != null)
                {
                    if (!m_mCacheMd5.ContainsKey(url))
                    {
                        Debug.Log("(m_mCacheMd5 size" + m_mCacheMd5.Count + ") no this file in version assetbundle!!!!!!" + url);

                    }
                    else
                    {
                        if (connect.size == m_mCacheMd5[url].Size)
                        {
                            m_resIOMrg.WriteThread(connect.bytes, bundName, () =>
                            {
                                connect.Dispose();
                            });
                            UpdataLocalMd5(url);
                        }
                        else
                        {
                            Debug.Log("size diff*****************" + url);
                            Debug.Log(connect.bytes.LongLength + "||" + m_mCacheMd5[url].Size);
                        }
                    }
                }
                else
                {
                    Debug.Log("the connet who sucsess but is null");
                }
            }
            DManager.FiniShDownOne();
            callback(connect);
        }, (Url, error) =>
        {
            DManager.FiniShDownOne();
            if (faild != null)
            {
                faild(Url, error);
            }
        }));
        return true;
    }
    /// <summary>
    /// Reserves a DownLoadManager slot. Only the part before the first '.' is kept, so every name
    /// maps to a .assetbundle file. begin is passed on only for a remote fetch. The loaded bundle
    /// is cached under url when it came from disk, or when a remote download matches the table
    /// size; a name missing from the version table is never cached, yet callback still runs.
    /// </summary>
    public bool DownLoadOneBundle(string url, SucceedCallBack callback, FailCallBack faild, BeginCallBack begin)
    {
        DManager.BenginDownOne();


        //用char Split分理出url对应的bundel名
        //当前文件的固有地址是：Perfab/start_ui.asserbundle
        bool LocalHave = IsLocalNewVersion(url);
        string[] strs = url.Split('.');
        string bundName = strs[0] + ".assetbundle";

        string Path = string.Empty;
        if (LocalHave)
        {
            Path = m_resIOMrg.GetLocalPath(bundName);
        }
        else
        {
            Path = HttpBaseUrl + DeciceKind + bundName;
        }
        //------重要逻辑
        StartCoroutine(WWWDownLoad(LocalHave ? null : begin, Uri.EscapeUriString(Path), (connect) =>
        {
            bool bHaveRecord = m_mCacheMd5.ContainsKey(url);
            if (!bHaveRecord)
            {
                Debug.Log("have no this in versionassetbundle:" + url);
            }
            else
            {
                if (LocalHave == true)
                {
                    if (!m_mCacheBundle.ContainsKey(url))
                    {
                        m_mCacheBundle.Add(url, connect.assetBundle);//添加缓冲区
                    }
                }
                else
                {
                    bool isSameSize = connect.size == m_mCacheMd5[url].Size;
                    if (isSameSize)
                    {
                        if (!m_mCacheBundle.ContainsKey(url))
                        {
                            m_mCacheBundle.Add(url, connect.assetBundle);
                        }
                        m_resIOMrg.Write(connect.bytes, bundName);
                        UpdataLocalMd5(url);
                    }
                    else
                    {
                        Debug.LogWarning("load size error:" + url);
                    }
                }
            }
            DManager.FiniShDownOne();
            callback(connect);


        }, (Url, error) =>
        {

            DManager.FiniShDownOne();
            if (faild != null)
            {
                faild(Url, error);
            }

        }));
        return true;
    }
    /// <summary>
    /// Dictionary.Add throws if url is already cached.
    /// </summary>
    public void AddCache(string url, AssetBundle ab)
    {
        m_mCacheBundle.Add(url, ab);
    }



    /// <summary>
    /// When the local copy is current, the callback runs with null and nothing is loaded. Otherwise
    /// the file is downloaded, written, recorded and version.txt is written at once. The callback
    /// also receives null here, and on failure it is never called because DownLoadError only logs.
    /// </summary>
    public void DownLoadMp3(string bundleName, SucceedCallBack callback, BeginCallBack bc)
    {
        AudioType audiotype = AudioType.MPEG;
        bool stream = true;
        string Path = string.Empty;
        bool isNewVersion = IsLocalNewVersion(bundleName);
        if (isNewVersion)
        {
            if (callback != null)
            {
                callback(null);
            }
            return;
        }
        else
        {
            Path = HttpBaseUrl + DeciceKind + bundleName;
        }
        StartCoroutine(WWWDownLoad(bc, Path, (connect) =>
        {


            m_resIOMrg.Write(connect.bytes, bundleName);
            UpdataLocalMd5(bundleName);
            WriteToTheVersionTxt();
            if (callback != null)
            {
                callback(null);
            }
        }, DownLoadError));
    }
    /// <summary>
    /// Same as the overload below with no begin callback.
    /// </summary>
    public void DownLoadMp3(string bundleName, LoaderCallback callback, System.Object userData)
    {
        DownLoadMp3(bundleName, callback, userData, null);
    }
    /// <summary>
    /// Reads from the local cache when current, otherwise downloads, writing and recording only the
    /// downloaded copy. The result becomes a streamed, non-3D MPEG AudioClip passed with userData.
    /// </summary>
    public void DownLoadMp3(string bundleName, LoaderCallback callback, System.Object userData, BeginCallBack bc)
    {
        AudioType audiotype = AudioType.MPEG;
        bool stream = true;
        string Path = string.Empty;
        bool isNewVersion = IsLocalNewVersion(bundleName);
        if (isNewVersion)
        {
            Path = m_resIOMrg.GetLocalPath(bundleName);
        }
        else
        {
            Path = HttpBaseUrl + DeciceKind + bundleName;
        }

        StartCoroutine(WWWDownLoad(bc, Path, (connect) =>
        {

            if (!isNewVersion)
            {
                m_resIOMrg.Write(connect.bytes, bundleName);
                UpdataLocalMd5(bundleName);
            }

            if (callback != null)
            {
                AudioClip clip = connect.GetAudioClip(false, stream, audiotype);
                callback(clip, userData);
            }
        }, DownLoadError));
    }


    /// <summary>
    /// Removes names from the front of m_bundleList until it finds one with no local entry and
    /// returns it, or returns empty once the list is used up. Only presence is checked, so a local
    /// entry with a stale MD5 is dropped as well. For example, with [A, B, C] and A present
    /// locally, B is returned and [C] remains.
    /// </summary>
    public string GetDownLoadBackResourse()
    {
        if (m_bundleList.Count == 0)
        {
            return string.Empty;
        }


        while (true)
        {
            string url = m_bundleList[0];
            if (!m_mLocalCacheMd5.ContainsKey(url))
            {
                m_bundleList.RemoveAt(0);
                return url;
            }

            m_bundleList.RemoveAt(0);
            if (m_bundleList.Count == 0)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns null, not an empty list, when m_bundleList is empty. Otherwise it returns names that
    /// are missing locally or whose MD5 differs, adding each one's size to mBundlelistSize; e.g.
    /// two such files of 100 and 250 give 350. Every name is looked up in m_mCacheMd5, which
    /// ParseVersionData fills together with m_bundleList.
    /// </summary>
    public List<string> GetNeedDownBundleList()
    {
        mBundlelistSize = 0;
        List<string> needDownList = new List<string>();
        if (m_bundleList.Count == 0)
        {
            return null;
        }

        string str;
        for (int i = 0; i < m_bundleList.Count; i++)
        {
            str = m_bundleList[i];
            if (!m_mLocalCacheMd5.ContainsKey(str))
            {
                needDownList.Add(str);
                mBundlelistSize += m_mCacheMd5[str].Size;
            }
            else
            {
                FileStruct needmd5 = m_mCacheMd5[str];
                BundleFileInfo localmd5 = m_mLocalCacheMd5[str];
                if (!needmd5.Md5.Equals(localmd5.MD5))
                {
                    needDownList.Add(str);
                    mBundlelistSize += m_mCacheMd5[str].Size;
                }
            }
        }

        return needDownList;
    }



    /// <summary>
    /// Uses the same name mapping, size check and disk write as DownLoadOneBundleInBack, but counts
    /// requests on ForceDManager and passes the ForceUrl to the failure callback, so retries follow
    /// that URL's own failCount.
    /// </summary>
    public bool ForceDownLoadOne(ForceUrl url, SucceedCallBack callback, ForceFailCallBack faild, BeginCallBack begin)
    {
        ForceDManager.IncThread();


        bool isNewVersion = IsLocalNewVersion(url.url);
        string[] strs = url.url.Split('.');
        string bundName = String.Empty;
        if (strs[1].Equals("mp3") || strs[1].Equals("ogg") || strs[1].Equals("MP3"))
        {
            bundName = url.url;
        }
        else
        {
            bundName = strs[0] + ".assetbundle";
        }

        string Path;
        if (isNewVersion)
        {
            Debug.Log("error have need't to down this" + url.url);

            Path = m_resIOMrg.GetLocalPath(bundName);
        }
        else
        {
            Path = HttpBaseUrl + DeciceKind + bundName;
        }

        Debug.Log("begin to down in back//url.url= " + url.url);

        StartCoroutine(WWWDownLoad(null, Uri.EscapeUriString(Path), (connect) =>
        {


            if (!isNewVersion)
            {
                if (connect != null)
                {
                    if (!m_mCacheMd5.ContainsKey(url.url))
                    {
                        Debug.Log("(m_mCacheMd5 size" + m_mCacheMd5.Count + ") no this file in version assetbundle!!!!!!" + url);

                    }
                    else
                    {
                        if (connect.size == m_mCacheMd5[url.url].Size)
                        {
                            m_resIOMrg.WriteThread(connect.bytes, bundName, () =>
                            {
                                connect.Dispose();
                            });
                            UpdataLocalMd5(url.url);
                        }
                        else
                        {
                            Debug.Log("size diff*****************" + url.url);
                            Debug.Log(connect.bytes.LongLength + "||" + m_mCacheMd5[url.url].Size);
                        }
                    }
                }
                else
                {
                    Debug.Log("the connet who sucsess but is null");
                }
            }
            ForceDManager.DecThread();
            callback(connect);
        }, (Url, error) =>
        {
            ForceDManager.DecThread();
            Debug.Log(Url + "||" + error);
            if (faild != null)
            {
                faild(url, error);
            }
        }));
        return true;
    }
    /// <summary>
    /// On a good parse, the update info, URL list and gift info requests start independently and
    /// are not awaited; inited, HttpBaseUrl and the login UI are set at once. A failed side
    /// request, or gift text containing "404 Not Found", leaves "- -" as the text. A failed parse
    /// disposes the WWW and shows the retry box.
    /// </summary>
    void ServerlistDownLoadSucess(WWW connect)
    {
        Singleton<Client>.Instance.ServerlistResult = new ServerlistAnalyse();
        if (Singleton<Client>.Instance.ServerlistResult.Analyse(connect.bytes))
        {
            ServerlistAnalyse result = Singleton<Client>.Instance.ServerlistResult;
            StartCoroutine(WWWDownLoad(null, result.mUpdateinfoURL + "?id=" + System.DateTime.Now.Ticks, (connect2) =>
            {
                Singleton<Client>.Instance.updateInfo = Encoding.UTF8.GetString(connect2.bytes);
            }, (Url, error) =>
            {
                Singleton<Client>.Instance.updateInfo = "- -";
            }));

            StartCoroutine(WWWDownLoad(null, result.mUrllist + "?id=" + System.DateTime.Now.Ticks, (connect3) =>
            {
                GameDefine.InitTheUrls(Encoding.UTF8.GetString(connect3.bytes));
            }, (Url, error) =>
            {
            }));

            StartCoroutine(WWWDownLoad(null, result.GiftInfoURL + "?id=" + System.DateTime.Now.Ticks, (connect4) =>
            {
                Singleton<Client>.Instance.giftInfo = Encoding.UTF8.GetString(connect4.bytes);
                if (Singleton<Client>.Instance.giftInfo.Contains("404 Not Found"))
                {
                    Singleton<Client>.Instance.giftInfo = "- -";
                }
            }, (Url, error) =>
            {
                Singleton<Client>.Instance.giftInfo = "- -";
            }));
            inited = true;

            HttpBaseUrl = result.updatepath;

            Client.DoOpenUI(result, "Login");
        }
        else
        {
            connect.Dispose();
            ShowUpdateErrorMessageBox();
            Debug.Log("serverlist Analyse error !!!!");
        }

    }

    /// <summary>
    /// Limits concurrent requests to mMaxTread through TreadCount, which the one-bundle download
    /// methods raise when they start and lower in both their callbacks.
    /// </summary>
    public class DownLoadManager
    {
        public List<DownLoadMission> MissionList;
        private int TreadCount = 0;
        private int mMaxTread = 5;
        private BundleManager mBundlemanager;
        /// <summary>
        /// When false, DoNextMission stops before starting the next background download.
        /// </summary>
        public bool backDownloadToogle = true;

        public void Init(List<DownLoadMission> missionList, BundleManager bm)
        {
            MissionList = missionList;
            mBundlemanager = bm;
        }

        public void ClearFiniShMission(DownLoadMission d)
        {
            MissionList.Remove(d);
        }

        /// <summary>
        /// Runs after every finished or failed item. A fully finished mission is disposed and
        /// removed, and the first mission with unstarted items is resumed. Background downloading
        /// starts only once the mission list is empty.
        /// </summary>
        public void DoNextMission(DownLoadMission okmiss)
        {

            bool LaseMissCompleted = true;

            if (okmiss.finishcount == okmiss.Urls.Count)
            {
                okmiss.DisPose();
                MissionList.Remove(okmiss);
            }

            foreach (DownLoadMission miss in MissionList)
            {
                if (miss == null)
                {
                    continue;
                }
                if (miss.finishcount != miss.Urls.Count)
                {
                    LaseMissCompleted = false;
                }
                if (miss.haveFileNeedToDown)
                {
                    DownLoadOneMission(miss);
                    return;
                }

            }
            if (MissionList.Count != 0)
            {
                DownLoadOneMission(MissionList[0]);
                return;
            }
            else if (LaseMissCompleted == false)
            {
                return;
            }
            if (backDownloadToogle == false)
            {
                return;
            }
            BeginDownLoadBack();
        }

        public void BeginDownLoadBackIfNot()
        {
            if (MissionList == null)
            {
                BeginDownLoadBack();
            }
        }
        /// <summary>
        /// Skipped while the client is in the LOGIN state. Each call downloads one name from
        /// GetDownLoadBackResourse as a one-item background mission, whose completion calls
        /// DoNextMission, so the whole list is worked through one file at a time.
        /// </summary>
        public void BeginDownLoadBack()//操作一条
        {

            if (Singleton<Client>.Instance.CurrentState == Client.StateKind.LOGIN)
            {
                return;
            }

            string bundleUrl = mBundlemanager.GetDownLoadBackResourse();
            if (bundleUrl != string.Empty)
            {
                DownLoadMission miss = new DownLoadMission();
                List<string> missBundleUrl = new List<string>();
                missBundleUrl.Add(bundleUrl);
                miss.SetMission(missBundleUrl, null, null, null, DoNextMission, true, null);
                // Clearing is safe because SetMission copied the items into the mission's own
                // Urls.
                missBundleUrl.Clear();
                MissionList.Add(miss);
                DownLoadOneMission(miss);
            }

        }

        /// <summary>
        /// An empty list runs callback at once and adds no mission. Otherwise the mission is
        /// appended, and the first mission with unstarted items is started, which may be an earlier
        /// one, so the new mission waits behind it. Always returns true.
        /// </summary>
        public bool DownLoadBundles(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin)//操作一条
        {
            DownLoadMission miss = new DownLoadMission();
            miss.SetMission(bundleList, callback, percallback, userData, DoNextMission, false, begin);
            if (miss.Urls.Count == 0)//没有资源的时候就
            {
                if (callback != null)
                {
                    callback(userData);
                }
            }
            else
            {
                MissionList.Add(miss);

                foreach (DownLoadMission missition in MissionList)
                {
                    if (missition.haveFileNeedToDown)
                    {
                        DownLoadOneMission(missition);
                        break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Same as DownLoadBundles, but the mission is marked as background, so its items are
        /// written to disk through DownLoadOneBundleInBack and not loaded into m_mCacheBundle; a
        /// null list also counts as empty.
        /// </summary>
        public bool DownLoadBundlesDontLoad(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin)//操作一条
        {
            DownLoadMission miss = new DownLoadMission();
            miss.SetMission(bundleList, callback, percallback, userData, DoNextMission, true, begin);
            if (miss.Urls == null || miss.Urls.Count == 0)//没有资源的时候就
            {
                Debug.Log("have no resouse to load");
                if (callback != null)
                {
                    callback(userData);
                }
            }
            else
            {
                MissionList.Add(miss);

                foreach (DownLoadMission missition in MissionList)
                {
                    if (missition.haveFileNeedToDown)
                    {
                        DownLoadOneMission(missition);
                        break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Starts items in order until none remain unstarted or TreadCount reaches mMaxTread; the
        /// rest resume from DoNextMission as slots free up. For example, with 8 items and no
        /// requests in flight, 5 start now and DownIndex stops at 5. A null or already cached item
        /// counts as finished at once and uses no slot.
        /// </summary>
        public void DownLoadOneMission(DownLoadMission mission)
        {
            while (true)
            {
                if (!mission.haveFileNeedToDown)
                {
                    break;
                }


                bool isBackMission = mission.backmission;

                if (Full)
                {
                    break;
                }

                string url = mission.Urls[mission.DownIndex++];
                if (url == null)
                {
                    UnityEngine.Debug.Log("down null url");
                    mission.FinishOne(null);
                    continue;
                }
                if (!mBundlemanager.m_mCacheBundle.ContainsKey(url))
                {
                    if (isBackMission)
                    {
                        mBundlemanager.DownLoadOneBundleInBack(url, mission.FinishOne, mission.FaildOne);
                    }
                    else
                    {
                        //使用缓存管理。
                        mBundlemanager.DownLoadOneBundle(url, mission.FinishOne, mission.FaildOne, mission.bc);
                    }



                }
                else
                {
                    mission.FinishOne(null);
                }


            }

        }


        public void BenginDownOne()
        {
            TreadCount++;
        }

        public void FiniShDownOne()
        {
            TreadCount--;
        }

        public bool Free
        {
            get
            {
                // True while fewer than mMaxTread requests are in flight.
                return TreadCount < mMaxTread;
            }
        }

        public bool Full
        {
            get
            {
                // True only when the count equals mMaxTread exactly, which is the point at which
                // DownLoadOneMission stops starting requests.
                return TreadCount == mMaxTread;
            }
        }
    }

    /// <summary>
    /// DownIndex is the next item to start and finishcount the number completed or failed; success
    /// fires when finishcount reaches Urls.Count.
    /// </summary>
    public class DownLoadMission
    {
        public List<string> Urls;
        public DownLoadCallBack success;
        public FailCallBack failed;
        public DownLoadCallBackPerAsset perfile;
        public System.Object userdata;
        public BeginCallBack bc;
        public int finishcount;
        public int DownIndex;
        private FinishiMissionCAllBack finishiMission;
        public bool backmission;
        private int bytesCount;

        public DownLoadMission()
        {
            finishcount = 0;
            DownIndex = 0;

            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            Urls = new List<string>();

        }
        public void DisPose()
        {
            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            finishiMission = null;
            Urls.Clear();
        }
        /// <summary>
        /// The items are copied, so the caller may reuse its list; a null list leaves Urls null.
        /// failed is always reset to null. The parameter named bc is the finish-mission callback,
        /// while begin goes into the bc field.
        /// </summary>
        public void SetMission(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, FinishiMissionCAllBack bc, bool downloadback, BeginCallBack begin)
        {

            if (bundleList == null)
            {
                UnityEngine.Debug.Log("bundlelist is null");
                Urls = null;
            }
            else
            {
                foreach (string bundle in bundleList)
                {
                    Urls.Add(bundle);
                }
            }
            failed = null;
            success = callback;
            perfile = percallback;
            userdata = userData;
            finishiMission = bc;
            backmission = downloadback;
            this.bc = begin;
        }

        public bool haveFileNeedToDown
        {
            get
            {
                // True while some items have not yet been started, which can happen before earlier
                // requests finish.
                return Urls.Count != 0 && DownIndex < Urls.Count;
            }

        }
        /// <summary>
        /// A failure counts toward finishcount just as a success does, so success(userdata) still
        /// fires once all items are done; with 3 items and one failure, it fires after the third.
        /// </summary>
        public void FaildOne(string Url, string error)
        {
            finishcount++;
            UnityEngine.Debug.Log(Url + "||" + error);
            if (perfile != null)
            {
                perfile(userdata, Urls.Count, finishcount);
            }
            if (finishcount == Urls.Count)
            {
                if (success != null)
                {
                    success(userdata);
                }
            }

            if (finishiMission != null)
            {
                finishiMission(this);
            }
        }
        /// <summary>
        /// The WWW is not used; only the count and the callbacks advance.
        /// </summary>
        public void FinishOne(WWW w)
        {
            finishcount++;
            if (perfile != null)
            {
                perfile(userdata, Urls.Count, finishcount);
            }
            if (finishcount == Urls.Count)
            {
                if (success != null)
                {
                    success(userdata);
                }
            }

            if (finishiMission != null)
            {
                finishiMission(this);
            }
        }

    }

    /// <summary>
    /// failCount counts failed attempts for this URL and is compared with
    /// ForceDownLoadMission.MaxRetryCount.
    /// </summary>
    public class ForceUrl
    {
        public string url;
        public int failCount;
        public ForceUrl(string url)
        {
            this.url = url;
            this.failCount = 0;
        }
    }

    /// <summary>
    /// Runs at most one mission at a time through MissionRoutine; RunningTread is raised and
    /// lowered by BundleManager.ForceDownLoadOne.
    /// </summary>
    public class ForceDownLoadManager
    {
        public int RunningTread = 0;
        public int MaxTread = 3;
        private BundleManager mBundlemanager;

        public ForceDownLoadMission runningMission = null;


        public void Init(BundleManager bm)
        {
            mBundlemanager = bm;
        }


        /// <summary>
        /// An empty or null list runs callback at once. Otherwise the mission goes to AddMission,
        /// which drops it if another mission still has requests in flight.
        /// </summary>
        public bool DownLoadBundlesDontLoad(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin, FailCallBack fail)
        {
            ForceDownLoadMission miss = new ForceDownLoadMission();
            miss.SetMission(bundleList, callback, percallback, userData, true, begin, fail);
            if (miss.Urls == null || miss.Urls.Count == 0)//没有资源的时候就
            {
                Debug.Log("have no resouse to load");
                if (callback != null)
                {
                    callback(userData);
                }
            }
            else
            {
                AddMission(miss);
            }
            return true;
        }

        /// <summary>
        /// Puts every pending and failed URL back in the queue with its counts reset, sets callback
        /// as the new success handler, and restarts the same mission.
        /// </summary>
        public void Retry(DownLoadCallBack callback)
        {
            if (runningMission != null)
            {
                runningMission.Retry(callback);
                ForceDownLoadMission mission = this.runningMission;
                this.runningMission = null;
                Debug.Log("Retry mission urls size = " + mission.Urls.Count);
                AddMission(mission);
            }

        }

        /// <summary>
        /// Starts the routine only when no mission is set or none of its requests is in flight;
        /// otherwise the mission is dropped without notice.
        /// </summary>
        private void AddMission(ForceDownLoadMission mission)
        {
            if (mission == null)
            {
                return;
            }
            if (runningMission == null || RunningTread == 0)
            {
                runningMission = mission;
                mBundlemanager.StartCoroutine(MissionRoutine());
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Starts queued URLs until MaxTread are in flight, polling every 0.5 s while full. When
        /// the queue empties it waits for requests in flight, because failures may be queued again.
        /// It stops early once Failed is true. Afterwards it waits for the remaining requests,
        /// writes version.txt, and calls success or failed.
        /// </summary>
        public IEnumerator MissionRoutine()
        {
            if (runningMission == null)
            {
                Debug.Log("down load mission end");
                yield break;
            }

            // If requests from an earlier run are still in flight, it reports "SystemError" with a
            // null URL and does not start.
            if (RunningTread != 0)
            {
                if (runningMission.failed != null)
                {
                    runningMission.failed(null, "SystemError");
                }
                Debug.Log("down load mission end");
                yield break;
            }

            RunningTread = 0;
            while (true)
            {
                //线程过多时等待。
                while (RunningTread >= MaxTread)
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                //------减少资源请求直到没有。
                if (runningMission.Urls.Count == 0)
                {
                    if (RunningTread > 0)
                    {
                        yield return new WaitForSeconds(0.5f);
                        continue;
                    }
                    break;
                }
                //------保护机制：失败过多时停止
                if (runningMission.Failed())
                {
                    break;
                }
                //------Down Load Bundle
                ForceUrl url = runningMission.Urls.Dequeue();

                if (!mBundlemanager.m_mCacheBundle.ContainsKey(url.url))
                {
                    // Already cached URLs count as finished without a request, so they never take
                    // part in retries.
                    mBundlemanager.ForceDownLoadOne(url, runningMission.FinishOne, runningMission.FaildOne, runningMission.bc);
                }
                else
                {

                    runningMission.FinishOne(null);
                }
            }

            while (RunningTread > 0)
            {
                yield return new WaitForSeconds(2);
            }

            mBundlemanager.WriteToTheVersionTxt();

            if (runningMission.Success())
            {
                Debug.Log("runningMission.success(runningMission.userdata);");
                runningMission.success(runningMission.userdata);
            }
            else
            {
                Debug.Log("runningMission.failed(runningMission.lastErrorUrl, runningMission.lastError);");
                runningMission.failed(runningMission.lastErrorUrl, runningMission.lastError);
            }
            Debug.Log("down load mission end");
        }


        public void IncThread()
        {
            RunningTread++;
        }

        public void DecThread()
        {
            RunningTread--;
        }

    }

    /// <summary>
    /// By default each URL gets 3 attempts, and the mission stops after 10 failures in a row or
    /// once 30 URLs have used up their attempts.
    /// </summary>
    public class ForceDownLoadMission
    {
        public DownLoadCallBack success;
        public FailCallBack failed;
        public DownLoadCallBackPerAsset perfile;
        public System.Object userdata;
        public BeginCallBack bc;
        public int finishcount;
        public int MaxRetryCount = 3;
        public int MaxUnloadUrl = 30;
        public int MaxCoutineFail = 10;
        public int mContineFailCount = 0;
        public string lastErrorUrl = null;
        public string lastError = null;

        public Queue<ForceUrl> Urls = new Queue<ForceUrl>();
        public Queue<ForceUrl> UrlsFailed = new Queue<ForceUrl>();

        private int totalUrlCount = 0;


        public ForceDownLoadMission()
        {
        }

        private void DisPose()
        {
            mContineFailCount = 0;
            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            Urls.Clear();
        }

        /// <summary>
        /// Pending URLs are moved behind the ones already given up, and then all of them go back to
        /// Urls with failCount 0. For example, failed [X] and pending [Y, Z] become queue [X, Y,
        /// Z].
        /// </summary>
        public void Retry(DownLoadCallBack callback)
        {
            this.mContineFailCount = 0;
            this.success = callback;

            while (Urls.Count > 0)
            {
                ForceUrl url = Urls.Dequeue();
                UrlsFailed.Enqueue(url);
            }

            while (UrlsFailed.Count > 0)
            {
                ForceUrl url = UrlsFailed.Dequeue();
                url.failCount = 0;
                Urls.Enqueue(url);
            }


        }

        /// <summary>
        /// DisPose resets the queue and counters first. totalUrlCount is fixed here and used as the
        /// progress total; the bc field is not set.
        /// </summary>
        public void SetMission(List<string> bundleList, DownLoadCallBack callback, DownLoadCallBackPerAsset percallback, System.Object userData, bool downloadback, BeginCallBack begin, FailCallBack fail)
        {
            DisPose();
            if (bundleList == null)
            {
                UnityEngine.Debug.Log("bundlelist is null");
            }
            else
            {
                foreach (string bundle in bundleList)
                {
                    Urls.Enqueue(new ForceUrl(bundle));
                }
            }
            this.totalUrlCount = Urls.Count;
            failed = fail;
            success = callback;
            perfile = percallback;
            this.userdata = userData;
        }

        /// <summary>
        /// Records the last error and counts a failure in a row; the URL is queued again while its
        /// failCount is below MaxRetryCount. For example, failures one and two requeue it, and the
        /// third moves it to UrlsFailed. No progress callback runs.
        /// </summary>
        public void FaildOne(ForceUrl Url, string error)
        {
            mContineFailCount++;
            UnityEngine.Debug.Log(Url.url + "||" + error);

            lastErrorUrl = Url.url;
            lastError = error;

            Url.failCount++;
            if (Url.failCount < MaxRetryCount)
            {
                Urls.Enqueue(Url);
            }
            else
            {
                UrlsFailed.Enqueue(Url);
            }
        }
        /// <summary>
        /// Ignored once the mission has failed. Otherwise it resets the run of failures and reports
        /// progress against the original total, e.g. perfile(userdata, 10, 4) after the fourth of
        /// 10.
        /// </summary>
        public void FinishOne(WWW w)
        {
            if (Failed())
            {
                return;
            }

            finishcount++;
            mContineFailCount = 0;
            if (perfile != null)
            {
                perfile(userdata, totalUrlCount, finishcount);//是未完成时的回调
            }
        }

        /// <summary>
        /// True on 10 failures in a row or on 30 URLs out of attempts; MissionRoutine checks it
        /// before starting each request.
        /// </summary>
        public bool Failed()
        {
            if (mContineFailCount >= MaxCoutineFail)
            {
                return true;
            }
            if (UrlsFailed.Count >= MaxUnloadUrl)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The exact negation of Failed, so a mission in which a few URLs used up their attempts,
        /// below both limits, still reports success.
        /// </summary>
        public bool Success()
        {
            if (mContineFailCount < MaxCoutineFail && UrlsFailed.Count < MaxUnloadUrl)
            {
                return true;
            }
            return false;
        }

    }


}
