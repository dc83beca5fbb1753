/*
 * A clickable soul monster in the city; Init stores its model, info and scale. A click needs an
 * object named "MainUIPanel". When the model's name tag has ShowDelFlag set, the click asks the
 * player to confirm ejecting the soul at a cost taken from GhostConfig, and sends SendSoulEject on
 * confirm. When Select is set, it asks the player to confirm a soul challenge and sends
 * SendSoulChallenge.
 */
using UnityEngine;

public class SoulMonster : CityObject {
	public ModelGameObject Mo;
	public SoulMonserInfo MonsterInfo;
	public string StrClip1;
	public string StrClip2;
	public string StrClip3;
	public float Scale = 0;
	
	public bool	Select = false;
	public void Init(ModelGameObject mo, SoulMonserInfo info, float scale)
	{
		Mo = mo;
		MonsterInfo = info;
		Scale = scale;
	}

	void OnClick()
	{
		GameObject objMain = GameObject.Find("MainUIPanel");
		if(objMain == null)
		{
			return;
		}

		MessageBox box = new MessageBox();
        if (Mo.CNpcName != null && Mo.CNpcName.ShowDelFlag)
        {
            // With fewer than 3 optional souls, the click ends with no box, and the Select part is
            // skipped as well.
            if (Client.SoulManager.SoulContract.optional_souls.Count < 3)
            {
                return;
            }

            string str = CDataMgr.GetText(EClientText.E_CT_10300);
            int costdiamond = 0;
            int index = 0;
            WDBSheetLine data = CDataMgr.GhostConfig.GetData(1);
            if (data != null)
            {
                // The cost comes from row 1 of GhostConfig: KickFirst with 4 souls, KickSecond
                // with 3. Any other count keeps a cost of 0 and text 10300.
                if (Client.SoulManager.SoulContract.optional_souls.Count == 4)
                {
                    if (CDataMgr.GhostConfig.GetFieldByName("KickFirst", out index))
                    {
                        costdiamond = data.GetData<int>(index);
                        str = CDataMgr.GetText(EClientText.E_CT_10326);
                    }
                }
                else if (Client.SoulManager.SoulContract.optional_souls.Count == 3)
                {
                    if (CDataMgr.GhostConfig.GetFieldByName("KickSecond", out index))
                    {
                        costdiamond = data.GetData<int>(index);
                        str = CDataMgr.GetText(EClientText.E_CT_10300);
                    }

                }
            }
            // The text is formatted twice, first with the cost and then with the monster's name.
            str = string.Format(str, costdiamond);
            box.Show(string.Format(str, MonsterInfo.Name), objMain, delegate()
            {
                CClientSendMessage.SendSoulEject(MonsterInfo.SessionID);
            }, null);
        }

        if (Select)
		{
			string str = string.Empty;
			// The challenge prompt text depends on Client.SoulManager.IsAqire.
			if(Client.SoulManager.IsAqire())
			{
				str = CDataMgr.GetText(EClientText.E_CT_10313);
			}else
			{
				str = CDataMgr.GetText(EClientText.E_CT_10301);
			}
			
			box.Show(str, objMain, delegate()
            {
        		CClientSendMessage.SendSoulChallenge();
            }, null);		

		}

	}

	void OnDestory()
	{
		Mo = null;
	}
}
