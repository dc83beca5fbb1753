/*
 * Fills the m_OneselfDamage and m_DuiFangDamage panels. Each method sets a panel's four caption
 * labels from client text and then passes the three damage values to DamageUI, which works out the
 * total and the bars. A missing panel is skipped.
 */
using UnityEngine;

public class DamagePanleUI : MonoBehaviour
{
    public DamageUI m_OneselfDamage;
    public DamageUI m_DuiFangDamage;

    /// <summary>
    /// This panel uses caption texts 113 to 116; the other panel uses 117 to 120.
    /// </summary>
    public void SetOneselfValue(int physicValue, int mageicValue, int stuntValue)
    {
        if (m_OneselfDamage != null)
        {
            // 总DPS
            // 物理
            // 法术
            // 技巧

            m_OneselfDamage.m_TotalLabel.text = CDataMgr.GetText(EClientText.E_CT_113);
            m_OneselfDamage.m_PhysicalLabel.text = CDataMgr.GetText(EClientText.E_CT_114);
            m_OneselfDamage.m_MagicLabel.text = CDataMgr.GetText(EClientText.E_CT_115);
            m_OneselfDamage.m_StuntLabel.text = CDataMgr.GetText(EClientText.E_CT_116);

            m_OneselfDamage.SetValue(physicValue, mageicValue, stuntValue);
        }
    }

    public void SetDuiFangValue(int physicValue, int mageicValue, int stuntValue)
    {
        if (m_DuiFangDamage != null)
        {
            // 总DPS
            // 物理
            // 法术
            // 技巧

            m_DuiFangDamage.m_TotalLabel.text = CDataMgr.GetText(EClientText.E_CT_117);
            m_DuiFangDamage.m_PhysicalLabel.text = CDataMgr.GetText(EClientText.E_CT_118);
            m_DuiFangDamage.m_MagicLabel.text = CDataMgr.GetText(EClientText.E_CT_119);
            m_DuiFangDamage.m_StuntLabel.text = CDataMgr.GetText(EClientText.E_CT_120);

            m_DuiFangDamage.SetValue(physicValue, mageicValue, stuntValue);
        }
    }

    /// <summary>
    /// The getter reads only this object's own active flag, while the setter switches all children
    /// too.
    /// </summary>
    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActiveRecursively(value); }
    }
}
