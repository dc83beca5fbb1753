/*
 * Holds a monster AI entry loaded by ModelBase reflection, and a runtime record linking a monster
 * id to its scene GameObject and MonsterAIControl. It also holds ModelNpc, a field-based model
 * loaded through ModelBaseEx. ModelMonsterObj's Visible property reads from the AI control but
 * writes to both the control and the GameObject, keeping the two in step.
 */
using UnityEngine;

public class ModelMonsterAI : ModelBase
{
    public int m_iType;
    public string m_sLabel;
    public float m_fRoundRadius;
    public int m_iAttackCount;                           //个数
    public int m_iProbability;                           //攻击概率
    public int m_iEvent_Probability;                     //事件概率
    /// <summary>
    /// The code here does not compare MinTime and MaxTime, so it does not enforce that the minimum
    /// is at most the maximum.
    /// </summary>
    public float m_fMinTime;                             //最小时间间隔
    public float m_fMaxTime;                             //最大时间间隔
    public int m_iEvent;                                 //事件id
    public int m_iEvent_Count;                           //事件组件
    /// <summary>
    /// A public field with no property, so neither ModelBase loader fills or resets this counter.
    /// </summary>
    public int ProcessedEventCount;                      //已经执行事件数
    public int m_iMove;                                  //特殊移动类型

    public int Type
    {
        get { return m_iType; }
        set { m_iType = value; }
    }
    public string Label
    {
        get { return m_sLabel; }
        set { m_sLabel = value; }
    }
    public float RoundRadius
    {
        get { return m_fRoundRadius; }
        set { m_fRoundRadius = value; }
    }
    public int AttackCount
    {
        get { return m_iAttackCount; }
        set { m_iAttackCount = value; }
    }
    public int Probability
    {
        get { return m_iProbability; }
        set { m_iProbability = value; }
    }
    public int Event_Probability
    {
        get { return m_iEvent_Probability; }
        set { m_iEvent_Probability = value; }
    }
    public float MinTime
    {
        get { return m_fMinTime; }
        set { m_fMinTime = value; }
    }
    public float MaxTime
    {
        get { return m_fMaxTime; }
        set { m_fMaxTime = value; }
    }
    public int Event
    {
        get { return m_iEvent; }
        set { m_iEvent = value; }
    }
    public int Event_Count
    {
        get { return m_iEvent_Count; }
        set { m_iEvent_Count = value; }
    }
    public int Move
    {
        get { return m_iMove; }
        set { m_iMove = value; }
    }
}

public class ModelMonsterObj
{
    public long id;
    public int MonsterId;
    public GameObject GameObject;
    public MonsterAIControl AIControl;
    public long UnderTime;

    /// <summary>
    /// Both AIControl and GameObject must be assigned before Visible is read or set.
    /// </summary>
    public bool Visible
    {
        get { return AIControl.Visible; }
        set
        {
            AIControl.Visible = value;
            GameObject.active = value;
        }
    }
}

public class ModelNpc : ModelBaseEx
{
    /// <summary>
    /// ID is a field separate from the inherited Id, so GetFields() in ModelBaseEx sees both and
    /// sets each from its own column name.
    /// </summary>
    public int ID;
    public string Image_2;
}
