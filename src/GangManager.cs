/*
 * Client-side cache of guild state: the known guilds keyed by id, the guilds the player has
 * applied to, and one Gang_Client holding the player's own guild record, members, join requests,
 * donation and prayer records and buildings. Server replies feed the Set/Init methods, which build
 * fresh containers and copy entries in. Add, Remove and Update methods then patch single entries,
 * and the UI controllers read everything back through the properties. Each whole-list setter
 * raises a flag that the HaveInit/GangListInited properties expose, and ClearCurGang or
 * ClearGangList drop both the data and those flags. Lookups such as Me, Master and FindMemberById
 * are linear scans by role id.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class GangManager
{
    /// <summary>
    /// gang about
    /// </summary>

    private Gang_Client mCurGang = new Gang_Client();
    /// <summary>
    /// Each Init flag is set by its matching Set/Init call; the guild-list flag is reset by
    /// ClearGangList, the current guild's list flags by ClearCurGang.
    /// </summary>
    private bool mGangListInit = false;
    private bool mDonateListInit = false;
    private bool mPrayLiatInit = false;
    private bool mBuildingListInit = false;
    /// <summary>
    /// Set through AtGang; GangSenceController turns it on when its scene object is enabled and off
    /// when it is disabled.
    /// </summary>
    private bool mAtGangScence = false;
    /// <summary>
    /// Keyed by gang_id, so adding a guild already present replaces the stored entry.
    /// </summary>
    private Dictionary<long, PBGang> mGangList = new Dictionary<long, PBGang>();
    /// <summary>
    /// Guilds the player has applied to; HaveApplyThisGang scans it by gang_id.
    /// </summary>
    private S2CAppliedGangDataList mGangApplyedList = new S2CAppliedGangDataList();

    public bool AtGang
    {
        get
        {
            return mAtGangScence;
        }
        set
        {
            mAtGangScence = value;
        }
    }

    public S2CGangDonateList DonateList
    {
        get
        {
            return this.mCurGang.DonateList;
        }
    }

    public S2CGangPrayList PrayList
    {
        get
        {
            if (this.mCurGang == null)
                return null;

            return this.mCurGang.PrayList;
        }
    }
    /// <summary>
    /// 获取建筑数据
    /// </summary>
    public S2CGangBuildingInitData BuildingList
    {
        get
        {
            if (this.mCurGang == null)
                return null;             
            return this.mCurGang.BuildingList;
        }
    }
    /// <summary>
    /// 依照分类查找建筑
    /// </summary>
    public S2CGangBuilding GetBuildingByCategory(int category)
    {
        // Returns the first building whose building_category matches, or null when the building
        // list has not been set or holds no match.
        if (this.mCurGang == null || this.mCurGang.BuildingList == null)
            return null;

        foreach(S2CGangBuilding building in this.mCurGang.BuildingList.building)
        {
            if (building.building_category == category)
                return building;
        }

        return null;
    }

    public bool GangListInited
    {
        get { return mGangListInit; }
    }

    public bool HaveInitCurGangInfo
    {
        // True once either the guild record or its member list has arrived, so one of the two can
        // still be null when this returns true.
        get { return this.mCurGang.myGang != null || this.mCurGang.myGangMembers != null; }
    }

    public bool HaveInitCurGangDonateList
    {
        get { return mDonateListInit; }
    }

    public bool HaveInitCurGangPrayList
    {
        get { return mPrayLiatInit; }
    }

    public bool HaveInitCurBuildingList
    {
        get { return mBuildingListInit; }
    }


    public PBGangMember Me
    {
        get
        {
            if (this.mCurGang == null || this.mCurGang.myGangMembers == null)
                return null;

            // Finds the local player's entry by matching Client.ClientRole.role_id; null until
            // SetCurGangMember has supplied the list, or when the player is not in it.
            foreach (PBGangMember member in this.mCurGang.myGangMembers.member)
            {
                if (member.member_role_id == Client.ClientRole.role_id)
                    return member;
            }

            return null;
        }
    }

    public PBGangMember Master
    {
        get
        {
            if (this.mCurGang == null || this.mCurGang.myGangMembers == null || this.mCurGang.myGang == null)
                return null;
             
            foreach (PBGangMember member in this.mCurGang.myGangMembers.member)
            {
                // The master is the member whose role id equals the guild's leader_id, which needs
                // both myGang and the member list loaded.
                if (member.member_role_id == this.mCurGang.myGang.leader_id)
                    return member;
            }

            return null;
        }
    }

    public void SetCurGangLevel(int level, int exp)
    {
        // Writes straight into the cached PBGang; without a current guild the call does nothing.
        if (this.CurGang != null)
        {
            this.CurGang.gang_level = level;
            this.CurGang.gang_exp = exp;
        }
    }
    /// <summary>
    /// Gang
    /// </summary>
    public PBGang CurGang
    {
        get
        {
            if (this.mCurGang == null)
                return null;

            return this.mCurGang.myGang;
        }
    }

    public Dictionary<long, PBGang> GangDictionList
    {
        get { return this.mGangList; }
    }

    public S2CGangMemberList CurGangMembers
    {
        get
        {
            if (this.mCurGang == null)
                return null;

            return this.mCurGang.myGangMembers;
        }
    }

    /// <summary>
    /// 初始化帮派列表
    /// </summary>
    public void InitGangList(S2CGangList GangList)
    {
        // The loaded flag is raised only when the reply and its gang collection are non-null, even
        // if that collection is empty; a null reply leaves both cache and flag unchanged.
        if (GangList != null && GangList.gang != null)
		{
			foreach (PBGang gang in GangList.gang)
			{
				AddGangToList(gang);
			}
			mGangListInit = true;
		}
    }

	public void AddExtraGangToList(S2CGangList ExtraGangList)
	{
		// Merges further guilds into the same dictionary, replacing entries with equal ids, and
		// leaves mGangListInit as it was.
		foreach (PBGang gang in ExtraGangList.gang) {
			AddGangToList(gang);
		}
	}

    public void SetCurGang(PBGang Gang)
    {
        if (this.mCurGang != null)
        {
            this.mCurGang.myGang = new PBGang();
            // Replaces only the guild record; the member list and the other cached lists stay as
            // they are.
            this.mCurGang.myGang = Gang;
        }
    }

    public void ClearMemberInfo()
    {
        // Empties the member list in place rather than dropping it, so CurGangMembers stays
        // non-null and HaveInitCurGangInfo keeps its value.
        if (this.mCurGang != null && this.mCurGang.myGangMembers != null && this.mCurGang.myGangMembers.member != null)
        {
            this.mCurGang.myGangMembers.member.Clear();
        }
    }

    public void ClearCurGang()
    {
        // Replaces the whole cache with an empty Gang_Client; the flags of its lists go with it.
        this.mCurGang = new Gang_Client();
        mDonateListInit = mPrayLiatInit = mBuildingListInit = false;
    }

    public void SetCurGangMember(S2CGangMemberList members)
    {
        if (this.mCurGang != null && members != null  && members.member != null )
        {
            // A fresh list is built and each member copied in, so later Add and Remove calls
            // change this cache's list and not the one passed in; a null argument leaves the old
            // list in place.
            this.mCurGang.myGangMembers = new S2CGangMemberList();
            foreach (PBGangMember member in members.member)
            {
                this.mCurGang.myGangMembers.member.Add(member);
            }
        }
    }

	public void RemoveGangToList(long gangID)
	{
		// Dictionary.Remove ignores an id that is not present.
		this.mGangList.Remove(gangID);
	}

    public void RemoveGangMember(long mID)
    {
        if (this.mCurGang != null && this.mCurGang.myGangMembers != null && this.mCurGang.myGangMembers.member != null)
        {
            // Removes only the first member with that role id; the break right after Remove is
            // required because a List may not be changed while foreach is still enumerating it.
            foreach (PBGangMember member in this.mCurGang.myGangMembers.member)
            {
                if (member.member_role_id == mID)
                {
                    this.mCurGang.myGangMembers.member.Remove(member);
                    break;
                }
            }
        }
    }

    public void RemoveMessageByID(long mID)
    {
        if (this.mCurGang != null && this.mCurGang.MessageList != null && this.mCurGang.MessageList.member != null)
        {
            // Same first-match removal as RemoveGangMember, applied to the pending join requests.
            foreach (PBGangMember member in this.mCurGang.MessageList.member)
            {
                if (member.member_role_id == mID)
                {
                    this.mCurGang.MessageList.member.Remove(member);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns false when the role id is not in the cached member list, so the caller can tell that
    /// nothing changed.
    /// </summary>
    public bool SetMemberCon(long roleid, int now, int total)
    {
        PBGangMember Member = this.FindMemberById(roleid);
        if (Member == null)
            return false;

        Member.gang_contribution = now;
        Member.gang_contribution_aggregate = total;
        return true;
    }
    /// <summary>
    /// 帮派成员相关
    /// </summary>
    public PBGangMember FindMemberById(long mId)
    {
        // Returns the first member with the given role id, or null while no member list is loaded.
        if (this.CurGangMembers == null)
            return null;

        if (this.mCurGang != null && this.mCurGang.myGangMembers != null && this.mCurGang.myGangMembers.member != null)
        {
            foreach (PBGangMember member in this.mCurGang.myGangMembers.member)
            {
                if (member.member_role_id == mId)
                    return member;
            }
        }

        return null;
    }

    public void AddGangMember(PBGangMember m)
    {
        // Appends without a duplicate check, and only once a member list exists, so members added
        // before SetCurGangMember are not kept.
        if (m != null && this.mCurGang != null && this.mCurGang.myGangMembers != null && this.mCurGang.myGangMembers.member != null)
            this.mCurGang.myGangMembers.member.Add(m);
    }

    /// <summary>
    /// 列表排序
    /// </summary>
    public void SortGangList()
    {
    }

    public void SortCurGangMember()
    {
        GangMemberCompare gmc = new GangMemberCompare();
        // Sorts the cached list in place with GangMemberCompare, so every later reader of
        // CurGangMembers sees the new order; the member list must be loaded.
        this.CurGangMembers.member.Sort(gmc.Compare);
        UnityEngine.Debug.Log("sort");
    }

	public void AddGangToList(PBGang Gang)
	{
		if(this.mGangList == null) return;
		// Stores by gang_id, replacing any guild already cached with that id.
		this.mGangList[Gang.gang_id] = Gang;
	}

	public PBGang GetGangByGangId(long gangId)
	{
		// Callers must pass only ids already in the cache; the Dictionary indexer throws
		// KeyNotFoundException for an unknown id.
		return this.mGangList[gangId];
	}
	/// <summary>
	/// gang message 操作
	/// </summary>
    public bool AddMessageToList(PBGangMember Gang)
    {
        // Creates the request list on first use; otherwise a request from a role id already
        // present is refused with false, so each role appears once.
        if (this.mCurGang.MessageList == null)
        {
            this.mCurGang.MessageList = new S2CGangMemberList();
        }
        else
        {
            foreach (PBGangMember member in this.mCurGang.MessageList.member)
            {
                if (member.member_role_id == Gang.member_role_id)
                    return false;
            }
        }

        this.mCurGang.MessageList.member.Add(Gang);
        return true;
    }


    public bool SetMessageList(S2CGangMemberList list)
    {
        if (this.mCurGang == null) return false;

        // Starts from an empty list, so the reply replaces earlier requests rather than merging
        // with them.
        this.mCurGang.MessageList = new S2CGangMemberList();
        if (this.mCurGang.MessageList == null || this.mCurGang.MessageList.member == null)
            return false;

        foreach (PBGangMember member in list.member)
        {
            this.mCurGang.MessageList.member.Add(member);
        }

        return true;
    }

    /// <summary>
    /// Praylist 数据
    /// </summary>
    public void SetPrayList(S2CGangPrayList list)
    {
        // Discards the old prayer list before copying, so the reply fully replaces it.
        if (mCurGang == null) return;
        this.mCurGang.PrayList = new S2CGangPrayList();

        // The flag is raised even when the reply is null, which leaves an empty prayer list marked
        // as loaded.
        this.mPrayLiatInit = true;
        int count = 0;
        if (list != null && list.data != null && this.mCurGang != null && this.mCurGang.PrayList != null && this.mCurGang.PrayList.data != null)
        {
            foreach (S2CPrayData data in list.data)
            {
                this.mCurGang.PrayList.data.Add(data);
				count ++;
				// Copies at most the first 10 records; with 14 in the reply, the loop stops after
				// the tenth.
				if(count == 10) break;
            }
        }
    }

    public void AddPraytoList(S2CPrayData pray)
    {
        // Does nothing until SetPrayList has created the list.
        if (this.mCurGang != null && this.mCurGang.PrayList != null && this.mCurGang.PrayList.data != null)
        {
            if (this.mCurGang.PrayList.data.Count == 0)
            {
                this.mCurGang.PrayList = new S2CGangPrayList();
                this.mCurGang.PrayList.data.Add(pray);
            }
            else
            {
                this.mCurGang.PrayList.data.Insert(0, pray);
            }
            // Newest entries go to the front, and the tail is trimmed once the count reaches 10:
            // with 9 cached, inserting makes 10 and the oldest is removed, leaving 9.
            if (this.mCurGang.PrayList.data.Count >= 10)
            {
                this.mCurGang.PrayList.data.RemoveAt(this.mCurGang.PrayList.data.Count - 1);
            }
            
        }
    }

    /// <summary>
    /// building about
    /// </summary>
    public void SetBuildingList(S2CGangBuildingInitData buildingData)
    {
        if (this.mCurGang == null) return;
        // Replaces the cached buildings and skills wholesale with copies of the reply's entries
        // and marks the list loaded.
        this.mCurGang.BuildingList = new S2CGangBuildingInitData();

        this.mBuildingListInit = true;
        this.mCurGang.BuildingList.building.Clear();

        foreach (S2CGangBuilding building in buildingData.building)
        {
            this.mCurGang.BuildingList.building.Add(building);
        }

        this.mCurGang.BuildingList.skills.Clear();

        foreach (Skill skill in buildingData.skills)
        {
            this.mCurGang.BuildingList.skills.Add(skill);
        }
    }

    public void AddBuildingtoList(S2CGangBuildingUpgrade upgradeData)
    {
        if (this.mCurGang == null) return;

        // An upgrade that arrives before the full list creates an empty one so the upgrade can
        // still be recorded.
        if (this.mCurGang.BuildingList == null)
        {
            this.mCurGang.BuildingList = new S2CGangBuildingInitData();
        }

        bool isExist = false;
        //可能在列表,所以替换
        foreach (S2CGangBuilding building in this.mCurGang.BuildingList.building)
        {
            // Only building_level is copied onto the cached entry; a category not yet cached is
            // appended as the received object itself.
            if (building.building_category == upgradeData.building.building_category)
            {
                building.building_level = upgradeData.building.building_level;
                isExist = true;
                break;
            }
        }
        //没在的话加进去
        if (!isExist)
        {
            this.mCurGang.BuildingList.building.Add(upgradeData.building);
        }

    }

    public void UpdateSkill(Skill skillData)
    {
        if (this.mCurGang == null) return;

        if (this.mCurGang.BuildingList == null)
        {
            this.mCurGang.BuildingList = new S2CGangBuildingInitData();
        }

        bool isExist = false;
        // Matches by skill_id and copies level and pos onto the cached skill; an unknown id is
        // appended.
        foreach (Skill skill in this.mCurGang.BuildingList.skills)
        {
            if (skill.skill_id == skillData.skill_id)
            {
                skill.level = skillData.level;
                skill.pos = skillData.pos;
                isExist = true;
                break;
            }
        }

        if (!isExist)
            this.mCurGang.BuildingList.skills.Add(skillData);
    }

    /// <summary>
    /// 捐赠记录相关
    /// </summary>
    public void SetDonateList(S2CGangDonateList list)
    {
        if (mCurGang == null) return;
        this.mCurGang.DonateList = new S2CGangDonateList();

        this.mDonateListInit = true;
        int count = 0;
        // Records are copied only when the reply and both lists exist, up to 10 of them, and the
        // donate flag is raised in either case.
        if (list != null && list.data != null && this.mCurGang != null && this.mCurGang.DonateList != null && this.mCurGang.DonateList.data != null)
        {
            foreach (S2CDonateData data in list.data)
            {
				// Amounts of type 1 are divided by 10000 before caching, so 50000 becomes 5, and
				// the received record itself is modified; other types stay as sent.
				data.amount = data.amount/(data.type == 1?10000:1);
                this.mCurGang.DonateList.data.Add(data);
				count ++;
				if(count == 10) break;
            }
        }
    }

    public void AddDonatetoList(S2CDonateData donate)
    {
        // Same newest-first insert and trim at 10 as AddPraytoList; the amount is stored as given,
        // without the type 1 division that SetDonateList applies.
        if (this.mCurGang != null && this.mCurGang.DonateList != null && this.mCurGang.DonateList.data != null)
        {
            if (this.mCurGang.DonateList.data.Count == 0)
            {
                this.mCurGang.DonateList = new S2CGangDonateList();
                this.mCurGang.DonateList.data.Add(donate);
            }
            else
            {
                this.mCurGang.DonateList.data.Insert(0, donate);
            }
            if (this.mCurGang.DonateList.data.Count >= 10)
            {
                this.mCurGang.DonateList.data.RemoveAt(this.mCurGang.DonateList.data.Count - 1);
            }

        }
    }


    public void SetMemberPosition(PBGangMember app)
    {
        if (this.mCurGang != null && this.mCurGang.myGangMembers != null && this.mCurGang.myGangMembers.member != null)
        {
            // Copies only gang_position from the received member onto the cached one with the same
            // role id.
            foreach (PBGangMember member in this.mCurGang.myGangMembers.member)
            {
                if (member.member_role_id == app.member_role_id)
                {
                    member.gang_position = app.gang_position;
                    break;
                }
            }
        }
    }

    public void SetCurGangIntro(string intro)
    {
        if (this.mCurGang != null && this.mCurGang.myGang != null)
        {
            this.mCurGang.myGang.intro = intro;
        }
    }

    public bool IsMySelf(long RoleID)
    {
        return Client.ClientRole.role_id == RoleID;
    }

    public void SetCurGangContriBution(S2CGangMemberDonateData con)
    {
        if (CurGang != null)
        {
            // Takes the guild experience from the donation reply; the member's own contribution is
            // not touched here.
            CurGang.gang_exp = con.gang_exp;
        }
    }

    public void SetCurGangContribution(int currContri)
    {
        // Writes gang_exp directly and needs CurGang to be loaded.
        CurGang.gang_exp = currContri;
    }

    /// <summary>
    /// 请求列表
    /// </summary>
    public S2CGangMemberList GangMessageList
    {
        get
        {
            if (this.mCurGang == null)
                return null;

            return this.mCurGang.MessageList;
        }
        set
        {
            this.mCurGang.MessageList = value;
        }
    }

    public string GetJob(int pos)
    {
        // Positions 9 and 8 each get their own text entry, and every other value shares a third.
        if (pos == 9)
            return CDataMgr.GetText(9013);

        if (pos == 8)
            return CDataMgr.GetText(9014);

        return CDataMgr.GetText(9015);
    }

    public bool IsLeader(long roleid)
    {
        bool bLeader = false;

        // True only when the role id is in the member list with gang_position 8 or 9, the same two
        // values GetJob singles out.
        if (this.mCurGang == null || this.CurGangMembers == null)
            return false;

        foreach (PBGangMember mem in this.mCurGang.myGangMembers.member)
        {
            if (mem.member_role_id == roleid)
            {
                if (mem.gang_position == 8 || mem.gang_position == 9)
                {
                    bLeader = true;
                    break;
                }
            }
        }

        return bLeader;
    }

    /// <summary>
    /// 申请列表
    /// </summary>
    public void InitApplyGangList(S2CAppliedGangDataList Glist)
    {
        // Appends to the rows already held; only ClearAppliedList empties them.
        if (Glist != null && Glist.gangData != null && this.mGangApplyedList != null && this.mGangApplyedList.gangData != null)
        {
            foreach (S2CAppliedGangDataRow row in Glist.gangData)
            {
                this.mGangApplyedList.gangData.Add(row);
            }
        }
    }

    public bool HaveApplyThisGang(long gangid)
    {
        if (this.mGangApplyedList == null)
            return false;

        foreach (S2CAppliedGangDataRow row in this.mGangApplyedList.gangData)
        {
            if (row.gang_id == gangid)
                return true;
        }

        return false;
    }

    public void ClearAppliedList()
    {
        if (this.mGangApplyedList != null && this.mGangApplyedList.gangData != null)
            this.mGangApplyedList.gangData.Clear();
    }

    public void ClearGangList()
    {
        if (this.mGangList != null)
            this.mGangList.Clear();
        // Resets GangListInited as well, so it reports false until InitGangList runs again.
        mGangListInit = false;
    }

    public void AddGangInApplyList(long gangid)
    {
        // Records a local application with add_time 0 only if that gang id is not already listed,
        // keeping one row per gang.
        if (!HaveApplyThisGang(gangid))
        {
            S2CAppliedGangDataRow row = new S2CAppliedGangDataRow();
            row.add_time = 0;
            row.gang_id = gangid;
            this.mGangApplyedList.gangData.Add(row);
        }
    }
}
