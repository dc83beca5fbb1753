/*
 * On click, sends a sprite save request with the current fairy's ID when a fairy exists.
 */
using UnityEngine;

public class SaveBtnControl : MonoBehaviour {

	 void OnClick()
	{
		CFairy fairy = Client.FairyMgr.GetFairy();
		if(fairy != null)
		{
		    CClientSendMessage.SendRequestSpriteSave(fairy.ID);
		}
	}
}
