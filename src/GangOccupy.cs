/*
 * A territory row with gang name, profit and city labels and an award button that shows a normal
 * sprite until claimed, then a check sprite. InitOccupyData fills the row and keeps the claim
 * handler. OnAwardBtn runs the handler and marks the row pending, and the award-success event,
 * subscribed while enabled, then switches the row to claimed and shows tip 7087.
 */
using UnityEngine;
using net_protocol;

public class GangOccupy : MonoBehaviour
{
    public UILabel gangname;
    public UILabel Profit;
    public UILabel cityname;
    public UISprite NormalSpr;
    public UISprite CheckSpr;

    public delegate void OnClickHandle();
    OnClickHandle mClickHandle;
    bool mAwardPending;

    void OnEnable()
    {
        Singleton<Client>.Instance.GangTerritoryGetAward += new Client.OnGangTerritoryGetAward(OnGangTerritoryGetAward);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangTerritoryGetAward -= new Client.OnGangTerritoryGetAward(OnGangTerritoryGetAward);
    }

    void Update()
    {

    }

    public void InitOccupyData(bool bEnable, string  GnameStr, string profitStr, string  cityNameStr, OnClickHandle handle)
    {
        gangname.text = GnameStr;
        Profit.text = profitStr;
        cityname.text = cityNameStr;
        mClickHandle = handle;
        SetEnable(bEnable);
    }
    /// <summary>
    /// Any territory award success reaches every enabled row, but only the row whose claim was
    /// sent switches to the claimed sprite.
    /// </summary>
    void OnGangTerritoryGetAward()
    {
        if (!mAwardPending)
            return;
        mAwardPending = false;
        SetEnable(false);
        Client.DoTishiCentre(0, CDataMgr.GetText(7087), 1);
    }
    void OnAwardBtn()
    {
        // Clicks count only while the unclaimed sprite shows and a handler is set.
        if (NormalSpr.gameObject.active && mClickHandle != null)
        {
            mAwardPending = true;
            mClickHandle();
        }
    }
    void Hide()
    {
        if (gameObject.active)
            gameObject.SetActiveRecursively(false);
    }

    void SetEnable(bool bActive)
    {
        // Both sprites are switched off first, so exactly one ends up visible.
        NormalSpr.gameObject.SetActiveRecursively(false);
        CheckSpr.gameObject.SetActiveRecursively(false);
        if (bActive)
        {
            NormalSpr.gameObject.SetActiveRecursively(true);
        }
        else
        {
            CheckSpr.gameObject.SetActiveRecursively(true);
        }
    }
}
