/// <summary>
/// Singleton that owns one CClipBulletDB; Init parses it and XClipBullet returns the shared
/// instance.
/// </summary>
public class CXmlDataMgr : Singleton<CXmlDataMgr>
{
    private CClipBulletDB m_xClipBullet = new CClipBulletDB();

    public void Init()
    {
        this.m_xClipBullet.Init();
    }

    public static CClipBulletDB XClipBullet
    {
        get
        {
            return Singleton<CXmlDataMgr>.instance.m_xClipBullet;
        }
    }
}
