/*
 * Row-level parts of the friends list. DisSmallWindow hides a shared pop-up menu when its host
 * gets the kinds of input enabled on it. FriendInfoController shows one friend's name, profession,
 * group and level, set through SetData and greyed when the friend is offline. A click records the
 * friend as the current role on FrinedsUIController, asks it to move the selection frame to this
 * row's index, and publishes the row's data as a PlayerBasicInfoForShow through
 * Client.DoSetPlayerBasicInfo.
 */
using UnityEngine;
using net_protocol;

public class DisSmallWindow : MonoBehaviour
{
	public GameObject smallwindow;
	public bool DisOnClick;
	public bool DisOnPress;
	public bool DisOnDrag;

	void OnDrag ()
	{	
		if (DisOnDrag == false)
			return;
		// Each handler hides the window only when its flag is set and the window exists and is
		// currently active.
		if(smallwindow != null&&smallwindow.active)
		{
			smallwindow.SetActiveRecursively(false);
		}

	}
	
	void OnPress ()
	{	
		if (DisOnPress == false)
			return;
		if(smallwindow != null&&smallwindow.active)
		{
			smallwindow.SetActiveRecursively(false);
		}
	}
	
	void OnClick ()
	{	
		if (DisOnClick == false)
			return;
		if(smallwindow != null&&smallwindow.active)
		{
			smallwindow.SetActiveRecursively(false);
		}
	}
}
public class FriendInfoController : MonoBehaviour {
	
	public UILabel labelName;
	public UILabel labelProfession;
	public UILabel labelGroup;
	public UILabel labelLevel;
	protected string mRolename;
	protected long mRoleId;
	
	protected bool mOnline;
	
	public FrinedsUIController FriendMainUI;
	
	public int mIndexInList;
	
	bool mShowSmall = false;
	
	public void SetData(long roleid,string name,int Profession,string Group,int Level,int isOnline)
	{
		mRolename = name;
		mRoleId = roleid;
		labelName.text = name; 
		// A null or empty group is shown as --.
		labelGroup.text = (Group == null || Group == string.Empty)?"--":Group;
		labelLevel.text = "Lvl. " + Level.ToString();
		labelProfession.text = getProfessionString(Profession);
		
		//如果不在线，修改属性，使字体变灰
		if(isOnline == 1)
		{
			setLabelColorByOnline(true);
			mOnline = true;
		}
		else
		{
			setLabelColorByOnline(false);
			mOnline = false;
		}
	}
	
	void OnClick()
	{
		// The role id has to be set before setchooseFrame, because that call can pass the current
		// id on to the pop-up menu.
		FriendMainUI.setCurRoleInfo(mRoleId);
		mShowSmall = !mShowSmall;
		FriendMainUI.setchooseFrame(mIndexInList,mShowSmall);
		
		PlayerBasicInfoForShow info = new PlayerBasicInfoForShow();
		info.SetData(mRolename,labelProfession.text,labelLevel.text,labelProfession.text,mOnline);
		Client.DoSetPlayerBasicInfo(info);
	}
	void setLabelColorByOnline(bool online)
	{
			labelName.color = online?Color.white:Color.gray;
			labelGroup.color = online?Color.white:Color.gray;
			labelLevel.color = online?Color.white:Color.gray;
			labelProfession.color = online?Color.white:Color.gray;
	}
	
	/// <summary>
	/// Profession ids 0 to 3 map to localized texts, and any other id gives an empty label.
	/// </summary>
	string getProfessionString(int ProfessionID)
	{
		switch (ProfessionID)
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
