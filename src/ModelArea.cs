/// <summary>
/// Holds the shape settings of an area (type code, height, width, radius, angle and spacing) as
/// get/set properties over private fields. ModelBase's loaders fill these properties by matching
/// each property name to a column or JSON key.
/// </summary>
public class ModelArea : ModelBase
{
    /// <summary>
    /// Reflection in ModelBase lists public properties only, so these private fields are filled
    /// only through the properties below.
    /// </summary>
    private int m_iType;                                        //类型
    private int m_iHeight;                                      //高
    private int m_iWidth;                                       //宽
    private int m_iRadius;                                      //半径
    private float m_fAngle;                                     //角度
    private float m_fDis;                                       //间隔距离

    public int Type
    {
        get { return m_iType; }
        set { m_iType = value; }
    }
    public int Height
    {
        get { return m_iHeight; }
        set { m_iHeight = value; }
    }
    public int Width
    {
        get { return m_iWidth; }
        set { m_iWidth = value; }
    }
    public int Radius
    {
        get { return m_iRadius; }
        set { m_iRadius = value; }
    }
    public float Angle
    {
        get { return m_fAngle; }
        set { m_fAngle = value; }
    }
    public float Dis
    {
        get { return m_fDis; }
        set { m_fDis = value; }
    }
}
