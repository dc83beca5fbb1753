/*
 * Holds the treasure market's item list and the server time of its last refresh, parsed from one
 * server string. After a parse that yields items, Update, called every frame, watches the refresh
 * interval and requests a new list exactly once when it runs out. ItemList exposes the live list
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TreasureItem
{
    // 物品
    public CItemData item;
    // 是否还剩余 0表示没有了  1表示有
    public int exist;
}

public class TreasureMarketManager
{
    // 服务器刷新的时刻
    private long m_ServerRefreshTime;
    private bool mustUpdate;
    // 物品列表  
    private ArrayList m_ItemList = new ArrayList();

    public TreasureMarketManager()
    {
        
    }

    private void clear()
    {
        m_ItemList.Clear();
        m_ServerRefreshTime = 0;
    }

    public bool isEmpty()
    {
        return m_ItemList.Count == 0;
    }

    // for read, don't change the data that this returned.
    public ArrayList ItemList
    {
        get
        {
            return m_ItemList;
        }
    }

    // 第一个#是服务器刷新的时间点
    // 分号是每个物品的具体信息
    public void parseString(string data)
    {
        clear();

       
        char[] tSeps = { '#' };
        string[] tData = data.Split(tSeps, System.StringSplitOptions.RemoveEmptyEntries);
        // Expects "refreshTime#id,x,exist;id,x,exist", where the second field is passed as Init's
        // second argument. Records without exactly three fields, ids missing from the Item table,
        // and items failing the role check are skipped.
        if (tData.Length == 2)
        {
            // 第一个#后的数据 服务器下次刷新的时刻
            m_ServerRefreshTime = System.Convert.ToInt64(tData[0]);

            // 第二个 #包含的数据是 这次有的物品的具体的信息
            char[] tItemsSeps = { ';' };
            string[] tItemsData = tData[1].Split(tItemsSeps, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string itemData in tItemsData)
            {
                char[] tRecordSeps = { ',' };

                string[] tRecordData = itemData.Split(tRecordSeps, System.StringSplitOptions.RemoveEmptyEntries);
                if (tRecordData.Length == 3)
                {
                    int itemID = System.Convert.ToInt32(tRecordData[0]);
                    if (CDataMgr.Item.GetData(itemID) != null)
                    {
                        CItemData item = new CItemData();
                        item.Init(itemID, System.Convert.ToInt32(tRecordData[1]), 0, string.Empty);

                        if (item.CheckRoleType())
                        {
                            TreasureItem tItem = new TreasureItem();
                            tItem.item = item;
                            tItem.exist = System.Convert.ToInt32(tRecordData[2]);

                            m_ItemList.Add(tItem);
                        }
                    }
                }
            }

            // The flag is armed only when the list has items, since an empty list makes the
            // remaining time -1.
            mustUpdate = GetServerTimeRemainSecond() != -1;
        }
    }

    /// <summary>
    /// Returns -1 for an empty list; otherwise the seconds until the next refresh, e.g. a refresh
    /// 3,600,000 ms ago gives (21,600,000 − 3,600,000) / 1000 = 18,000, and the value goes negative
    /// once the interval has passed.
    /// </summary>
    public int GetServerTimeRemainSecond()
    {
        if (isEmpty())
        {
            return -1;
        }

        // 刷新间隔(6小时的毫秒数)   -   距上次刷新已经过去的时间
        return (int)((21600000L - (Client.GetServerTimeMills() - m_ServerRefreshTime)) / 1000);
    }

    public void Update()
    {
        if (mustUpdate)
        {
            // Clearing the flag right after the request stops one request per frame; only the next
            // parse can arm it again.
            if (GetServerTimeRemainSecond() < 0)
            {
                // 重新取一轮数据
                CClientSendMessage.SendGetTreasureMarketList();
                mustUpdate = false;
            }
        }
    }
}
