/*
 * Runs the gang territory map screen. Init creates one GangCity object per configured city and
 * routes its clicks to ShowChildUI, which opens the occupy panel for locked or occupied cities and
 * the auction panel otherwise. Client events for territory, bid and support changes first patch
 * GangCityManager, then refresh whichever panel is open. A countdown is seeded from the server
 * timestamp and ticked once per second in Update, writing either to the auction label or to the
 * fight label. Handlers are registered in Awake and removed in OnDestroy, which also tells the
 * server the player has left the screen.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;
using System;

public class GangCityUI : MonoBehaviour
{

    /// <summary>
    /// GangOccupyObj and GangAuctionObj are shown one at a time; ShowChildUI hides one before
    /// activating the other.
    /// </summary>
    public GameObject GangOccupyObj;
    public GameObject GangAuctionObj;
    public GameObject GangSupportAwardUI;
    public UISprite normalSprite;
    public UISprite checkSprite;
    /// <summary>
    /// Spawned city objects, one per St_GangCity, in GangTower row order.
    /// </summary>
    List<GameObject> mCityObList = new List<GameObject>();

    //时间更新
    private bool bUpdateTime = false;
    //经过了多长时间
    private float mDelta = 0;
    /// <summary>
    /// Remaining countdown as [hours, minutes, seconds], decremented by UpdateTimeLable.
    /// </summary>
    private int[] mTime = new int[3] { 0, 0, 0 };
    //超过开战时间多少秒
    private int fightTimeStart;
    /// <summary>
    /// Init runs before the handlers are attached, so the first InitGangCityData uses whatever
    /// snapshot the manager already holds.
    /// </summary>
    void Awake()
    {
        Init();

        Singleton<Client>.Instance.GangTerritoryChange += OnGangTerritoryChange;
        Singleton<Client>.Instance.GangBattleBid += OnGangBattleBid;
        Singleton<Client>.Instance.GangBattleSupport += GangBattleSupport;
        Singleton<Client>.Instance.GetServerTimeStamp+=OnGetServerTimeStamp;
    }


    /// <summary>
    /// Every += in Awake has a matching -= here, so the Client singleton keeps no callbacks into a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.GangTerritoryChange -= OnGangTerritoryChange;
        Singleton<Client>.Instance.GangBattleBid -= OnGangBattleBid;
        Singleton<Client>.Instance.GangBattleSupport -= GangBattleSupport;
        Singleton<Client>.Instance.GetServerTimeStamp -= OnGetServerTimeStamp;

        // Stops the countdown and forgets the spawned cities; the objects themselves are children
        // of this one.
        bUpdateTime = false;
        mCityObList.Clear();
        for (int i = 0; i < mCityObList.Count; i++)
        {
            if (mCityObList[i] != null)
            {
                mCityObList[i] = null;
            }
        }
        // Notifies the server that the territory screen was left.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_QUIT);
    }

    /// <summary>
    /// Each table row's ID is looked up in the manager; rows with no St_GangCity are skipped. After
    /// the map is built, a server timestamp is requested, and its reply starts the countdown in
    /// OnGetServerTimeStamp.
    /// </summary>
    private void Init() {
        for (int i = 0; i < CDataMgr.GangTower.GetRecordCount(); i++)
        {
            // GetGangCity matches by cityId, so each row's own id is asked for.
            St_GangCity va = Client.GangCityMgr.GetGangCity(CDataMgr.GangTower.GetDataByNumber<int>(i, WDB_GangTower.ID));
            if (va == null)
                continue;
            CreateGangCity(va);
        }
        InitGangCityData();
        CClientSendMessage.SendGetServerTimeStamp();  
    }
    //数据有变动（有竞拍，有准备，有已占领）
    void OnGangTerritoryChange(S2CGangBattleTerritory data)
    {
        if (data == null)
        {
            return;
        }
        UnityEngine.Debug.Log("  Data Change !!!!!!! ");
        Client.GangCityMgr.RefreshGangTerritoryList(data);
        // Entering READY changes the target time, so the running countdown stops and a fresh
        // timestamp is requested to restart it.
        if (data.territory_state == (int)GangCityState.TERRITORY_STATE_READY)
        {
            bUpdateTime = false;
            CClientSendMessage.SendGetServerTimeStamp();
        }
        // In the FIGHT state the countdown is stopped and not restarted.
        if (data.territory_state == (int)GangCityState.TERRITORY_STATE_FIGHT)
      {
            bUpdateTime = false;
         }
        InitGangCityData();
        // Toggling the open auction panel off and on before re-initialising it with the city's
        // current state from the manager rebuilds its display from the new data.
        if (GangAuctionObj.active)
        {
            GangAuctionObj.SetActiveRecursively(false);
            GangAuctionObj.SetActiveRecursively(true);
            GangAuction gAct = GangAuctionObj.GetComponent<GangAuction>();
            if (gAct != null)
            {
                    gAct.InitCurCityAuctionData(gAct.City, Client.GangCityMgr.GetCityState(gAct.City.cityId));
            }
        }
    }
    //竞拍更新
    void OnGangBattleBid(PBGangBattleTerritoryBid data)
    {
        if (data == null)
        {
            return;
        }
        Client.GangCityMgr.RefreshGangTerritoryBidList(data);
        //竞拍列表有更新
        if (data.gang_id == Client.GangCityMgr.GetCurRoleGang().gang_id)
        {
            // Only a bid from the local role's own gang updates the stored CurBidPrice.
            Client.GangCityMgr.CurBidPrice = data.bidding_price;
        }
        // The open panel is re-initialised with its stored state, because a bid does not change a
        // territory's state.
        if (GangAuctionObj.active)
        {
            GangAuction gAct = GangAuctionObj.GetComponent<GangAuction>();
            if (gAct != null)
            {
                gAct.InitCurCityAuctionData(gAct.City, gAct.CityState);

            }
        }
    }
    //赞助
    void GangBattleSupport(PBGangBattleTerritorySupport data)
    {
        if (data == null)
        {
            return;
        }
        // The manager is updated first, so RefreshSupportLbl reads the new support data.
        Client.GangCityMgr.RefreshGangTerritorySupportList(data);
        RefreshSupportLbl(data.territory_id);
    }

    /// <summary>
    /// Rewrites the support label as text 7090 + gang name + text 22. This happens only when the
    /// auction panel and the label are visible and the local role supports a gang in this city.
    /// </summary>
    void RefreshSupportLbl(int cityId)
    {
        if (GangAuctionObj.active)
        {
            GangAuction gAct = GangAuctionObj.GetComponent<GangAuction>();
            if (gAct != null)
            {
                if (gAct.SupportLbl.gameObject.active && Client.GangCityMgr.GetSupportGang(cityId) != null)
                {
                    gAct.SupportLbl.text = CDataMgr.GetText(7090) + Client.GangCityMgr.GetSupportGang(cityId).gang_name + CDataMgr.GetText(22);
                }
            }
        }
    }

    /// <summary>
    /// Each GangCity receives a callback that opens the matching panel for the city and state it
    /// reports.
    /// </summary>
    void InitGangCityData()
    {
        
        for (int i = 0; i < mCityObList.Count;i++ )
        {
            GangCity gCity = mCityObList[i].GetComponent<GangCity>();
            if (gCity != null)
            {
                gCity.InitData((city, state) =>
                {
                    UnityEngine.MonoBehaviour.print("   City = " + city.cityName + "     state = " + state);
                    ShowChildUI(city, state);
                });
            }
        }
        //如果有被占领的
        if (Client.GangCityMgr.HasOccupiedCity())
        {
            // An occupied city switches the award button to normalSprite, the only state in which
            // OnGetSupportAwardBtn acts; with no occupied city, checkSprite is shown instead.
            SetEnable(true);
        }
        else
        {
            SetEnable(false);
        }
    }
    //创建城池到帮会沙盘里面去
    void CreateGangCity(St_GangCity city)
    {
        // Instantiates the GangCity prefab under this object, at the table's pos_X/pos_Y with z =
        // -1 and scale 1. It names the object "GangCity_<id>" and fills in its label, its
        // St_GangCity and its active and inactive sprites.
        UnityEngine.Object obj = Resources.Load("Prefab/UI/GangCity/GangCity", typeof(GameObject));
        if (obj != null)
        {
            Transform trans = (obj as GameObject).transform;
            GameObject gObj = Instantiate(obj, trans.position, trans.rotation) as GameObject;
            if (gObj != null)
            {
                gObj.transform.parent = this.gameObject.transform;
                gObj.transform.localScale = new Vector3(1, 1, 1);
                gObj.transform.localPosition = new Vector3(city.pos_X, city.pos_Y, -1);
                gObj.name = "GangCity_" + city.cityId.ToString();
                GangCity gCity = gObj.GetComponent<GangCity>();
                if (gCity != null)
                {
                    gCity.city_name.text = city.cityName + " Lvl. :" + city.cityLevel.ToString();
                    gCity.bid_Time_Dec.text = city.bidTimeDec;
                    gCity.STGangCity = city;
                }
                UIRadioButton uInUnAc = gObj.GetComponent<UIRadioButton>();
                if (uInUnAc != null)
                {
                    uInUnAc.ActiveSprite = city.icon_Active;
                    uInUnAc.UnactiveSprite = city.icon_UnActive;
                }
                mCityObList.Add(gObj);
            }
        }
    }
    /// <summary>
    /// 根据城池的状态，显示不同的界面
    /// </summary>
    /// <param name="state">状态，不同状态不同显示UI</param>
    void ShowChildUI(St_GangCity city,GangCityState state)
    {
        // LOCK and OCCUPIED cities open the occupy panel; every other state opens the auction
        // panel.
        if (state == GangCityState.TERRITORY_STATE_LOCK || state == GangCityState.TERRITORY_STATE_OCCUPIED)
        {
            if (GangAuctionObj.active)
            {
                GangAuctionObj.SetActiveRecursively(false);
            }
            GangOccupyObj.SetActiveRecursively(true);
            GangOccupy gOcc = GangOccupyObj.GetComponent<GangOccupy>();
            if (gOcc != null)
            {
                // Text 6309 is shown when there is no occupant; an occupied city shows its gang's
                // name instead, and is marked selected when the local role's gang holds it.
                string gangName = CDataMgr.GetText(6309);
                bool selected = false;
                if (state == GangCityState.TERRITORY_STATE_OCCUPIED)
                {
                    gangName = Client.GangCityMgr.GetCityGangName(city.cityId);
                    if (Client.GangCityMgr.GetCurRoleGangId() == Client.GangCityMgr.GetCityGangID(city.cityId))
                    {
                        selected = true;
                    }
                }
                // The callback passed to the occupy panel requests the territory award for this
                // city's id.
                gOcc.InitOccupyData(selected,gangName,city.dendfit, city.cityName,  () =>
                {
                    PBInt p = new PBInt() { int_value = city.cityId };
                    Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD, p);
                });

            }
        }
        else
        {
            // The auction panel is initialised with the clicked city and state, then the support
            // label is refreshed for that city.
            if (GangOccupyObj.active)
            {
                GangOccupyObj.SetActiveRecursively(false);
            }
            GangAuctionObj.SetActiveRecursively(true);
            GangAuction gAct = GangAuctionObj.GetComponent<GangAuction>();
            if (gAct != null)
            {
                gAct.InitCurCityAuctionData(city, state);
            }

            RefreshSupportLbl(city.cityId);
        }

    }

    /// <summary>
    /// Acts only while normalSprite is shown. With no supported territory (0), it shows tip text
    /// 7072 and returns. Otherwise it opens the award UI, marking isGangOccupants when the
    /// supported gang's id equals GetOccupantGangID. The confirm callback sends the support-award
    /// request with the same territory value.
    /// </summary>
    void OnGetSupportAwardBtn()
    {
        if (normalSprite.gameObject.active)
        {
            if (Client.GangCityMgr.GetSupportTerritoryID() == 0)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(7072), 2);
                return;
            }
            GangSupportAwardUI.SetActiveRecursively(true);
            GangAwardController gAward = GangSupportAwardUI.GetComponent<GangAwardController>();
            if (gAward != null)
            {
                bool isGangOccupants = false;
                Debug.Log("supportTerid = " + Client.GangCityMgr.GetSupportTerritoryID() + " supportGang_id = " + Client.GangCityMgr.GetSupportGang(Client.GangCityMgr.GetSupportTerritoryID()).gang_id + "   occuGang_id = " + Client.GangCityMgr.GetOccupantGangID());
                if (Client.GangCityMgr.GetSupportGang(Client.GangCityMgr.GetSupportTerritoryID()).gang_id == Client.GangCityMgr.GetOccupantGangID())
                {
                    isGangOccupants = true;
                }
                gAward.DisPlay(Client.GangCityMgr.GetSupportGang(Client.GangCityMgr.GetSupportTerritoryID()), isGangOccupants, () =>
                {
                    PBInt p = new PBInt() { int_value = Client.GangCityMgr.GetSupportTerritoryID() };
                    Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT_AWARD, p);
                });
            }
        }
    }

    void OnCloseSupportAward()
    {
        if (GangSupportAwardUI.active)
        {
            GangSupportAwardUI.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// The Client singleton is updated every frame from here; the countdown accumulates
    /// smoothDeltaTime only while bUpdateTime is set.
    /// </summary>
    void Update()
    {
        Singleton<Client>.Instance.Update();
        if (bUpdateTime)
        {
            mDelta += Time.smoothDeltaTime;
            UpdateTimeLable();
        }
    }

    /// <summary>
    /// Turns the server's seconds-since-epoch value into a local time of day in seconds. It then
    /// sets fightTimeStart to the seconds left until the active city's cityAcStopTime.
    /// </summary>
    void OnGetServerTimeStamp(int servertime)
    {
        // One second is 10,000,000 DateTime ticks.
        long cc = servertime * 10000000L;
       System.DateTime utc=TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long ttt = utc.Ticks + cc;
        System.DateTime dd = new System.DateTime(ttt);
        // Example: a local time of 19:00:00 gives 68400 seconds.
        int curSeconds = dd.Hour * 3600 + dd.Minute * 60 + dd.Second;
        if (Client.GangCityMgr.GetCurBidTerritoryId() < 0)
            return;
        // Without a territory in AUCTION or READY there is nothing to count down to, so the method
        // returns before reaching this lookup.
        int startTime = Client.GangCityMgr.GetGangCity(Client.GangCityMgr.GetCurBidTerritoryId()).cityAcStopTime;
        // cityAcStopTime is in minutes, so it is multiplied by 60. Example: 1230 * 60 - 68400 =
        // 5400 seconds, a countdown of 01:30:00. A negative result means the stop time has already
        // passed.
        int rTime = startTime * 60 - curSeconds;
        fightTimeStart = rTime;
        InitAcTimeLbl();
    }

    /// <summary>
    /// Once at least a second has accumulated, fightTimeStart and the hh:mm:ss counter both drop by
    /// one, with a borrow between the fields. Example: 01:00:00 becomes 00:59:59. The count stops
    /// at 00:00:00. The formatted time goes to the auction label while fightTimeStart &gt; 0 and to
    /// the fight label otherwise.
    /// </summary>
    void UpdateTimeLable()
    {

        if (mDelta >= 1)
        {
            fightTimeStart--;
            if (mTime[2] > 0)
            {
                mTime[2]--;
            }
            else
            {
                if (mTime[0] == 0 && mTime[1] == 0)
                {
                    bUpdateTime = false;
                    return;
                }
                // Seconds wrapped to 59, so one minute is borrowed below.
                mTime[2] = 59;
            }
            if (mTime[2] == 59)
            {
                if (mTime[1] > 0)
                {
                    mTime[1]--;
                }
                else
                {
                    mTime[1] = 59;
                }
            }
            // When both seconds and minutes have just wrapped, one hour is borrowed.
            if (mTime[2] == 59 && mTime[1] == 59)
            {
                if (mTime[0] > 0)
                {
                    mTime[0]--;
                }
            }
            mDelta = 0;
        }
        // The label is picked again on every frame, so the display moves to the fight label when
        // fightTimeStart passes zero.
        if (fightTimeStart > 0)
        {
            if (GetShowLbl(true) != null)
            {
                GetShowLbl(true).text = GetTimeStr(mTime[0]) + ":" + GetTimeStr(mTime[1]) +
                                                                         ":" + GetTimeStr(mTime[2]);
            }
        }
        else
        {
            if (GetShowLbl(false) != null)
            {
                GetShowLbl(false).text = GetTimeStr(mTime[0]) + ":" + GetTimeStr(mTime[1]) +
                                                                         ":" + GetTimeStr(mTime[2]);
            }
        }
    }

    /// <summary>
    /// Pads single digits to two: 7 becomes "07" and 12 stays "12".
    /// </summary>
    string GetTimeStr(int num)
    {
        if (num < 10)
        {
            return string.Format("0{0:d}", num);
        }
        else
        {
            return string.Format("{0:d}", num);
        }
    }

    /// <summary>
    /// Before the stop time, the countdown runs on fightTimeStart itself. After it, the count runs
    /// on the rest of the ready phase: readTime minutes less the seconds already passed. Example:
    /// readTime 30 and fightTimeStart -600 give 1800 - 600 = 1200 seconds, or 00:20:00. If the
    /// ready phase is over as well, the timer is not started.
    /// </summary>
    void InitAcTimeLbl()
    {
        if (fightTimeStart > 0)
        {
            // A DateTime built from a span's ticks lets Hour, Minute and Second split it into
            // fields; this holds for spans under 24 hours.
            System.DateTime dd = new System.DateTime(fightTimeStart * 10000000L);
            string time = string.Format("{0:d2}:{1:d2}:{2:d2}", dd.Hour, dd.Minute, dd.Second);
            if (GetShowLbl(true) != null)
            {
                GetShowLbl(true).text = time;
            }
            mTime[0] = dd.Hour;
            mTime[1] = dd.Minute;
            mTime[2] = dd.Second;
            bUpdateTime = true;
        }
        else
        {
            long rTime = ((Client.GangCityMgr.GetGangCity(Client.GangCityMgr.GetCurBidTerritoryId()).readTime*60) - (-fightTimeStart)) * 10000000L;
            if (rTime > 0)
            {
                System.DateTime ds = new System.DateTime(rTime);
                string bTime = string.Format("{0:d2}:{1:d2}:{2:d2}", ds.Hour, ds.Minute, ds.Second);
                if (GetShowLbl(false) != null)
                {
                    GetShowLbl(false).text = bTime;
                }
                mTime[0] = ds.Hour;
                mTime[1] = ds.Minute;
                mTime[2] = ds.Second;
                bUpdateTime = true;
            }
        }
    }

    /// <summary>
    /// Starts the fight-label countdown from the active city's readTime. The negative
    /// fightTimeStart makes UpdateTimeLable write to the fight label.
    /// </summary>
    void InitbattleTimeLbl()
    {
        if (Client.GangCityMgr.GetCurBidTerritoryId() < 0)
            return;
        fightTimeStart = -Client.GangCityMgr.GetGangCity(Client.GangCityMgr.GetCurBidTerritoryId()).readTime;
        System.DateTime dd = new System.DateTime(-fightTimeStart * 10000000L);
        string time = string.Format("{0:d2}:{1:d2}:{2:d2}", dd.Hour, dd.Minute, dd.Second);
        if (GetShowLbl(false) != null)
        {
            GetShowLbl(false).text = time;
        }
        mTime[0] = dd.Hour;
        mTime[1] = dd.Minute;
        mTime[2] = dd.Second;
        bUpdateTime = true;
    }

    /// <summary>
    /// Returns the auction panel's auctionTime label for true and its fightTime label for false. It
    /// returns null while that panel is hidden; the countdown keeps running, but nothing is
    /// written.
    /// </summary>
    UILabel GetShowLbl(bool bShowAc)
    {
        if (GangAuctionObj.active)
        {
            GangAuction gAct = GangAuctionObj.GetComponent<GangAuction>();
            if (gAct != null)
            {
                if (bShowAc)
                {
                    return gAct.auctionTime;
                }
                else
                {
                    return gAct.fightTime;
                }
            }
        }
        return null;
    }
        

    /// <summary>
    /// Both sprites are switched off first, so exactly one of them is active after any call.
    /// </summary>
    void SetEnable(bool bEnable)
    {
        normalSprite.gameObject.SetActiveRecursively(false);
        checkSprite.gameObject.SetActiveRecursively(false);
        if (bEnable)
        {
            normalSprite.gameObject.SetActiveRecursively(true);
        }
        else
        {
            checkSprite.gameObject.SetActiveRecursively(true);
        }
    }

}
