using System.Collections.Generic;

/// <summary>
/// Finds the craft recipe that makes a given equipment: indexes the EquipCraft table by its
/// EquipItem column.
/// </summary>
public class EquipDeCraftFinder
{
    Dictionary<int, WDBSheetLine> m_ByEquip = new Dictionary<int, WDBSheetLine>();

    /// <summary>
    /// Runs after the tables are loaded; with no EquipCraft table nothing is found.
    /// </summary>
    public void Init()
    {
        m_ByEquip.Clear();
        WDBData table = CDataMgr.EquipCraft;
        if (table == null)
        {
            return;
        }
        for (int i = 0; i < table.GetRecordCount(); i++)
        {
            object equip = table.GetDataByNumber(i, CEquipCraftTableField.EquipItem);
            if (equip is int && !m_ByEquip.ContainsKey((int)equip))
            {
                m_ByEquip.Add((int)equip, table.GetDataByNumber(i));
            }
        }
    }

    public bool GetEquipDeCraft(int equip_index, out WDBSheetLine line)
    {
        return m_ByEquip.TryGetValue(equip_index, out line);
    }
}
