using System;
using System.Text;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.Security.Cryptography;

#if UNITY_IOS
public class SelfUpdateController : MonoBehaviour
{
}
#else

public class SelfUpdateController : MonoBehaviour
{
    public UILabel infoLabel;
    public UISlider progressBar;
    public GameObject Star;

    bool mStartDownload = false;
    int mToltalSize = -1;
    string mPkgPath = GameDefine.BUNDLE_LOCAL_CACHE_PATH + "temp.apk";
    string mDownloadpath;
    string mCachePath = GameDefine.BUNDLE_LOCAL_CACHE_PATH + "WZZJ";

    string mFormattxt;

    ServerlistAnalyse mListResult = null;

    // 当前下载进度
    int updateposition = 0;
    GameVersion mServerVersion = null;

    private float UpdateSizeLable()
    {
        //下载进度
        float progress = (float)(updateposition / (float)mToltalSize);
        //NGUI 刷新
        progressBar.sliderValue = progress;
        infoLabel.text = string.Format(mFormattxt, mToltalSize / (1024 * 1024), (int)(progress * 100));
        return progress;
    }

    void Update()
    {
        if(!mStartDownload)
            return ;

        float progress = UpdateSizeLable();
        Star.transform.localPosition = new Vector3(Mathf.Max(progress * progressBar.fullSize.x, 17), 0, 0);
    }


