/*
 * Holds the client's copy of the friend list from the server and keeps it ordered with online
 * friends first, then by descending level. InitFriendList replaces the list and marks it ready.
 * Addfriend and RemoveFriend edit the list. HandleFriendBroadCast updates one matching friend and
 * asks the client to refresh the friend views. CompareFriedsInfo supplies the ordering that
 * SortFriendList applies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class CFriendManager
{
	
	bool mInited = false;
	S2CFriendList mFriendList = new S2CFriendList();
	
	public CFriendManager(){}
	
	public void InitFriendList(S2CFriendList friendlist)
	{
		mFriendList = new S2CFriendList();
		foreach(PBFriend friend in friendlist.friends )
		{
			mFriendList.friends.Add(friend);
		}
		mInited = true;
		SortFriendList();
	}
	
	public bool Inited
	{
		get{return mInited;}
		set{mInited = value;}
	}
	
	public S2CFriendList Friends
	{
		get{return mFriendList;}
	}
	
	public void Addfriend(PBFriend friend)
	{
		mFriendList.friends.Add(friend);
		SortFriendList();
	}
	
	public void HandleFriendBroadCast(PBFriendBroadcast broad)
	{
		foreach(PBFriend exfriend in mFriendList.friends)
		{
			// Only the first friend whose roleId matches is changed. Type 1 marks the friend
			// online, 2 marks them offline and 3 adds one level. Any other type changes nothing
			// but still triggers the refresh.
			if(broad.role_id == exfriend.roleId)
			{
				switch(broad.type)
				{
				case 1:
				{
					exfriend.is_online = 1;
					break;
				}
				case 2:
				{
					exfriend.is_online = 0;
					break;
				}
				case 3:
				{
					exfriend.level++;
					break;
				}
				}
				Client.DoRefreshFriendData();
				break;
			}
		}
	}
	
	public void RemoveFriend(PBLong removereq)
	{
		foreach(PBFriend friend in mFriendList.friends)
		{
			if(removereq.long_value == friend.roleId)
			{
				mFriendList.friends.Remove(friend);
				// Leaving the loop right after Remove stops the enumerator from advancing over a
				// list that has just changed, which would throw.
				break;
			}
		}
	}
	
	public void SortFriendList()
	{
		if(mFriendList.friends.Count <= 1)
			return ;
		CompareFriedsInfo comparinfo = new CompareFriedsInfo();
		mFriendList.friends.Sort(comparinfo.Compare);
	}
}


public class CompareFriedsInfo:IComparer
{
	public CompareFriedsInfo()
	{}
	
	public int Compare(object arg0, object arg1)
	{
		PBFriend x = (PBFriend)arg0;
		PBFriend y = (PBFriend)arg1;
		// The arguments are swapped so larger values sort first: online before offline, then
		// higher level first. For example, two online friends at levels 20 and 25 are ordered 25,
		// 20.
		int result = y.is_online.CompareTo(x.is_online);
		
		if(result == 0)
		{
			return y.level.CompareTo(x.level);
		}
		return result;
	}
}
