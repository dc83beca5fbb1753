/*
 * Shows one room entry in the hall list and forwards clicks on it to a handler supplied by
 * DisplayItem. Scene details come from the RoomSceneController found on the "Room" object in
 * Awake, so that object must exist when the item wakes.
 */
using UnityEngine;

public class RoomItemController : MonoBehaviour
{
    public UILabel UIID;
    public UILabel UIName;
    public UILabel UIFubenName;
    public UILabel UIStatus;
    public UILabel UINum;
    public UISprite UILimit;
    public UISprite UISelected;

    public int TotalNum;
    public int Num;
    public int SceneLevel;

    private string m_sSceneName;
    private RoomSceneController RoomControler;

    public delegate void DHandler(RoomItemController cRoomItem);
    private DHandler m_dOnClickHandler;

    private int m_iSceneId;    
	// Use this for initialization
    void Awake()
    {
        RoomControler = GameObject.Find("Room").GetComponent<RoomSceneController>();
    }

    void OnDestroy()
    {
        RoomControler = null;
    }

	// Update is called once per frame
	void Update () {
        
	}

    public void DisplayItem(net_protocol.PBRooom room, DHandler onClickHandler)
    {
        if (room != null)
        {
            m_dOnClickHandler = onClickHandler;

            Visible = true;

            Selected = false;

            UIID.text = room.id.ToString();
            UIName.text = room.name;
            if (room.secen_id > 0 && RoomControler != null)
            {
                // GetMGameScene may load the scene from the game scene sheet on a cache miss. If
                // it returns null, the scene name and SceneLevel keep the values from an earlier
                // call.
                ModelGameScene msc = RoomControler.GetMGameScene(room.secen_id);
                
                if (msc != null)
                {
                    m_iSceneId = room.secen_id;
                    m_sSceneName = msc.SceneName;
                    SceneLevel = msc.UnLockLevel;
                }

                UIFubenName.text = m_sSceneName;
            }

            TotalNum = room.size;
            Num = room.playerCount;
            UINum.text = Num.ToString() + "/" + TotalNum.ToString();
            // A full room shows the E_CT_4019 text instead of the count: 4 of 4 shows that text,
            // while 3 of 4 shows "3/4".
            if (Num == TotalNum)
            {
                UINum.text = CDataMgr.GetText(EClientText.E_CT_4019);
            }

            
            SetStatus(room.state);

            // UILimit is hidden when the role's level is below the scene's unlock level; nothing
            // here shows it again.
            if (Client.ClientRole != null && Client.ClientRole.level < SceneLevel)
            {
                UILimit.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public bool Selected {
        // Reads as false when there is no UISelected sprite, and setting it then does nothing.
        get {
            if (UISelected != null)
            {
                return UISelected.gameObject.active;
            }

            return false;
        }
        set {
            if (UISelected != null)
            {
                UISelected.gameObject.SetActiveRecursively(value);
            }
        }
    }

    public int GetSceneId()
    {
        return m_iSceneId;
    }

    /// <summary>
    /// Status values other than begin, wait and full leave the label unchanged.
    /// </summary>
    public void SetStatus(int status)
    {
        if (status == (int)net_protocol.RoomStatusEnum.ROOM_STATE_BEGIN)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4109);
        }
        else if (status == (int)net_protocol.RoomStatusEnum.ROOM_STATE_WAIT)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4018);
        }
        else if (status == (int)net_protocol.RoomStatusEnum.ROOM_STATE_FULL)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4019);
        }
    }

    private void OnClick()
    {
        // Does nothing until DisplayItem has supplied a handler.
        if (m_dOnClickHandler != null)
        {
            m_dOnClickHandler(this);
        }
    }

    //property
    public bool Visible {
        get {
            return gameObject.active;
        }
        set {
            gameObject.SetActiveRecursively(value);
        }
    }
}
