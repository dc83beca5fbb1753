//客户端相关信息
using net_protocol;

public class CClientInfo
{
	/// <summary>
	/// Sentinel meaning no session; it is also the session ID's starting value.
	/// </summary>
	public static readonly long INVALID_SESSION = long.MaxValue;
	private long               m_lSessionID = INVALID_SESSION;
    private FServerTime m_ServerTime = new FServerTime();
    public FServerTime ServerTime { get { return m_ServerTime; } }

	public long SessionID
	{
		get { return m_lSessionID; }
		set { m_lSessionID = value; }
	}

    public CClientInfo()
    {
    }

	/// <summary>
	/// Resets only the server-time state; the session ID keeps its value.
	/// </summary>
	public void clear()
	{
		m_ServerTime.clear();
	}

    public void Update()
    {
        m_ServerTime.Update();
    }
}
