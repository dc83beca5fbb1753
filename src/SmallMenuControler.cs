/*
 * The pop-up menu for a chosen player. It keeps the chosen role id and a PlayerBasicInfoForShow,
 * and offers add or remove friend, private chat and a details request. While enabled, it handles
 * Client's SetPlayerBasicInfo, which updates the buttons, and SetFriendDetial, which opens the
 * detail panel with the received data and closes the menu. The basic info has to be set before
 * AddOrDelFriend runs, because IsFriend and IsMyself read its Name.
 */
using System;
using UnityEngine;
using net_protocol;
public class SmallMenuControler : MonoBehaviour {
	
	public UILabel m_AddAndDel;
	public UILabel m_ShowDetial;

	
	private long mChooseId;
	private PlayerBasicInfoForShow  CurFriendBasicInfo;
	/// <summary>
	/// Nullable so the label's first colour is captured only once and restored when details become
	/// available again.
	/// </summary>
	private Color? mShowDetialColor;
	public void OnGetPlayerID(long id)
	{
		mChooseId = id;
	}
	
	void OnEnable()
	{
		Singleton<Client>.Instance.SetFriendDetial += OnShowPlayerUI;
		Singleton<Client>.Instance.SetPlayerBasicInfo += SetBasicInfo;
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.SetFriendDetial -= OnShowPlayerUI;
		Singleton<Client>.Instance.SetPlayerBasicInfo -= SetBasicInfo;
		Client.DoCloseFriendMenu();
	}
	
	private void ShowFriendDetail(GameObject g)
	{
		Debug.Log("show"+mChooseId.ToString()+"'s ditail");
		CClientSendMessage.SendShowFriendDetials(mChooseId);
	}
	
	private void AddOrDelFriend()
	{
		if (IsMyself()) return;
		MessageBox mb = new MessageBox();
		// Confirming sends the request and closes the menu. Cancelling re-enables
		// CloseExpectTouchThis, which is switched off below while the box is open.
		if(IsFriend())
			
			mb.Show(string.Format(CDataMgr.GetText(9002), CurFriendBasicInfo.Name, 0), gameObject, 
				() =>{CClientSendMessage.SendRemoveFriend(mChooseId); CloseSelf(); }, 
				()=>{GetComponent<CloseExpectTouchThis>().enabled = true;});
		else 
			mb.Show(string.Format(CDataMgr.GetText(9035), CurFriendBasicInfo.Name, 0), gameObject, 
				() =>{CClientSendMessage.SendAddFriend(mChooseId); CloseSelf(); }, 
				()=>{GetComponent<CloseExpectTouchThis>().enabled = true;});
		gameObject.GetComponent<CloseExpectTouchThis>().enabled = false;
	}

	private void OnChat()
	{
		// If the info is missing or the player is offline, a centre notice is shown instead of
		// opening chat. The menu closes either way.
		if (CurFriendBasicInfo == null || CurFriendBasicInfo.online == false)
		{
			Client.DoTishiCentre((int)EMsgType.EMsg_TishiCenter, CDataMgr.GetText(-10316), 1);
		}
		else
		{
			Client.DoUINodeShow("ChatRoomUI", true);
			Client.DoPrivateChatPlayer(new S2CPrivateChatPlayer(){role_id = mChooseId , role_name = CurFriendBasicInfo.Name});	
		}
		
		CloseSelf();
	}
	
	
	private void OnMessageBoxClickCancel()
	{
		gameObject.SetActiveRecursively(false);
	}
	private void OnShowPlayerUI(S2CFriendDetail detial)
	{
		Client.DoUINodeShow("Playerdetial",true);
		Client.DoShowFriendDetial(CurFriendBasicInfo,detial);
		CloseSelf();
	}
	private void SetBasicInfo(PlayerBasicInfoForShow p)
	{
		// No level and no profession means there is no matching account. The details button is
		// greyed and its collider is disabled; otherwise both are restored.
		if(mShowDetialColor == null)
			mShowDetialColor = m_ShowDetial.color;
		if(string.IsNullOrEmpty(p.Dengji) && string.IsNullOrEmpty(p.Zhiye))
		{//如果是没有对应的账号，则文本为灰色，无法点击
			m_ShowDetial.color = Color.gray;
			m_ShowDetial.gameObject.transform.parent.collider.enabled = false;
		}
		else
		{
			m_ShowDetial.color = mShowDetialColor.Value;
			m_ShowDetial.gameObject.transform.parent.collider.enabled = true;
		}
		
		CurFriendBasicInfo = p;
		if(IsMyself())
		{
			m_AddAndDel.text = string.Empty;
			// For the local player, the add/remove button text is blanked and its parent's
			// collider is disabled.
			m_AddAndDel.transform.parent.collider.enabled = false;
			return;
		}
		m_AddAndDel.transform.parent.collider.enabled = true;
		if(IsFriend())
			m_AddAndDel.text = CDataMgr.GetText(EClientText.E_CT_3047);
		else
			m_AddAndDel.text = CDataMgr.GetText(EClientText.E_CT_3048);
	}
	public void SetBasicData(PlayerBasicInfoForShow p,long id,Transform parent,Vector3 offset)
	{
		OnGetPlayerID(id);
		SetBasicInfo(p);
		
		Vector3 scale = this.transform.localScale;
		// Assigning a parent keeps world values, so the local scale and rotation are restored
		// afterwards, and offset is added to the new local position.
		Quaternion rotation = this.transform.localRotation;
		this.transform.parent =  parent;
		this.transform.localScale = scale;
		this.transform.localRotation = rotation;
		this.transform.localPosition += offset;
	}
	private void CloseSelf()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	private bool IsFriend()
	{
		if(string.IsNullOrEmpty(CurFriendBasicInfo.Name))
			return false;
		if(Client.FriendList.Inited)
		{
			foreach(PBFriend friend in Client.FriendList.Friends.friends)
			{
				// Friendship is matched by name, not by role id, and only after the friend list
				// has been initialised. An empty name is never a friend.
				if(CurFriendBasicInfo.Name.Equals(friend.role_name))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	private bool IsMyself()
	{
		if(string.IsNullOrEmpty(CurFriendBasicInfo.Name))
			return false;
		// Compares against the local role's name. An empty name is never treated as self.
		return CurFriendBasicInfo.Name.Equals(Client.ClientRole.name);
	}
}
