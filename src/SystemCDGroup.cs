/*
 * Keeps per-type cooldown groups parsed from a server string. Each EachTypeCDGroup splits its
 * CDSlots into a ticking list and a free list, moving slots between them as their time runs out or
 * as server updates arrive. SystemCDGroup.Init builds every group and converts server timestamps
 * into seconds remaining. Update must be called every frame to count the slots down, and
 * DataChanged applies one slot update from the server. A group's Min is the ticking slot that
 * finishes soonest, and it is set only while the group has no free slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 一个单独的槽
public class CDSlot
{
    private float m_fCdTime;  // 剩余的冷却时间
    private int m_nSlotID;
    private float m_fStartCdTime;

    public float CDTime
    {
        get { return m_fCdTime; }
        set { m_fCdTime = value; }
    }

    // 返回起始的冷却时间
    public float StartCdTime
    {
        get { return m_fStartCdTime; }
        set { m_fStartCdTime = value; }
    }

    public int SlotID
    {
        get { return m_nSlotID; }
        set { m_nSlotID = value; }
    }

    // 判断是否是free状态
    public bool IsFree()
    {
        // CDTime is in seconds, and a slot is free at zero or below, including negative leftovers
        // from Update.
        return (m_fCdTime <= 0);
    }

    // 更新 返回true表示处在运行状态
    public bool Update()
    {
        // E.g. CDTime 0.01 with deltaTime 0.02 becomes -0.01 and returns false; a slot that was
        // already free returns false without changing.
        if (!IsFree())
        {
            m_fCdTime -= Time.deltaTime;

            return !IsFree();
        }
        return false;
    }
}

// 每种类型的冷却组 里面包含多个
public class EachTypeCDGroup
{
    // 冷却中的槽
    private System.Collections.ArrayList m_TickList = new System.Collections.ArrayList();
    // 没有冷却的
    private System.Collections.ArrayList m_FreeList = new System.Collections.ArrayList();
    /// <summary>
    /// Ticking slot with the smallest CDTime, or null whenever any slot is free or nothing is
    /// ticking.
    /// </summary>
    private CDSlot m_Min;

    public System.Collections.ArrayList Tick
    {
        get { return m_TickList; }
    }

    public System.Collections.ArrayList Free
    {
        get { return m_FreeList; }
    }

    public CDSlot Min
    {
        get { return m_Min; }
    }

    public void AddCDSlot(CDSlot slot)
    {
        if (slot.IsFree())
        {
            m_FreeList.Add(slot);
        }
        else
        {
            m_TickList.Add(slot);
        }
    }

    // 初始化一个mix
    public void InitMin()
    {
        // Any free slot leaves Min null; otherwise a linear scan keeps the first slot with the
        // smallest CDTime, so ties keep the earlier slot.
        m_Min = null;

        // 如果有东西在cd中 并且 没有空闲的装备位置
        if (m_FreeList.Count == 0)
        {
            for (int i = 0; i < m_TickList.Count; ++i)
            {
                CDSlot slot = (CDSlot)m_TickList[i];
                if (m_Min != null)
                {
                    if (m_Min.CDTime > slot.CDTime)
                    {
                        // 证明这个slot 的冷却时间比之前的那个要短
                        m_Min = slot;
                    }
                }
                else
                {
                    m_Min = slot;
                }
            }
        }
    }

    // 更新当前的
    public void Update()
    {
        // i advances only when the slot stays in the list, because RemoveAt shifts the next slot
        // into index i. A finished slot has its negative leftover reset to 0 before it joins the
        // free list.
        for (int i = 0; i < m_TickList.Count; )
        {
            CDSlot slot = (CDSlot)m_TickList[i];
            if (!slot.Update())
            {
                m_TickList.RemoveAt(i);
                slot.CDTime = 0;
                m_FreeList.Add(slot);

                // 每当一个cd转好了 需要重新检查一次
                InitMin();
            }
            else
            {
                ++i;
            }
        }
    }

    public void DataChanged(int slotNumber, int StartcdTime)
    {
        if (onDataChanged(slotNumber, StartcdTime))
        {
            InitMin();
        }
    }

    /// <summary>
    /// Start time 0 moves a ticking slot with that id to free; if the slot is already free, nothing
    /// changes and false is returned. A positive time moves a free slot back to ticking or restarts
    /// a ticking one. Negative values and unknown ids change nothing, and Min is rebuilt only on
    /// true.
    /// </summary>
    private bool onDataChanged(int slotNumber, int StartcdTime)
    {
        // 当StartCdTime是0的时候 代表这ed菜的没有cd了 把它放到free里
        if (StartcdTime == 0)
        {
            for (int i = 0; i < m_TickList.Count; ++i)
            {
                CDSlot slot = (CDSlot)m_TickList[i];
                if (slot.SlotID == slotNumber)
                {
                    m_TickList.RemoveAt(i);
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    m_FreeList.Add(slot);

                    return true;
                }
            }
        }
        else if (StartcdTime > 0)
        {
            // 首先去 free列表中找 是否有返回的SlotID对应的Slot
            for (int i = 0; i < m_FreeList.Count; ++i)
            {
                CDSlot slot = (CDSlot)m_FreeList[i];
                if (slot.SlotID == slotNumber)
                {
                    m_FreeList.RemoveAt(i);
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    m_TickList.Add(slot);

                    return true;
                }
            }

            // 然后去tick列表找 是否有返回的SlotID对应的Slot
            for (int i = 0; i < m_TickList.Count; ++i)
            {
                CDSlot slot = (CDSlot)m_TickList[i];
                if (slot.SlotID == slotNumber)
                {
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    return true;
                }
            }
        }

        return false;
    }
}

public class SystemCDGroup
{
    public static readonly int equip_str = 0;
    public static readonly int skill_lv_up = 1;

    private Dictionary<int, EachTypeCDGroup> m_groups = new Dictionary<int, EachTypeCDGroup>();   // 每种类别的冷却

    private void Clear()
    {
        m_groups.Clear();
    }

    // 初始化    对应不同的类型组　然后每个类型组里放各自的冷却槽
    
    public void Init(string data)
    {
        // Format is "type:start,stamp;start,stamp#type:...", and groups that do not split into
        // exactly two parts are dropped. A repeated type makes Dictionary.Add throw.
        Clear();

        char[] tSeps = { '#' };
        string[] tGroupsData = data.Split(tSeps, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string gd in tGroupsData)
        {
            char[] tSeps1 = { ':' };
            string[] tGroupData = gd.Split(tSeps1, System.StringSplitOptions.RemoveEmptyEntries);

            // 第一项是type　第二项是这个组对应的每个slot
            if (tGroupData.Length == 2)
            {
                int type = System.Convert.ToInt32(tGroupData[0]);
                EachTypeCDGroup eachTyeCDGroup = new EachTypeCDGroup();

                char[] tSeps2 = { ';' };
                string[] tSlotData = tGroupData[1].Split(tSeps2, System.StringSplitOptions.RemoveEmptyEntries);

                for (int r = 0; r < tSlotData.Length; ++r)
                {
                    char[] tSeps3 = { ',' };
                    string[] tData = tSlotData[r].Split(tSeps3, System.StringSplitOptions.RemoveEmptyEntries);

                    if (tData.Length == 2)
                    {
                        int StartcdTime = System.Convert.ToInt32(tData[0]);
                        long cdTime = System.Convert.ToInt64(tData[1]);

                        // 这里需要先拿到本地计算的当前系统时间（和服务器的时间同步）　把这个差值算进去
                        
                        long serverTime = Client.GetServerTimeMills();
                        // Integer division truncates; e.g. start 60 with a stamp 20,500 ms before
                        // server time gives loss 20 and 40 seconds remaining, and a stamp older
                        // than the start time gives 0.
                        long timeLoss = (serverTime - cdTime) / 1000; // 差值除以1000的单位是　秒
                        int tCdTime = (int)System.Math.Max((StartcdTime - timeLoss), 0); // 超出cd的部分剪掉          

                        // 这里是把的冷却时间(秒)　和　SlotID根据服务器下发来的数据先配置好
                        CDSlot tmpCDSlot = new CDSlot();

                        tmpCDSlot.CDTime = tCdTime;
                        // The slot id is the index among all ';' segments, so a malformed segment
                        // still uses up its index.
                        tmpCDSlot.SlotID = r;
                        tmpCDSlot.StartCdTime = StartcdTime;
                        eachTyeCDGroup.AddCDSlot(tmpCDSlot);
                    }
                }

                // 这里设置最小的那个冷却时间值SystemSkill部分需要用到
                eachTyeCDGroup.InitMin();
                m_groups.Add(type, eachTyeCDGroup);
            }
        }
    }

    public bool GetCDGroup(int type, out EachTypeCDGroup groupData)
    {
        return m_groups.TryGetValue(type, out groupData);
    }

    public void Update()
    {
        // foreach 循环　不可以在循环里改变迭代的变量
        foreach (EachTypeCDGroup CDGroup in m_groups.Values)
        {
            // Group updates change only each group's own lists, never the dictionary, so
            // enumerating Values here stays valid.
            CDGroup.Update();
        }
    }

    // 当收到服务器下发的数据时
    public void DataChanged(int type, int slotNumber, int StartcdTime)
    {
        EachTypeCDGroup cdGroup;
        // Updates for types absent from the last Init are ignored.
        if (GetCDGroup(type, out cdGroup))
        {
            cdGroup.DataChanged(slotNumber, StartcdTime);
        }
    }
}
