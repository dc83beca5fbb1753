/*
 * Keeps items in one dictionary keyed by a long ID, with lookup through an out parameter,
 * insertion and removal.
 */
using System.Collections.Generic;
public class CItemCollector
{
    Dictionary<long, CItem> m_Items;

    public CItemCollector()
    {
        m_Items = new Dictionary<long, CItem>();
    }

    public bool FindItem(long itemID, out CItem item)
    {
        return m_Items.TryGetValue(itemID, out item);
    }

    public void AddItem(long itemID, CItem item)
    {
        // Throws ArgumentException on a duplicate ID, as Dictionary.Add does.
        m_Items.Add(itemID, item);
    }

    public bool DeleteItem(long itemID)
    {
        return m_Items.Remove(itemID);
    }
}
