/*
 * Button for entering the ZSZZ PVP mode. It shows NormalSprite while the ZSZZ activity is running
 * or in progress and CheckSprite otherwise. A click sends the enter request only while
 * NormalSprite is active, so the visible sprite also acts as the enabled flag.
 */
using UnityEngine;

public class PVPOpenZSZZ : MonoBehaviour
{
    public GameObject TargetUI;
    public GameObject NormalSprite;
    public GameObject CheckSprite;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnEnable()
    {
        if (Client.ActivityMgr.HasRunActivity((int)ActivityType.PvpZSZZ) || Client.ActivityMgr.PvpZSZZBeDoing)
        {
            SetEnable(true);
        }
        else
        {
            SetEnable(false);
        }

    }


    void OnClick()
    {
        if (NormalSprite.active == true)
        {
            CClientSendMessage.SendPvpEnterZSZZ();
        }
    }

    public void SetEnable(bool bEnable)
    {
        // Both sprites are hidden first, so exactly one of them is active after the call.
        NormalSprite.SetActiveRecursively(false);
        CheckSprite.SetActiveRecursively(false);

        if (bEnable)
        {
            NormalSprite.SetActiveRecursively(bEnable);
        }
        else
        {
            CheckSprite.SetActiveRecursively(!bEnable);
        }
    }
}
