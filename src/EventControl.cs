using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Watches what happens to its unit (life percent, hits taken, knock-downs) and raises each
/// registered event from the Events table when its condition is met, to the monster AI on the same
/// object. The counters restart after an event fires.
/// </summary>
public class EventControl : MonoBehaviour
{
    public float m_lLife = 1.0f;                //生命百分比
    public int m_iUnderAttackCount = 0;         //受攻击次数
    public int m_iFellDown = 0;                 //被击倒次数

    private List<ModelEvent> m_lEvents = new List<ModelEvent>();
    private MonsterAIControl m_CMonsterAI;

    public void AddEvent(int id)
    {
        if (id <= 0 || CDataMgr.MEvents == null)
            return;
        foreach (ModelEvent e in m_lEvents)
        {
            if (e.Id == id)
                return;
        }
        WDBSheetLine line = CDataMgr.MEvents.GetData(id);
        if (line != null)
        {
            ModelEvent model = new ModelEvent();
            model.LoadConfig(CDataMgr.MEvents, line);
            model.Id = id;
            m_lEvents.Add(model);
        }
    }

    public void RemoveEvent(int id)
    {
        m_lEvents.RemoveAll(e => e.Id == id);
    }

    // A zero value in the table means that condition is not used.
    bool Reached(ModelEvent e)
    {
        if (e.Under_Attack > 0 && m_iUnderAttackCount >= e.Under_Attack)
            return true;
        if (e.Fell_Down > 0 && m_iFellDown >= e.Fell_Down)
            return true;
        // Life is in percent in the table, m_lLife is a 0..1 fraction.
        if (e.Life > 0 && m_lLife * 100 <= e.Life)
            return true;
        return false;
    }

    void Update()
    {
        if (m_lEvents.Count == 0)
            return;
        if (m_CMonsterAI == null)
            m_CMonsterAI = GetComponent<MonsterAIControl>();
        if (m_CMonsterAI == null || !m_CMonsterAI.CanProssEvent())
            return;
        foreach (ModelEvent e in m_lEvents)
        {
            if (Reached(e))
            {
                m_CMonsterAI.EventPross(e.Id);
                m_iUnderAttackCount = 0;
                m_iFellDown = 0;
                break;
            }
        }
    }
}
