/*
 * Shows this object only when GameDefine.URL_ChargeActivity is set, and keeps Circle hidden on
 * both enable and disable.
 */
using UnityEngine;

public class chargeAward : MonoBehaviour {

    public GameObject Circle;

    private WebViewObject mWebView;

    void OnEnable()
    {
        bool isActive = !string.IsNullOrEmpty(GameDefine.URL_ChargeActivity);

        Helper.SetGameObjVisible(Circle, false);
        Helper.SetGameObjVisible(this.gameObject, isActive);
    }

    void OnClick()
    {
    }

    void OnDisable()
    {
        Helper.SetGameObjVisible(Circle, false);
    }

    void Update()
    {
        // The Android back key arrives as KeyCode.Escape and closes a held web view.
        if (Application.platform == RuntimePlatform.Android && mWebView != null && Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(mWebView);
            mWebView = null;
        }
    }
}
