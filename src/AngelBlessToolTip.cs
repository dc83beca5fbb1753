/*
 * Fills the blessing tooltip's labels with an item's name, level, experience and description, and
 * binds the unload button to the slot that shows that item.
 */
using UnityEngine;

public class AngelBlessToolTip : MonoBehaviour
{
	public UILabel lbl_Name;

	public UILabel lbl_Lvl;

	public UILabel lbl_Exp;

	public UILabel lbl_Desc;

	public AngelBlessUnload btn_UnLoad;

	public void SetItem(CItem item, AngelBlessItemCell ItemCell)
	{
		this.lbl_Name.text = item.GetName();
		this.lbl_Lvl.text = "Lvl. " + item.GodGold_Mutable.Level;
		this.lbl_Exp.text = item.GodGold_Mutable.Exp.ToString();
		this.lbl_Desc.text = item.GetDesc();
		this.btn_UnLoad.SetItem(ItemCell);
	}
}
