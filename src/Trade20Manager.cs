/*
 * Builds a list of item prototypes from the Trade20 table, using column 0 of each record as the id
 * and keeping only entries that load and pass the role-type check; Init always returns true.
 */
using System.Collections;
using UnityEngine;

public class Trade20Manager
{
    private ArrayList item_list = new ArrayList();

    public void Clear()
    {
        item_list.Clear();
    }

    public bool Init()
    {
        // 默认的物品
        Clear();

        // "交易-20"
        WDBData trade20 = CDataMgr.Trade20;
        for (int i = 0; i < trade20.GetRecordCount(); ++i)
        {
            CItemProto item_proto = new CItemProto();
            if ((item_proto.Init((int)trade20.GetDataByNumber(i, 0)))
                && item_proto.CheckRoleType())
            {
                item_list.Add(item_proto);
            }
        }
        return true;
    }
}
