/// <summary>
/// Describes one bullet's settings, such as label, effect, timing, checking, movement, area and
/// follow-up ids, as properties over fields. It extends the three state slots of ModelBufferBase,
/// and ModelBase reflection fills every property here by its name.
/// </summary>
public class ModelBullet : ModelBufferBase
{
    /// <summary>
    /// Label is a string, so ParseJSON sets it to "0" when its key is missing.
    /// </summary>
    public string m_sLabel;                     //组ID
    public int m_iIs_Act;                       //1主动 2被动
    public string m_sEffect_Name;               //特效名称 
    public int m_iEffect_Id;                    //特效ID
    /// <summary>
    /// Period, Check_Time and Interval are floats and go through Convert.ToSingle when loaded.
    /// </summary>
    public float m_fPeriod;                     //周期
    public float m_fCheck_Time;                 //检测时间
    public int m_iCheck_Count;                  //检测个数
    public int m_iCheck_Clear;                  //检测清屏
    /// <summary>
    /// These three fields are private, but their public properties still let the loaders and other
    /// code set them.
    /// </summary>
    private int m_iMove_Type;                   //移动类型
    private float m_fStop_Time;                 //停顿时间
    private int m_iAdd_Speed;                   //增加速度
    public float m_fInterval;                   //检测间隔
    public int m_iArea_Id;                      //范围ID
    public int m_iEnd_Effect_Id;                //结束特效ID
    public int m_iUA_Effect_Id;                 //检测击中特效
    public int m_iDeadId;                       //死亡结束ID
    public int m_iNext;                         //下一个子弹ID

    public string Label
    {
        get { return m_sLabel; }
        set { m_sLabel = value; }
    }
    public int Is_Act
    {
        get { return m_iIs_Act; }
        set { m_iIs_Act = value; }
    }
    public string Effect_Name
    {
        get { return m_sEffect_Name; }
        set { m_sEffect_Name = value; }
    }
    public int Effect_Id
    {
        get { return m_iEffect_Id; }
        set { m_iEffect_Id = value; }
    }
    public float Period
    {
        get { return m_fPeriod; }
        set { m_fPeriod = value; }
    }
    public float Check_Time
    {
        get { return m_fCheck_Time; }
        set { m_fCheck_Time = value; }
    }
    public int Check_Count
    {
        get { return m_iCheck_Count; }
        set { m_iCheck_Count = value; }
    }
    public int Check_Clear
    {
        get { return m_iCheck_Clear; }
        set { m_iCheck_Clear = value; }
    }
    public int Move_Type
    {
        get { return m_iMove_Type; }
        set { m_iMove_Type = value; }
    }
    public float Stop_Time
    {
        get { return m_fStop_Time; }
        set { m_fStop_Time = value; }
    }
    public int Add_Speed
    {
        get { return m_iAdd_Speed; }
        set { m_iAdd_Speed = value; }
    }
    public float Interval
    {
        get { return m_fInterval; }
        set { m_fInterval = value; }
    }
    public int Area_Id
    {
        get { return m_iArea_Id; }
        set { m_iArea_Id = value; }
    }
    public int End_Effect_Id
    {
        get { return m_iEnd_Effect_Id; }
        set { m_iEnd_Effect_Id = value; }
    }
    public int UA_Effect_Id
    {
        get { return m_iUA_Effect_Id; }
        set { m_iUA_Effect_Id = value; }
    }
    /// <summary>
    /// Loading matches the property name Dead_Id, not the field name m_iDeadId.
    /// </summary>
    public int Dead_Id
    {
        get { return m_iDeadId; }
        set { m_iDeadId = value; }
    }
    public int Next
    {
        get { return m_iNext; }
        set { m_iNext = value; }
    }
}
