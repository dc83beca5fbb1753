/*
 * Estimates the current server UTC time by anchoring the first server timestamp to local UTC
 * ticks, then adding elapsed local time and a network-delay correction. Each
 * HandleGetServerTimeResp adds one half-round-trip sample; after five samples it averages those
 * not far above their median into the correction. Between responses, Update counts frame time down
 * five seconds and then sends the next request. While the countdown is negative, as after clear(),
 * Update sends nothing, so the first SendGetServerTime call must come from outside.
 */
using System;
using System.Collections;
using UnityEngine;

public class FServerTime
{
    private long m_lLocalTimeAdjust = 0;
    private long m_lServerTicks = 0;
    private long m_lNetWorkDeltaTicks = 0;
    private ArrayList m_DeltaArray = new ArrayList(5);
    private int m_nGetServerTimeCountRemain = 0;
    private float m_fTickTime = -1;
	private static readonly DateTime time197011 = new DateTime(1970, 1, 1);
    public FServerTime()
    {
        clear();
    }

    public void clear()
    {
        m_lLocalTimeAdjust = 0;
        m_lServerTicks = 0;
        m_lNetWorkDeltaTicks = 0;
        m_nGetServerTimeCountRemain = 5;
        m_DeltaArray.Clear();
        m_fTickTime = -1;
    }

    public void SetServerTimeMills(long time)
    {
        if (m_lServerTicks == 0)
        {
            m_lLocalTimeAdjust = DateTime.UtcNow.Ticks;
            // Milliseconds since 1970 become DateTime ticks: 1,000 ms is 10,000,000 ticks past the
            // epoch. Only the first response after clear() sets the anchor.
            m_lServerTicks = time * TimeSpan.TicksPerMillisecond + time197011.Ticks;
        }
    }

    public long GetServerTimeTicks()
    {
        return DateTime.UtcNow.Ticks - m_lLocalTimeAdjust + m_lServerTicks + m_lNetWorkDeltaTicks;
    }

	/// <summary>
	/// 获取以1970年1月1日作为起点的ticks时间
	/// </summary>
	/// <returns>The server time ticks19700101.</returns>
	public long GetServerTimeTicks1970()
	{
		long curTicks = GetServerTimeTicks();
		return curTicks - time197011.Ticks;
	}
    /// <summary>
    /// 获取以0001年1月1日0点作为起点的DateTime时间，结果以UTC为时间基础
    /// </summary>
    /// <returns></returns>
    public DateTime GetServerTime()
    {
        return new DateTime(GetServerTimeTicks());
    }

    /// <summary>
    /// 中国标准时间
    /// </summary>
    public DateTime GetServerTimeChina()
    {
        double timeZone = 8;
        try
        {
            // Only the whole hours of the device's offset are kept, and 8 remains if the lookup
            // throws.
            timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
        }
        catch (Exception e)
        {
            Debug.LogError(e.StackTrace);
        }

        return this.GetServerTime().AddHours(timeZone);
    }

    public long NetWorkDeltaMills
    {
        get { return m_lNetWorkDeltaTicks / TimeSpan.TicksPerMillisecond; }
    }

    public void SendGetServerTime()
    {
        CClientSendMessage.SendGetServerTime(DateTime.UtcNow.Ticks);
    }

    public void HandleGetServerTimeResp(net_protocol.S2CGetServerTimeResp msg)
    {
        SetServerTimeMills(msg.server_time);
        long currenttime = DateTime.UtcNow.Ticks;

        // client_time is the tick count sent by SendGetServerTime, so a 200 ms round trip gives a
        // 100 ms sample.
        long deltatime = (currenttime - msg.client_time) / 2;  //假设发送和发送过程平均花费相同的时间
        m_DeltaArray.Add(deltatime);

        m_nGetServerTimeCountRemain--;
        if (m_nGetServerTimeCountRemain <= 0)
        {
            m_DeltaArray.Sort();
            long deltaMedian = (long)m_DeltaArray[m_DeltaArray.Count / 2]; //取中间值附近的平均值

            //对比较异常的统计数据就行修正，防止中间值也不对
            long deltaSum = 0;
            int nCnt = 0;
            for (int i = 0; i < m_DeltaArray.Count; i++)
            {
                long delta = (long)m_DeltaArray[i];
                // Keeps samples below 2.5 times the median: with a median of 100, a sample of 249
                // is averaged and 300 is dropped.
                if (delta - deltaMedian < deltaMedian * 1.5)
                {
                    deltaSum += delta;
                    nCnt++;
                }
            }
            // A positive median always passes the filter, so the fallback is reached only when the
            // median is zero or negative.
            m_lNetWorkDeltaTicks = nCnt > 0 ? deltaSum / nCnt : deltaMedian;

            // A negative countdown stops Update from sending more requests.
            m_fTickTime = -1;
        }
        else
        {
            m_fTickTime = GetServerTimeTime_Interval;
        }
    }
    const float GetServerTimeTime_Interval = 5;  //每隔5秒重新获取一次服务器时间

    public void Update()
    {
        if (m_fTickTime >= 0)
        {
            m_fTickTime -= Time.deltaTime;
            if (m_fTickTime <= 0)
            {
                SendGetServerTime();
            }
        }
    }
};
