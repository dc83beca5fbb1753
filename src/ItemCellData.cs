/*
 * Adds a quantity label to the base item cell, so every set or clear of the item refreshes the
 * count text from the item's m_nQuantity.
 */
using UnityEngine;

public class ItemCellData : ItemCellProto
{
	private UILabel m_ItemCountLable = null;
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}	
	UILabel GetItemCountLable()
	{
		// Caches the first UILabel found among the children on first use.
		if( m_ItemCountLable == null )
		{
			m_ItemCountLable = GetComponentInChildren<UILabel>();
		}		
		return m_ItemCountLable;		
	}

	public void SetItemData( CItemData item )
	{
		SetItemProto(item);
		SetItemCount();
	}

	public CItemData GetItemData()
	{
		return ik as CItemData;
	}
	public override void Clear()
	{
		base.Clear();
		SetItemCount();		
	}
	public void SetItemCount()
	{
		UILabel countLabel = GetItemCountLable();
		CItemData item = GetItemData();
		// No item, or a quantity of 1 or less, leaves the label empty, so single items show no
		// number.
		if( countLabel != null && item != null && item.m_nQuantity > 1)
		{
			countLabel.text = item.m_nQuantity.ToString();
		}
		else if( countLabel != null )
		{
			countLabel.text = string.Empty;
		}
	}

}
