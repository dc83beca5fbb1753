/*
 * One slot in the role list. SetData shows a role's icon, name and level, or the empty label when
 * profession is 4.
 */
using UnityEngine;

public class RoleListNode : MonoBehaviour {
	
	public string[] roleicon; //职业图标
	public UISprite icon;
	public UILabel roleName;
	public UILabel lv;
	public UILabel empty;
	
	//显示参数分别为  角色名字，职业，等级
	public void SetData(string playerName, int profession, int level)
	{
		// roleicon is indexed by profession, so it needs an entry for every value up to 4.
		icon.spriteName = roleicon[profession];
		icon.MakePixelPerfect();
		if (profession!=4)
		{
			empty.gameObject.SetActiveRecursively(false);
			lv.gameObject.SetActiveRecursively(true);
			roleName.gameObject.SetActiveRecursively(true);
			roleName.text=playerName;
			lv.text = string.Format("Lvl. {0:d}",level);
		}
		else
		{
			empty.gameObject.SetActiveRecursively(true);
			lv.gameObject.SetActiveRecursively(false);
			roleName.gameObject.SetActiveRecursively(false);
		}
	}
	
}
