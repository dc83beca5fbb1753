/*
 * PlayerBasicInfoForShow carries the text shown for one player. FrinedsUIController builds the
 * scrolling friend list: Start hides the pop-ups and requests the list from the server, and while
 * enabled it rebuilds whenever Client raises RefreshFriendData. A rebuild clears the old rows,
 * sorts the shared list and creates one prefab row per friend, stacked downward. setchooseFrame
 * places the selection frame on a clicked row and shows, moves or toggles the pop-up menu beside
 * it.
 */
using UnityEngine;
using net_protocol;


public class PlayerBasicInfoForShow
{
	public string Name;
	public string Zhiye;
	public string Dengji;
	public string Qishituan;
	public bool online;
	public PlayerBasicInfoForShow()
	{
	}
	public void SetData(string name,string zhiye,string dengji,string qishituan,bool Online)
	{
		Name = name;
		Zhiye = zhiye;
		Dengji = dengji;
		Qishituan = qishituan;
		online = Online;
	}
}

public class FrinedsUIController : MonoBehaviour {
    public GameObject m_FriendInfoPrefab;
    public GameObject chooseFrame;
	public GameObject chatNodeParent;
    public GameObject SmallMenuWhenClick;
    public GameObject InputNameBox;
	public float ItemHeight;
	public float moveStartOffset = 40;
	public float chooseFrameOffsety = 10;
	public float smallWindowHeight = 150;
	
	/// <summary>
	/// Counts the rows placed since the last clear. It sets each new row's y position and its
	/// index.
	/// </summary>
	private int currentNodeCount = 0;
	
	private float SmallMenuoffsetx = 10;
	private long  mCurrentRoleID = -1;
	
