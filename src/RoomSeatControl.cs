/*
 * Draws one seat of a room. Display takes a server seat: a closed or empty seat hides the player
 * widgets through DisplayPlayerOperate. An occupied seat shows the name, level, VIP, nobility, a
 * win count of 20, the master or ready mark and the portrait. DisplayCreater fills the seat from
 * the local role as room master. SetClose keeps Status and RoleId in step with the close marker,
 * and a click on a non-master seat goes back to the RoomControl through OnRoomSeatClose.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 房间座位状态
/// </summary>
public class ERoomSeatStatus
{
	//状态
	public const int E_UNREADY = 0;	//没有准备
	public const int E_READY = 1;	//已经准备
	public const int E_OPEN = 4;	//座位可用
	public const int E_CLOSE = 5;	//座位不可用
}

public class RoomSeatControl : MonoBehaviour {
	
	//座位关闭按钮
	public UISprite UIClose;
	//名称标签
	public UILabel UIName;
	//等级标签
	public UILabel UILevel;
	//贵族标签
	public UILabel UINobility;
	//胜利场数
	public UILabel UIWin;
	//VIP或者金卡标签
	public UILabel UIVip;
	//延迟时间
	public UILabel UIPing;
	//延迟时间
	public UILabel UIPingText;
	//默认图片
	public UISprite UIImg;
	//VIP或者金卡图片
	public UISprite UIVipImg;
	//准备图片
	public UISprite UIReadyImg;
	//房主图片
	public UISprite UIMasterImg;
	public UISprite UIKuangImg;
	//-----------------
	//玩家ID
	public long RoleId;
	//玩家状态
	public int Status;
	//部落0-2,职业3-6
	public string[] ImgNames;

	//-------------
	private RoomControl m_cRoom;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//-----------------------data--------------------
	public void Display(RoomControl croom, PBPveRoomSeat roomSeat)
	{
		m_cRoom = croom;
		if (roomSeat != null)
		{
			PlayerAttr proll = roomSeat.player;

			// The close marker appears only for E_CLOSE; an open seat with no player shows neither
			// the widgets nor the marker.
			if (roomSeat.status == ERoomSeatStatus.E_CLOSE || roomSeat.player == null)
			{
				//玩家名，等级，操作按钮都不显示
				DisplayPlayerOperate(croom, false, roomSeat.status == ERoomSeatStatus.E_CLOSE);
			}
			else
			{
				//显示玩家信息，操作按钮都显示
				DisplayPlayerOperate(croom, true, false);
				SetName(proll.name);
				SetLevel(proll.level);
				SetVipLevel(proll.vip);
				SetNobility(proll.prestige);
				SetWin(20);
				RoleId = proll.role_id;
				//准备或者房主图片都隐藏
				UIMasterImg.gameObject.SetActiveRecursively(false);
				UIReadyImg.gameObject.SetActiveRecursively(false);
				//状态
				Status = roomSeat.status;
				if (roomSeat.isMaster == 1)
				{
					UIMasterImg.gameObject.SetActiveRecursively(true);
				}
				else if (roomSeat.status == ERoomSeatStatus.E_READY)
				{
					UIReadyImg.gameObject.SetActiveRecursively(true);
				}

				SetImg(proll.occupation);
			}
		}
	}
	
	//显示房主，创建键值对时用此方法
	public void DisplayCreater(RoomControl croom)
	{
		m_cRoom = croom;
		//显示玩家信息
		DisplayPlayerOperate(croom, true, false);
		// Uses the local role and the VIP manager in place of server seat data.
		SetName(Client.ClientRole.name);
		SetLevel(Client.ClientRole.level);
		RoleId = Client.ClientRole.role_id;
		SetVipLevel(Client.VipMgr.Vip.Level);
		SetNobility(Client.ClientRole.prestige);
		SetWin(20);
		//准备或者房主图片都隐藏
		UIReadyImg.gameObject.SetActiveRecursively(false);
		UIMasterImg.gameObject.SetActiveRecursively(true);
		SetImg(Client.ClientRole.occupation);
	}
	//操作玩家相关UI
	//玩家名，等级,ping，贵族，头像VIP图片的,准备图片，房主图片的显示
	public void DisplayPlayerOperate(RoomControl croom, bool operate, bool bClose)
	{
		m_cRoom = croom;
		Visible = true;
		UIName.gameObject.SetActiveRecursively(operate);
		UILevel.gameObject.SetActiveRecursively(operate);
		UIPing.gameObject.SetActiveRecursively(operate);
		UINobility.gameObject.SetActiveRecursively(operate);
		UIWin.gameObject.SetActiveRecursively(operate);
		UIImg.gameObject.SetActiveRecursively(operate);
		UIVip.gameObject.SetActiveRecursively(operate);
		UIVipImg.gameObject.SetActiveRecursively(operate);
		
		UIReadyImg.gameObject.SetActiveRecursively(operate);
		UIMasterImg.gameObject.SetActiveRecursively(operate);
		UIKuangImg.gameObject.SetActiveRecursively(operate);
		SetClose(bClose);
	}
	//---------------
	//名称
	public void SetName(string name)
	{
		if (UIName != null)
		{
			UIName.text = name;
		}
	}
	//等级
	public void SetLevel(int level)
	{
		if (UILevel != null)
		{
			UILevel.text = "Lvl. " + level.ToString();
		}
	}
	//VIP等级
	public void SetVipLevel(int level)
	{
		if (UIVip != null)
		{
			// A nonzero level only sets the text and leaves widget visibility as
			// DisplayPlayerOperate set it; zero hides both the label and the image.
			if (level > 0)
			{
				UIVip.text = "V";
			}
			else
			{
				UIVip.gameObject.SetActiveRecursively(false);
				UIVipImg.gameObject.SetActiveRecursively(false);
			}
		}
	}
	//贵族
	public void SetNobility(int nobility)
	{
		if (UINobility != null)
		{
			UINobility.text = WDB_KnightField.GetKnight(nobility);
		}
	}
	//胜利场数
	public void SetWin(int win)
	{
		if (UIWin != null)
		{
			UIWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win.ToString();
		}
	}
	//图片设置
	public void SetImg(int profession)
	{
		// With four names, profession 4 or -1 leaves the sprite unchanged.
		if (ImgNames != null && ImgNames.Length > profession && profession >= 0 && UIImg != null)	//保证图片名数组有数据
		{
			UIImg.spriteName = ImgNames[profession];
		}
	}
	//关闭，可用
	public void SetClose(bool operate)
	{
		if (UIClose != null)
		{
			UIClose.gameObject.SetActiveRecursively(operate);
			Status = ERoomSeatStatus.E_CLOSE;
			
			if (operate == false)
			{
				Status = ERoomSeatStatus.E_OPEN;
			}
			else
			{
				RoleId = 0;
			}
		}
	}
	
	/// <summary>
	/// Seats that show the master mark ignore clicks. Other seats pass themselves to the
	/// RoomControl stored by the last Display call.
	/// </summary>
	void OnClick()
	{
		//房主的座位不能操作
		if (UIMasterImg != null && !UIMasterImg.gameObject.active)
		{
			m_cRoom.OnRoomSeatClose(this);
		}
	}
	//-------------------------------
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
