/*
 * Keeps the client's copy of the gang territory battle data alongside the static city table. Init
 * fills mGangCityList from the GangTower table once. InitGangBattleTerritoryList replaces the
 * server snapshot, and the Refresh methods patch single territories, bids and supports inside it,
 * re-sorting bid lists afterwards. The getters answer the UI by scanning territory for a
 * territory_id, a state or the local role's id. Several of them return a sentinel such as -1, -2,
 * 0, null or " " when mTerritoryList is null or nothing matches, and callers test for these
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using net_protocol;
public class GangCityManager
{

    //临时竞拍价格
    private int mCurBidPrice;

    /// <summary>
    /// Server snapshot of every territory and the local role's gang; InitGangBattleTerritoryList
    /// swaps it whole, while the Refresh methods edit the objects inside it in place.
    /// </summary>
    private S2CGangBattleTerritoryList mTerritoryList = new S2CGangBattleTerritoryList();
    /// <summary>
    /// Static St_GangCity entries built by Init from the GangTower table; kept as an ArrayList, so
    /// readers cast each element back with as.
    /// </summary>
    private ArrayList mGangCityList = new ArrayList();


    /// <summary>
    /// A null message is ignored and the previous snapshot stays in place. Otherwise the new
    /// snapshot is taken as-is and its bid lists are sorted, so GetBidList callers see the highest
    /// price first.
    /// </summary>
    public void InitGangBattleTerritoryList(S2CGangBattleTerritoryList data)
    {
        if (data == null)
            return;
        mTerritoryList = data;
        SortGangBattleTerritoryBidList();
    }
    /// <summary>
    /// Replaces one territory with the server's newer copy; an id not already in the list is
    /// dropped, not appended.
    /// </summary>
    public void RefreshGangTerritoryList(S2CGangBattleTerritory data)
    {
        if (data == null)
            return;

        // Only the first territory with a matching id is replaced, because the loop breaks on it.
        for (int i = 0; i < mTerritoryList.territory.Count; i++)
        {
            if (mTerritoryList.territory[i].territory_id == data.territory_id)
            {
                mTerritoryList.territory[i] = data;
                break;
            }
        }


        // The replacement arrives with its own bid order, so the list is re-sorted to keep the
        // highest-price-first order.
        SortGangBattleTerritoryBidList();
    }
    /// <summary>
    /// Merges one bid into its territory: an existing bidding gang only gets its new price, while
    /// an unseen gang is appended as a new S2CGangBattleBidding. The whole list is then re-sorted.
    /// </summary>
    public void RefreshGangTerritoryBidList(PBGangBattleTerritoryBid data)
    {
        if (data == null)
            return;
        for (int i = 0; i < mTerritoryList.territory.Count; i++)
        {
            if (mTerritoryList.territory[i].territory_id == data.territory_id)
            {
                // j counts the entries passed before a match; it reaches Count only when the gang
                // was not found. Example: three bidders and a new gang gives j == 3, which
                // triggers the append below.
                int j = 0;
                for (int k = 0; k < mTerritoryList.territory[i].gangBiddingList.gangBidding.Count; k++)
                {
                    if (data.gang.gang_id == mTerritoryList.territory[i].gangBiddingList.gangBidding[k].gang.gang_id)
                    {
                        mTerritoryList.territory[i].gangBiddingList.gangBidding[k].bidding_price = data.bidding_price;
                        break;
                    }
                    ++j;
                }
                // When the gang was found, break leaves j below Count, so no duplicate entry is
                // added for the same gang.
                if (j == mTerritoryList.territory[i].gangBiddingList.gangBidding.Count)
                {
                    S2CGangBattleBidding d = new S2CGangBattleBidding();
                    d.bidding_price = data.bidding_price;
                    d.gang = data.gang;
                    mTerritoryList.territory[i].gangBiddingList.gangBidding.Add(d);
                }
            }
        }


    
        SortGangBattleTerritoryBidList();
    }
    /// <summary>
    /// Records one supporter: when the gang already has a support entry, its gang data is replaced,
    /// the supporter's role id is appended and supportNum rises by one. Otherwise a new entry
    /// starts with supportNum 1. Territories whose gangSupport is null are skipped, and support
    /// lists are not sorted.
    /// </summary>
    public void RefreshGangTerritorySupportList(PBGangBattleTerritorySupport data)
    {
        if (data == null)
            return;

        for (int i = 0; i < mTerritoryList.territory.Count; i++)
        {
            if (mTerritoryList.territory[i].territory_id == data.territory_id 
                && mTerritoryList.territory[i].gangSupportList.gangSupport != null)
            {
                // Same j-count search as the bid merge: j == Count after the loop means no entry
                // for this gang exists yet.
                int j = 0;
                if (mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                {
                    for (int k = 0; k < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; k++)
                    {
                        if (mTerritoryList.territory[i].gangSupportList.gangSupport[k].gang.gang_id == data.gang.gang_id)
                        {
                            mTerritoryList.territory[i].gangSupportList.gangSupport[k].gang = data.gang;

                            mTerritoryList.territory[i].gangSupportList.gangSupport[k].supporter_role_id.Add(data.supporter_role_id);

                            mTerritoryList.territory[i].gangSupportList.gangSupport[k].supportNum++;
                            break;
                        }
                        j++;
                    }
                    if (mTerritoryList.territory[i].gangSupportList.gangSupport.Count == j)
                    {
                        S2CGangBattleSupport d = new S2CGangBattleSupport();
                        d.gang = data.gang;
                        d.supportNum++;
                        d.supporter_role_id.Add(data.supporter_role_id);
                        mTerritoryList.territory[i].gangSupportList.gangSupport.Add(d);
                    }
                }
                else
                {
                    // An empty support list needs no search; the first supporter's entry is
                    // created directly.
                    S2CGangBattleSupport d = new S2CGangBattleSupport();
                    d.gang = data.gang;
                    d.supportNum++;
                    d.supporter_role_id.Add(data.supporter_role_id);
                    mTerritoryList.territory[i].gangSupportList.gangSupport.Add(d);
                }
            }
        }

    }

    //排序
    private void SortGangBattleTerritoryBidList()
    {
        // Orders each territory's bids from highest to lowest price. A missing bid list or one
        // with fewer than two entries is left alone.
        for (int i = 0; i < mTerritoryList.territory.Count; i++)
        {
            if (mTerritoryList.territory[i].gangBiddingList != null)
            {
                if (mTerritoryList.territory[i].gangBiddingList.gangBidding == null)
                    continue;
                if (mTerritoryList.territory[i].gangBiddingList.gangBidding.Count >= 2)
                {
                    // The comparator compares p1 to p0, which reverses the order: prices 100, 300,
                    // 200 become 300, 200, 100. List.Sort is not stable, so bids with equal prices
                    // may swap places.
                    mTerritoryList.territory[i].gangBiddingList.gangBidding.Sort(delegate(S2CGangBattleBidding p0, S2CGangBattleBidding p1)
                    {
                        return p1.bidding_price.CompareTo(p0.bidding_price);
                    });
                }
            }

        }

    }

    public void ClearTerritoryList()
    {
    }
    //角色军团ID
    public long GetCurRoleGangId()
    {
        // Returns -1 only when there is no snapshot. GetCityGangID falls back to -2 in the same
        // case, so ShowChildUI never finds a match between the two fallbacks.
        if (mTerritoryList != null)
        {
            return mTerritoryList.gang_id;
        }
        return -1;
    }

    //角色军团
    public PBGang GetCurRoleGang()
    {
        // Null when there is no snapshot; OnGangBattleBid reads gang_id from this result without
        // checking it.
        if (mTerritoryList != null)
        {
            return mTerritoryList.gang;
        }
        return null;
    }
    //是否是军团长
    public bool ISLeader()
    {
        if (mTerritoryList != null)
        {
            // The server flags the local role's admin status as an int, and only the value 1
            // counts as true.
            if (mTerritoryList.isGangAdmin == 1)
                return true;
        }
        return false;
    }
    //竞拍列表
    public List<S2CGangBattleBidding> GetBidList(int CityId)
    {

        // Stays null when the city id is absent or the territory has no bidding list. Otherwise
        // the manager's own List is returned, not a copy, so changes made by the caller alter the
        // stored data.
        List<S2CGangBattleBidding>  mBidData = null;

        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == CityId)
                {
                    if (mTerritoryList.territory[i].gangBiddingList != null)
                    {
                        // Because of the sort calls, this list is ordered from highest to lowest
                        // price.
                        mBidData = mTerritoryList.territory[i].gangBiddingList.gangBidding;
                    }
                    break;
                }
            }
        }
        return mBidData;
    }
    //赞助列表
    public List<S2CGangBattleSupport> GetsupportList(int CityId)
    {

        // Null for an unknown city or a missing support list. Like GetBidList, it returns the
        // stored List itself.
        List<S2CGangBattleSupport> mSupportList = null;

        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == CityId)
                {
                    if (mTerritoryList.territory[i].gangSupportList != null)
                    {
                        mSupportList = mTerritoryList.territory[i].gangSupportList.gangSupport;
                    }
                    break;
                }
            }
        }
        return mSupportList;
    }
    //城池开战时间
    public int GetBattleTime()
    {
        // curr_time is passed through unchanged; -1 only means there is no snapshot.
        int startTime = -1;
        if (mTerritoryList != null)
        {
            startTime = mTerritoryList.curr_time;
        }
        return startTime;
    }
    //是否有被占领的城池
    public bool HasOccupiedCity()
    {
        // True as soon as any territory reports the OCCUPIED state. GangCityUI uses this to decide
        // which award sprite to show.
        if (mTerritoryList != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_OCCUPIED)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //有赞助的城池
    public int GetSupportTerritoryID()
    {
        // 0 means the local role supports nothing, and OnGetSupportAwardBtn tests for that value.
        int supportTerid = 0;
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].gangSupportList.gangSupport != null
                     && mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                {
                    for (int j = 0; j < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; j++)
                    {
                        if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count > 0)
                        {
                            for (int k = 0; k < mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count; k++)
                            {
                                if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id[k] == Client.ClientRole.role_id)
                                {
                                    // Stores the one-based position of the territory in the list
                                    // (the first territory gives 1), not its territory_id. The
                                    // scan does not stop, so if the role appears in several
                                    // territories, the last one found wins.
                                    supportTerid = i + 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        return supportTerid;
    }
    /// <summary>
    /// Finds, within one city, the support entry whose supporter_role_id list contains the local
    /// role, and returns that entry's gang. The first match wins, and null means the role has not
    /// supported anyone there.
    /// </summary>
    public PBGang GetSupportGang(int mCityId)
    {
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == mCityId)
                {
                    if (mTerritoryList.territory[i].gangSupportList.gangSupport != null
                        && mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                    {
                        for (int j = 0; j < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; j++)
                        {
                            if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count > 0)
                            {
                                for (int k = 0; k < mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count; k++)
                                {
                                    if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id[k] == Client.ClientRole.role_id)
                                    {
                                        return mTerritoryList.territory[i].gangSupportList.gangSupport[j].gang;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Linear search of the static table by cityId, with each ArrayList element cast back to
    /// St_GangCity.
    /// </summary>
    public St_GangCity GetGangCity(int id)
    {
        St_GangCity gangCity = null;
        for (int i = 0; i < mGangCityList.Count; i++)
        {
            gangCity = mGangCityList[i] as St_GangCity;
            if (gangCity.cityId == id)
                break;
        }
        return gangCity;
    }

    //得到指定城池的状态

    public GangCityState GetCityState(int cityId)
    {
        // LOCK is the default result when there is no snapshot at all.
        GangCityState gState = GangCityState.TERRITORY_STATE_LOCK;
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                gState = (GangCityState)mTerritoryList.territory[i].territory_state;
                if (mTerritoryList.territory[i].territory_id == cityId)
                    break;
            }
        }
        return gState;
    }

    //是否有在竞拍中和准备中的状态

    public bool HasAuctionCityState()
    {
        // READY counts as well as AUCTION, so the countdown path treats both the bidding phase and
        // the pre-fight phase as one active round.
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_AUCTION 
                    || mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_READY)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //有正在竞拍的ＩＤ
    public int GetCurBidTerritoryId()
    {
        // Returns the first territory in AUCTION or READY state, or -1 when there is none;
        // GangCityUI checks for a value below 0 before looking up the city's times.
        if (mTerritoryList != null  && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_AUCTION
                    || mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_READY)
                {
                    return mTerritoryList.territory[i].territory_id;
                }
            }
        }
        return -1;
    }



    public string GetCityGangName(int cityId)
    {
        // " " when the city is missing or has no occupant.
        string gangName = " ";
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == cityId)
                {
                    if (mTerritoryList.territory[i].occupant_gang != null)
                    {
                        gangName = mTerritoryList.territory[i].occupant_gang.gang_name;
                    }
                    break;
                }
            }
        }
        return gangName;
    }

    public long GetOccupantGangID()
    {
        // Keeps the id of the last territory with an occupant, or 0 when none is occupied; the
        // support award screen compares the supported gang against this value.
        long GangId = 0;
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].occupant_gang != null)
                {
                    GangId = mTerritoryList.territory[i].occupant_gang.gang_id;
                }
            }
        }
        return GangId;
    }
    public long GetCityGangID(int cityId)
    {
        // -2 marks an unknown city or one with no occupant. It differs from GetCurRoleGangId's -1
        // fallback, so the two never compare equal.
        long GangId = -2;
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == cityId)
                {
                    if (mTerritoryList.territory[i].occupant_gang != null)
                    {
                        GangId = mTerritoryList.territory[i].occupant_gang.gang_id;
                    }
                    break;
                }
            }
        }
        return GangId;
    }
    /// <summary>
    /// Exposes the live ArrayList, so callers share the manager's storage.
    /// </summary>
    public ArrayList GangCityList { get { return mGangCityList; } }

    /// <summary>
    /// Builds one St_GangCity per non-null GangTower row and appends it. The list is never cleared,
    /// so a second call would add every city again.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < CDataMgr.GangTower.GetRecordCount(); i++)
        {
            WDBSheetLine va = CDataMgr.GangTower.GetDataByNumber(i);
            if (va == null)
                continue;
            St_GangCity gangcity = new St_GangCity();
            gangcity.cityId = va.GetData<int>(WDB_GangTower.ID);
            gangcity.cityName = va.GetData<string>(WDB_GangTower.Name);
            gangcity.unLockLevel = va.GetData<int>(WDB_GangTower.UnLockLevel);
            gangcity.icon_UnActive = va.GetData<string>(WDB_GangTower.Icon_UnActive);
            gangcity.icon_Active = va.GetData<string>(WDB_GangTower.Icon_Active);
            gangcity.pos_X = va.GetData<int>(WDB_GangTower.PosX);
            gangcity.pos_Y = va.GetData<int>(WDB_GangTower.Posy);
            gangcity.cityLevel = va.GetData<int>(WDB_GangTower.Level);
            gangcity.dendfit = va.GetData<string>(WDB_GangTower.Dendfit);
            gangcity.bidTimeDec = va.GetData<string>(WDB_GangTower.MoneyTime);
            gangcity.cityMoney = va.GetData<int>(WDB_GangTower.Money);
            // Stored as Hour*60+Minute; GangCityUI treats the value as minutes since midnight
            // (startTime * 60 gives seconds).
            gangcity.cityAcStopTime = va.GetData<int>(WDB_GangTower.Hour) * 60 + va.GetData<int>(WDB_GangTower.Minute);
            // readTime is the length of the pre-fight phase; GangCityUI multiplies it by 60 before
            // adding it to a seconds offset, so it is treated as minutes there.
            gangcity.readTime = va.GetData<int>(WDB_GangTower.ReadyTime);
            // Money_1 is read as a float, unlike the int Money column above.
            gangcity.cityAuMoneyLv = va.GetData<float>(WDB_GangTower.Money_1);
            mGangCityList.Add(gangcity);
        }
    }

    /// <summary>
    /// Last bid price of the local role's gang; GangCityUI sets it whenever a bid from that gang
    /// arrives.
    /// </summary>
    public int CurBidPrice { get { return mCurBidPrice; } set { mCurBidPrice = value; } }
}
