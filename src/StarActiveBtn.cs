/*
 * When clicked, requests opening the next star point for the shown constellation page. It first
 * shows a message if fewer than 50 stones are held or the role's level is below the point's unlock
 * level.
 */
using UnityEngine;

public class StarActiveBtn : MonoBehaviour 
{
    public StarUI starUI;
    void OnClick()
    {
        // Pages are zero-based and stars one-based, so page 0 means star 1. A result of -1 means
        // nothing is done.
        int star = starUI.GetCurPage() + 1;
        int starPoint = Client.StarMgr.GetNextCurStarPoints(star);
        if(starPoint != -1)
		{
			int level = -1;
			Star st = Client.StarMgr.GetStar (starPoint);
			if(st != null)
			{
            	level = st.GetUnLockLevel();
				if(Client.StarMgr.GetStone() < 50)
				{
					Client.ShowSystemText(EClientText.E_CT_5204);
				}
				else if(Client.ClientRole.level < level)
				{
					Client.ShowSystemText(EClientText.E_CT_8001,level);
				}
				else
				{
					CClientSendMessage.SendConstellationOpenStar (star);
				}
			}
		}
    }
}
