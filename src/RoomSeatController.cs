/*
 * Shows one seat of a room as empty, closed, or filled with a player's name, level, VIP mark,
 * nobility, win text, portrait and master or ready image, and reports clicks back to the
 * RoomController. DisplayPlayerOperate is the common reset: it toggles all player widgets together
 * and calls SetClose, which also sets Status and may clear RoleId, so callers set Status and
 * RoleId after it.
 */
using UnityEngine;

public class RoomSeatController : MonoBehaviour
{
    public int index;
    public UISprite UIClose;
    public UILabel UIName;
    public UILabel UILevel;
    public UILabel UINobility;
    public UILabel UIWin;
    public UILabel UIVip;
    public UILabel UIPing;
    public UILabel UIPingText;
    public UISprite UIImg;
    public UISprite UIVipImg;
    public UISprite UIReadyImg;
    public UISprite UIMasterImg;    
    public UISprite UIKuangImg;
    /// <summary>
    /// Role in the seat, 0 when emptied or closed; RoomController compares it with the local role
    /// id.
    /// </summary>
    public long RoleId;
    /// <summary>
    /// Seat state from the server or from SetClose; RoomController shows the ready image for 1,
    /// toggles between 0 and 1, and treats 5 as closed in OnRoomSeatClose.
    /// </summary>
    public int Status;
    public string[] ImgNames;

    private RoomController m_cRoom;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Display(RoomController croom, net_protocol.PBRooomPlayer roomSeat)
    {
        m_cRoom = croom;
        if (roomSeat != null)
        {
            net_protocol.PlayerAttr playAttr = roomSeat.player;
            // A closed seat or one without a player is shown empty, with the close sprite only for
            // the closed state.
            if (roomSeat.state == (int)net_protocol.RoomSeatStatusEnum.ROOM_SEAT_STATE_CLOSE
                || roomSeat.player == null)
            {
                DisplayPlayerOperate(croom, false, (roomSeat.state == (int)net_protocol.RoomSeatStatusEnum.ROOM_SEAT_STATE_CLOSE));
            }
            else
            {
                DisplayPlayerOperate(croom, true, false);

                SetName(playAttr.name);
                SetLevel(playAttr.level);
                SetVipLevel(playAttr.vip);
                SetNobility(playAttr.prestige);
                // The win text always shows a fixed 20.
                SetWin(20);
                RoleId = playAttr.role_id;



                UIMasterImg.gameObject.SetActiveRecursively(false);
                UIReadyImg.gameObject.SetActiveRecursively(false);
                // Status is set after DisplayPlayerOperate because its SetClose call resets Status
                // to empty.
                Status = roomSeat.state;
                // The master image takes priority; the ready image only shows for a non-master in
                // the ready state.
                if (roomSeat.isMaster == 1)
                {
                    UIMasterImg.gameObject.SetActiveRecursively(true);
                }
                else if (roomSeat.state == (int)net_protocol.RoomSeatStatusEnum.ROOM_SEAT_STATE_READY)
                {
                    UIReadyImg.gameObject.SetActiveRecursively(true);
                }

                SetImg(playAttr.occupation);
            }
        }
    }

    /// <summary>
    /// Fills the seat from the local role for a newly created room, with the master image on;
    /// Status is left as SetClose(false) set it.
    /// </summary>
    public void DisplayCreater(RoomController croom)
    {
        m_cRoom = croom;
        DisplayPlayerOperate(croom, true, false);
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);
        RoleId = Client.ClientRole.role_id;
        SetVipLevel(Client.VipMgr.Vip.Level);
        SetNobility(Client.ClientRole.prestige);
        SetWin(20);
        //  ready button not visible

        UIReadyImg.gameObject.SetActiveRecursively(false);
        UIMasterImg.gameObject.SetActiveRecursively(true);
        SetImg(Client.ClientRole.occupation);
    }

    public void DisplayPlayerOperate(RoomController croom, bool operate, bool bClose)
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
    public void SetName(string name)
    {
        if (UIName != null)
        {
            UIName.text = name;
        }
    }

    public void SetLevel(int level)
    {
        if (UILevel != null)
        {
            UILevel.text = "Lvl. " + level.ToString();
        }
    }

    /// <summary>
    /// Positive levels only set the text to "V"; zero or below hides the VIP text and image, which
    /// stay hidden until DisplayPlayerOperate shows them again.
    /// </summary>
    public void SetVipLevel(int level)
    {
        if (UIVip != null)
        {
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
    public void SetNobility(int nobility)
    {
        if (UINobility != null)
        {
            UINobility.text = CDataMgr.GetText((int)EClientText.E_CT_6002) + " : " + WDB_KnightField.GetKnight(nobility);
        }
    }

    public void SetWin(int win)
    {
        if (UIWin != null)
        {
            UIWin.text = CDataMgr.GetText((int)EClientText.E_CT_4028) + " : " + win.ToString();
        }
    }

    /// <summary>
    /// Out-of-range professions keep the previous sprite.
    /// </summary>
    public void SetImg(int profession)
    {
        if (ImgNames != null && ImgNames.Length > (int)profession
           && profession >= 0 && UIImg != null)
        {
            UIImg.spriteName = ImgNames[(int)profession];
        }
    }

    /// <summary>
    /// With no close sprite nothing changes. Otherwise true marks the seat closed and clears
    /// RoleId, and false marks it empty while keeping RoleId.
    /// </summary>
    public void SetClose(bool operate)
    {
        if (UIClose != null)
        {
            UIClose.gameObject.SetActiveRecursively(operate);
            Status = (int)(net_protocol.RoomSeatStatusEnum.ROOM_SEAT_STATE_CLOSE);

            if (!operate)
            {
                Status = (int)(net_protocol.RoomSeatStatusEnum.ROOM_SEAT_STATE_EMPTY);
            }
            else
            {
                RoleId = 0;
            }
        }
    }

    private void OnClick()
    {
        // Clicks on the master's seat are ignored; others go to the room, which acts only for the
        // master.
        if (UIMasterImg != null && !UIMasterImg.gameObject.active)
        {
            m_cRoom.OnRoomSeatClose(this);
        }
    }

    //property
    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActiveRecursively(value);
        }
    }
}
