using UnityEngine;

/// <summary>
/// Confirmation tip that reports the OK press to the caller through the stored callback.
/// </summary>
public class PVPZSZZTipController : MonoBehaviour
{
    public delegate void CallBackHandle(int type);

    CallBackHandle mCallBack = null;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DisPlay(CallBackHandle handle)
    {
        mCallBack = handle;
    }

    void OnOkBtn()
    {
        //关闭界面
        if (mCallBack != null)
        {
            // The callback receives 1 for the OK button.
            mCallBack(1);
        }
    }

    public void DestroyAll()
    {
        Destroy(gameObject);
    }
}
