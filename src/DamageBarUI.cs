/*
 * Shows one value as a fraction of a total on a slider and a label, optionally with a floored
 * percentage. When m_Auto is set, it shifts the label so it sits centred over the filled part of
 * the bar.
 */
using UnityEngine;

public class DamageBarUI : MonoBehaviour
{
    public UISlider m_Bar;
    public UILabel m_Label;
    public bool m_DisplayPercent = true;

    /// <summary>
    /// Label是否自动居中
    /// </summary>
    public bool m_Auto = true;

    /// <summary>
    /// A total of 0 gives a fraction of 0 instead of dividing. Example: total 200, value 50 gives
    /// 0.25 and the label "50(25%)"; a full width of 400 gives a filled width of 100.
    /// </summary>
    public void SetValue(int total, int value)
    {
        float floatValue = 0;
        if (total != 0)
        {
            floatValue = (float)value / (float)total;
        }

        int width = 0;
        if (m_Bar != null)
        {
            m_Bar.rawValue = floatValue;
            width = (int)(m_Bar.fullSize.x * floatValue);
        }

        if (m_Label != null)
        {
            string tmpStr = value.ToString();
            if (m_DisplayPercent)
            {
                tmpStr = tmpStr + "(" + Mathf.Floor(floatValue * 100).ToString() + "%)";
            }
            m_Label.text = tmpStr;
            Vector3 tmpV3 = m_Label.transform.localPosition;
            tmpV3.x = 0;

            if (m_Auto)
            {
                // Offset = (filled width - printed text width × 24) / 2, clamped at 0 so the label
                // never starts left of x = 0.
                tmpV3.x = (width - m_Label.font.CalculatePrintedSize(tmpStr, 0, true).x * 24f) / 2;
                if(tmpV3.x < 0)
                {
                    tmpV3.x = 0;
                }
            }
            m_Label.transform.localPosition = tmpV3;
        }
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActiveRecursively(value); }
    }
}
