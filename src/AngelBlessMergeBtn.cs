/*
 * Clicking sends a merge request with every parameter set to -1.
 */
using net_protocol;
using UnityEngine;

public class AngelBlessMergeBtn : MonoBehaviour
{
	private void OnClick()
	{
		CClientSendMessage.SendRequestPowerMerge(-1, -1, -1, -1, -1);
	}
}
