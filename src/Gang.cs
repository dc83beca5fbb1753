/*
 * Comparers that sort in descending order: gangs by level, then member count; members by position,
 * then total contribution. For two level-5 gangs with 20 and 12 members, the 20-member gang comes
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;


public class GangCompare : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        PBGang g0 = (PBGang)arg0;
        PBGang g1 = (PBGang)arg1;

        int ret = g1.gang_level.CompareTo(g0.gang_level);
        if (ret == 0)
        {
            ret = g1.member_num.CompareTo(g0.member_num);
        }

        return ret;
    }
}

public class GangMemberCompare : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        PBGangMember g0 = (PBGangMember)arg0;
        PBGangMember g1 = (PBGangMember)arg1;

        int ret = g1.gang_position.CompareTo(g0.gang_position);
        if (ret == 0)
        {
            ret = g1.gang_contribution_aggregate.CompareTo(g0.gang_contribution_aggregate);
        }

        return ret;
    }
}
