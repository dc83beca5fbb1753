/*
 * A gang battle support row with labels and a normal/check sprite pair. OnSendSupportBtn runs the
 * handler from InitSupportData and then switches to the check sprite, so later clicks do nothing.
 * It listens to the battle support event for its whole lifetime, from Awake to OnDestroy.
 */
using UnityEngine;
using net_protocol;

public class GangSupport : MonoBehaviour
{
    public UISprite normalSprite;
    public UISprite CheckSprite;
    public UILabel colonel;
    public UILabel gangName;
    public UILabel level;
    public UILabel support;

    public delegate void OnClickHandle();
    OnClickHandle mHandle;

    public void InitSupportData(OnClickHandle handle)
    {
        mHandle = handle;
    }

    void Hide()
    {
        // Destroying the object also runs OnDestroy, which unsubscribes the event handler.
        GameObject.Destroy(gameObject);
    }

    void Awake()
    {
        Singleton<Client>.Instance.GangBattleSupport += new Client.OnGangBattleSupport(GangBattleSupport);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangBattleSupport -= new Client.OnGangBattleSupport(GangBattleSupport);
    }

    void GangBattleSupport(PBGangBattleTerritorySupport data)
    {
        if (data == null)
            return;
    }

    void OnSendSupportBtn()
    {
        if (mHandle != null && normalSprite.gameObject.active)
        {
            mHandle();
            SetEnable(false);
        }
    }

    public void SetEnable(bool bEnable)
    {
        normalSprite.gameObject.SetActiveRecursively(false);
        CheckSprite.gameObject.SetActiveRecursively(false);
        if(bEnable)
        {
            normalSprite.gameObject.SetActiveRecursively(true);
        }
        else
        {
            CheckSprite.gameObject.SetActiveRecursively(true);
        }
    }
}
