/// <summary>
/// The role's VIP level, the diamonds recharged so far (CurCost) and the bit flags of the VIP
/// gifts taken (bit level-1 set = gift of that level taken). The Can* checks compare what was
/// bought today (Client's day counts) with what the current level allows.
/// </summary>
public class VipManager
{
    private VipInfo m_Vip = new VipInfo(0);
    private int m_CurCost = 0;
    private int m_VipAwardStates = 0;

    public VipInfo Vip
    {
        get { return m_Vip; }
    }

    public int CurCost
    {
        get { return m_CurCost; }
        set { m_CurCost = value; }
    }

    public int VipAwardStates
    {
        get { return m_VipAwardStates; }
        set { m_VipAwardStates = value; }
    }

    public void SetVipLevel(int level)
    {
        if (level != m_Vip.Level)
        {
            m_Vip = new VipInfo(level);
        }
    }

    public VipInfo GetVipByLevel(int level)
    {
        return level == m_Vip.Level ? m_Vip : new VipInfo(level);
    }

    public bool CanBuyPvp()
    {
        return Client.QueryDayCountByType(DayCountEnum.DC_PVP_COUNT_BUY) < m_Vip.Pvp;
    }

    /// <summary>Buying arena entries; the Vip table has one column for both PvP entry kinds.</summary>
    public bool CanBuyPve()
    {
        return Client.QueryDayCountByType(DayCountEnum.DC_ARENA_COUNT_BUY) < m_Vip.Pvp;
    }

    public bool CanBuyAlchemy()
    {
        return Client.QueryDayCountByType(DayCountEnum.DC_ALCHEMY) < m_Vip.Alchemy;
    }

    public bool CanBuySinew()
    {
        return Client.QueryDayCountByType(DayCountEnum.DC_STAMINA_BUY) < m_Vip.Sinew;
    }

    public bool CanBuyScene()
    {
        return Client.QueryDayCountByType(DayCountEnum.BUY_SCENE_DAY_COUNT) < m_Vip.SceneBuy;
    }

    /// <summary>Calling the super assistant angel.</summary>
    public bool CanBuyVocation()
    {
        return Client.QueryDayCountByType(DayCountEnum.GODPOWER_ENABLE_NPC) < m_Vip.Vocation;
    }

    /// <summary>Only a VIP has a daily VIP gift.</summary>
    public bool CanObtainDailyGift()
    {
        return m_Vip.Level > 0;
    }
}
