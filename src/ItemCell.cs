/*
 * Inventory cell that stores a CItem through ItemCellData. When it is clicked while locked and no
 * tooltip opens, it offers to unlock another bag slot for coins.
 */
using UnityEngine;

public class ItemCell : ItemCellData
{
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public CItem GetItem()
	{
		return ik as CItem;
	}
	public void SetItem( CItem item )
	{
		SetItemData(item);		
	}

	/// <summary>
	/// The price grows linearly with past purchases: with nTime 2 and a BagCost of 10, the next
	/// slot costs (2+1)*10 = 30.
	/// </summary>
	public static int CostNumber(int nTime)
	{
		int AddGridCost = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
		return (nTime + 1) * AddGridCost;		
	}
	void OnClick(object o)
	{
		if( ToolTips() )
		{
			return;
		}		
		if( m_bLock )
		{
				int nTime = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_INVENTORY_BAG);
				int cost = CostNumber(nTime);
				MessageBox msg = new MessageBox();
				msg.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_309), cost), o as GameObject,
					delegate()
					{
						if( Client.ClientRole.coin >= cost )
						{
							CClientSendMessage.SendIncreaseBag();
						}
						else
						{
							Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
						}

					}, null);
		}
	}
}
