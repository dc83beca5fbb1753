/*
 * Shows the client's gift text when started. On close, clears the client's ShowGiftInfo flag and
 * destroys the panel.
 */
using System;
using UnityEngine;

public class GiftInfoCtrl : MonoBehaviour
{
    public UILabel info;
    void Start(){
        info.text = Singleton<Client>.Instance.giftInfo;
    }
    void OnDestroySelf()
    {
		Singleton<Client>.Instance.ShowGiftInfo = false;
        UnityEngine.Object.Destroy(gameObject);
    }
}
