/*
 * Runs the guild prayer panel. On enable it hooks the Client events for prayer-list refresh and
 * prayer success, hides old rows, asks the server for the prayer list and binds the pray button;
 * the list reply then arrives through SetPrayInfos. The daily counter tells whether the player
 * already prayed today, which also decides whether the light effect is shown.
 */
using UnityEngine;

public class GangPrayUIController : MonoBehaviour
{
    public UILabel GangLevel;
    public UILabel Mycon;
    public GameObject BtnPray;
    public GangPrayInfoController[] lblPrayInfos;
    public UILabel lblMyPrayInfo;
    public GameObject LightAniUI;

    private bool mPrayed;
     
    void OnEnable()
    {
        Singleton<Client>.Instance.RefreshPrayList += SetPrayInfos;
        Singleton<Client>.Instance.GangPraySuccess += Do_OnPray;
        this.ClearAllinfos();
        CClientSendMessage.SendGangPrayList();

        Button.SetDelegateToButton(this.BtnPray, delegate()
        {
            SendGangPray();
        });

        Helper.SetGameObjVisible(this.lblMyPrayInfo.gameObject, true);
        // Text 8236 is formatted with the fixed values 40 and 10, and Do_OnPray formats the same
        // label text again.
        this.lblMyPrayInfo.text = string.Format(CDataMgr.GetText(8236), 40, 10);
        
        mPrayed = Client.QueryDayCountByType(DayCountEnum.DAY_PRAY_COUNT) >= 1;
        if (mPrayed)
        {
            // When the player has already prayed, the light is shown at full scale and the tween
            // plays with no finish callback.
            LightAniUI.transform.localScale = new Vector3(300, 300, 0);
            LightAniUI.GetComponent<TweenScale>().callWhenFinished = string.Empty;
            LightAniUI.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            LightAniUI.SetActiveRecursively(false);
        }
    }

    void OnDisable()
    {
        // Must mirror OnEnable; otherwise each re-enable adds another handler to the singleton's
        // events, and they keep firing while the panel is hidden.
        Singleton<Client>.Instance.RefreshPrayList -= SetPrayInfos;
        Singleton<Client>.Instance.GangPraySuccess -= Do_OnPray;
    }

    void SetPrayInfos()
    {
        // Needs the player's member entry, the prayer list and the guild record; if any of them is
        // missing, the panel keeps its previous contents.
        if(Client.gangManager.Me == null || Client.gangManager.PrayList == null || Client.gangManager.CurGang == null)
            return;
        this.ClearAllinfos();
        if (Client.gangManager.HaveInitCurGangPrayList)
        {
            int num = 0;
            foreach (net_protocol.S2CPrayData data in Client.gangManager.PrayList.data)
            {
                Helper.SetGameObjVisible(lblPrayInfos[num].gameObject, true);
                lblPrayInfos[num].SetData(data.role_name, data.addTime);
                num++;
                // At most seven records are shown, so lblPrayInfos must hold seven rows, or as
                // many as the list has if that is fewer.
                if (num == 7)
                    break;
            }
        }

        this.Mycon.text = Client.gangManager.Me.gang_contribution.ToString();
        this.GangLevel.text = Client.gangManager.CurGang.gang_level.ToString();
    }

    void ClearAllinfos()
    {
        foreach (GangPrayInfoController info in lblPrayInfos)
        {
            Helper.SetGameObjVisible(info.gameObject, false);
        }
    }

    void Do_OnPray()
    {
        if(Client.gangManager.Me == null)
            return;

        // The tip text is the info label with its first seven characters cut off, formatted again
        // with 40 and 10.
        string tipTxt = string.Format(lblMyPrayInfo.text.Substring(7), 40, 10);
        TextTip.Add( "Prefab/UI/TextTip", this.BtnPray, tipTxt, Color.green, Vector3.zero);
        this.Mycon.text = Client.gangManager.Me.gang_contribution.ToString();
    }

    void SendGangPray()
    {
        // The daily count is read again at click time, so a prayer made since the panel opened
        // blocks a second request.
        mPrayed = Client.QueryDayCountByType(DayCountEnum.DAY_PRAY_COUNT) >= 1;

        if (!mPrayed)
        {
            ResetLight();
            CClientSendMessage.SendGangPray();
        }
        else
            Client.DoTishiCentre(0, CDataMgr.GetText(9044),1);
    }

    void ResetLight()
    {
        // Restarts the light from zero scale so the tween grows it again.
        LightAniUI.transform.localScale = new Vector3(0, 0, 0);
        LightAniUI.GetComponent<TweenScale>().enabled = true;
        LightAniUI.SetActiveRecursively(true);
    }
}
