/*
 * Represents one city marker on the map. The owner sets STGangCity, then InitData stores a click
 * callback, reads the city's state from Client.GangCityMgr, activates the object and switches the
 * labels for that state. An occupied city shows the owning gang's name on its background; every
 * other state hides those and shows bid_Time_Dec with the city's own description or a state text.
 * A click passes the city and the state read at InitData time to the callback.
 */
using UnityEngine;
using net_protocol;
public class GangCity : MonoBehaviour
{
    public UISprite gang_name_bg;
    public UILabel gang_name;
    public UILabel city_name;
    public UILabel bid_Time_Dec;

    private int mCurTime = 0;
    //当前城市处于状态
    private St_GangCity mGangCity;
    private GangCityState mCityState;

    public delegate void OnClickHandle(St_GangCity city , GangCityState state);
    private OnClickHandle mClickHandle;
    public int CurTime
    {
        get { return mCurTime; }
        set { mCurTime = value;}
    }
    public St_GangCity STGangCity
    {
        get { return mGangCity; }
        set { mGangCity = value; }
    }
    //显示帮派信息
    public void InitData(OnClickHandle handle)
    {
        mClickHandle = handle;
        // STGangCity must be set before this call, because the state lookup reads its cityId.
        mCityState = Client.GangCityMgr.GetCityState(mGangCity.cityId);
        if (!this.gameObject.active)
        {
            this.gameObject.SetActiveRecursively(true);
        }
        SwitchGangCityUI();
    }

    private void SwitchGangCityUI()
    {
        // A state with no case leaves bid_Time_Dec's text unchanged, but the check below still
        // shows it.
        switch (mCityState)
        {
            case GangCityState.TERRITORY_STATE_LOCK:
                {
                    bid_Time_Dec.text = STGangCity.bidTimeDec;
                    break;
                }
            case GangCityState.TERRITORY_STATE_OCCUPIED:
                {
                    bid_Time_Dec.gameObject.SetActiveRecursively(false);
                    gang_name.gameObject.SetActiveRecursively(true);
                    gang_name_bg.gameObject.SetActiveRecursively(true);                    
                    gang_name.text = Client.GangCityMgr.GetCityGangName(mGangCity.cityId);
                    break;
                }
            case GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING:
                {
                    bid_Time_Dec.text = CDataMgr.GetText(9045);

                    break;
                }
            case GangCityState.TERRITORY_STATE_READY_FOR_BATTLE:
                {
                    bid_Time_Dec.text = CDataMgr.GetText(7065);
                    break;
                }
            case GangCityState.TERRITORY_STATE_BATTLE:
                {
                    bid_Time_Dec.text = CDataMgr.GetText(4109);
                    break;
                }            
        }
        // This runs after the switch so that only the occupied state keeps the gang name visible.
        if (mCityState != GangCityState.TERRITORY_STATE_OCCUPIED)
        {
            gang_name.gameObject.SetActiveRecursively(false);
            gang_name_bg.gameObject.SetActiveRecursively(false);
            bid_Time_Dec.gameObject.SetActiveRecursively(true);
        }
    }
    void OnClick()
    {
        if (mClickHandle != null)
        {
            // The state passed is the one cached by InitData, not read again on click.
            mClickHandle.Invoke(mGangCity ,mCityState);
        }
    }
}
