/*
 * Makes sibling buttons under one parent behave as radio buttons: a click or OnChooseButton shows
 * this button's check sprite, sends the configured message to the receiver, and resets every
 * sibling to its normal sprite.
 */
using UnityEngine;
using System;

public class RadioPveRankBtn : MonoBehaviour
{
	public UISprite NormalSprite;
	public UISprite CheckSprite;
	public GameObject ReceiveTarget;
	public string BtnSendMessage;
	
	bool mbActive = false;
	
    void Set(bool bActive)
	{
		if(NormalSprite!=null && CheckSprite!=null)
		{
			NormalSprite.gameObject.SetActiveRecursively(false);
			CheckSprite.gameObject.SetActiveRecursively(false);
			mbActive = bActive;
			if(mbActive)
			{
				CheckSprite.gameObject.SetActiveRecursively(true);
				// The message is sent only when this button becomes active.
				if(ReceiveTarget!=null && !String.IsNullOrEmpty(BtnSendMessage))
				{
					ReceiveTarget.SendMessage(BtnSendMessage,  SendMessageOptions.DontRequireReceiver);
				}
				// Siblings are reset with Set(false), which takes the inactive branch and so never
				// loops back over the group.
				RadioPveRankBtn[] BtnController = transform.parent.GetComponentsInChildren<RadioPveRankBtn>();
				foreach(RadioPveRankBtn btn in BtnController)
				{
					if(btn!=this)
					{
						btn.Set(false);
					}
				}
			}
			else{
				NormalSprite.gameObject.SetActiveRecursively(true);
			}
			
		}
		
    }

    private void OnChooseButton()
    {
        Set(true);
    }
    
    private void OnClick()
    {
        Set(true);
    }
}
