/*
 * Shows a leaderboard panel with six categories. Awake subscribes to two client events; OnEnable
 * clears cached data, decodes a bitmask of per-category flags, requests the first category and
 * selects the first tab. Each category is requested at most once per enable, responses are stored
 * in RankDataDic, and only the response for mCurrentRankId is drawn. Drawing fills a reused pool
 * of row items under ItemParent, ten for the main list and five for the extra list. It also
 * updates the bottom labels, which show either the flag check boxes when the player ranks 1 to 10
 * or a button otherwise.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

public class PveRankController : MonoBehaviour 
{
    /// <summary>
    /// The server's rank_type is this value plus one, so lever is 1 and fairy is 6; the code
    /// converts both ways.
    /// </summary>
    enum RankID
    {
        lever = 0,
        credit,
        attack,
        recovery,
        life,
        fairy
    }

    /// <summary>
    /// One flag per category, decoded from the server's bitmask.
    /// </summary>
    struct RankingState
    {
        public RankID mType;
        public bool mValue;
    }

    public GameObject FirstChooseBtn;
    public GameObject ItemPrefab;
    public PveRankList ItemParent;
    /// <summary>
    /// Index 0 is the off box and index 1 the on box, as SetCheckBoxState drives them.
    /// </summary>
    public PveRankCheckBox[] Check = new PveRankCheckBox[2];

    public UILabel RankTopNUmLabel;
    public UILabel RankBottomTimeLabel;
    public UILabel RankBottomRoleIdxLabel;
    public UILabel RankBottomRoleValueLabel;
    public UILabel RankBottomRoleRankLabel;
    public UILabel RankBottomBtnLabel;
    public UILabel RankWarnmingLable;

    private RankID mCurrentRankId;
    /// <summary>
    /// Categories already requested, whether or not they have been answered; GetPveRankData uses
    /// RankDataDic to tell those cases apart.
    /// </summary>
    private List<RankID> mRankDataNUmCache = new List<RankID>();
    private Dictionary<RankID, S2CRankListWithRoleData> RankDataDic = new Dictionary<RankID, S2CRankListWithRoleData>();
    /// <summary>
    /// InitRankingState appends without clearing, so this list can hold several entries per
    /// category; GetStartRankState takes the last one, so newer bitmasks win.
    /// </summary>
    private List<RankingState> RankStateData = new List<RankingState>();

	// Use this for initialization
    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so responses that arrive while the panel
        // is disabled are still handled.
        Client.Instance.PveRankList += OnGetPveRankList;
        Client.Instance.PveRankState += OnPveRankState;
    }
	
    void OnDestroy()
    {
        Client.Instance.PveRankList -= OnGetPveRankList;
        Client.Instance.PveRankState -= OnPveRankState;
        ClearRankData();
    }

	void OnEnable()
    {
        // Clearing on every enable makes each category get fetched again on its first use.
        ClearRankData();
        InitRankingState(Client.Instance.m_PveRankState);
        SendMessageToServer(RankID.lever);
        // Until a tab handler runs, mCurrentRankId keeps its previous value, which is lever on
        // first enable, so the lever response can be drawn when it arrives.
        FirstChooseBtn.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        // The bottom button, both check boxes and the warning label stay hidden until a list is
        // drawn.
        RankBottomBtnLabel.transform.parent.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < 2; i ++)
        {
            Check[i].gameObject.SetActiveRecursively(false);
        }
        RankWarnmingLable.gameObject.SetActiveRecursively(false);
    }


    void InitRankingState(int state)
    {
        // Bit i maps to category i: state 5 (binary 101) sets lever and attack to true and the
        // rest to false.
        int[] StateData = { 1, 2, 4, 8, 16, 32 };
        RankingState data = new RankingState();

        for (int i = 0; i < (int)RankID.fairy + 1; i++)
        {
            data.mType = (RankID)i;
            data.mValue = (state & StateData[i]) != 0 ? true : false;

            RankStateData.Add(data);
        }
    }

    void Update () 
    {
	}

    void ClearRankData()
    {
        mRankDataNUmCache.Clear();
        RankDataDic.Clear();
    }

    void SendMessageToServer(RankID idx)
    {
        // At most one request per category between clears.
        if (mRankDataNUmCache.Contains(idx))
        {
            return;
        }

        PBInt req = new PBInt();
        // Converts to the server's one-based rank type.
        req.int_value = (int)idx + 1;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RANK_LIST, req);

        mRankDataNUmCache.Add(idx);
    }

    void OnGetPveRankList(S2CRankListWithRoleData data)
    {
        if (data != null)
        {
            // Dictionary.Add throws if this category is already stored, so each category may
            // arrive only once between clears.
            RankDataDic.Add((RankID)(data.rank_data.rank_type - 1), data);
            // Responses for other tabs are kept but not drawn; switching to that tab later uses
            // the cached copy.
            if ((RankID)(data.rank_data.rank_type - 1) != mCurrentRankId)
            {
                return;
            }
            if (RankWarnmingLable.gameObject.active)
            {
                RankWarnmingLable.gameObject.SetActiveRecursively(false);
            }
            ShowUITableList(true, data);
        }
    }

    void InitRightUI(RankID idx)
    {
        // Each case builds a three-part title from text IDs and shows the player's own value;
        // every case indexes RankDataDic, so the category's response must already be stored.
        switch (idx)
        {
            case RankID.lever:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7058) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(4027);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(4027) + " " + string.Format("{0:d}", RankDataDic[RankID.lever].role_rank_value);
                break;
            case RankID.credit:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7048) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(6005);
                // A negative credit value is clamped to 0 and written back into the cached
                // response.
                if(RankDataDic[RankID.credit].role_rank_value < 0)
                {
                    RankDataDic[RankID.credit].role_rank_value = 0;
                }
                RankBottomRoleValueLabel.text = CDataMgr.GetText(6005) + " " + string.Format("{0:d}", RankDataDic[RankID.credit].role_rank_value);
                break;
            case RankID.attack:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7049) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7021);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7021) + " " + string.Format("{0:d}", RankDataDic[RankID.attack].role_rank_value);
                break;
            case RankID.recovery:
                  RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7050) + " " + CDataMgr.GetText(7054);
                  RankTopNUmLabel.text = CDataMgr.GetText(7022);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7022) + " " + string.Format("{0:d}", RankDataDic[RankID.recovery].role_rank_value);
                break;
            case RankID.life:
                 RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7051) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7023);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7023) + " " + string.Format("{0:d}", RankDataDic[RankID.life].role_rank_value);
                break;
            case RankID.fairy:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7052) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7046);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7046) + " " + string.Format("{0:d}", RankDataDic[RankID.fairy].role_rank_value);
                break;
            default:
                break;
        }
       
       
        SetRankBottomUI(idx);
    }

    void SetRankBottomUI(RankID idx)
    {
        // Three bands by the player's own index: 1 to 10 shows the check boxes with the stored
        // flag, and 11 to 500 shows the button with text 7028. Anything else, such as 0, a
        // negative value or 501, shows text 7027 and no numeric index. For example, index 37 falls
        // in the middle band.
        if (RankDataDic[idx].role_rank_index <= 10 && RankDataDic[idx].role_rank_index >= 1)
        {
            ChangeBottomBtnState(false);
            switch (idx)
            {
                case RankID.lever:
                    SetCheckBoxState(GetStartRankState(RankID.lever));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7058);
                    break;
                case RankID.credit:
                    SetCheckBoxState(GetStartRankState(RankID.credit));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7048);
                    break;
                case RankID.attack:
                    SetCheckBoxState(GetStartRankState(RankID.attack)); 
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7049);
                    break;
                case RankID.recovery:
                    SetCheckBoxState(GetStartRankState(RankID.recovery));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7050);
                    break;
                case RankID.life:
                    SetCheckBoxState(GetStartRankState(RankID.life));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7051);
                    break;
                case RankID.fairy:
                    SetCheckBoxState(GetStartRankState(RankID.fairy));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + CDataMgr.GetText(7052);
                    break;
                default:
                    break;
            }

            // Only the first two bands print the numeric index.
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + " " + string.Format("{0:d}", RankDataDic[idx].role_rank_index);
        }
        else if (RankDataDic[idx].role_rank_index <= 500 && RankDataDic[idx].role_rank_index >= 11)
        {
            ChangeBottomBtnState(true);
            RankBottomBtnLabel.text = CDataMgr.GetText(7028);
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7025);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + " " + string.Format("{0:d}", RankDataDic[idx].role_rank_index);
        }
        else
        {
            ChangeBottomBtnState(true);
            RankBottomBtnLabel.text = CDataMgr.GetText(7027);
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7026);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + " " + CDataMgr.GetText(7030);
        }
    }

    /// <summary>
    /// bPreList true draws up to ten rows from rank_list; false draws up to five from
    /// rank_data_extra.
    /// </summary>
    void ShowUITableList(bool bPreList, S2CRankListWithRoleData listData)
    {
        if (listData == null)
        {
            return;
        }
        // 更新UI右侧数据
        InitRightUI((RankID)(listData.rank_data.rank_type - 1));

        // 更新UI
        int cellIdx = 0;
        bool bCheck = false;
        if (bPreList)
        {
            // When the pool does not hold exactly ten items, all children are removed so
            // InitRankingItem creates fresh ones; with exactly ten, the existing items are reused
            // by index.
            if (ItemParent.transform.GetChildCount() != 10)
            {
                NGUITools.RemoveChildImmediate(ItemParent.transform);
            }
            // Any SpringPosition on the list is stopped before the list is moved back to its start
            // position.
            SpringPosition mSpring = ItemParent.transform.GetComponent<SpringPosition>();
            if (mSpring != null)
            {
                mSpring.enabled = false;
            }
            
            foreach (var mListData in RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].rank_data.rank_list.rank_rows)
            {
                // Caps the list at ten rows even if the server sends more.
                if (cellIdx > 9)
                {
                    break;
                }
                // Highlights the row whose rank matches the player's own; bCheck is reset after
                // each row, so only that row is marked.
                if (RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].role_rank_index == mListData.rank_index)
                {
                    bCheck = true;
                }
                InitRankingItem(bPreList, cellIdx, mListData.rank_index, mListData.obj_name, mListData.rank_value, bCheck);
                ++cellIdx;
                bCheck = false;
            }
        }
        else
        {
            // Same pool rule as above, but sized for five items.
            if (ItemParent.transform.GetChildCount() != 5)
            {
                NGUITools.RemoveChildImmediate(ItemParent.transform);
            }
            SpringPosition mSpring = ItemParent.transform.GetComponent<SpringPosition>();
            if (mSpring != null)
            {
                mSpring.enabled = false;
            }

            foreach (var mListData in RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].rank_data_extra.rank_rows)
            {
                if (cellIdx > 4)
                {
                    break;
                }
                if (RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].role_rank_index == mListData.rank_index)
                {
                    bCheck = true;
                }
                InitRankingItem(bPreList, cellIdx, mListData.rank_index, mListData.obj_name, mListData.rank_value, bCheck);
                ++cellIdx;
                bCheck = false;
            }
        }
        // Restores the list's start position and then stacks the rows by their heights.
        ItemParent.ReFreshMyPosition();
        ItemParent.SetItemCellPosition();
    }

    void InitRankingItem(bool bPre, int idx, int rankIdx, string rankName, object rankValue, bool bCheck)
    {
        int childCount = ItemParent.transform.GetChildCount();
        GameObject item = null;

        // A new item is created while the pool is short of its size; because rows are filled in
        // order, the new child's index equals idx. Otherwise child idx is reused and reactivated,
        // since ClearCellFirst deactivates rows.
        if ((bPre && childCount < 10) || (!bPre && childCount < 5))
        {
            item = (GameObject)Instantiate(ItemPrefab);
            Transform t = item.transform;
            t.parent = ItemParent.transform;
            Vector3 scale = t.localScale;
            scale.x = 1; scale.y = 1; scale.z = 1;
            t.localScale = scale;

            UIDragObject mDrag = item.GetComponent<UIDragObject>();
            // Dragging any row moves the whole list.
            mDrag.target = ItemParent.transform;
        }else
        {
            // Pool items beyond the rows drawn stay inactive.
            item = ItemParent.transform.GetChild(idx).gameObject;
            if (!item.active)
            {
                item.SetActiveRecursively(true);
            }
        }
       
        PveRankItemInfo mItemInfo = item.GetComponent<PveRankItemInfo>();
        mItemInfo.InitItemCellInfo(idx, rankIdx, rankName, rankValue);
        mItemInfo.ChooseRoleCell(bCheck);
    }

    /// <summary>
    /// Returns the cached response. It returns null when the category was requested but has not
    /// arrived, when it is being requested now, or when the ID is out of range.
    /// </summary>
    S2CRankListWithRoleData GetPveRankData(RankID rankIdx)
    {
        if ((int)rankIdx >= 0 && (int)rankIdx <= (int)RankID.fairy)
        {
            // A pending request returns null here; the later OnGetPveRankList call draws the list.
            if (mRankDataNUmCache.Contains(rankIdx))
            {
                if(RankDataDic.ContainsKey(rankIdx))
                {
                    return RankDataDic[rankIdx];
                }
            }
            else
            {
                SendMessageToServer(rankIdx);
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides the bottom button and shows the two boxes in opposite states: with bOn true, box 0
    /// shows its checkSprite and box 1 its normalSprite, and the reverse when false.
    /// </summary>
    void SetCheckBoxState(bool bOn)
    {
        RankBottomBtnLabel.transform.parent.gameObject.SetActiveRecursively(false);
        PveRankCheckBox bOff = Check[0].transform.GetComponent<PveRankCheckBox>();
        PveRankCheckBox bOn_ = Check[1].transform.GetComponent<PveRankCheckBox>();
      
        if(bOn)
        {
            bOff.SetEnable(false);
            bOn_.SetEnable(true);
        }
        else
        {
            bOff.SetEnable(true);
            bOn_.SetEnable(false);
        }
    }

    /// <summary>
    /// Looks up a title from the Knight table by prestige. It scans the rows in order and stops at
    /// the first threshold greater than prestigeNum, then returns the row before it. With
    /// thresholds 0, 100 and 500, a prestige of 250 stops at row 2 and returns row 1.
    /// </summary>
    public static string GetKnight(int prestigeNum)
    {
        int knightColId = 0, prestigeColId = 0;
        WDBData table = CDataMgr.Knight;
        if (table != null)
        {
            table.GetFieldByName("Knight", out knightColId);
            table.GetFieldByName("Prestige", out prestigeColId);
        }
 
        for(int i = 0; i < CDataMgr.Knight.GetRecordCount(); i ++)
        {
            int col = CDataMgr.Knight.GetDataByNumber<int>(i, prestigeColId);
            if(prestigeNum < col)
            {
                // A prestige below the first threshold returns the first row.
                if(i == 0)
                {
                    return CDataMgr.Knight.GetDataByNumber<string>(i, knightColId);
                }
               return CDataMgr.Knight.GetDataByNumber<string>(i - 1, knightColId);
            }
        }
        // A prestige at or above every threshold returns the last row.
        return CDataMgr.Knight.GetDataByNumber<string>(CDataMgr.Knight.GetRecordCount() - 1, knightColId);
    }


    /// <summary>
    /// When the data is not present yet, nothing is drawn and the warning label stays visible until
    /// the response arrives.
    /// </summary>
    void SetCurrentList(bool bPreList, RankID rankId)
    {
        S2CRankListWithRoleData list = GetPveRankData(rankId);
        if (list != null)
        {
            // Hides the warning label that ClearCellFirst showed.
            if (RankWarnmingLable.gameObject.active)
            {
                RankWarnmingLable.gameObject.SetActiveRecursively(false);
            }
            ShowUITableList(bPreList, list);
        }
    }
    void OnLeverBtn()
    {
        // The current ID is set before the request so that the matching response passes the check
        // in OnGetPveRankList.
        mCurrentRankId = RankID.lever;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    void OnCreditBtn()
    {
        mCurrentRankId = RankID.credit;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    void OnAttackBtn()
    {
        mCurrentRankId = RankID.attack;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    void OnRecoveryBtn()
    {
        mCurrentRankId = RankID.recovery;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLifeBtn()
    {
        mCurrentRankId = RankID.life;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    void OnFairyBtn()
    {
        mCurrentRankId = RankID.fairy;
        ClearCellFirst();
        SetCurrentList(true, mCurrentRankId);
    }

    /// <summary>
    /// Only when rows exist: deactivates them all, resets the bottom labels and shows the warning
    /// label.
    /// </summary>
    void ClearCellFirst()
    {
        if (ItemParent.transform.GetChildCount() > 0)
        {
            for (int i = 0; i < ItemParent.transform.GetChildCount(); i++)
            {
                GameObject item = ItemParent.transform.GetChild(i).gameObject;
                item.SetActiveRecursively(false);
            }

            RankBottomRoleValueLabel.text = string.Empty;
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7025);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029);
            RankWarnmingLable.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Switches the current category to its five-row extra list, using the cached response; this
    /// sends no request of its own.
    /// </summary>
    void OnChooseLastBtn()
    {
        ClearCellFirst();
        SetCurrentList(false, mCurrentRankId);
    }

    /// <summary>
    /// Appends the new flags, which then override older ones, and refreshes the boxes for the
    /// current tab.
    /// </summary>
    void OnPveRankState(PBInt state)
    {
        InitRankingState(state.int_value);
        SetCheckBoxState(GetStartRankState(mCurrentRankId));
        // SetRankBottomUI indexes RankDataDic, so it runs only when the current category's data is
        // present.
        if (RankDataDic.ContainsKey(mCurrentRankId))
        {
            SetRankBottomUI(mCurrentRankId);
        }
    }

    /// <summary>
    /// Sends the on request only; the boxes change when the server's state event reaches
    /// OnPveRankState.
    /// </summary>
    void OnCheckBtnOn()
    {
        C2SRankSetState req = new C2SRankSetState();
        req.rank_type = (int)mCurrentRankId + 1;
        req.state = 1;
        Client.NetWork.SendNetMessage<C2SRankSetState>(NetOpcodes_C2SEnum.C2S_RANK_SET_STATE, req);
    }

    void OnCheckBtnOff()
    {
        // Counts the categories whose flag is on; if none are on, no off request is sent.
        int num = 0;
        for (int i = 0; i < (int)RankID.fairy + 1; ++i)
        {
            if (GetStartRankState((RankID)i) == true)
            {
                ++num;
            }
        }
        if (num <= 0)
        {
            return;
        }
        C2SRankSetState req = new C2SRankSetState();
        req.rank_type = (int)mCurrentRankId + 1;
        req.state = 0;
        Client.NetWork.SendNetMessage<C2SRankSetState>(NetOpcodes_C2SEnum.C2S_RANK_SET_STATE, req);
    }

    /// <summary>
    /// The bottom button and the two check boxes are always shown mutually exclusively.
    /// </summary>
    void ChangeBottomBtnState(bool bChange)
    {
        RankBottomBtnLabel.transform.parent.gameObject.SetActiveRecursively(bChange);
       
        for(int i = 0; i < 2; ++i)
        {
            Check[i].gameObject.SetActiveRecursively(!bChange);
        }
    }

    /// <summary>
    /// Returns the last matching entry, or false when the category has no entry.
    /// </summary>
    bool GetStartRankState(RankID idx)
    {
        bool bState = false;
        foreach(RankingState Temp in RankStateData)
        {
            if(Temp.mType == idx)
            {
                bState = Temp.mValue;
            }
        }

        return bState;
    }
}
