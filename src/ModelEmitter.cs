/// <summary>
/// Describes an emitter: its position offsets, up to two bullet kinds each with a count, bullet
/// speed, firing angle and angle offset. These are properties over public fields that ModelBase
/// loads by name.
/// </summary>
public class ModelEmitter : ModelBase
{
    public float m_fX_Dis;                              //位置间隔X
    public float m_fY_Dis;                              //位置间隔Y
    /// <summary>
    /// Two pairs of bullet kind and count; ParseJSON leaves an id or a count at zero when its key
    /// is missing.
    /// </summary>
    public int m_iBullet_Id_1;                          //子弹种类ID1
    public int m_iCount_1;                              //子弹数量1
    public int m_iBullet_Id_2;                          //子弹种类ID2
    public int m_iCount_2;                              //子弹数量2
    /// <summary>
    /// Speed, Angle and Angle_Reduce are floats and go through Convert.ToSingle when loaded.
    /// </summary>
    public float m_fSpeed;                              //子弹速度
    public float m_fAngle;                              //子弹发射的角度
    public float m_fAngle_Reduce;                       //发射偏移角度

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
    public int Bullet_Id_1
    {
        get { return m_iBullet_Id_1; }
        set { m_iBullet_Id_1 = value; }
    }
    public int Count_1
    {
        get { return m_iCount_1; }
        set { m_iCount_1 = value; }
    }
    public int Bullet_Id_2
    {
        get { return m_iBullet_Id_2; }
        set { m_iBullet_Id_2 = value; }
    }
    public int Count_2
    {
        get { return m_iCount_2; }
        set { m_iCount_2 = value; }
    }
    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }
    public float Angle
    {
        get { return m_fAngle; }
        set { m_fAngle = value; }
    }
    public float Angle_Reduce
    {
        get { return m_fAngle_Reduce; }
        set { m_fAngle_Reduce = value; }
    }


}
