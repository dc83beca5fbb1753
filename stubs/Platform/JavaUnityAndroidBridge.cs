// Stand-in for the platform SDK's Java bridge "UnityAndroidBridge" (reached through AndroidJavaObject): it answers each call through the game's callback object by SendMessage, as an SDK does; no SDK account signs in and no purchase is paid.
using UnityEngine;

/// <summary>
/// The calls that PlatformState makes (each with its values as one String[]), answered to the
/// object named by unity2SdkSetMessageObjName (PlatformSdkMessageController's object).
/// </summary>
public class JavaUnityAndroidBridge
{
    static JavaUnityAndroidBridge sShared;

    string mMessageObjName = string.Empty;

    public static JavaUnityAndroidBridge sharedInstance()
    {
        if (sShared == null) sShared = new JavaUnityAndroidBridge();
        return sShared;
    }

    void Answer(string method, string message)
    {
        GameObject o = GameObject.Find(mMessageObjName);
        if (o != null) o.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
    }

    public void unity2SdkSetMessageObjName(string[] values)
    {
        mMessageObjName = values[0];
    }

    public void unity2SdkInit(string[] values)
    {
        Answer("onSdkInitFinish", string.Empty);
    }

    /// <summary>No SDK account here: the SDK's login page is closed without signing in.</summary>
    public void unity2SdkLogin(string[] values)
    {
        Answer("onCancelLogin", string.Empty);
    }

    public void unity2SdkLogout(string[] values)
    {
        Answer("OnSdk2UnityLogout", string.Empty);
    }

    /// <summary>A purchase is never paid here: the SDK answers that the payment failed.</summary>
    public void unity2SdkBuy(string[] values)
    {
        Answer("onPaymentFailed", "cancelled");
    }

    /// <summary>The SDK's own account page deletes (unregisters) the signed-in account; the SDK then tells the game.</summary>
    public void Unregister()
    {
        Answer("OnSdk2UnityUnregister", string.Empty);
    }
}
