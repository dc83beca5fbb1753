/*
 * Rune bag cell holding a CItem through ItemCellData. Clicking a locked cell offers to buy one
 * more rune slot for coins; clicking an unlocked one shows the tooltip when bToolTip is set.
 */
using UnityEngine;

public class RuneItemCell : ItemCellData
{
	public bool bToolTip = true;


	public CItem GetItem()
	{
		return ik as CItem;
	}

	public void SetItem(CItem item)
	{
		SetItemData(item);
	}

	public static int CostNumber(int nTime)
	{
		int AddGridCost = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
        return (nTime + 1) * AddGridCost;
	}

	private void OnClick(object o)
	{
        if (m_bLock)
        {
            // The price depends on how many rune slots were bought before, counted under
            // OPEN_RUNE_BAG.
            int nTime = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_RUNE_BAG);
            int cost = CostNumber(nTime);
            MessageBox msg = new MessageBox();
            msg.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_309), cost), o as GameObject,
                     delegate()
                         {
                             if(Client.ClientRole.coin >= cost)
                             {
                                 CClientSendMessage.SendRuneIncreaseBag();
                             }
                             else
                             {
                                 Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
                             }
                             
                         }, null);
        }
        else
        {
            ToolTips();
        }
	}

	/// <summary>
	/// Declared with new, so it hides the base ToolTips only for calls made through a RuneItemCell
	/// reference; this class's OnClick uses this version.
	/// </summary>
	protected new bool ToolTips()
	{
        return bToolTip ? base.ToolTips() : false;
	}
}
