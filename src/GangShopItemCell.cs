using UnityEngine;

/// <summary>
/// One slot of the gang shop: item, amount and whether it was already bought. A tap on a slot not
/// yet bought asks to exchange it (SendGangShopChange with the slot's shop position).
/// </summary>
public class GangShopItemCell : ItemCellData
{
	public UILabel m_Name;
	public UILabel m_Amount;
	public GameObject m_SoldOut;
	private bool m_bSold = false;

	public void setGangShopData(int itemId, int amount, int chargeTime)
	{
		SetItemProto(itemId);
		SetItemCount(amount);
		CItemProto item = GetItemProto();
		if (m_Name != null && item != null)
			m_Name.text = item.GetName();
		if (m_Amount != null)
			m_Amount.text = amount.ToString();
		m_bSold = chargeTime > 0;
		ShowSold();
	}

	public void SellOutItem()
	{
		m_bSold = true;
		ShowSold();
	}

	void ShowSold()
	{
		if (m_SoldOut != null)
			m_SoldOut.SetActiveRecursively(m_bSold);
	}

	// The cells are made in the order of Client.GangShopList, so the n-th cell is the n-th entry.
	int GetShopPos()
	{
		if (transform.parent == null || Client.GangShopList == null)
			return -1;
		GangShopItemCell[] cells = transform.parent.GetComponentsInChildren<GangShopItemCell>();
		for (int i = 0; i < cells.Length && i < Client.GangShopList.Count; i++)
		{
			if (cells[i] == this)
				return Client.GangShopList[i].shop_pos;
		}
		return -1;
	}

	void OnClick()
	{
		CItemProto item = GetItemProto();
		if (item == null || m_bSold)
			return;
		int pos = GetShopPos();
		if (pos < 0)
			return;
		MessageBox mb = new MessageBox();
		mb.Show(item.GetName(), gameObject, () => { CClientSendMessage.SendGangShopChange(pos); }, null);
	}
}
