using UnityEngine;

/// <summary>
/// Base of every item cell: keeps the shown item, its icon (m_Image) and the locked state. Clear
/// locks the cell; setting a proto (even null) unlocks it.
/// </summary>
public class ItemCellProto : MonoBehaviour
{
	public ItemCellImageData m_Image;
	protected CItemProto m_item = null;
	protected bool m_bLock = false;

	protected CItemProto ik
	{
		get { return m_item; }
	}

	ItemCellImageData GetImage()
	{
		if( m_Image == null )
		{
			m_Image = GetComponentInChildren<ItemCellImageData>();
		}
		return m_Image;
	}

	public void SetItemProto( CItemProto item )
	{
		m_item = item;
		m_bLock = false;
		SetImageData(item != null ? item.GetIcon() : null);
	}

	public void SetItemProto( int itemId )
	{
		CItemProto item = new CItemProto();
		if( !item.Init(itemId) )
		{
			item = null;
		}
		SetItemProto(item);
	}

	public CItemProto GetItemProto()
	{
		return m_item;
	}

	public void SetItemCount( int count )
	{
		UILabel label = GetComponentInChildren<UILabel>();
		if( label != null )
		{
			label.text = count > 1 ? count.ToString() : string.Empty;
		}
	}

	/// <summary>
	/// Shows the cell locked (true) or with its item (false), keeping the item.
	/// </summary>
	public void DisPlayCell( bool bLock )
	{
		m_bLock = bLock;
		ItemCellImageData image = GetImage();
		if( image == null )
		{
			return;
		}
		if( bLock )
		{
			image.Lock();
		}
		else
		{
			image.SetImageData(m_item != null ? m_item.GetIcon() : null);
		}
	}

	/// <summary>
	/// Shows the count, 0 included, red when there is none and white otherwise.
	/// </summary>
	public void SetItemCountAdColor( int count )
	{
		UILabel label = GetComponentInChildren<UILabel>();
		if( label != null )
		{
			label.text = count.ToString();
			label.color = count > 0 ? Color.white : Color.red;
		}
	}

	/// <summary>
	/// Tints the cell's back sprite with the quality colour of its item.
	/// </summary>
	public void SetItemBackSpriteColor()
	{
		UISprite back = GetComponent<UISprite>();
		if( back == null )
		{
			back = GetComponentInChildren<UISprite>();
		}
		if( back != null && m_item != null )
		{
			back.color = m_item.GetQuatityColor();
		}
	}

	public void SetImageData( string name )
	{
		ItemCellImageData image = GetImage();
		if( image != null )
		{
			image.SetImageData(name);
		}
	}

	/// <summary>
	/// Empties the cell and shows it locked.
	/// </summary>
	public virtual void Clear()
	{
		m_item = null;
		m_bLock = true;
		ItemCellImageData image = GetImage();
		if( image != null )
		{
			image.Lock();
		}
	}

	/// <summary>
	/// Opens the item's tooltip beside the cell; false when the cell is empty.
	/// </summary>
	protected bool ToolTips()
	{
		if( m_item == null )
		{
			return false;
		}
		Client.DoItemTooltips(m_item, gameObject.transform.position, gameObject.transform.localScale.x / 2);
		return true;
	}
}
