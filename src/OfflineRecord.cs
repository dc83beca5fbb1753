using System.Collections.Generic;
using net_protocol;

/// <summary>
///记录玩家的离线状态
/// </summary>
public class OfflineRecord
{
    //离线时间
    public int totaltime = 0;
    //请求的行为
    public int reqaction = 0;
    //玩家收益
    public List<net_protocol.PBHangAward> m_OfflineAward;
}
