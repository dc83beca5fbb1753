/*
 * Checks the role's coin against Angel_Cost, then asks for confirmation before sending the NPC
 * enable request.
 */
using net_protocol;
using UnityEngine;

public class AngelMainCallupBtn : MonoBehaviour
{
	private void OnClick()
	{
		// Too little coin shows system text E_CT_5205 and no confirmation box.
		if (Client.ClientRole.coin < ClientValueConfig.Angel_Cost)
		{
			Client.ShowSystemText(EClientText.E_CT_5205, new object[0]);
			return;
		}
		string text = Client.GetText(5425);
		text = string.Format(text, ClientValueConfig.Angel_Cost);
		MessageBox messageBox = new MessageBox();
		messageBox.Show(text, base.gameObject.transform.parent.gameObject, base.gameObject, -100);
	}

	private void OnMessageBoxClickOK()
	{
		CClientSendMessage.SendRequestEnableNpc();
	}
}
