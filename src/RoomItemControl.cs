/*
 * Shows one PVE room row in a list and reports clicks to the handler given to DisplayItem.
 * DisplayItem copies the room's id, name, player count and state into the labels. It looks up the
 * scene through the PVEMoreControl that Awake finds on the "PVEMove" object, which supplies the
 * scene name and unlock level. GetSceneId returns the scene id stored by that lookup.
 */
using UnityEngine;
using net_protocol;

public class RoomItemControl : MonoBehaviour {

	public delegate void DHandler(RoomItemControl cRoomItem);
	
	//房间ID
	public UILabel UIID;
	
	//房间名
	public UILabel UIName;
	
	//副本名
	public UILabel UIFubenName;

	//房间状态
	public UILabel UIStatus;
	
	//人数
	public UILabel UINum;
	
	//限制
	public UISprite UILimit;
	
	//选中
	public UISprite UISelected;
	
	//------------------------------------------
	//总人数
	public int TotalNum;
	//当前数
	public int Num;
	//等级限制
	public int SceneLevel;

	//-------------------------------------------
	//副本控件
	private string m_sSceneName;
	private PVEMoreControl cPveMore;
	private int m_iSceneId = 0;
	private DHandler m_dOnClickHandler;
	// Use this for initialization
	void Awake () {
		cPveMore = GameObject.Find("PVEMove").GetComponent<PVEMoreControl>();
	}
	void OnDestroy()
	{
		cPveMore = null;
	}
	// Update is called once per frame
	void Update () {
	}
	
	//-------------- 数据控制 ------------
	public void DisplayItem( PBPveRoom room, DHandler onClickHandler)
	{
		if (room != null)
		{
			m_dOnClickHandler = onClickHandler;
			Visible = true;
			Selected = false;
			UIID.text = room.id.ToString();
			UIName.text = room.name;
			//显示副本名
			if (room.secen_id > 0 && cPveMore != null)
			{
				// When the lookup returns null, the scene fields keep the values from an earlier
				// call, and the label shows that earlier name.
				ModelGameScene sc = cPveMore.GetMGameScene(room.secen_id);
				if (sc != null)
				{
					m_iSceneId = room.secen_id;
					m_sSceneName = sc.SceneName;
					SceneLevel = sc.UnLockLevel;
				}
				UIFubenName.text = m_sSceneName;
			}
			TotalNum = room.size;
			Num = room.playerCount;
			UINum.text = Num.ToString() + "/" + TotalNum.ToString();
			// A full room, such as 4/4, shows a text in place of the count.
			if (Num == TotalNum)
			{
				UINum.text = CDataMgr.GetText(EClientText.E_CT_4019);
			}
			SetStatus(room.state);
			if (Client.ClientRole != null && Client.ClientRole.level < SceneLevel)
			{
				UILimit.gameObject.SetActiveRecursively(false);
			}
		}
	}

	
	
	
	//------------------ Visible and selected actions ----------------
	public bool Selected
	{
		// Reports unselected when no selection sprite is assigned.
		get
		{
			if (UISelected != null)
			{
				return UISelected.gameObject.active;
			}
			return false;
		}
		set
		{
			if (UISelected != null)
			{
				UISelected.gameObject.SetActiveRecursively(value);
			}
		}
	}
	
	//得到房间场景ID
	public int GetSceneId()
	{
		return m_iSceneId;
	}
	/// <summary>
	/// Statuses other than 1 and 5 leave the label unchanged.
	/// </summary>
	public void SetStatus(int status)
	{
		//1.准备中  5.游戏中
		if (status == 5)
		{
			UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4109);
		}
		else if (status == 1)
		{
			UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4018);
		}
	}

	/// <summary>
	/// Does nothing until DisplayItem has stored a handler.
	/// </summary>
	private void OnClick()
	{
		if (m_dOnClickHandler != null)
		{
			m_dOnClickHandler(this);
		}
	}
	//-----------------------------------------------
	//be visible
	public bool Visible
	{
		get
		{
			return this.gameObject.active;
		}
		set
		{
			this.gameObject.SetActiveRecursively(value);
		}
	}

}
