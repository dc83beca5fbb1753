/*
 * Drives the server and role selection screen. Awake subscribes handlers to the Client singleton's
 * events, and OnDestroy removes the same set. OnEnable hides the server buttons, notice and extra
 * buttons, refreshes the roles and may rebuild the server choice. SelectSever fills slot 0 with
 * the last or best server and slot 1 with another new server or a notice, then positions them.
 * Choosing a server saves it and reconnects to its address. Choosing a role sets the avatar and
 * the start or continue button, from which enter and delete messages are sent.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;
using System;
using System.Collections;
public class LoginUIController:MonoBehaviour
{
	/// <summary>
	/// Server view instance created by OnOpenServerView; destroyed when currentServer runs or login
	/// succeeds.
	/// </summary>
	private GameObject m_serverUIPrefeb;

	/// <summary>
	/// Slot 0 holds the last or chosen server and slot 1 a second server; code indexes both, so the
	/// array needs at least two entries.
	/// </summary>
	public UIRadioButton[] serverlist;
	public UIImageButton moreServer;

	public GameObject serverListPrefeb;
	public float serverListSpace;
	
	/// <summary>
	/// Role slots; roles beyond the array length are not shown, and the first free slot becomes the
	/// create-role entry.
	/// </summary>
	public RoleListNode[] roleList;
	public GameObject startGame,goonGame;

	/// <summary>
	/// Role picked last through OnChooseRole; null until a pick, and cleared on every role list
	/// refresh.
	/// </summary>
	private PBRoleSummary oldRole;

	public string[] roleAvatar;
	public UITexture avatar;
	
	/// <summary>
	/// LoginPrefab instance created by OnOldLogin; destroyed on disable, login success or bind
	/// success.
	/// </summary>
	private GameObject Login;

   
	public UIImageButton delRole;
	public UIImageButton accountLoginBtn;

	public UILabel version;

    public UISlider progressbar;
    public TishiCentreUIController TipsCentre;

    public GameObject BtnExit;
    public GameObject backwall;
	
	private bool m_NoneLastServerID;
	/// <summary>
	/// ID of the last chosen server, loaded from the lastServerID pref; 0 is treated as no last
	/// server, and checkServer skips this ID when looking for other servers.
	/// </summary>
	private int mLastServer;
    public GameObject serverNotice;
    public UILabel noticeLbl;
    /// <summary>
    /// Set only by OnSetExitBtnState, and reapplied to the exit button on every OnEnable.
    /// </summary>
    private bool mIsExitBtnVisible;
    private ServerlistAnalyse mList;
    /// <summary>
    /// Server shown as selected; -1 before any choice, compared with mLastServer to decide whether
    /// slot 0 must be chosen again.
    /// </summary>
    private int mCurrentServerID = -1;

    void Awake()
    {        
        // ReleaseServerBtn shares OnDisconnect, and AccountLogin drives both the account and
        // delete buttons. OnDestroy must mirror each line, or the singleton's delegates keep
        // referencing this destroyed component.
        Singleton<Client>.Instance.NetDisconnect += OnDisconnect;
        Singleton<Client>.Instance.ReleaseServerBtn += OnDisconnect;
        Singleton<Client>.Instance.ServerError += OnServerError;       
        Singleton<Client>.Instance.Login += OnOldLogin;
        Singleton<Client>.Instance.AccountLogin += OnSetAccountLogin;
		Singleton<Client>.Instance.AccountLogin += OnSetDelRoleBtn;
        Singleton<Client>.Instance.LoginSuccess += OnLoginSuccess;
        Singleton<Client>.Instance.TipsCentreStart += OnTipsCentreStart;
        Singleton<Client>.Instance.TipsCentreEnd += OnTipsCentreEnd;
        Singleton<Client>.Instance.LoginClose += OnCloseLogin;
        Singleton<Client>.Instance.BindSuccess += OnBindSuccess;
        Singleton<Client>.Instance.EnterResp += OnEnterGame;
    }

    void Start()
    {
        delRole.enable = false;        
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.NetDisconnect -= OnDisconnect;
        Singleton<Client>.Instance.ReleaseServerBtn -= OnDisconnect;
        Singleton<Client>.Instance.ServerError -= OnServerError;        
        Singleton<Client>.Instance.Login -= OnOldLogin;
        Singleton<Client>.Instance.AccountLogin -= OnSetAccountLogin;
		Singleton<Client>.Instance.AccountLogin -= OnSetDelRoleBtn;
        Singleton<Client>.Instance.LoginSuccess -= OnLoginSuccess;
        Singleton<Client>.Instance.TipsCentreStart -= OnTipsCentreStart;
        Singleton<Client>.Instance.TipsCentreEnd -= OnTipsCentreEnd;
        Singleton<Client>.Instance.LoginClose -= OnCloseLogin;
        Singleton<Client>.Instance.BindSuccess -= OnBindSuccess;
        Singleton<Client>.Instance.EnterResp -= OnEnterGame;
    }

    void OnServerError(int errorcode)
    {
        // Only -202 is handled, the same way as a disconnect; other codes are ignored here.
        if (errorcode == -202)
        {
            OnDisconnect();
            return;
        }

    }

    void OnEnterGame()
    {
        // Reports entering the game with the saved server ID, which PlayerPrefs returns as 0 if
        // none was stored.
        Singleton<PlatformCall>.Instance.Call("U3dEnterGame",PlayerPrefs.GetInt("lastServerID").ToString());
    }

    void OnEnable()
    {
    	// Without the key, mLastServer keeps its previous value, which is 0 on the first enable.
    	if (PlayerPrefs.HasKey("lastServerID"))
    	{
    		mLastServer = PlayerPrefs.GetInt("lastServerID");
    	}
    	foreach(UIRadioButton serverbtn in serverlist)
        {    
            serverbtn.gameObject.SetActiveRecursively(false);                                                    
        }

        serverNotice.gameObject.SetActiveRecursively(false);

        moreServer.gameObject.SetActiveRecursively(false);

        accountLoginBtn.gameObject.SetActiveRecursively(false);

    	// Subscribed on each enable and removed in OnDisable, unlike the events hooked in Awake.
    	Singleton<Client>.Instance.RoleListUpdate += OnRoleListUpdate;
    	SwithUIForUpdate(false);
        // Passing false also sends the U3dCreateRole platform call.
        OnRoleListUpdate(false);
        CheckStateIfBack();

        // mIsExitBtnVisible stays false until OnSetExitBtnState has run.
        BtnExit.SetActiveRecursively(mIsExitBtnVisible);
    }

    private void OnSetExitBtnState()
    {
        // Types 1 and 2 hide the exit button on every platform; types 20 and 15 hide it only on
        // iPhone.
        if (GameDefine.PingTaiType == 1 || GameDefine.PingTaiType == 2)
        {
            mIsExitBtnVisible = false;
        }
        else if(GameDefine.PingTaiType == 20 && Application.platform == RuntimePlatform.IPhonePlayer
            || GameDefine.PingTaiType == 15 && Application.platform == RuntimePlatform.IPhonePlayer)
        {            
            mIsExitBtnVisible = false;
        }
        else
        {
            mIsExitBtnVisible = true;
        }

        BtnExit.SetActiveRecursively(mIsExitBtnVisible);

        // The exit button opens a confirm box under the object named Main; OK disconnects and
        // quits.
        Button.SetDelegateToButton(BtnExit, () =>
            {
                MessageBox msgBox = new MessageBox();
                msgBox.Show(Singleton<InnerLocalization>.Instance.GetLocalizationText("ExitGameInfo", string.Empty), GameObject.Find("Main"),
                    OnMessageBoxClickOK, null, Singleton<InnerLocalization>.Instance.GetLocalizationText("OK", string.Empty),
                    Singleton<InnerLocalization>.Instance.GetLocalizationText("Cancel", string.Empty));
            });

    }   

    private void OnMessageBoxClickOK()
    {
        Client.NetWork.DisConnect();
        StartCoroutine("ExitGame");
    }    

    IEnumerator ExitGame()
    {
        // Waits 0.1 s after disconnecting before quitting.
        yield return new WaitForSeconds(0.1f);
        Application.Quit();
    }


    void OnSetAccountLogin(bool bo)
    {
		// The button is shown and its enable state set, then hidden again if
		// GameDefine.LoinInBtnLabel is empty, so bo only matters when a label exists.
		accountLoginBtn.gameObject.SetActiveRecursively(true);
        accountLoginBtn.enable = bo;
                
		if (string.IsNullOrEmpty(GameDefine.LoinInBtnLabel))
		{
			accountLoginBtn.gameObject.SetActiveRecursively(false);
		}
    }

    void OnSetDelRoleBtn(bool bo)
    {
		delRole.enable = bo;
    }
    
    void CheckStateIfBack()
    {
        // When ClientInitController has a bundle manager, the server choice is rebuilt from mList,
        // or from the client's stored result if mList is null; with neither, nothing happens.
        if ((ClientInitController.bundleManager!=null))
        {
            Debug.Log("exit game");

            if (mList == null)            
            {                              
                mList = Singleton<Client>.Instance.ServerlistResult;
                if (mList == null)
                    return;                
            }
            SelectSever(mList);           
        }        
    }

    public ServerlistAnalyse getServerList()
    {
        return mList;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RoleListUpdate -= OnRoleListUpdate;
        if (Login != null)
        {
            Destroy(Login);                       
        }
    }        

    void ResetRoleListNodeData()
    {
        startGame.SetActiveRecursively(false);
        goonGame.SetActiveRecursively(false);
        avatar.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < roleList.Length; i++)
        {
			// Resets each node to an empty name, occupation 4 and level 0, the same occupation the
			// create-role entry uses.
			roleList[i].SetData(string.Empty, 4, 0);
			roleList[i].SendMessage("OnReset",SendMessageOptions.DontRequireReceiver);
			UIRadioButton roleButton = roleList[i].gameObject.GetComponent<UIRadioButton>();
			roleButton.ClickForbidOnDataEmpty = true;
            roleButton.user_data = null;
            roleButton.user_data_recvs = null;
        }
    }

    /// <summary>
    /// Expects a ServerlistAnalyse, since any other object throws on the cast; hides the centre tip
    /// before filling the server buttons.
    /// </summary>
    void SetUIOpenData(object data)
    {
        TipsCentre.DisplayEnd();

        mList = (ServerlistAnalyse)data;        
        SelectSever(mList);
    }

    void SwithUIForUpdate(bool bUpdate)
    {
		// The progress bar's parent holds the update UI, so its whole tree is toggled together
		// with the back wall.
		progressbar.gameObject.transform.parent.gameObject.SetActiveRecursively(bUpdate);
        backwall.SetActiveRecursively(bUpdate);
    }

    void SelectSever(ServerlistAnalyse list)
    {
        int index = list.serverList.Count;

        // An empty list leaves the server buttons as they are.
        if (index == 0)
        {
            return;
        }

        // With one server, OneServer shows it as a button, or as a notice if its is_new is 2.
        if (index == 1)
        {
            ServerNode node = (ServerNode)list.serverList[0];            
            OneServer(node);                      
        }
        else if (index > 1)
        {
            SwithUIForUpdate(false);            
            // The account button is disabled first and enabled again only if the last server is
            // still in the list; e.g. with lastServerID 7 and a node whose server_ID is 7, that
            // node fills slot 0.
            OnSetAccountLogin(false);

            if (mLastServer != 0)
            {
                for (int j = 0; j < index; j++)
                {
                    ServerNode temppServerNode = (ServerNode)list.serverList[j];
                    if (temppServerNode.server_ID == mLastServer)
                    {
                        OnSetAccountLogin(true);
                        InitServerBtnOne(temppServerNode);
                        break;
                    }
                }    
            }  
           
            
            // If there is no last server, or it was not found, slot 0 falls back to the first new
            // (is_new 0) server, then the first suggested (1) server, other than the last one;
            // notice (2) nodes go to the notice label instead.
            if (mLastServer == 0 || (!serverlist[0].gameObject.active))
            {
                serverNew(mList, 0, false);
                if (serverlist[0].gameObject.active)
                {
                    // Slot 0 was set up by initServerButton with OnChooseServer as its message
                    // name and this object as receiver.
                    serverlist[0].SendMessage("OnChooseButton",SendMessageOptions.DontRequireReceiver);
                }
            }
            isHaveNewServer();
        }                                       
    }

    void isHaveNewServer()
    {
        // Slot 1 is only filled when the list holds two or more servers.
        int index = mList.serverList.Count;

        if (index > 1)
        {
            moreServer.gameObject.SetActiveRecursively(true);
            // With bNotic true, slot 1 takes only a new server, or otherwise a notice is shown;
            // suggested servers are never used for slot 1.
            serverNew(mList, 1, true);
            if (serverlist[1].gameObject.active)
            {
                int tempId = mLastServer;
                int tempeTwoId = ((ServerNode)(serverlist[1].user_data)).server_ID;

                if (tempId == tempeTwoId)
                {                    
                    serverlist[1].gameObject.SetActiveRecursively(false); 
                }
            }
            
            locationChange();        
        }
    }

    void InitServerBtnOne(ServerNode node)
    {
        serverlist[0].gameObject.SetActiveRecursively(true);        
        initServerButton(0, node);

        // If the shown server is already current, only the account button is enabled; otherwise
        // slot 0 is chosen and its ID recorded.
        if (mCurrentServerID == mLastServer)
        {            
            OnSetAccountLogin(true);                
        }

        if (mCurrentServerID != mLastServer)
        {
            serverlist[0].SendMessage("OnChooseButton",SendMessageOptions.DontRequireReceiver);           
            mCurrentServerID = node.server_ID;
        }      
    }

    void OneServer(ServerNode node)
    {
        // is_new 2 shows the node as a notice at the origin instead of as a button.
        if (ServerActivated(node) == 2)
        {
            InitNotice(node);
            serverNotice.transform.localPosition = Vector3.zero;
        }
        else
        {
            InitServerBtnOne(node);            
        }
    }

    void InitNotice(ServerNode node)
    {
        serverNotice.gameObject.SetActiveRecursively(true);
        noticeLbl.text = serverText(node);
    }

    /// <summary>
    /// Appends the localized ServerNew text for nodes with is_new 0; any other value returns the
    /// bare name.
    /// </summary>
    public string isnew(ServerNode node)
    {		
        if (node.is_new == 0)
        {
            return node.server_name + Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerNew", string.Empty);
		}
        else
        {
			return node.server_name;
		}		
	}

    public string ServerNotice(int month, int day, int hour)
    {
        // The localized AdvanceNotice template gets month, day and hour as placeholders 0, 1 and
        // 2.
        string txt = Singleton<InnerLocalization>.Instance.GetLocalizationText("AdvanceNotice", string.Empty);        
        string ColumnTxt = string.Format(txt, month, day, hour);
        if (!string.IsNullOrEmpty(ColumnTxt))
        {
            return ColumnTxt;
        }
        else
            return string.Empty;
    }

    void locationChange()
    {
        // Rows are 80 units apart: slot 0 sits at 0, the visible one of slot 1 or the notice at
        // -80, and the more-servers button below them.
        Vector3 pos0 = new Vector3(0, 0, 0);
        Vector3 pos1 = new Vector3(0, -80f, 0);
        Vector3 pos2 = new Vector3(0, -160f, 0);

        // With slot 0 hidden, only the notice is moved to the top row.
        if ((!serverlist[0].gameObject.active))
        {            
            serverNotice.transform.localPosition = pos0;
            return;
        }

        // A visible slot 1 takes the second row and hides the notice, so the two never show
        // together.
        if (serverlist[1].gameObject.active)
        {            
            serverNotice.gameObject.SetActiveRecursively(false);
            serverlist[1].transform.localPosition = pos1;
            moreServer.transform.localPosition = pos2;
        }
        else if (serverNotice.gameObject.active)
        {
            serverNotice.transform.localPosition = pos1;
            moreServer.transform.localPosition = pos2;
        }
        else
        {
            moreServer.transform.localPosition = pos1;
        }
    }

    void serverNew(ServerlistAnalyse list, int serverBtnIndex, bool bNotic)
    {
        // Each checkServer call scans the whole list again; -1 means no match.
        int newServer = checkServer(0);
        int suggest = checkServer(1);
        int Notic = checkServer(2);

        if (newServer != -1)
        {            
            initNewServer(serverBtnIndex, (ServerNode)list.serverList[newServer]);
        }
        else if (bNotic)
        {
            if (Notic != -1)
            {
                InitNotice((ServerNode)list.serverList[Notic]);
            }
        }
        else if (suggest != -1)
        {            
            initNewServer(serverBtnIndex, (ServerNode)list.serverList[suggest]);
        }
        else if (Notic != -1)
        {
            InitNotice((ServerNode)list.serverList[Notic]);
        }
    }

    /// <summary>
    /// Finds the first index for each is_new value 0, 1 and 2, skipping the last server, then
    /// returns the one asked for; other types return the new-server index. E.g. is_new values
    /// [1,0,0] with no server matching mLastServer give 1 for type 0 and 0 for type 1.
    /// </summary>
    int checkServer(int type)
    {
        int nNewServer = -1;
        int nSuggest = -1;
        int nNotic = -1;
        for (int i = 0; i < mList.serverList.Count; ++i)
        {
            ServerNode node = (ServerNode)mList.serverList[i];
            
            if (node.is_new == 0)
            {                
                if (node.server_ID != mLastServer)
                {
                    if (nNewServer != -1)
                    {
                        continue;
                    }
                    nNewServer = i;
                }
            }
            else if (node.is_new == 1)
            {                
                if (node.server_ID != mLastServer)
                {
                    if (nSuggest != -1)
                    {
                        continue;
                    }
                    nSuggest = i;
                }
            }
            else if (node.is_new == 2)
            {
                if (node.server_ID != mLastServer)
                {
                    if (nNotic != -1)
                    {
                        continue;
                    }
                    nNotic = i;
                }
            }
        }
        switch (type)
        {
            case 0:
                return nNewServer;
            case 1:
                return nSuggest;
            case 2:
                return nNotic;
            default:
                return nNewServer;
        }
       
    }

    void initNewServer(int index, ServerNode node)
    {
		serverlist[index].gameObject.SetActiveRecursively(true);
		initServerButton(index, node);		
    }

    public void currentServer(ServerNode node)
    {
        // mLastServer is updated before isHaveNewServer, so slot 1 excludes this server.
        mLastServer = node.server_ID;
        initServerButton(0,node);
        serverlist[0].SendMessage("OnChooseButton",SendMessageOptions.DontRequireReceiver);
        isHaveNewServer();
		if (m_serverUIPrefeb != null)
		{
			Destroy(m_serverUIPrefeb);
		}
    }

	void initServerButton(int index,ServerNode node)
	{
		serverlist[index].gameObject.SetActiveRecursively(true);
		// Only slot 0 starts checked; every other slot starts unchecked.
		serverlist[index].check = false;
		serverlist[index].user_data = null;
		serverlist[index].user_data_recvs = null;
		if (index == 0) 
		{
			serverlist[index].check = true;
		}
		string txtserver = serverText(node);
		serverlist[index].GetComponentInChildren<UILabel>().text = txtserver;
		serverlist[index].user_data = node;
		serverlist[index].user_data_recvs = new GameObject[1];
		serverlist[index].user_data_recvs[0] = gameObject;
		serverlist[index].user_data_send_name = "OnChooseServer";
	}

    public string serverText(ServerNode node)
    {
        if (node.is_new == 0)
        {
            return node.server_name + Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerNew", string.Empty);
        }
        else
        {
            return node.server_name;
        }
        
    }

    /// <summary>
    /// is_new doubles as the activation state; 2 is the notice case checked by OneServer.
    /// </summary>
    public int ServerActivated(ServerNode node)
    {
        return node.is_new;
    }

    void UnSelectServer()
    {
    }

    void StartDownloadUpdate()
    {

    }

    public void OnDisconnect()
    {
        // Clears the roles, delete button and account button and unchecks every server slot, while
        // the server buttons stay visible.
        ResetRoleListNodeData();
        UnSelectServer();
        if (delRole.enable)
        {
            delRole.enable = false;
        }

        if (accountLoginBtn.enable)
        {
            OnSetAccountLogin(false);
        }

        UnSelectSevers();
    }

    void DoAutoConnect()
    {
        // Drops the current connection and clears the roles before connecting to the address set
        // by OnChooseServer.
        Client.NetWork.DisConnect();
        ResetRoleListNodeData();
        Client.NetWork.Connect(CIpConfig.Ip, CIpConfig.Port);
    }

    public void OnChooseServer(object data)
    {
        ServerNode node = (ServerNode)data;
        goonGame.SetActiveRecursively(false);
        delRole.enable = false;
        OnSetAccountLogin(false);

        mCurrentServerID = node.server_ID;
        mLastServer = node.server_ID;
        // Saved before connecting, so lastServerID is read back on the next OnEnable even if the
        // connect fails.
        PlayerPrefs.SetInt("lastServerID", node.server_ID);
        PlayerPrefsEx.SetString("lastServerName", node.server_name);
        PlayerPrefs.Save();
        char[] split1 = { ':' };
        // serverIp must have the form "host:port", e.g. "host:9000" gives port 9000; any other
        // shape saves the choice but does not reconnect.
        string[] tmp = node.serverIp.Split(split1, StringSplitOptions.RemoveEmptyEntries);
        if (tmp.Length == 2)
        {
            CIpConfig.Ip = tmp[0];
            CIpConfig.Port = Convert.ToUInt16(tmp[1]);

            DoAutoConnect();
        }
    }   

    void OnOpenServerView()
    {
        if (m_serverUIPrefeb == null)
        {
            // Only one server view exists at a time; it is placed at z -9.
            GameObject serverUI = Resources.Load("Prefab/UI/ServerViewUI") as GameObject;
            m_serverUIPrefeb = NGUITools.AddChild(gameObject, serverUI);            
            Vector3 po = m_serverUIPrefeb.transform.localPosition;
            m_serverUIPrefeb.transform.localPosition = new Vector3(po.x, po.y, -9f);            
        }

    }

    void OnRoleListUpdate(bool init)
    {
        ResetRoleListNodeData();
        oldRole = null;
        // Roles fill the slots in order; the first slot past the last role becomes a create-role
        // entry with occupation 4 and no name, which OnChooseRole treats as starting a new role.
        List<PBRoleSummary> list = Client.RoleList;
        if (list != null)
        {
            int index = 0;
            for (; index < list.Count && index < roleList.Length; index++)
            {
                // Roles beyond the number of nodes are not shown.
                roleList[index].SetData(list[index].role_name, list[index].occupation, list[index].level);
                UIRadioButton roleButton = roleList[index].gameObject.GetComponent<UIRadioButton>();
                roleButton.ClickForbidOnDataEmpty = true;
                roleButton.user_data_recvs = new GameObject[1];
                roleButton.user_data_recvs[0] = gameObject;
                roleButton.user_data = list[index];
                roleButton.user_data_send_name = "OnChooseRole";
            }
            if (index < roleList.Length)
            {
                UIRadioButton roleButton = roleList[index].gameObject.GetComponent<UIRadioButton>();
                roleButton.ClickForbidOnDataEmpty = true;
                roleButton.user_data_recvs = new GameObject[1];
                roleButton.user_data_recvs[0] = gameObject;
                PBRoleSummary tmp = new PBRoleSummary();
                tmp.occupation = 4;
                roleButton.user_data = tmp;
                roleButton.user_data_send_name = "OnChooseRole";
            }
            // Chooses the last filled role, clamped to the slot range; e.g. 2 roles in 4 slots
            // choose slot 1, 5 roles choose slot 3, and an empty list chooses slot 0, the create
            // entry.
            roleList[Math.Max(0, Math.Min(roleList.Length - 1, list.Count - 1))].SendMessage("OnChooseButton",SendMessageOptions.DontRequireReceiver);
        }       

        if (!init)
        {
            // Only refreshes that are not init send U3dCreateRole with the saved server ID.
            Singleton<PlatformCall>.Instance.Call("U3dCreateRole", PlayerPrefs.GetInt("lastServerID").ToString());
        }
    }

    void OnChooseRole(object data)
    {
        avatar.gameObject.SetActiveRecursively(true);
        oldRole = (PBRoleSummary)data;
        // An empty role name marks the create-role entry, so start is shown and delete disabled; a
        // named role shows continue and allows deletion.
        if (string.IsNullOrEmpty(oldRole.role_name))
        {
            startGame.SetActiveRecursively(true);
            goonGame.SetActiveRecursively(false);
            delRole.enable = false;
        }
        else
        {
            startGame.SetActiveRecursively(false);
            goonGame.SetActiveRecursively(true);
            delRole.enable = true;
        }
	    // Unloads the previous avatar texture and copies the material before loading this
	    // occupation's texture; e.g. occupation 4 loads role4.
	    if(avatar.mainTexture!=null){Resources.UnloadAsset(avatar.mainTexture);}
        Material mat = Resources.Load("Material/BattleMap") as Material; avatar.depth = 1;
        avatar.material = new Material(mat);
        avatar.material.mainTexture = Resources.Load("Textures/role/roleChoose/role" + oldRole.occupation.ToString()) as Texture2D;
    }
	
	
    void OnContinue()
    {
        // Does nothing until a role has been chosen.
        if (oldRole != null)
        {
            CClientSendMessage.SendEnter(oldRole.role_id);
        }
    }

    void OnDelRole()
    {
        if (oldRole != null)
        {
            PBRoleSummary role = oldRole;
            MessageBox msgBox = new MessageBox();
            msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_314), role.role_name), gameObject,
                () =>
                {
                    // The confirm lambda deletes the role shown in the box, even if another is
                    // chosen meanwhile.
                    CClientSendMessage.SendDeleteRole(role.role_id);
                }
                , null);
        }        
    }

    void OnOldLogin()
    {
        // These platform types, or GameDefine.IsAppstore(), get a single in-game login prefab
        // moved down 30 units and to z -10; all others open the platform user center.
        if (GameDefine.PingTaiType == 0 || GameDefine.PingTaiType == 5 || GameDefine.IsAppstore() || GameDefine.PingTaiType == 3 || GameDefine.PingTaiType == 17 || GameDefine.PingTaiType == 20)
        {
            if (Login == null)
            {
                GameObject login = Resources.Load("Prefab/UI/LoginPrefab") as GameObject;
                Login = NGUITools.AddChild(gameObject, login);
                Vector3 gp = Login.transform.localPosition;
                Login.transform.localPosition = new Vector3(gp.x, gp.y - 30, -10);                                
            }
        }
        else
        {            
            Singleton<PlatformCall>.Instance.Call("U3dUserCenter");                      
        }        
    }

    void OnLoginSuccess()
    {
        ResetRoleListNodeData();
        if (Login != null)
        {
            Destroy(Login);
        }
        if (m_serverUIPrefeb != null)
        {
            Destroy(m_serverUIPrefeb);
        }
        // A successful login enables deletion and, when a login button label is configured, shows
        // and enables the account button.
        delRole.enable = true;

		if (!string.IsNullOrEmpty(GameDefine.LoinInBtnLabel))
		{
			accountLoginBtn.gameObject.SetActiveRecursively(true);
			OnSetAccountLogin(true);
		}
    }

    public void ClearAll()
    {
        ResetRoleListNodeData();
        if (delRole.enable)
        {
            delRole.enable = false;
        }
        UnSelectSevers();
        // Also asks CreatePassport to clear its user.
        Singleton<CreatePassport>.Instance.OnClearUser();
    }

    public void UnSelectSevers()
    {
        // Only unchecks the buttons; they stay visible and keep their server data.
        foreach (UIRadioButton serverbtn in serverlist)
        {
            serverbtn.check = false;
        }
    }

    void OnBindSuccess()
    {
        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3051), 0);
        if (Login != null)
        {
            Destroy(Login);
        } 
    }

    void OnTipsCentreStart()
    {
        TipsCentre.gameObject.SetActiveRecursively(true);
        // Activates the tip and keeps it displayed until OnTipsCentreEnd calls DisplayEnd.
        TipsCentre.SetTextDisplayForEver(0, null, 0);
    }

    void OnTipsCentreEnd()
    {
        TipsCentre.DisplayEnd();
    }

    void OnCloseLogin()
    {
        // Closing the login resets this screen the same way a disconnect does.
        OnDisconnect();        
    }

}
