using UnityEngine;

/// <summary>
/// One goods cell of the NPC shop: icon, name and price of the item; a tap opens the shop tooltip
/// (with its buy button).
/// </summary>
public class ShopItemCell : ItemCellData
{
	public UILabel m_Name;
	public UILabel m_Price;
	private int m_nShopType;

	public void setShopData(int itemId, int shopType)
	{
		m_nShopType = shopType;
		// The goods are an item of the shop's type, so its tooltip offers the shop's buy order.
		CItem item = new CItem();
		item.m_shopType = shopType;
		if (!item.Init(itemId, 0, 0, string.Empty))
		{
			SetItemProto((CItemProto)null);
			return;
		}
		SetItemProto(item);
		if (m_Name != null)
		{
			m_Name.text = item.GetName();
			m_Name.color = item.GetQuatityColor();
		}
		if (m_Price != null)
			m_Price.text = item.GetPrice().ToString();
	}

	void OnClick()
	{
		CItemProto item = GetItemProto();
		if (item != null)
			Client.DoShopItemTooltips(item, gameObject.transform.position, gameObject.transform.localScale.x / 2);
	}
}
