/*
 * Back button: refreshes the main screen's money display, hides the blessing screen and shows the
 * main one.
 */
using UnityEngine;

////神力祝福返回按钮

public class AngelBlessColse : MonoBehaviour 
{
	public AngelBlessUI BlessUI;
	public AngelMainUI MainUI;
	void OnClick()
	{
		MainUI.RefreshMoney();
		BlessUI.gameObject.SetActiveRecursively (false);
		MainUI.gameObject.SetActiveRecursively (true);
		
	}
}
