/*
 * Fills one award log row. SetData shows either a name and a count, or, when playCount is
 * non-negative, an empty name with a count line built from one of two text formats chosen by type.
 * SetItemData instead takes its name from a CItem.
 */
using UnityEngine;

public class AwardLogCell : MonoBehaviour {
    public UILabel m_name;
    public UILabel m_count;
    // Use this for initialization
    void Start () {
	}

    public void SetItemData(int itemID, int itemCount)
    {
        CItem itemCell = new CItem();
        itemCell.Init(itemID, 0, 0, string.Empty);
        m_name.text = itemCell.GetColorName();
        m_count.text = string.Format("{0:d}", itemCount);
    }

    public void SetData(string awardName, long awardCount, long playCount, int type)
    {
        // A negative playCount selects the plain name-and-count layout; AwardLog passes -1 for
        // this case.
        if (playCount < 0)
        {
            m_name.text = awardName;
            m_count.text = string.Format("{0:d}", awardCount);
        }
        else
        {
            m_name.text = string.Empty;
            if (type == 1)
            {
                m_count.text = string.Format(CDataMgr.GetText(3074), playCount);
            }
            else
            {
                m_count.text = string.Format(CDataMgr.GetText(3092), playCount);
            } 
        }
    }
}