    // 通过Uri连接下载文件
    public void HttpDownLoad(string mURL, string tempfilePath)
    {
        Debug.Log("down pkg from: " + mURL);
        HttpWebResponse hwrp = null;
        try
        {
            updateposition = PlayerPrefs.GetInt("updateposition");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new System.Uri(System.Uri.EscapeUriString(mURL)));
            Debug.Log("start with" + updateposition);
            request.AddRange(updateposition);
            hwrp = (HttpWebResponse)request.GetResponse();
            mToltalSize = (int)hwrp.ContentLength + updateposition;
        }
        catch (WebException)
        {
            MessageBox mb = new MessageBox();
            mb.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError"), this.gameObject, delegate()
            {
                Application.Quit();
            },
            Singleton<InnerLocalization>.Instance.GetLocalizationText("OK"));
            return;
        }

        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            MessageBox mb = new MessageBox();
            string info = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("NetTypePromptInfo"), (mToltalSize - updateposition) / (1024 * 1024));
            mb.Show(info, this.gameObject, delegate()
            {
                StartCoroutine(DownloadData(hwrp, tempfilePath));
            },
            delegate()
            {
                Application.Quit();
            },
            Singleton<InnerLocalization>.Instance.GetLocalizationText("OK"),
            Singleton<InnerLocalization>.Instance.GetLocalizationText("Cancel"));
        }
        else
        {
            StartCoroutine(DownloadData(hwrp, tempfilePath));
        }

        UpdateSizeLable();
    }

    IEnumerator DownloadData(WebResponse Response, string tempfilePath)
    {
        byte[] bBuffer = new byte[64 * 1024];
        Stream sReader = Response.GetResponseStream();

        if (sReader == null)
            yield break;

        mStartDownload = true;
        Star.SetActiveRecursively(true);

        int nRealReadCount = 0;
        while (true)
        {
            // Each chunk is read off the main thread, so a slow network does not stop the frames.
            IAsyncResult read = sReader.BeginRead(bBuffer, 0, 64 * 1024, null, null);
            while (!read.IsCompleted)
                yield return 0;
            if ((nRealReadCount = sReader.EndRead(read)) <= 0)
                break;
            using (FileStream sw = new FileStream(tempfilePath + ".wzzj", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                sw.Position = updateposition;
                sw.Write(bBuffer, 0, nRealReadCount);
                sw.Flush();
                sw.Close();
                updateposition += nRealReadCount;
                PlayerPrefs.SetInt("updateposition", updateposition);
            }
            yield return 0;
        }

        if (updateposition != mToltalSize)
        {
            MessageBox mb = new MessageBox();
            mb.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError"), this.gameObject, delegate()
            {
                Application.Quit();
            },
            Singleton<InnerLocalization>.Instance.GetLocalizationText("OK"));
            Debug.Log("error: " + nRealReadCount);
            yield break;
        }
        yield return 0;
        PlayerPrefs.SetInt("updateposition", 0);
        Debug.Log("finishi");
        mStartDownload = false;

        //do rename
        FileInfo f = new FileInfo(tempfilePath + ".wzzj");
        f.MoveTo(mPkgPath);

        //then  install apk!
        DoUpdateSelf();
    }

    private static string GetChecksum(string file)
    {
        using (System.IO.FileStream stream = System.IO.File.OpenRead(file)) //文件其实是流
        {
            System.Security.Cryptography.MD5 sha = new MD5CryptoServiceProvider();//这里相当于在System.Security.Cryptography中向上转型
            stream.Seek(0, System.IO.SeekOrigin.Begin);//计算具有两个参数，第一个是流式存储（并且具有位置和长度的属性）；第二个参数是偏移量
            byte[] checksum = sha.ComputeHash(stream);//然后进行计算
            return BitConverter.ToString(checksum).Replace("-", String.Empty);
        }
    }

    void Start()
    {
        mFormattxt = infoLabel.text;
        Helper.SetGameObjVisibleIfNot(Star, false);

        if (Singleton<Client>.Instance.ServerlistResult == null)
        {
            Debug.Log("download self error....");
            return;
        }

        DirectoryInfo di = new DirectoryInfo(GameDefine.BUNDLE_LOCAL_CACHE_PATH);
        if (!di.Exists)
        {
            di.Create();
        }
        DoUpdateSelf();
    }

    void DoUpdateSelf()
    {
        mListResult = Singleton<Client>.Instance.ServerlistResult;
        //check md5, if ok install
        if (mListResult != null)
        {
            mServerVersion = new GameVersion(mListResult.gameversion);
            mServerVersion.Tiny = 0;  //Tiny mark update problems
            if (File.Exists(mPkgPath))
            {
                string packagemd5 = GetChecksum(mPkgPath).ToLower();
                Debug.Log("checke md5, server is: " + mListResult.pkgMD5);

                if (packagemd5.Equals(mListResult.pkgMD5))
                {
                    Debug.Log("okbegin Install: " + mPkgPath);
                    Singleton<PluginTool>.Instance.Install(mPkgPath);
                    Application.Quit();
                }
                else
                {
                    //删除旧的文件
                    Debug.Log("md5 diff server: " + mListResult.pkgMD5 + "||but local: " + packagemd5);
                    File.Delete(mPkgPath);
                    ClearAllCache();
                    //重头开始下载
                    DownLoadFromBegin();
                }
            }
            else if (File.Exists(mCachePath + ".wzzj"))
            {
                //检查客户端上次存储的版本号是不是和现在这次的版本号一样，如果是接着下，      
                if (PlayerPrefs.GetString("pkgversion").Equals(mServerVersion.ToString()))
                {
                    //前往下载之上次存储下载的
                    HttpDownLoad(mListResult.pkgURL, mCachePath);
                }
                else
                {
                    //重头开始下载
                    ClearAllCache();
                    DownLoadFromBegin();
                }
            }
            else
            {
                //没有下载过，存储上版本号，重头开始下载
                DownLoadFromBegin();
            }
        }
        else
        {
            Debug.Log("serverlist Analyse error !!!!");
            Application.Quit();
        }
    }

    private void DownLoadFromBegin()
    {
        updateposition = 0;
        PlayerPrefs.SetInt("updateposition",0);
        PlayerPrefs.SetString("pkgversion", mServerVersion.ToString());
        PlayerPrefs.Save();
        Debug.Log("begin to downto: " + mCachePath);

        HttpDownLoad(mListResult.pkgURL, mCachePath);
    }

    /// <summary>
    /// 清除缓存
    /// </summary>
    private void ClearAllCache()
    {
        PlayerPrefs.SetInt("updateposition",0);
        updateposition = 0;        
        if (File.Exists(mCachePath + ".wzzj"))
        {
            File.Delete(mCachePath + ".wzzj");
        }
        PlayerPrefs.SetString("pkgversion", "0.0.0");
        PlayerPrefs.Save();
    }
}
#endif
