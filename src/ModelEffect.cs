/// <summary>
/// Holds an effect's duration, render mode, combination string and X/Y spacing as properties over
/// public fields, filled by ModelBase's reflection loaders.
/// </summary>
public class ModelEffect : ModelBase
{
    /// <summary>
    /// The field comment says a zero duration means unlimited, and zero is also what ParseJSON
    /// leaves when Time is missing.
    /// </summary>
    public float m_fTime;                    //持续时间（0无限）
    public int m_iRenderMode;                //渲染模式
    public string m_sColligation;            //特效组合
    public float m_fX_Dis;                   //X轴间隔
    public float m_fY_Dis;                   //Y轴间隔

    public float Time
    {
        get { return m_fTime; }
        set { m_fTime = value; }
    }
    public int RenderMode
    {
        get { return m_iRenderMode; }
        set { m_iRenderMode = value; }
    }
    public string Colligation
    {
        get { return m_sColligation; }
        set { m_sColligation = value; }
    }
    public float X_Dis
    {
        get { return m_fX_Dis; }
        set { m_fX_Dis = value; }
    }
    public float Y_Dis
    {
        get { return m_fY_Dis; }
        set { m_fY_Dis = value; }
    }
}
