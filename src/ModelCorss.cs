/// <summary>
/// Defines a plain two-float point and the ModelCross settings for a crossing point. These cover
/// type and direction codes, condition and action ids held as strings, break-open settings, three
/// drop slots each with a type, id and probability, and a ground-lock flag. As a ModelBase,
/// ModelCross is filled by reflection over its properties, keyed by name.
/// </summary>
public class Point
{
    public float x;
    public float y;
    public Point()
    {
    }
}

public class ModelCross : ModelBase
{
    public int m_iCrossType;                            //跨越点类型1地面跨越点 2孔跨越点 
    public int m_iModel;                                //跨越类型1向上跨越 2向下跨越 3左跨 4右跨
    /// <summary>
    /// m_iBefore and m_iAfter are strings despite their prefix, so Before and After load through
    /// Convert.ToString and default to "0" in ParseJSON.
    /// </summary>
    public string m_iBefore;                            //条件ID
    public string m_iAfter;                             //执行ID
    public int m_iHow;                                  //炸开动作设置
    public int m_iEffect;                               //炸开特效
    public int m_iOutType_1;                            //掉落类型
    public int m_iOut_1;                                //掉落ID
    public int m_iProbability_1;                        //掉落概率
    public int m_iOutType_2;                            //掉落类型
    public int m_iOut_2;                                //掉落ID
    public int m_iProbability_2;                        //掉落概率
    public int m_iOutType_3;                            //掉落类型
    public int m_iOut_3;                                //掉落ID
    public int m_iProbability_3;                        //掉落概率
    public int m_iMove;                                 //地面锁定0不锁 1锁

    /// <summary>
    /// ID writes the same m_iId as the inherited Id property, so when the data has values under
    /// both names, whichever property is set last decides the value.
    /// </summary>
    public int ID
    {
        get { return m_iId; }
        set { m_iId = value; }
    }

    public int CrossType
    {
        get { return m_iCrossType; }
        set { m_iCrossType = value; }
    }
    public int Model
    {
        get { return m_iModel; }
        set { m_iModel = value; }
    }
    public string Before
    {
        get { return m_iBefore; }
        set { m_iBefore = value; }
    }
    public string After
    {
        get { return m_iAfter; }
        set { m_iAfter = value; }
    }
    public int How
    {
        get { return m_iHow; }
        set { m_iHow = value; }
    }
    public int Effect
    {
        get { return m_iEffect; }
        set { m_iEffect = value; }
    }
    /// <summary>
    /// Each drop slot is three ints (type, id and probability), and a slot whose keys are missing
    /// from the JSON is left at zero in all three.
    /// </summary>
    public int OutType_1
    {
        get { return m_iOutType_1; }
        set { m_iOutType_1 = value; }
    }
    public int Out_1
    {
        get { return m_iOut_1; }
        set { m_iOut_1 = value; }
    }
    public int Probability_1
    {
        get { return m_iProbability_1; }
        set { m_iProbability_1 = value; }
    }
    public int OutType_2
    {
        get { return m_iOutType_2; }
        set { m_iOutType_2 = value; }
    }
    public int Out_2
    {
        get { return m_iOut_2; }
        set { m_iOut_2 = value; }
    }
    public int Probability_2
    {
        get { return m_iProbability_2; }
        set { m_iProbability_2 = value; }
    }
    public int OutType_3
    {
        get { return m_iOutType_3; }
        set { m_iOutType_3 = value; }
    }
    public int Out_3
    {
        get { return m_iOut_3; }
        set { m_iOut_3 = value; }
    }
    public int Probability_3
    {
        get { return m_iProbability_3; }
        set { m_iProbability_3 = value; }
    }
    public int Move
    {
        get { return m_iMove; }
        set { m_iMove = value; }
    }
}
