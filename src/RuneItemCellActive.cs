/*
 * Clicking a rune cell that holds an item stores that item's id as
 * Client.RuneMgr.HeritageRightItemID.
 */
using UnityEngine;

public class RuneItemCellActive : MonoBehaviour
{
	void OnClick()
	{
		RuneItemCell cell = gameObject.GetComponent<RuneItemCell>();
		if(cell != null)
		{
			CItem item = cell.GetItem();
			if(item != null)
			{
				Client.RuneMgr.HeritageRightItemID = item.m_lItemID;
			}
		}
	}
}
