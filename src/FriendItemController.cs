/*
 * One selectable friend entry in the present-giving UI. SetData stores the friend's id, name,
 * level and profession and fills the labels. A click makes this entry the only highlighted one:
 * Client.PresentMgr holds the active item, so the previous entry's highlight is hidden before this
 * entry shows its own and registers itself.
 */
using UnityEngine;
using net_protocol;

public class FriendItemController : MonoBehaviour {
	
	public GameObject chooseBackground;//current selected friend item sprite of background
	public UILabel     nameLabel;      //friend name label
	public UILabel     levelLabel;     //friend level label
	public UILabel     professionLabel;//friend profession label
	public PresentAwardUI presentAwardUI;
	
	private long   m_friendID = 0;
	private string m_friendName;
	private int    m_friendLevel;
	private int    m_friendProfession;
	
	void OnClick(){
		//取消对其它项的选择
		FriendItemController lastActiveItem = Client.PresentMgr.GetActiveFriendItem();
		if(lastActiveItem != null)
			lastActiveItem.HideChooseBackground();
		//设置自己的背景为选中
		ShowChooseBackground();
		Client.PresentMgr.SetActiveFriendItem(this);
	}
	
	void OnEnable(){
		// A re-enabled entry starts without the highlight, and the null check covers entries that
		// have no background assigned.
		if(chooseBackground != null)
			chooseBackground.SetActiveRecursively(false);
	}
	
	//interface, set the friend name, level, profession
	public void SetData(long roleID, string roleName,int roleLevel, int roleProfession){
		m_friendID         = roleID;
		m_friendName       = roleName;
		m_friendLevel      = roleLevel;
		m_friendProfession = roleProfession;
		nameLabel.text     = roleName;
		levelLabel.text    = "Lvl. "+roleLevel.ToString();
		professionLabel.text=GetProfessionString(roleProfession);
	}
	
	public long GetFriendID(){
		return m_friendID;
	}
	
	public void ShowChooseBackground(){
		chooseBackground.SetActiveRecursively(true);
	}
	public void HideChooseBackground(){
		chooseBackground.SetActiveRecursively(false);
	}

	/// <summary>
	/// Ids 0 to 3 map to localized profession texts, and other ids give an empty string.
	/// </summary>
	string GetProfessionString(int profession){	
		switch (profession)
		{
		case 0:
			return CDataMgr.GetText(EClientText.E_CT_1006);
		case 1:
			return CDataMgr.GetText(EClientText.E_CT_1007);
		case 2:
			return CDataMgr.GetText(EClientText.E_CT_1008);
		case 3:
			return CDataMgr.GetText(EClientText.E_CT_1009);
		default:
			return string.Empty;
		}
	}
}
