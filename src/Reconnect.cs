/*
 * A reconnect button that loads the LoginUI scene in the login state, and hides its object if
 * Client raises Logout while it is enabled.
 */
using UnityEngine;

public class Reconnect : MonoBehaviour
{
    public UIImageButton btnReconect;

    void OnEnable()
    {
        //断线重连
        Singleton<Client>.Instance.Logout += CloseSelf;
    }

    void OnClick()
    {
        //屏蔽按钮，防止重复点击
        btnReconect.enable = false;

        // The hall state loads LoginUI synchronously; every other state loads it asynchronously.
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Hall)
        {
            Singleton<Client>.Instance.LoadLevel("LoginUI", EClientState.E_CS_Login);
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.Logout -= CloseSelf;
    }

    private void CloseSelf()
    {
        gameObject.SetActiveRecursively(false);
    }

}
