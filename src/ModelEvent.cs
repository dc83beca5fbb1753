/// <summary>
/// Holds six integer event settings of a unit (being attacked, life, seeing an enemy, being knocked
/// down, attack count and a friend's death) as properties over public fields that ModelBase fills
/// by name.
/// </summary>
public class ModelEvent : ModelBase
{
    /// <summary>
    /// All six are ints, so ParseJSON leaves zero for any of them whose key is missing.
    /// </summary>
    public int m_iUnder_Attack;                      //受攻击
    public int m_iLife;                              //生命
    public int m_iView;                              //看见敌人
    public int m_iFell_Down;                         //被击倒
    public int m_iAttack_Count;                      //攻击计数
    public int m_iFriend_Death;                      //友人死亡

    public int Under_Attack
    {
        get { return m_iUnder_Attack; }
        set { m_iUnder_Attack = value; }
    }
    public int Life
    {
        get { return m_iLife; }
        set { m_iLife = value; }
    }
    public int View
    {
        get { return m_iView; }
        set { m_iView = value; }
    }
    public int Fell_Down
    {
        get { return m_iFell_Down; }
        set { m_iFell_Down = value; }
    }
    public int Attack_Count
    {
        get { return m_iAttack_Count; }
        set { m_iAttack_Count = value; }
    }
    public int Friend_Death
    {
        get { return m_iFriend_Death; }
        set { m_iFriend_Death = value; }
    }
}
