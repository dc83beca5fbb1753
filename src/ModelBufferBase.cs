/// <summary>
/// Carries up to three state slots, each a state id with three integer parameters, as properties
/// over public fields so that ModelBase's loaders can fill them by name; ModelBullet inherits these
/// slots.
/// </summary>
public class ModelBufferBase : ModelBase
{
    /// <summary>
    /// Properties and fields are named differently: column Param_2_1 fills m_iParam_2_1, which the
    /// field comments number as parameter 4 in one count running across all slots.
    /// </summary>
    public int m_iBuffer_1;             //状态1
    public int m_iParam_1_1;            //对应参数1
    public int m_iParam_1_2;            //对应参数2
    public int m_iParam_1_3;            //对应参数3
    public int m_iBuffer_2;             //状态2
    public int m_iParam_2_1;            //对应参数4
    public int m_iParam_2_2;            //对应参数5
    public int m_iParam_2_3;            //对应参数6
    public int m_iBuffer_3;             //状态3
    public int m_iParam_3_1;            //对应参数7
    public int m_iParam_3_2;            //对应参数8
    public int m_iParam_3_3;            //对应参数9

    /// <summary>
    /// Every slot property is an int, so each is set through Convert.ToInt32 when loaded and is
    /// left at zero when ParseJSON finds no key for it.
    /// </summary>
    public int Buffer_1
    {
        get { return m_iBuffer_1; }
        set { m_iBuffer_1 = value; }
    }
    public int Param_1_1
    {
        get { return m_iParam_1_1; }
        set { m_iParam_1_1 = value; }
    }
    public int Param_1_2
    {
        get { return m_iParam_1_2; }
        set { m_iParam_1_2 = value; }
    }
    public int Param_1_3
    {
        get { return m_iParam_1_3; }
        set { m_iParam_1_3 = value; }
    }

    public int Buffer_2
    {
        get { return m_iBuffer_2; }
        set { m_iBuffer_2 = value; }
    }
    public int Param_2_1
    {
        get { return m_iParam_2_1; }
        set { m_iParam_2_1 = value; }
    }
    public int Param_2_2
    {
        get { return m_iParam_2_2; }
        set { m_iParam_2_2 = value; }
    }
    public int Param_2_3
    {
        get { return m_iParam_2_3; }
        set { m_iParam_2_3 = value; }
    }

    public int Buffer_3
    {
        get { return m_iBuffer_3; }
        set { m_iBuffer_3 = value; }
    }
    public int Param_3_1
    {
        get { return m_iParam_3_1; }
        set { m_iParam_3_1 = value; }
    }
    public int Param_3_2
    {
        get { return m_iParam_3_2; }
        set { m_iParam_3_2 = value; }
    }
    public int Param_3_3
    {
        get { return m_iParam_3_3; }
        set { m_iParam_3_3 = value; }
    }
}
