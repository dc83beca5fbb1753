/*
 * Sends the patch generation request when VIP status allows summoning or the role's level reaches
 * SummonPlayerLevel; otherwise shows system text E_CT_10006 with that level.
 */
using net_protocol;
using UnityEngine;

public class AngelMainLowbierBtn : MonoBehaviour
{
	private void OnClick()
	{
		if (Client.VipMgr.Vip.CanSummon || Client.ClientRole.level >= CPlayerConfig.SummonPlayerLevel)
		{
			CClientSendMessage.SendRequestGeneratePatch();
		}
		else
		{
			Client.ShowSystemText(EClientText.E_CT_10006, new object[]
			{
				CPlayerConfig.SummonPlayerLevel,
				4
			});
		}
	}
}
