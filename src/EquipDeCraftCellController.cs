/*
 * Clicking this cell opens the EquipCraft UI with the craft item and bag given through SetData;
 * enabling or disabling the cell resets these to no item and bag 24.
 */
using UnityEngine;

public class EquipDeCraftCellController : MonoBehaviour
{
    CItem m_CraftItem = null;
    int m_nBag;
    private void Clear()
    {
        m_CraftItem = null;
        m_nBag = 24;
    }
    void OnEnable()
    {
        Clear();
    }

    void OnDisable()
    {
        Clear();
    }

    public void SetData(CItem craft, int bag)
    {
        m_CraftItem = craft;
        m_nBag = bag;
    }

    void OnClick()
    {
        Client.DoOpenUI(new OpenEquipCraftData(m_nBag, m_CraftItem), "EquipCraft");
    }
}



public class OpenEquipCraftData
{
    public int choose_equip_bag;
    public CItem craftItem;

    public OpenEquipCraftData(int bag, CItem item)
    {
        choose_equip_bag = bag;
        craftItem = item;
    }
}
