/*
 * Splits damage into bars: the total is the sum of the three values, the total bar is full
 * whenever that sum is nonzero, and each part bar shows its share.
 */
using UnityEngine;

public class DamageUI : MonoBehaviour
{
    public DamageBarUI m_TotalBar;
    public UILabel m_TotalLabel;
    public DamageBarUI m_PhysicalBar;
    public UILabel m_PhysicalLabel;
    public DamageBarUI m_MagicBar;
    public UILabel m_MagicLabel;
    public DamageBarUI m_StuntBar;
    public UILabel m_StuntLabel;

    /// <summary>
    /// Example: 30, 50 and 20 give a total of 100 and bars at 0.3, 0.5 and 0.2. All zeros give a
    /// total of 0, and DamageBarUI then shows every bar empty.
    /// </summary>
    public void SetValue(int physicValue, int mageicValue, int stuntValue)
    {
        int total = physicValue + mageicValue + stuntValue;
        if (m_TotalBar != null)
        {
            m_TotalBar.SetValue(total, total);
        }
        if (m_PhysicalBar != null)
        {
            m_PhysicalBar.SetValue(total, physicValue);
        }
        if (m_MagicBar != null)
        {
            m_MagicBar.SetValue(total, mageicValue);
        }
        if (m_StuntBar != null)
        {
            m_StuntBar.SetValue(total, stuntValue);
        }
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActiveRecursively(value); }
    }
}
