/*
 * Drives the client's startup on Android. It reads gameDefine.txt and InnerText.txt from the
 * package and may copy the packaged asset bundles into the local cache. Once mState reaches end,
 * Update creates the BundleManager and starts the Client. After the server connection succeeds,
 * VersionUpdate runs the bundle version check, DownMusic fetches three voice MP3s in a chain,
 * DownLoadAllBundles fetches any missing bundles, and SendAuth starts the platform login. The
 * progress bar is fed either by progresswww or by the mCurrentCopyLength/mFileLength pair, and the
 * on... methods take string messages that finish authentication per platform type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class ClientInitController : MonoBehaviour
{
	/// <summary>
	/// Set once BundleManager creation has been done, so Update calls InitBundleManager a single
	/// time after mState reaches end.
	/// </summary>
	public bool initBundleManager;
	/// <summary>
	/// Set after Client.Init has run; from then on Update calls Client.Update every frame instead.
	/// </summary>
	public bool initData;

	/// <summary>
	/// Static, so it keeps the component made by InitBundleManager; Update polls its Inited flag
	/// and the download methods read it.
	/// </summary>
	public static BundleManager bundleManager;
	public UISlider progressbar;
	public UILabel progresstxt;

	/// <summary>
	/// Request whose progress Update copies to the bar; set through SetWWW by BundleManager
	/// callbacks and cleared before bundle downloads so it stops overriding their index-based
	/// progress.
	/// </summary>
	public WWW progresswww;

	public GameObject OldLogin,ServerList;
	/// <summary>
	/// Total length the plugin reports for the bundle copy and the amount copied so far; their
	/// ratio drives the progress bar while mState is start.
	/// </summary>
	int  mFileLength;
	int mCurrentCopyLength;
	public GameObject backwall;
	public UILabel versiontxt;
    public UILabel BtnLoginLabel;
	/// <summary>
	/// Source and destination bundle paths, filled from GameDefine once gameDefine.txt is parsed;
	/// they stay null until that callback runs, and InitFiles and the version file methods depend
	/// on them.
	/// </summary>
	string msrcPath;
	string mdesPath;
	public delegate void downTxtCallback(WWW w);
    void InitGameDefine()
    {
	}
	
	/// <summary>
	/// The paths are read from GameDefine right after it is constructed from the file text.
	/// </summary>
	void InitGameDefine(string t)
	{
		new GameDefine(t);	
		msrcPath = GameDefine.BUN_LOCAL_ASSET_PATH_NO_FILE;
		mdesPath = GameDefine.BUNDLE_LOCAL_CACHE_PATH;
		
	}
	/// <summary>
	/// If the plugin fails to initialise, startup stops here. Otherwise two loads run in order:
	/// gameDefine.txt first, because paths and the login label key depend on GameDefine, then
	/// InnerText.txt. InitFiles starts only when both succeed and no copy has begun.
	/// </summary>
	void Start () 
	{
        //Disable ChatWindow
        GetComponent<ChatWindow>().enabled = false;

        if (!Singleton<PluginTool>.Instance.Init())
        {
            return;
        }

		progresstxt.text = string.Empty;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		StartCoroutine(LoadDefineText("gameDefine", 
								delegate(WWW w)
								{
								    InitGameDefine(w.text);
		
										// LoginUI must exist in the scene at this point, or the
										// SendMessage call throws.
										GameObject loginui = GameObject.Find("LoginUI");
										loginui.SendMessage("OnSetExitBtnState");
										StartCoroutine(LoadDefineText("InnerText", 
										delegate(WWW tw)
										{
											Singleton<InnerLocalization>.Instance.ChangedLanguage(tw.bytes);
																
                                            // The key includes the platform type; for example,
                                            // type 6 looks up StrLabelBtnLogin_6.
                                            BtnLoginLabel.text = Singleton<InnerLocalization>.Instance.GetLocalizationText(String.Format("StrLabelBtnLogin_{0}", GameDefine.PingTaiType));
											progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("InitGameAndWaiting");
											// Keeps InitFiles from starting again once a copy is
											// running or finished.
											if ( mState == copyState.donot )
											{
				
												initBundleManager = false;
												initData = false;
												StartCoroutine(InitFiles());
		
											}
										}
										)
									);
								}
							));
	}
	
	IEnumerator LoadDefineText(string fileName,downTxtCallback con)
	{
		
		string filePath = string.Empty;
			filePath = "jar:file://" + Application.dataPath + "!/assets/";
		filePath = filePath + fileName + ".txt";
		
		WWW w = new WWW(filePath);
		yield return w;
		if ( w.error == null)
		{
			if ( con != null)
			{
				con(w);
			}
		}
		else
		{
			Debug.Log("load gaemdifine error : " + w.url + "err:" + w.error.ToString());
		}
	}
	void OnEnable()
	{
		// Ties the bundle version check to a successful server connection; OnDisable removes the
		// same handler.
		Singleton<Client>.Instance.ConnectServerOk += new Client.OnConnectServerOk(VersionUpdate);
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.ConnectServerOk -= new Client.OnConnectServerOk(VersionUpdate);
		
		// Remove SDK message callback methods.
		PlatformSdkMessageController.SharedInstance().RemoveMethodGameObjectName(this.gameObject.name);
	}
	/// <summary>
	/// Does nothing until InitBundleManager has created BundleManagerObj. The check gets SetWWW for
	/// progress and DownMusic as the next step of the chain.
	/// </summary>
	void VersionUpdate()
	{
		GameObject a = GameObject.Find("BundleManagerObj");
		if ( a != null)
		{
			SwithUIForUpdate(true);
			
			progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateCheck");
			
			// Register SDK message callback methods.
			if(GameDefine.PingTaiType == 6)
			{
				PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(this.gameObject.name);
			}
			
			a.GetComponent<BundleManager>().VerSionCheckAndUpdate(SetWWW,DownMusic);
			Debug.Log("start update");
		}
	}

	/// <summary>
	/// Rewrites the cached version.txt, whose lines are name$md5$source. Lines without exactly
	/// three fields are dropped. With DeletetheResourseTxt set, entries whose source is resourse
	/// are dropped too. A name that appears twice makes Dictionary.Add throw before the file is
	/// rewritten.
	/// </summary>
	void RefreshTheVersionTxt(bool DeletetheResourseTxt)
	{
		string bustxtpath = mdesPath + "version.txt";
		Dictionary<string,BundleFileInfo> bus = new Dictionary<string,BundleFileInfo>();
		if ( File.Exists(bustxtpath))
		{
			StreamReader sr = new StreamReader(bustxtpath);
			while(!sr.EndOfStream)
			{
				string NotAssetbundlesPath = sr.ReadLine();
				string[] strs = NotAssetbundlesPath.Split('$');
				BundleFileInfo fileinfo = new BundleFileInfo();
				if ( strs.Length == 3)
				{
					fileinfo.SetInfo(strs[1],(FileFrom)int.Parse(strs[2]));
					if (DeletetheResourseTxt)
					{
						if (fileinfo.FileFrom != FileFrom.resourse)
						{
							bus.Add(strs[0],fileinfo);
						}
					}
					else
					{
						bus.Add(strs[0],fileinfo);
					}
				}
				else
				{
		
				}
				
			
			}
			sr.Close();
			// The reader is closed before the same path is opened for writing, and the file is
			// replaced with only the kept entries.
			StreamWriter txt = new StreamWriter(bustxtpath);
			foreach(string key in bus.Keys)
			{
				txt.WriteLine(key + "$" + bus[key].Md5 + "$" + ((int)bus[key].FileFrom).ToString());
			}
			txt.Flush();
			txt.Close();	
			
		}

	}


	/// <summary>
	/// Decides whether the packaged bundles must be copied into the cache. Each early exit sets
	/// mState to end so Update can proceed without a copy. A half build is accepted only when
	/// CLIENTTYPE is 0 or 2, and a whole build only when it is 0 or 3. With an existing cache
	/// folder, a greater cache version skips the copy and an equal one defers to ShouldCopyFile. A
	/// lower version or a missing folder falls through to a full copy.
	/// </summary>
	IEnumerator InitFiles()
	{
		mFileLength = 0;

		DirectoryInfo HoleVersionFilePahth = new DirectoryInfo (msrcPath);
		Debug.Log("check the " + msrcPath);
		bool HoleVersion = false;
		bool HalfVersion = false;
		
		yield return 1;
		
		HoleVersion = Singleton<PluginTool>.Instance.HasDataFile("assetbundles");
		
		HalfVersion = Singleton<PluginTool>.Instance.HasFile("assetbundles/half.assetbundle");
		
		if (!HoleVersion)
		{
			mState = copyState.end;
			Debug.Log("is not the hole version");
			
			yield break;
		}
		
		if (HalfVersion)
		{
			if (!GameDefine.CLIENTTYPE.Equals("0") && !GameDefine.CLIENTTYPE.Equals("2"))
			{
				Debug.Log("reject by the gamedefine");
				mState = copyState.end;
				yield break;
			}
			Debug.Log("is  the half version");
		}
		else
		{
			if (!GameDefine.CLIENTTYPE.Equals("0") && !GameDefine.CLIENTTYPE.Equals("3"))
			{
				Debug.Log("reject by the gamedefine");
				mState = copyState.end;
				yield break;
			}
			Debug.Log("is  the hole version");
		}
		
		SwithUIForUpdate(true);
		DirectoryInfo desPathInfo = new DirectoryInfo(mdesPath);
		if (desPathInfo.Exists )
		{
			GameVersion localVersion = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
			string cacheVersionFilePath = mdesPath + "ClientVersion.txt";
			GameVersion cacheVersion = GameVersion.AnalyseVersion(readCacheVerSionText(cacheVersionFilePath));
			if (cacheVersion > localVersion)
			{
				mState = copyState.end;
				yield break;
			}
		else if (cacheVersion == localVersion)
			{
				StartCoroutine(ShouldCopyFile(GameDefine.BUN_LOCAL_ASSET_PATH, HalfVersion));
				yield break;
			}
		}
		FileCopyOpenLoadingUI("assetbundles",mdesPath,HalfVersion);
	}
	/// <summary>
	/// Loads the packaged list of bundles: half.assetbundle for half builds, version.assetbundle
	/// otherwise. If the bundle fails to load, the cache is kept as is and mState is set to end.
	/// </summary>
	IEnumerator ShouldCopyFile(string path,bool halfversion)
	{
		if (halfversion)
		{
			path += "half.assetbundle";
		}
		else
		{
			path += "version.assetbundle";
		}
		WWW w = new WWW(path);
		yield return w;
		
		if (w.error != null)
		{
			Debug.Log(w.error);
		}
		
		if ( w.assetBundle != null)
		{
			TextAsset ta = w.assetBundle.mainAsset as TextAsset;
			if(!NeedToCopy(mdesPath + "version.txt",ta))
			{
				Debug.Log ("need't to copy");
				mState = copyState.end;
			}
			else
			{
				FileCopyOpenLoadingUI("assetbundles",mdesPath,halfversion);
			}
		
			w.assetBundle.Unload(true);
		}
		else
		{
			mState = copyState.end;
		}
	}
	/// <summary>
	/// Starts FileCopy as a coroutine so callers that are not coroutines can begin the copy.
	/// </summary>
	void FileCopyOpenLoadingUI(string srcpath,string despath,bool halfversion)
	{
		StartCoroutine(FileCopy(srcpath,despath,halfversion));
	}
	/// <summary>
	/// The plugin copies in chunks, one per frame, so the UI stays responsive. If a chunk returns
	/// -1, the copy stops, mState is set to end and no version file is written.
	/// </summary>
	IEnumerator FileCopy(string srcpath,string despath,bool HalfVersion)
	{
		mState = copyState.start;
		progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateCopy");
		
		yield return 0;

		// Cuts the destination at the assetbundles folder, so the plugin gets its parent;
		// /data/x/assetbundles/ becomes /data/x/. mdesPath must contain that folder name, or
		// IndexOf gives -1 and Substring throws.
		string newpath = despath.Substring(0,despath.IndexOf("assetbundles"));
		
		// If the total is 0, the loop is skipped and the version file is written straight away,
		// since 0 equals 0.
		mFileLength = Singleton<PluginTool>.Instance.GetDataFiles(srcpath, newpath);

		Debug.Log("load new path!!!!!!!!!!!!!! " + newpath);
		mCurrentCopyLength = 0;
		
		while(mCurrentCopyLength < mFileLength)
		{
			int single = Singleton<PluginTool>.Instance.CopyFile(newpath);

			if (single == -1)
			{
				mState = copyState.end;
				yield break;
			}

			// Each CopyFile call returns the amount copied in that step. Steps of 4, 4 and 2
			// against a total of 10 end the loop. The version file is written only when the counts
			// match exactly.
			mCurrentCopyLength += single;

			yield return 1;

		}

		if ( mCurrentCopyLength == mFileLength)
		{
			StartCoroutine( WriteLocalVersionAssetBundleToTxt( 4, HalfVersion ? "half" : string.Empty));
		}
		
	}
	
	/// <summary>
	/// Recursively gathers every file under srcInfo into fileList, skipping .meta files; m_desPath
	/// grows by each subfolder name as it descends.
	/// </summary>
	void FileCollect(List<FileInfo> fileList,DirectoryInfo srcInfo,string m_desPath)
	{
		FileInfo[] f = srcInfo.GetFiles();
		foreach(FileInfo fileinfo in f )
		{
			if ( fileinfo.Name.EndsWith(".meta") )
			{
				continue;
			}
			fileList.Add(fileinfo);
		}
		DirectoryInfo[] d = srcInfo.GetDirectories();
		
		foreach(DirectoryInfo dir in d)
		{
			FileCollect(fileList,dir,m_desPath + "/" + dir.Name);
		}
	}
	
	/// <summary>
	/// True shows the progress bar's parent and the backwall. False hides them and shows OldLogin,
	/// but only when the platform's login label text is not empty.
	/// </summary>
	void SwithUIForUpdate(bool bUpdate)
	{
        string tmpLoginText = Singleton<InnerLocalization>.Instance.GetLocalizationText(String.Format("StrLabelBtnLogin_{0}", GameDefine.PingTaiType));
        OldLogin.SetActiveRecursively(!bUpdate && !string.IsNullOrEmpty(tmpLoginText));
		progressbar.gameObject.transform.parent.gameObject.SetActiveRecursively(bUpdate);
		backwall.SetActiveRecursively(bUpdate);
	}
	/// <summary>
	/// Creates BundleManagerObj at most once and keeps it across scene loads; the component is
	/// shared through the static field and through Client.
	/// </summary>
	void InitBundleManager()
	{
		GameObject jobj = GameObject.Find("BundleManagerObj");
		if ( jobj != null)
		{
			return;
		}
		jobj = new GameObject("BundleManagerObj");
		bundleManager = jobj.AddComponent<BundleManager>() as BundleManager;
		Singleton<Client>.Instance.BundleManager = bundleManager;
		DontDestroyOnLoad(jobj);
	}
	
	
	void SetWWW(WWW w)
	{
		progresswww = w;
	}


	// Update is called once per frame
	void Update () 
	{
		// Download progress is applied first. While a copy runs, the copy ratio below overrides it
		// in the same frame; 3 of 12 gives 0.25.
		if ( !((object)progresswww == null))
		{
			progressbar.sliderValue = progresswww.progress;
		}
		if ( mState == copyState.start && mFileLength != 0)
		{
			progressbar.sliderValue = (float)mCurrentCopyLength / (float)mFileLength;
		}
		// Once the copy stage is over, the BundleManager is created. When it reports Inited,
		// Client.Init runs on that frame and Client.Update on every later frame.
		if ( mState == copyState.end )
		{
			if ( !initBundleManager )
			{
				InitBundleManager();
				initBundleManager = true;
			}
			if ( bundleManager.Inited )
			{
				
				if ( !initData )
				{
					Singleton<Client>.Instance.Init();
					initData = true;
				}
				else
				{
					Singleton<Client>.Instance.Update();
				}
				
			}
		}
	}
	/// <summary>
	/// Downloads the three voice clips one after another. Each completion callback updates the
	/// (n/3) text and starts the next download, and the last one moves on to DownLoadAllBundles.
	/// SetWWW is passed each time so Update shows the current request's progress.
	/// </summary>
	void DownMusic()
	{
		Debug.Log("begin to down music");
		versiontxt.text = Singleton<Client>.Instance.gameversion.ToString();
				progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateInit") + "(1/3)";
				
				string [] musicFile = {"Assets/Resources/Music/play/DescriptionApprentice.MP3", 
									   "Assets/Resources/Music/play/DescriptionHuntress.MP3", 
									   "Assets/Resources/Music/play/DescriptionSquire.MP3"};
				
				bundleManager.DownLoadMp3(musicFile[0], delegate(WWW connect) {			
					
					progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateInit") + "(2/3)";
					
						bundleManager.DownLoadMp3(musicFile[1], delegate(WWW connect1) {
							
							progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateInit") + "(3/3)";
							
					
							bundleManager.DownLoadMp3(musicFile[2], delegate(WWW connect2) {

								DownLoadAllBundles();
							},SetWWW);
						},SetWWW);
				}, SetWWW);
	}
	
	/// <summary>
	/// If bundles are pending, the device is on mobile data and more than 3 MiB (3,145,728 bytes)
	/// must be fetched, the player has to confirm: OK starts ForceBeginDownBundles and Cancel
	/// quits. With nothing to download, the update UI is hidden and login starts at once.
	/// </summary>
	void DownLoadAllBundles()
	{
		BundleManager bm = bundleManager.GetComponent<BundleManager>();
		
		List<string> blist = bm.GetNeedDownBundleList();
		if ( blist != null && blist.Count > 0)
		{
			Debug.Log("all need to down is" + bm.mBundlelistSize);
			if ( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
                && bm.mBundlelistSize > 3 * 1024 * 1024)
			{
				MessageBox box = new MessageBox();
                // Integer division turns bytes into whole megabytes; 5,500,000 becomes 5.
                string str = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("NetTypePromptInfo"), bm.mBundlelistSize / 1024 / 1024);
				box.Show(str,GameObject.Find("Main"),
				         delegate{
					ForceBeginDownBundles(blist,bm.mBundlelistSize);
				},
				         delegate{
					Application.Quit();
				}
				         ,Singleton<InnerLocalization>.Instance.GetLocalizationText("OK"),Singleton<InnerLocalization>.Instance.GetLocalizationText("Cancel"));
			}
			else
			{
				ForceBeginDownBundles(blist,bm.mBundlelistSize);
			}
		}
		else
		{
			SwithUIForUpdate(false);
			SendAuth();
			
		}
	}
	
	/// <summary>
	/// Downloads through DManager with no error handler. Completion hides the update UI and starts
	/// SendAuth. Each step shows index/listCount, so 3 of 12 sets the bar to 0.25.
	/// </summary>
	void BeginDownBundles(List<string> blist)
	{
		progresswww = null;
		progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateCopy");
		
		BundleManager bm = bundleManager.GetComponent<BundleManager>();
		
		bm.DManager.DownLoadBundlesDontLoad(blist,
		delegate(object userData)
		{
            SwithUIForUpdate(false);
            SendAuth();
		}
		,
		delegate(object userData,int listCount, int index)
		{
			progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateCopy") + "(" + index + "/" + listCount + ")"; 
			
			progressbar.sliderValue = 1 * (float)index / (float)listCount;
			
		} 
		,null,null);
			
	}
	/// <summary>
	/// Works like BeginDownBundles but goes through ForceDManager and adds an error handler. After
	/// an error the player can retry, which then sends OnChooseButton to LoginUI's first server
	/// list entry, or quit the application.
	/// </summary>
	void ForceBeginDownBundles(List<string> blist,int size)
	{
		progresswww = null;
		progresstxt.text = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("Download"), size / 1024 / 1024);
		
		BundleManager bm = bundleManager.GetComponent<BundleManager>();
		
		bm.ForceDManager.DownLoadBundlesDontLoad(blist,
		delegate(object userData)
		{
			Debug.Log("ForceBeginDownBundles SwithUIForUpdate ing");
			SwithUIForUpdate(false);
			SendAuth();
		}
		,
		delegate(object userData,int listCount, int index)
		{
            string tmpText = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("Download"), size / 1024 / 1024);
			// [333333] and [-] are colour tags that tint the (index/listCount) suffix.
			progresstxt.text = tmpText + " [333333]" + "(" + index + "/" + listCount + ")[-]";
			
			progressbar.sliderValue = 1 * (float)index / (float)listCount;
			
		} 
		,null,null,
		
		delegate(string url, string error)
		{
			MessageBox box = new MessageBox();
			box.Show(Singleton<InnerLocalization>.Instance.GetLocalizationText("DownLoadRsourceError"),GameObject.Find("Main"),
			         delegate{
				bm.ForceDManager.Retry(
				delegate(object userData)
				{
					Debug.Log("loginCtr.DoAutoConnect()");
					GameObject loginUI = GameObject.Find("LoginUI");
					LoginUIController loginCtr = loginUI.GetComponent<LoginUIController>();
					loginCtr.serverlist[0].SendMessage("OnChooseButton",SendMessageOptions.DontRequireReceiver);
				});	
				
			},
			         delegate{
				
				Application.Quit();
				
			});
			
			
		}
		);
		
			
	}
	/// <summary>
	/// Starts login according to GameDefine.PingTaiType. Types 5 and 0 send the stored credentials
	/// unless CreatePassport.Create returns true. Every other type first registers this object's
	/// name with PlatformSdkMessageController: 15 calls U3dLogin, and 20 and the rest call U3dInit.
	/// For the rest, a non-empty PlatformInit is passed as comma-separated arguments.
	/// </summary>
	void SendAuth()
	{
			//Register Android message callback
			Singleton<PlatformCall>.Instance.Call("U3dSetKakaoMessageObjName", new object[]{this.gameObject.name});
		
			if ( GameDefine.PingTaiType == 5 || GameDefine.PingTaiType == 0)
			{
				
	            if (!Singleton<CreatePassport>.Instance.Create())
				    CClientSendMessage.SendAuth(Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, Singleton<CClientConfig>.Instance.UserType);
			}
			else if(GameDefine.PingTaiType == 15)
			{
				// Register SDK message callback methods.
				PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(this.gameObject.name);
				Singleton<PlatformCall>.Instance.Call("U3dLogin");
			}
			else if(GameDefine.PingTaiType == 20)
			{
				Debug.Log("=========================SELTENOR INIT SDK=====================");
				// Register SDK message callback methods.
				PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(this.gameObject.name);
				Singleton<PlatformCall>.Instance.Call("U3dInit");
			}
			else
			{
				
				// Register SDK message callback methods.
				PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(this.gameObject.name);
				
				Debug.Log("GameDefine.PlatformInit.Length:"+GameDefine.PlatformInit.Length);
				
				
				if(GameDefine.PlatformInit.Length==0){
					Singleton<PlatformCall>.Instance.Call("U3dInit");
				}
				else{
					// PlatformInit a,b becomes the two arguments a and b.
					string[] strs = GameDefine.PlatformInit.Split(new char[]{','});
					Singleton<PlatformCall>.Instance.CallWithArray("U3dInit", strs);
				}
			}
	}
	
	
	/// <summary>
	/// Type 14 sends the last server id, read with the PlayerPrefs default of 0, giving for example
	/// 0:android. Type 20 starts the account login inside the client, and every other type calls
	/// U3dLogin with no arguments.
	/// </summary>
	void onSdkInitFinish(string msg)
	{
		if(GameDefine.PingTaiType == 14)
		{
			//Let the message pass to native code, such as Java, COCOA. Parameter is the "lastServerId" in the message.
			Singleton<PlatformCall>.Instance.Call("U3dLogin", new object[]{PlayerPrefs.GetInt("lastServerID").ToString() + ":android"});
		}
		else if(GameDefine.PingTaiType == 20)
		{
			Client.DoAccountLogin(true);
			Client.DoLogin();
			
			Debug.Log("=========================SELTENOR TO Show LoginUI=====================");
		}
		else
		{
			//Let the message pass to native code, such as Java, COCOA. Don't have any parameter
			Singleton<PlatformCall>.Instance.Call("U3dLogin");
		}
	}
	
	void onDownloadNewVersion(string msg)
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Uses the same rule as SendAuth for types 5 and 0: the stored credentials are sent unless
	/// CreatePassport.Create returns true.
	/// </summary>
	void onListFinish(string msg)
	{
		Debug.Log("onListFinish");
		if (!Singleton<CreatePassport>.Instance.Create())
		    CClientSendMessage.SendAuth(Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, Singleton<CClientConfig>.Instance.UserType);
	}
	
	/// <summary>
	/// msg is split on '='; an empty msg only sends U3dInitServer. Type 9 authenticates with the
	/// first two fields and adds a fixed prefix to the second. With three fields, the third is
	/// tagged as SdkVersion for type 15 and as UnixTime otherwise, so u=t=170 gives
	/// &lt;UnixTime&gt;170. Otherwise the first two fields are used, so msg needs at least one '='.
	/// </summary>
	void onLoginFinish(string msg)
	{
		//Let the message pass to native code, such as Java, COCOA. Parameter is the "lastServerId" in the message.
		Singleton<PlatformCall>.Instance.Call("U3dInitServer", new object[]{PlayerPrefs.GetInt("lastServerID").ToString()});
		if ( msg.Length > 0)
		{
			string[] strs = msg.Split(new char[]{'='});
			if(GameDefine.PingTaiType == 9 )
			{
				CClientSendMessage.SendAuth(strs[0], "######" + strs[1], GameDefine.PingTaiType);
			}
			else if(strs.Length == 3)
			{
				string actime = string.Empty;
				
				if(GameDefine.PingTaiType == 15)
				{
					actime = "<SdkVersion>" + strs[2];
				}
				else
				{
					actime = "<UnixTime>" + strs[2];
				}
				
				CClientSendMessage.SendAuth(strs[0], strs[1], GameDefine.PingTaiType, actime);
			}
			else
			{
				CClientSendMessage.SendAuth(strs[0], strs[1], GameDefine.PingTaiType);
			}
		}
    }
	
    /// <summary>
    /// Sends the named message only when LoginUI is present; otherwise the handlers below do
    /// nothing.
    /// </summary>
    void CallLoginUIFunc(string func)
    {
        GameObject loginobj = GameObject.Find("LoginUI");
        if (loginobj != null)
        {
            loginobj.SendMessage(func);
        }
    }
    void onLeavePlatform(string msg)
    {
        CallLoginUIFunc("ClearAll");
    }

    void onCancelLogin(string msg)
    {
        CallLoginUIFunc("UnSelectSevers");
    }
}
