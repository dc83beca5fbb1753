// Stand-in for the platform SDK's Java bridge "UnityAndroidBridge" (reached through AndroidJavaObject): it answers each call through the game's callback object by SendMessage, as an SDK does; its sign-in is this phone's SDK account, and no purchase is paid.
using System;
using UnityEngine;

/// <summary>
/// The calls that PlatformState makes (each with its values as one String[]), answered to the
/// object named by unity2SdkSetMessageObjName (PlatformSdkMessageController's object), else to
/// the one named by unity2SdkSetKakaoMessageObjName.
/// </summary>
public class JavaUnityAndroidBridge
{
    const string SdkVersion = "1.0";

    static JavaUnityAndroidBridge sShared;

    string mMessageObjName = string.Empty;
    string mKakaoMessageObjName = string.Empty;
    // The SDK account signed in on this phone (null: none).
    string mUser;

    public static JavaUnityAndroidBridge sharedInstance()
    {
        if (sShared == null) sShared = new JavaUnityAndroidBridge();
        return sShared;
    }

    void Answer(string method, string message)
    {
        GameObject o = GameObject.Find(mMessageObjName);
        if (o == null) o = GameObject.Find(mKakaoMessageObjName);
        if (o != null) o.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
    }

    public void unity2SdkSetMessageObjName(string[] values)
    {
        mMessageObjName = values[0];
    }

    public void unity2SdkSetKakaoMessageObjName(string[] values)
    {
        mKakaoMessageObjName = values[0];
    }

    public void unity2SdkInit(string[] values)
    {
        Answer("onSdkInitFinish", string.Empty);
    }

    /// <summary>
    /// Signs in this phone's SDK account ("user=token=SDK version"); the token is new each time.
    /// The SDK's own server that would check the token is not here.
    /// </summary>
    public void unity2SdkLogin(string[] values)
    {
        mUser = "sdk-" + SystemInfo.deviceUniqueIdentifier;
        Answer("onLoginFinish", mUser + "=" + Guid.NewGuid().ToString("N") + "=" + SdkVersion);
    }

    /// <summary>The SDK's user center, where the player signs in to an SDK account: here this phone's account signs in again.</summary>
    public void unity2SdkUserCenter(string[] values)
    {
        unity2SdkLogin(values);
    }

    /// <summary>Registers the SDK account named by the player (name, password) and signs it in. The SDK's own account server is not here.</summary>
    public void unity2SdkRegister(string[] values)
    {
        mUser = values[0];
        Answer("onLoginFinish", mUser + "=" + Guid.NewGuid().ToString("N") + "=" + SdkVersion);
    }

    /// <summary>The server the player chose, the role created and the world entered: reported to the SDK's platform, which is not here.</summary>
    public void unity2SdkInitServer(string[] values)
    {
    }

    public void unity2SdkCreateRole(string[] values)
    {
    }

    public void unity2SdkEnterGame(string[] values)
    {
    }

    public void unity2SdkLogout(string[] values)
    {
        mUser = null;
        Answer("OnSdk2UnityLogout", string.Empty);
    }

    /// <summary>A purchase is never paid here: the SDK answers that the payment failed.</summary>
    public void unity2SdkBuy(string[] values)
    {
        Answer("onPaymentFailed", "cancelled");
    }

    /// <summary>Deletes (unregisters) the signed-in SDK account and tells the game; without one signed in, the SDK answers an error.</summary>
    public void unity2SdkUnregister(string[] values)
    {
        if (mUser == null)
        {
            Answer("OnSdk2UnityUnregisterError", "{\"status\":-1}");
            return;
        }
        mUser = null;
        Answer("OnSdk2UnityUnregister", string.Empty);
    }

    /// <summary>This SDK has no forum address to give: the game then asks it to open its own forum.</summary>
    public string unity2SdkGetBBSURL(string[] values)
    {
        return string.Empty;
    }

    /// <summary>The SDK's own forum page would open over the game; this SDK has none.</summary>
    public void unity2SdkEnterBBS(string[] values)
    {
        Debug.Log("SDK: no forum page here");
    }
}
