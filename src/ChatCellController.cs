/*
 * Shows one chat line in a list. SetData fills the labels and stores the sender's channel, name
 * and id, and a click on another player's line opens a shared small menu for that sender and turns
 * the name yellow. Each cell listens to the client's CloseFriendMenu only while it is enabled, and
 * that event turns the name white again.
 */
using System;
using net_protocol;

using UnityEngine;

public  class ChatCellController : MonoBehaviour
{
	public UILabel labelrole;
	public UILabel labeltime;
	public UILabel labelinformation;
    private int channel;
    private string rolename;
    private long roleId;
	 
    /// <summary>
    /// Shared by every cell: created from friendPrefab on first use, then reparented, moved and
    /// reactivated under whichever cell is clicked.
    /// </summary>
    public static SmallMenuControler friendMenu = null;

    public ChatMain main;
    public GameObject friendPrefab;

    void OnEnable()
    {
        Singleton<Client>.Instance.CloseFriendMenu += ClearName;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.CloseFriendMenu -= ClearName;
    }

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="time">Time.</param>
	/// <param name="info">Info.</param>
	public void  SetData(string name, string time, string info, int channel, string rolename, long roleID)
	{
		labelrole.text = name;
		labeltime.text = time;
		labelinformation.text = info;
        this.channel = channel;
        this.rolename = rolename;
        roleId = roleID;
	}

    void OnClick() {
        // Channel 0 and lines sent by the local role open no menu.
        if (channel == 0 || Client.ClientRole.name.Equals(rolename)) return;
        OpenFriendPanel();
        labelrole.color = Color.yellow;
    }

    void OpenFriendPanel()
    {
        

        if (friendMenu == null)
        {
            friendMenu = ((GameObject)GameObject.Instantiate(friendPrefab, transform.position, transform.rotation)).GetComponent<SmallMenuControler>();
        } 
        else 
        {
            // A reused menu needs its CloseExpectTouchThis component re-enabled before it is shown
            // again.
            friendMenu.GetComponent<CloseExpectTouchThis>().enabled = true;
            friendMenu.transform.parent = transform;
            friendMenu.transform.position = transform.position;
            friendMenu.transform.rotation = transform.rotation;
            friendMenu.gameObject.SetActiveRecursively(true);
        }

        PlayerBasicInfoForShow info = new PlayerBasicInfoForShow();
        info.SetData(rolename, string.Empty, string.Empty, string.Empty, true);

        friendMenu.SetBasicData(info, roleId, transform, new Vector3(-100, 0, -10));

        
	}

    void ClearName()
    {
        labelrole.color = Color.white;
    }
    
 
}
