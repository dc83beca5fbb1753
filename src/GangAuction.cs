/*
 * Shows one city's gang auction panel. A caller passes a city and its state to
 * InitCurCityAuctionData, which pulls the bid and support lists from Client.GangCityMgr, builds or
 * reuses ranking rows under ParentTrans, fills the two gang icons, presets the bid input and shows
 * the labels for that state. Clicking an icon opens a support popup that sends a support message,
 * and OnSendAuction checks state, leadership and gang level, adjusts the typed price and sends a
 * bid once a message box is confirmed. During battle the enter button sends an enter request, and
 * the GangBattleEnter event, subscribed for the object's lifetime, loads the battle scene.
 * mBidList, mSupportList and mBidGoList are shared by these paths and are dropped on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using net_protocol;
public class GangAuction : MonoBehaviour
{

    public UILabel Lbl_TiShiLbl;
    public UILabel Lbl_fightTime;
    public UILabel fightTime;
    public UILabel cityName;
    public UILabel inputNumber;
    public UILabel Lbl_auctionTime;
    public UILabel auctionTime;
    /// <summary>
    /// Parent of the ranking rows; RefreshBidList uses its child count to decide whether the rows
    /// must be built from scratch.
    /// </summary>
    public Transform ParentTrans;
    //战斗中支持文本
    public UILabel SupportLbl;
    public GameObject IntoFightBtn;
    
    /// <summary>
    /// Set only by InitCurCityAuctionData; many methods here read mCity without a null check, so
    /// that call must come first.
    /// </summary>
    private St_GangCity mCity;
    private GangCityState mCityState;

    //拍卖几个参与者。
    private List<S2CGangBattleBidding> mBidList;
    //支持列表
    private List<S2CGangBattleSupport> mSupportList;
    //当前城市拍卖价格，最低价格为城市金钱。
    private int mCurCityMoney;

    /// <summary>
    /// Icon n stands for mBidList[n]: initSupportUI fills the first two, and CreateGangSupport
    /// looks up the bid by the clicked icon's position.
    /// </summary>
    public GangIcon[] gIcons;
    /// <summary>
    /// Row objects in rank order, so entry i shows mBidList[i]; RefreshBidList rewrites, trims or
    /// extends it to match the bid list.
    /// </summary>
    private List<GameObject> mBidGoList = new List<GameObject>();
    
    public UISprite IntoFightNormSpr;
    public UISprite intoFightCheckSpr;

    public St_GangCity City
    {
        get { return mCity; }
    }
    public GangCityState CityState
    {
        get { return mCityState; }
    }

    void Update()
    {
    }

    /// <summary>
    /// Highlights the given icon, clears the highlight on every other one, and opens a support
    /// popup for the highlighted gang.
    /// </summary>
    void OnSelectItemCell(GangIcon gicon)
    {
        for (int n = 0; n < gIcons.Length; n++)
        {
            if (gIcons[n] == gicon)
            {
                gIcons[n].Select(true);
                CreateGangSupport(gIcons[n]);
            }
            else
            {
                gIcons[n].Select(false);
            }
        }
    }
    /// <summary>
    /// Hides all time and tip labels, so only the ones initCurUIState turns on for the current
    /// state are visible.
    /// </summary>
    void OnEnable()
    {
        fightTime.gameObject.SetActiveRecursively(false);
        Lbl_fightTime.gameObject.SetActiveRecursively(false);
        auctionTime.gameObject.SetActiveRecursively(false);
        Lbl_auctionTime.gameObject.SetActiveRecursively(false);        
        Lbl_TiShiLbl.gameObject.SetActiveRecursively(false);               
    }

    void OnDisable()
    {
        ClearList();
    }

    /// <summary>
    /// Destroy in Unity is deferred to the end of the frame, so the child count does not shrink
    /// inside the loop and every child is reached. Once the children are gone, the next
    /// RefreshBidList sees zero children and rebuilds the rows.
    /// </summary>
    void ClearList()
    {
        if (mBidList != null)
            mBidList = null;
        if (mSupportList != null)
            mSupportList = null;
        if(mBidGoList != null)
           mBidGoList.Clear();
        if (ParentTrans!=null&&ParentTrans.GetChildCount()>0)
        {            
            for (int i = 0; i < ParentTrans.GetChildCount(); i++)
            {
                if (ParentTrans.GetChild(i).gameObject != null)
                    Destroy(ParentTrans.GetChild(i).gameObject);
            }
        }
    }
    void Hide()
    {
        if (gameObject.active)
            gameObject.SetActiveRecursively(false);
    }

    public void InitCurCityAuctionData(St_GangCity icity, GangCityState state)
    {
        // Order matters here. The bid list must be refreshed before initSupportUI, SetInputTextNum
        // and initCurUIState read mBidList. initSupportUI resets the enter button to its checked
        // sprite, and only after that can initCurUIState switch it to normal in battle state.
        mCity = icity;
        mCityState = state;
        //更新竞价列表
        RefreshBidList();
        //更新支持数据
        InitSupportList();
        initSupportUI();
        SetInputTextNum();
        initCurUIState();
    }

    private void initCurUIState()
    {
        // Three separate checks, of which at most one matches the single state value; any other
        // state leaves the labels as OnEnable hid them.
        if (mCityState == GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
        {
            auctionTime.gameObject.SetActiveRecursively(true);
            Lbl_auctionTime.gameObject.SetActiveRecursively(true);
            //战争信息.
            Lbl_TiShiLbl.gameObject.SetActiveRecursively(true);
            Lbl_TiShiLbl.text = CDataMgr.GetText(7086);
        }
        //战前准备
        if (mCityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
        {
            fightTime.gameObject.SetActiveRecursively(true);
            Lbl_fightTime.gameObject.SetActiveRecursively(true);
            Lbl_fightTime.text = CDataMgr.GetText(7088);
        }
        //战斗中
        if (mCityState == GangCityState.TERRITORY_STATE_BATTLE)
        {
            fightTime.gameObject.SetActiveRecursively(false);
            Lbl_fightTime.gameObject.SetActiveRecursively(true);
            Lbl_fightTime.text = CDataMgr.GetText(7071);
            // The enter button is switched to its normal sprite only when at least one gang has
            // bid.
            if (mBidList != null && mBidList.Count > 0)
            {
                SetIntoFightBtnstate(true);
            }
        }        
    }

    private void initSupportUI()
    {
      
        // Deactivating and then reactivating each icon sets its whole subtree active again. After
        // that, every collider is turned off and the enter button shows the checked sprite. The
        // first bid fills icon 0 and, only in the ready-for-battle state, enables its collider and
        // SupportLbl. A second bid fills icon 1 and calls ChangeSupportIconBoxState, which again
        // acts only in that state.
        cityName.text = mCity.cityName;
        SupportLbl.gameObject.SetActiveRecursively(false);
        for (int n = 0; n < gIcons.Length; n++)
        {
            gIcons[n].gameObject.SetActiveRecursively(false);
            gIcons[n].gameObject.SetActiveRecursively(true);            
        }
        ChangeSupportIconBoxState(false);
        SetIntoFightBtnstate(false);
        if (mBidList != null)
        {
            if (mBidList.Count > 0)
            {
                gIcons[0].GangName.text = mBidList[0].gang.gang_name;
                gIcons[0].SetEnable(true);
                
                BoxCollider tmpCollider = gIcons[0].gameObject.GetComponent<BoxCollider>();
                if (tmpCollider != null && mCityState ==GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                {
                    tmpCollider.enabled = true;
                    SupportLbl.gameObject.SetActiveRecursively(true);
                    SupportLbl.text = CDataMgr.GetText(7080);
                }
            }
            if (mBidList.Count > 1)
            {
                gIcons[1].GangName.text = mBidList[1].gang.gang_name;
                gIcons[1].SetEnable(true);
                ChangeSupportIconBoxState(true);
            }
        }
       
    }
    void ChangeSupportIconBoxState(bool bEnable)
    {
        // With false, every icon's collider is turned off. With true, colliders are enabled only
        // in the ready-for-battle state and otherwise left as they are. For example, in the
        // bidding state, true following false leaves all colliders off.
        for (int n = 0; n < gIcons.Length; n++)
        {
            BoxCollider tmpCollider = gIcons[n].gameObject.GetComponent<BoxCollider>();           
            if (tmpCollider!=null)
            {
                if (bEnable)
                {
                    if (mCityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                    {                        
                        tmpCollider.enabled = bEnable;
                    }
                }
                else
                {
                    tmpCollider.enabled = bEnable;
                }
            }
        }
    }
    /// <summary>
    /// 增加拍卖排名
    /// </summary>
    private void AddAuctionRanking(int idx, int money, string name)
    {        
        // The prefab is loaded on every call, instantiated at the prefab's own pose and then
        // parented under ParentTrans.
        GameObject obj = Resources.Load("Prefab/UI/GangCity/AuctionRanking",
           typeof(GameObject)) as GameObject;
        if (obj != null)
        {
            Transform tobj = obj.transform;
            GameObject go = (GameObject)GameObject.Instantiate(obj, tobj.position, tobj.rotation);
            if (go != null)
            {
                go.transform.parent = ParentTrans;
                go.name = "AuctionRanking-" + idx.ToString();
                // Rows sit 61 units apart, with y = -(idx-2)*61: idx 1 gives 61, idx 2 gives 0 and
                // idx 3 gives -61.
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, -(idx-2) * 61, 0);
                go.transform.localScale = new Vector3(1, 1, 1);

                // Every row drags ParentTrans, so dragging any row moves the whole list.
                go.GetComponent<UIDragObject>().target = ParentTrans;
                AuctionRanking al = go.GetComponent<AuctionRanking>();
                if (al != null)
                {
                    al.SetRankData(idx, money, name);
                }
                mBidGoList.Add(go);
            }
        }
    }

    private void RefreshBidList()
    {
        // The list is replaced only when the city is set and the manager returns one; otherwise
        // the previous mBidList is kept. An empty or null list leaves the existing rows untouched.
        if (mCity != null && Client.GangCityMgr.GetBidList(mCity.cityId) != null)
        {            
            mBidList = Client.GangCityMgr.GetBidList(mCity.cityId);
        }
        if (mBidList != null && mBidList.Count > 0)
        {
            int listCount = mBidList.Count;
            // With no rows yet, one row is built per bid.
            if (ParentTrans.GetChildCount() == 0)
            {
                for (int i = 0; i < listCount; i++)
                {
                    AddAuctionRanking(i + 1, mBidList[i].bidding_price, mBidList[i].gang.gang_name);
                }                
            }
            else if (listCount <= mBidGoList.Count)
            {
                // With no more bids than rows, the first listCount rows are rewritten and the
                // extra rows destroyed.
                for (int i = 0; i < listCount; i++)
                {
                    AuctionRanking al = mBidGoList[i].GetComponent<AuctionRanking>();
                    if (al != null)
                    {
                        al.SetRankData(i + 1, mBidList[i].bidding_price, mBidList[i].gang.gang_name);
                    }
                }
                if (mBidGoList.Count - listCount > 0)
                {
                    // Removing from the end keeps the indices below i valid during the loop.
                    for (int i = mBidGoList.Count - 1; i >= listCount; i--)
                    {
                        Destroy(mBidGoList[i]);
                        mBidGoList.RemoveAt(i);
                    }
                }
            }
            else if (listCount > mBidGoList.Count)
            {
                // With more bids than rows, the existing rows are rewritten and the rest appended.
                // For example, 3 rows and 5 bids update ranks 1 to 3 and add ranks 4 and 5 at y
                // -122 and -183.
                for (int j = 0; j < mBidGoList.Count; j++)
                {
                    AuctionRanking al = mBidGoList[j].GetComponent<AuctionRanking>();
                    if (al != null)
                    {
                        al.SetRankData(j + 1, mBidList[j].bidding_price, mBidList[j].gang.gang_name);
                    }
                }
                for (int n = mBidGoList.Count; n < listCount; n++)
                {
                    AddAuctionRanking(n + 1, mBidList[n].bidding_price, mBidList[n].gang.gang_name);
                }
            }
        }
    }

    private void InitSupportList()
    {
        // A null answer from the manager keeps the earlier support list.
        if (Client.GangCityMgr.GetsupportList(mCity.cityId) != null)
        {
            mSupportList = Client.GangCityMgr.GetsupportList(mCity.cityId);
        }        
    }

    private int GetSupportNum(long id)
    {
        // The list is refreshed first, then the supportNum of the first entry whose gang id
        // matches is returned. The result is 0 when there is no list or no match.
        InitSupportList();
        int num = 0;
        if (mSupportList != null)
        {
            for (int i = 0; i < mSupportList.Count; ++i)
            {
                if (mSupportList[i].gang.gang_id == id)
                {
                    num = mSupportList[i].supportNum;
                    break;
                }
            }
        }
        return num;
    }

    private void CreateGangSupport(GangIcon gicon)
    {
        GameObject obj = Resources.Load("Prefab/UI/GangCity/GangSupport",
            typeof(GameObject)) as GameObject;
        if (obj != null)
        {
            Transform tobj = obj.transform;
            GameObject go = (GameObject)GameObject.Instantiate(obj, tobj.position, tobj.rotation);
            if (go != null)
            {
                // The popup is a sibling of this panel under the same parent, placed at local z
                // -7.
                go.transform.parent = base.gameObject.transform.parent;
                go.transform.localPosition = new Vector3(1, 1, -7);
                go.transform.localScale = new Vector3(1, 1, 1);
                GangSupport gs = go.GetComponent<GangSupport>();

                if (gs != null)
                {
                    for (int n = 0; n < gIcons.Length; n++)
                    {
                        if (gIcons[n] == gicon)
                        {
                            // The gang id is captured here so the support callback sends the gang
                            // shown in the popup.
                            long tmpLong = mBidList[n].gang.gang_id;
                            gs.level.text = mBidList[n].gang.gang_level.ToString();
                            gs.gangName.text = mBidList[n].gang.gang_name;
                            gs.colonel.text = mBidList[n].gang.leader_name;
                            int tmpNum = GetSupportNum(mBidList[n].gang.gang_id);
                            gs.support.text = tmpNum.ToString();
                            // The support button is disabled once the manager reports a supported
                            // gang for this city.
                            if (Client.GangCityMgr.GetSupportGang(mCity.cityId) != null)
                            {
                                gs.SetEnable(false);
                            }
                            else
                            {
                                gs.SetEnable(true);
                            }
                            // The callback sends the support message with the city and gang ids,
                            // then shows tmpNum+1 locally without waiting for a reply: a count of
                            // 4 shows 5.
                            gs.InitSupportData(() =>
                            {
                                PBGangBattleTerritorySupport sup = new PBGangBattleTerritorySupport();
                                sup.territory_id = mCity.cityId;
                                sup.gang_id = tmpLong;
                                Client.NetWork.SendNetMessage<PBGangBattleTerritorySupport>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT, sup);

                                gs.support.text = (tmpNum + 1).ToString();
                            });
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// 设置竞拍输入框默认金钱为 竞拍最低城市价格
    /// 如果有第二个拍卖人， 为第二个拍卖价格乘以配置系数
    /// </summary>
    private void SetInputTextNum()
    {
        // The default starts at the city's cityMoney. With two or more bids it is replaced, not
        // raised, by the second bid times cityAuMoneyLv, truncated to int; for example, 1000 times
        // 1.5 gives 1500. OnSendAuction then uses this value as the minimum bid.
        mCurCityMoney = mCity.cityMoney;
        if (mBidList != null && mBidList.Count >= 2)
        {
            mCurCityMoney = (int)((float)mBidList[1].bidding_price * mCity.cityAuMoneyLv);
        }
        inputNumber.text = string.Format("{0}", mCurCityMoney);
    }
    void OnSendAuction()
    {
        // The guards run in order: bidding state, gang leader, then gang level at least
        // unLockLevel. Each failure shows a tip and returns. Empty input does nothing.
        if (mCityState != GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7066), 1);
            return;
        }
        if (!Client.GangCityMgr.ISLeader())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7067), 1);            
            return;
        }
        //帮派等级支持竞标
        if (Client.GangCityMgr.GetCurRoleGang().gang_level < mCity.unLockLevel)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7084), 1);
            return;
        }
        if (inputNumber.text.Length > 0)
        {
            int price = -1;
            // Surrounding whitespace is trimmed before the digit check.
            string str = inputNumber.text.TrimStart();
            str = str.TrimEnd();
            if (CheckNumber(str))
            {
                price = int.Parse(str.TrimStart('0'));
                Debug.Log("    price = " + price);
                if (mBidList != null && mBidList.Count >= 2)
                {
                    // A bid that is too low or ties a current price resets the text box and the
                    // price variable to the adjusted value.
                    if (price < mCurCityMoney || price <= Client.GangCityMgr.CurBidPrice || price == mBidList[0].bidding_price)
                    {
                        // A price that ties CurBidPrice or the top bid raises the minimum to
                        // price+1 first. For example, with a minimum of 1500 and a top bid of
                        // 2000, typing 2000 sends 2001. A typed 1200 that ties nothing becomes
                        // 1500.
                        if (price == Client.GangCityMgr.CurBidPrice || price == mBidList[0].bidding_price)
                        {
                            inputNumber.text = (price + 1).ToString();
                            mCurCityMoney = price + 1;
                        }
                        inputNumber.text = mCurCityMoney.ToString();
                        price = mCurCityMoney;
                    }
                }
                // This check runs for any bid count. With exactly one bid of 800, a minimum of 500
                // and a CurBidPrice of 800, typing 800 becomes 801.
                if (price < mCurCityMoney || price <= Client.GangCityMgr.CurBidPrice)
                {
                    if (mBidList != null && mBidList.Count == 1 && price == mBidList[0].bidding_price)
                    {
                        inputNumber.text = (price + 1).ToString();
                        mCurCityMoney = price + 1;
                    }
                    inputNumber.text = mCurCityMoney.ToString();
                    price = mCurCityMoney;
                }
                string message =string.Empty;
                // The confirm text depends on whether CurBidPrice is 0, and the final price fills
                // its {0}.
                if (Client.GangCityMgr.CurBidPrice == 0)
                {
                    message = CDataMgr.GetText(7069);
                }
                else
                {
                    message = CDataMgr.GetText(7089);
                }
                 // The bid is sent only on confirm, with the adjusted price and the gang id of
                 // Client.gangManager.CurGang.
                 MessageBox mb = new MessageBox();
                 mb.Show(string.Format( message, price), this.gameObject,
                    () =>
                    {
                        PBGangBattleTerritoryBid bit = new PBGangBattleTerritoryBid();
                        bit.territory_id = mCity.cityId;
                        bit.bidding_price = price;
                        bit.gang_id = Client.gangManager.CurGang.gang_id;
                        Client.NetWork.SendNetMessage<PBGangBattleTerritoryBid>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID, bit);
                    }, null);
            }
            else
            {
                //输入的竞价为非法数据 ，自动调整为当前最低价格
                Client.DoTishiCentre(0, CDataMgr.GetText(7070), 1);
                inputNumber.text = mCurCityMoney.ToString();
            }
        }
    }
    /// <summary>
    /// 检查是否是数字
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    bool CheckNumber(string text)
    {
        // Accepts one or more ASCII digits with no leading zero, so "120" passes while "0120", "0"
        // and an empty string fail.
        Regex rex = new Regex(@"^[0-9]+$");
        Match match = rex.Match(text);
        if (match.Success && !text.StartsWith("0"))
            return true;
        else
            return false;
    }
    void SetIntoFightBtnstate(bool bEnable)
    {
        // Exactly one sprite ends up active. OnIntoFightBtn treats the normal sprite being active
        // as the button being enabled.
        IntoFightNormSpr.gameObject.SetActiveRecursively(false);
        intoFightCheckSpr.gameObject.SetActiveRecursively(false);
        if (bEnable)
        {
            IntoFightNormSpr.gameObject.SetActiveRecursively(true);            
        }
        else
        {
            intoFightCheckSpr.gameObject.SetActiveRecursively(true);
        }
    }

    void Awake()
    {
        // The handler is added in Awake and removed in OnDestroy. A new delegate with the same
        // target and method matches the one added, so the removal works.
        Singleton<Client>.Instance.GangBattleEnter += new Client.OnGangBattleEnter(OnGangBattleEnter);   
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangBattleEnter -= new Client.OnGangBattleEnter(OnGangBattleEnter);  
    }

    void OnGangBattleEnter()
    {
        // The scene load starts only when the server's enter event arrives, after OnIntoFightBtn
        // sent the request; the entry type is recorded as a city battle.
        Client.GangMgr.SetLife();
        Singleton<Client>.Instance.AsyncLoadLevel("GangBattle", EClientState.E_CS_GangScene);
        Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY;
    }
    //战斗中帮派进入战场点击按钮响应
    void OnIntoFightBtn()
    {
        // The click acts only while the normal sprite shows. Switching to the checked sprite first
        // makes repeat clicks do nothing until the panel is initialised again. The city id is
        // stored as GangMgr.GangID and then sent in the enter request.
        if (IntoFightNormSpr.gameObject.active)
        {
            SetIntoFightBtnstate(false);
            Client.GangMgr.GangID = mCity.cityId;
            Client.GangMgr.UnInit();
            CClientSendMessage.SendGangBattleEnter(Client.GangMgr.GangID); 
        }
    }
}
