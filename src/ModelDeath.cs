/// <summary>
/// Holds the settings of a death motion, an action name with initial speed, speed decay and angle,
/// as properties over public fields so that ModelBase can load them by name.
/// </summary>
public class ModelDeath : ModelBase
{
    /// <summary>
    /// Action_Name is a string, so ParseJSON falls back to "0" when its key is missing.
    /// </summary>
    public string m_sAction_Name;                       //动作名称
    public float m_fSpeed;                              //初始速度
    public float m_fAdd_Speed;                          //速度衰减
    public float m_fAngle;                              //角度

    public string Action_Name
    {
        get { return m_sAction_Name; }
        set { m_sAction_Name = value; }
    }
    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }
    public float Add_Speed
    {
        get { return m_fAdd_Speed; }
        set { m_fAdd_Speed = value; }
    }
    public float Angle
    {
        get { return m_fAngle; }
        set { m_fAngle = value; }
    }
}
