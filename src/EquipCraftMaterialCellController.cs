/*
 * Fills one material row from an item and its counts, and opens the item's tooltip when clicked.
 * OnSetData also keeps the guide and list for the row; ResetData alone only redraws it.
 */
using UnityEngine;

/// <summary>
/// One material row of the craft page: icon, name and "have/need" count, red while not enough.
/// </summary>
public class EquipCraftMaterialCellController : MonoBehaviour
{
    public ItemCellProto m_Icon;
    public UILabel m_Name;
    public UILabel m_Count;
    public Color m_EnoughColor = Color.white;
    public Color m_LackColor = Color.red;

    private GuideViewController m_Guide;
    private Transform m_List;
    private CItemProto m_Item;

    public void OnSetData(GuideViewController guide, Transform list, CItemProto item, int currentCount, int maxCount)
    {
        m_Guide = guide;
        m_List = list;
        ResetData(item, currentCount, maxCount);
    }

    public void ResetData(CItemProto item, int currentCount, int maxCount)
    {
        m_Item = item;
        if (m_Icon != null)
            m_Icon.SetItemProto(item);
        if (m_Name != null && item != null)
            m_Name.text = item.GetName();
        if (m_Count != null)
        {
            m_Count.text = currentCount + "/" + maxCount;
            // A row counts as enough once the count reaches the need: 3/3 uses m_EnoughColor and
            // 2/3 uses m_LackColor.
            m_Count.color = currentCount >= maxCount ? m_EnoughColor : m_LackColor;
        }
    }

    void OnClick()
    {
        if (m_Item != null)
            Client.DoItemTooltips(m_Item, transform.position, transform.localScale.x / 2);
    }
}
