/*
 * Shows the result of a gang battle. Init hides both result objects, turns on the win or the lose
 * one according to awardType, and writes item awards to the label.
 */
using net_protocol;
using UnityEngine;
//帮派战结算显示
public class GangBattleSummary : MonoBehaviour
{
	public GameObject win;
	public GameObject fail;
	public UILabel lbl_award;
	
	public void Init(S2CGangBattleAward ad)
	{
		CItem citem = null;
		string awardstr = string.Empty;	
		this.win.SetActiveRecursively(false);
		this.fail.SetActiveRecursively(false);
		if(ad.awardType == (int)BattleResultAwardType.BRAT_Win)
			this.win.SetActiveRecursively(true);
		if(ad.awardType == (int)BattleResultAwardType.BRAT_LOse)
			this.fail.SetActiveRecursively(true);
		foreach ( PBAward award in ad.award )
		{	
			switch((AwardType)award.type)
			{
			case AwardType.AT_Money:
				break;
			case AwardType.AT_EXP:
				break;
			case AwardType.AT_Item:
			{
				string itemname = (string)CDataMgr.Item.GetData((int)award.param1, CItemTableField.ItemName);
				awardstr = itemname;
				// Each item award overwrites the label, so only the last one shows, as name +
				// count. For example, an item called Potion with param2 3 shows Potion + 3.
				awardstr = string.Format("{0:s} + {1:d}",awardstr, award.param2);
				lbl_award.text = awardstr;
			}
				break;
			case AwardType.AT_Honour:
					break;
			}
		}
	}
}
