/*
 * Keeps two activity lists: table activities that Init loads and sorts once, and running
 * activities that SetActivityList takes from the server. HasRunActivity, RunActivityCount and
 * RemoveRunActivity query or trim the running list by activity_id, and GetActivity looks up table
 * entries by ID. RemindActivity joins the two lists and shows one centered notice for each running
 * activity that has a table entry, only on its first call after SetActivityList. SetState copies a
 * player's state into the client's city player list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ActivityManager
{
    private int mOpenLevel = 9;

    public int OpenLevel
    {
        get { return mOpenLevel; }
        set { mOpenLevel = value; }
    }

    /// <summary>
    /// Table activities built by Init, stored as Activity objects and read back by GetActivity
    /// through an 'as' cast.
    /// </summary>
    private ArrayList m_ActivityList = new ArrayList();
    public ArrayList ActivityList
    {
        get { return m_ActivityList; }
    }

    private MonsterAttackCity mAttackCity = new MonsterAttackCity();

    public MonsterAttackCity AttackCity
    {
        get { return mAttackCity; }
        set { mAttackCity = value; }
    }

    /// <summary>
    /// Running activities; SetActivityList replaces the whole list with the message's own list.
    /// </summary>
    private List<net_protocol.PBActivity> mActivityList = new List<net_protocol.PBActivity>();
    private bool mPvpZSZZBeDoing;
    /// <summary>
    /// Set by SetActivityList and cleared by RemindActivity, so notices appear once per received
    /// list.
    /// </summary>
    private bool mFirstEnterScene;

    public ActivityManager()
    {

    }
    public bool PvpZSZZBeDoing
    {
        get
        {
            return mPvpZSZZBeDoing;
        }

        set
        {
            mPvpZSZZBeDoing = value;
        }
    }

    public void SetActivityList(net_protocol.S2CActivity activitylist)
    {
        mActivityList = activitylist.activity;
        mFirstEnterScene = true;
        for (int index = 0; index < mActivityList.Count; index++)
        {
            // An entry with activity_id 6 sets BDoing and clears m_bInitActivityNpc on the
            // AttackCity reached through Client.ActivityMgr; the scan stops at the first such
            // entry.
            if (mActivityList[index].activity_id == 6)
            {
                Client.ActivityMgr.AttackCity.BDoing = true;
                Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
                break;
            }
        }

    }

    /// <summary>
    /// Linear scan of the running list by id; an empty list gives false.
    /// </summary>
    public bool HasRunActivity (int activityId)
    {
        bool result = false;
        for (int index = 0; index < mActivityList.Count; index++ )
        {
            if (mActivityList[index].activity_id == activityId)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    public int RunActivityCount()
    {
        if (mActivityList != null)
        {
            return mActivityList.Count;
        }
        return 0;
    }

    /// <summary>
    /// Drops running entries whose activity_id equals ac's, so matching is by id rather than by
    /// object.
    /// </summary>
    public void RemoveRunActivity(net_protocol.PBActivity ac)
    {
        for (int index = 0; index < RunActivityCount(); index++)
        {
            if (mActivityList[index].activity_id == ac.activity_id)
            {
                mActivityList.Remove(mActivityList[index]);
            }
        }
    }

    /// <summary>
    /// Returns the first table activity with a matching ID, or null when none matches or Init has
    /// not run.
    /// </summary>
    public Activity GetActivity(int activityid)
    {
        Activity availableActivity = null;
        for (int i = 0; i < m_ActivityList.Count; i++)
        {
            Activity act = m_ActivityList[i] as Activity;
            if (act.ID == activityid)
            {
                availableActivity = act;
                break;
            }
        }
        return availableActivity;
    }
    public void RemindActivity()
    {
        // The flag is cleared even when the list is null or no entry matched, so later calls show
        // nothing until the next SetActivityList.
        if (mFirstEnterScene)
        {
            if (mActivityList != null)
            {
                for (int index = 0; index < mActivityList.Count; index++)
                {
                    net_protocol.PBActivity runActivity = mActivityList[index];
                    // Running ids with no table entry get no notice.
                    Activity tableActivity = GetActivity(runActivity.activity_id);
                    if (tableActivity != null)
                    {
                        // The client text is used as a string.Format pattern, with the activity
                        // name as its argument.
                        string indexstr = CDataMgr.GetText(EClientText.E_CT_10009);
                        indexstr = string.Format(indexstr, tableActivity.Name);
                        Client.DoPrettyTishiCentre(0, indexstr, 2);
                    }
                }
            }
            mFirstEnterScene = false;
        }
    }

    public void SetState(net_protocol.PlayerAttr attr)
    {
        // Only the first player with a matching role_id is updated; with no match the list is left
        // unchanged.
        for (int index = 0; index < Client.NetCityPlayerList.Count; index++)
        {
            if (Client.NetCityPlayerList[index].role_id == attr.role_id)
            {
                Client.NetCityPlayerList[index].state = attr.state;
                break;
            }
        }
    }

    public void Init()
    {
        // Each non-null row of the activity table becomes one Activity. Init appends to the list,
        // so a second call adds every activity again.
        for (int i = 0; i < CDataMgr.Activity.GetRecordCount(); i++)
        {
            WDBSheetLine sl = CDataMgr.Activity.GetDataByNumber(i);
            if (sl != null)
            {
                Activity act = new Activity();

                act.ID = (int)sl.GetData(CActivityTableField.ID);
                act.Name = (string)sl.GetData(CActivityTableField.Name);
                act.Sort = (int)sl.GetData(CActivityTableField.sort);
                act.Desc = (string)sl.GetData(CActivityTableField.Desc);
                act.LvExplanation = (string)sl.GetData(CActivityTableField.LvExplanation);
                act.Lv = (int)sl.GetData(CActivityTableField.Lv);
                act.time = (string)sl.GetData(CActivityTableField.time);
                act.award = (string)sl.GetData(CActivityTableField.award);
                act.Icon = (string)sl.GetData(CActivityTableField.Icon);
                m_ActivityList.Add(act);
            }
        }
        // Sorted once after loading, in the order ActivityComparer defines.
        ActivityComparer CD = new ActivityComparer();
        m_ActivityList.Sort(CD);
    }
}
