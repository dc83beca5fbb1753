/// <summary>
/// Describes one attack action's settings as properties over public fields. ModelBase reflection
/// fills the int, float and string properties by their names, and the fields stay directly
/// reachable as well.
/// </summary>
public class ModelAttack : ModelBase
{
    public string m_sState;                              //状况
    public int m_iEmitter_Id;                            //发射器
    public float m_fMove_Dis;                            //动作期间可移动距离
    public float m_fX_Dis;                               //X轴偏移值
    public float m_fAttack_Width;                        //攻击者X偏移
    public float m_fAttack_Height;                       //攻击者高度
    public int m_iIsPause;                               //钝帧停顿
    public float m_fPauseTime;                           //停顿时间
    /// <summary>
    /// Because it is a ModelArea and not a number or string, MArea is passed over by both ModelBase
    /// loaders and has to be assigned separately.
    /// </summary>
    public ModelArea m_MArea;                            //检测区域

    public string State
    {
        get { return m_sState; }
        set { m_sState = value; }
    }
    public int Emitter_Id
    {
        get { return m_iEmitter_Id; }
        set { m_iEmitter_Id = value; }
    }
    public float Move_Dis
    {
        get { return m_fMove_Dis; }
        set { m_fMove_Dis = value; }
    }
    public float X_Dis
    {
        get { return m_fX_Dis; }
        set { m_fX_Dis = value; }
    }
    public float Attack_Width
    {
        get { return m_fAttack_Width; }
        set { m_fAttack_Width = value; }
    }
    public float Attack_Height
    {
        get { return m_fAttack_Height; }
        set { m_fAttack_Height = value; }
    }
    /// <summary>
    /// Loading matches the property name Is_Pause, while the backing field is spelled m_iIsPause,
    /// so renaming the property changes which column or key fills it.
    /// </summary>
    public int Is_Pause
    {
        get { return m_iIsPause; }
        set { m_iIsPause = value; }
    }
    public float Pause_Time
    {
        get { return m_fPauseTime; }
        set { m_fPauseTime = value; }
    }
    public ModelArea MArea
    {
        get { return m_MArea; }
        set { m_MArea = value; }
    }

}
