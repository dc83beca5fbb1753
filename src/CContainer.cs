/*
 * Keeps a growable list of item slots, where an empty slot holds null, and counts the filled slots
 * so that free space is found by subtraction rather than by scanning.
 */
using System.Collections;

public class CContainer
{
	public static readonly int INVAILD_SLOT = -1;


    /// <summary>
    /// 增加容量
    /// </summary>
    public void IncreaseCapability(int capability)
	{
        // Capacity only grows: asking for 5 when 3 slots exist adds 2 null slots, and a smaller or
        // equal request changes nothing.
        int incCount = capability - GetCapability();
        if (incCount > 0)
        {
            for (int i = 0; i < incCount; i++)
            {
                m_Container.Add(null);
            }
        }
    }

    /// <summary>
    /// 获取容量
    /// </summary>
    public int GetCapability()
	{
		return m_Container.Count;
	}

    /// <summary>
    /// 空闲位置个数
    /// </summary>
    public int GetFreeCount()
	{
		return GetCapability() - ItemCount;
	}

    /// <summary>
    /// 查看槽位物品
    /// </summary>
    public CItem LookItem(int slot)
	{
        if (slot >= 0 && slot < GetCapability())
        {
            return (CItem)m_Container[slot];
        }

        return null;
	}

    /// <summary>
    /// 设置物品
    /// </summary>
    public void SetItem(int slot, CItem item)
	{
        if (slot >= 0 && slot < GetCapability())
        {
            // The count moves only when a slot goes from null to an item or from an item to null;
            // replacing one item with another leaves it unchanged, and an out-of-range slot is
            // ignored.
            if (m_Container[slot] == null && item != null)
            {
                m_nItemCount++;
            }
            else if (m_Container[slot] != null && item == null)
            {
                m_nItemCount--;
            }

            m_Container[slot] = item;
        }
	}

    /// <summary>
    /// 所有道具
    /// </summary>
    public ArrayList Items
    {
        // Returns the live list, so writing through it bypasses the filled-slot count that SetItem
        // keeps.
        get
        {
            return m_Container;
        }
    }

    /// <summary>
    /// 已装物品数量
    /// </summary>
    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

	private int				m_nItemCount = 0;		//已装物品数量
	private ArrayList		m_Container = new ArrayList();
}
