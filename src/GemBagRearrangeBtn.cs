using UnityEngine;

public class GemBagRearrangeBtn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// The enabled check lets a disabled component ignore clicks. The request is sent only when the
	/// inventory reports that the gem bag needs rearranging.
	/// </summary>
	void OnClick()
	{
		if(enabled && Client.Inventory.NeedRearrange(GemBagUIController.UIBagEnum))
        {
			CClientSendMessage.SendInventoryRearrange(GemBagUIController.UIBagEnum);
        }
	}
}