	/// <summary>
	/// Index of the last row clicked. It starts at -100 so that the first click never matches a row
	/// index.
	/// </summary>
	private int mLastIndex = -100;
	
	
	// Use this for initialization
	void Start () 
    {
		SmallMenuWhenClick.SetActiveRecursively(false);
		InputNameBox.SetActiveRecursively(false);
		chooseFrame.SetActiveRecursively(false);
		CClientSendMessage.SendGetFriendList();
	}
	

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled list does not rebuild.
		// The immediate refresh shows the data held at enable time.
		Singleton<Client>.Instance.RefreshFriendData+=RefreshFriendDataAndSort;
		RefreshFriendDataAndSort();
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.RefreshFriendData-= RefreshFriendDataAndSort;
	}
	
	void SortFriendList()
	{
		//按照等级排序,暂时想实现 在线的按照等级从高到低排序，不在线的按照等级从高到低排序的功能
		Client.FriendList.SortFriendList();
	}

	
	void pushDataInFriendInfoList()
   {
		
		if(Client.FriendList.Friends.friends.Count == 0)
		{
			chooseFrame.SetActiveRecursively(false);
			return;
		}
		
		chooseFrame.SetActiveRecursively(true);
		foreach(PBFriend currentInfo in Client.FriendList.Friends.friends)
		{
            GameObject currentPrefab = (GameObject)GameObject.Instantiate(m_FriendInfoPrefab);
			currentPrefab.transform.parent = chatNodeParent.transform;
			
			
			
			Vector3 tempPrefabScale = currentPrefab.transform.localScale;
			tempPrefabScale.Set(1f,1f,1f);
			currentPrefab.transform.localScale = tempPrefabScale;
			
         	// Rows stack downward. With moveStartOffset 40 and ItemHeight 50, rows 0, 1 and 2 sit
         	// at y 40, -10 and -60.
         	currentPrefab.transform.localPosition = new Vector3(0,moveStartOffset-currentNodeCount*ItemHeight,0);
			
			UIDragObject temp = currentPrefab.GetComponentInChildren<UIDragObject>();
			// Dragging any row moves the shared parent, so the whole list scrolls together.
			temp.target = chatNodeParent.transform;
			
			DisSmallWindow disSmallWindow = currentPrefab.AddComponent<DisSmallWindow>();
			disSmallWindow.smallwindow = SmallMenuWhenClick;
			
			FriendInfoController friendInfo =  currentPrefab.GetComponentInChildren<FriendInfoController>();
			friendInfo.FriendMainUI = this;
			friendInfo.SetData(currentInfo.roleId,currentInfo.role_name,currentInfo.occupation,currentInfo.gang_name,currentInfo.level,currentInfo.is_online);
			friendInfo.mIndexInList = currentNodeCount;
			friendInfo.GetComponent<DisSmallWindow>().smallwindow = SmallMenuWhenClick;
			currentNodeCount++;
		}
		// After a rebuild, the frame goes back to row 0, chooseFrameOffsety above it.
		chooseFrame.transform.localPosition = new Vector3(0,moveStartOffset+chooseFrameOffsety,0); 
		
	}
	
	public void setchooseFrame(int index,bool ifShowSmallWindow)
	{
		// Uses the same row formula plus the frame offset. For example, index 2 with offsets 40
		// and 10 and ItemHeight 50 gives y -50.
		float y = moveStartOffset - ItemHeight * index + chooseFrameOffsety;
		
		if(chooseFrame.active == false)
			chooseFrame.SetActiveRecursively(true);
		
		chooseFrame.transform.localPosition = new Vector3(0,y,0); 
		// Clicking a different row opens the menu and slides it beside that row, adjusted by the
		// list's scroll position and centred using half of smallWindowHeight. Clicking the same
		// row again toggles the menu.
		if(mLastIndex != index)
		{
			SetTheSmallTrue();
			TweenPosition t = TweenPosition.Begin(SmallMenuWhenClick.gameObject, 0.15f, new Vector3(SmallMenuoffsetx,y+chatNodeParent.transform.localPosition.y-smallWindowHeight/2.0f,-9));
			t.method = UITweener.Method.EaseOut;
		}
		else
		{
			if(!SmallMenuWhenClick.active)
			{
				SetTheSmallTrue();
			}
			else
			{
				SmallMenuWhenClick.SetActiveRecursively(false);
			}
		}
		mLastIndex = index;
	}
	
	public void setCurRoleInfo(long id)
	{
		mCurrentRoleID = id;
	}
	
	public void OnFriendBroadCast()
	{
		Debug.Log("*******recieve have Frmove a broadcast");
		ClearFriendInfos();
		pushDataInFriendInfoList();
		

	}
	
	public void RefreshFriendDataAndSort()
	{
		ClearFriendInfos();
		SortFriendList();
		pushDataInFriendInfoList();
	}
	
	private void ClearFriendInfos()
	{
		int childcount = chatNodeParent.transform.GetChildCount();
		// Child 0 is kept and every later child is destroyed. Destroy is deferred to the end of
		// the frame, so children keep their indices while the loop runs.
		if(childcount > 1)
		{
			for(int i = 1;i < childcount;i++)
			{
				GameObject.Destroy(chatNodeParent.transform.GetChild(i).gameObject);
			}
		}
		currentNodeCount = 0;
	}
	
	
	private void OpenTheInputUI( )
	{
		if(SmallMenuWhenClick != null && SmallMenuWhenClick.active == true)
		{
			SmallMenuWhenClick.SetActiveRecursively(false);
		}
		Client.DoUINodeShow("Playerdetial",false);
	}
	
	private void SetTheSmallTrue()
	{
		if (SmallMenuWhenClick.transform.childCount == 0)
		{
		    SmallMenuWhenClick.SetActiveRecursively(false);
		    SmallMenuWhenClick.SetActiveRecursively(true);
		}
		else
		{
		    SmallMenuWhenClick.SetActiveRecursively(true);
		}
		// The selected role id is sent to the menu's first child, where
		// SmallMenuControler.OnGetPlayerID stores it. DontRequireReceiver keeps a missing handler
		// silent.
		SmallMenuWhenClick.transform.GetChild(0).SendMessage("OnGetPlayerID",mCurrentRoleID,SendMessageOptions.DontRequireReceiver);
	}
}
