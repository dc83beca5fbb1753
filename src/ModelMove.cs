/*
 * Data record for a movement behaviour: action type, speed, a duration range and a wait range.
 */
using UnityEngine;

public class ModelMove : ModelBase {

    //动作类型
    public int m_iType;

    //移动速度
    public float m_fMove_Speed;

    //持续时间
    public int m_iMin_Time;
    public int m_iMax_Time;

    //等待时间
    public int m_iWait_Min_Time;
    public int m_iWait_Max_Time;
    
    /// <summary>
    /// Each property wraps the public field next to it, so both names read and write the same
    /// value.
    /// </summary>
    public int Type
    {
        get { return  m_iType; }
        set { m_iType = value;}
    }

    public float Move_Speed
    {
        get { return m_fMove_Speed; }
        set { m_fMove_Speed = value; }
    }

    public int Min_Time
    {
        get { return m_iMin_Time; }
        set { m_iMin_Time = value; }
    }
    public int Max_Time
    {
        get { return m_iMax_Time; }
        set { m_iMax_Time = value; }
    }

    public int Wait_Min_Time
    {
        get { return m_iWait_Min_Time; }
        set { m_iWait_Min_Time = value; }
    }
    public int Wait_Max_Time
    {
        get { return m_iWait_Max_Time; }
        set { m_iWait_Max_Time = value; }
    }
}
