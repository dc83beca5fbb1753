/*
 * Chooses the enemy or own-side text and fills its first placeholder with the number left and its
 * second with the total.
 */
using UnityEngine;
/// <summary>
///离开战场
/// </summary>
public class GangLeave: MonoBehaviour
{
	public UILabel lbl_num;
	public void SetText(bool enemy, int totalnum, int leftnum)
	{
		string str = null;
		if(enemy == true)
		{
			str = CDataMgr.GetText(EClientText.E_CT_10201);
		}
		else
		{
			str = CDataMgr.GetText(EClientText.E_CT_10202);
		}
		str = string.Format(str, leftnum, totalnum);
		lbl_num.text = str;
	}
}
