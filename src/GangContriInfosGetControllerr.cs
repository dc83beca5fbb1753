/*
 * Shows the gang's donation list. On enable it hides every row, listens for the donate-list
 * refresh and asks the server for the list. SetConInfos then fills rows in list order, ranked
 * ii+1.
 */
using UnityEngine;

public class GangContriInfosGetControllerr: MonoBehaviour 
{
    public GangGroupmainUIController GoupMainUI;
    public GangContributeInfoController[] infos;

    void OnEnable()
    {
        Singleton<Client>.Instance.GangRefreshDonateList += new Client.OnGangRefreshDonateList(SetConInfos);
        foreach (var v in infos)
        {
            Helper.SetGameObjVisible(v.gameObject, false);
        }
        CClientSendMessage.SendGangDonateList();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangRefreshDonateList -= new Client.OnGangRefreshDonateList(SetConInfos);
    }

    void SetConInfos()
    {
        foreach (var v in infos)
        {
            Helper.SetGameObjVisible(v.gameObject, false);
        }

        // Nothing is shown until the current gang's info has been loaded.
        if (Client.gangManager.HaveInitCurGangInfo)
        {
            int ii = 0;
            foreach (var v in Client.gangManager.DonateList.data)
            { 
                Helper.SetGameObjVisible(infos[ii].gameObject, true);
                infos[ii].SetData(v.amount,v.role_name,ii+1);
                ii++;
                // At most seven entries are shown.
                if (ii == 7)
                {
                    break;
                }
            }
        }
    }

    void AddNewInfo()
    { 
    
    }
}
