/*
 * Drives the auto-ride toggle button. It hides itself when VIP state disallows auto-ride.
 * Otherwise each click flips a toggle that sends one of two configured messages to a target
 * object, and while the toggle is on the ten-times button is disabled. The client's AutoBtnOpen
 * event later enables or disables both buttons together and resets this button's label.
 */
using UnityEngine;

public class AutoRideClick : MonoBehaviour
{
    public UIImageButton m_AutoRideBtn;
    public UIImageButton m_AutoRideTenBtn;

    //点击状态
    private bool isClick = false;

    public GameObject target;
    public string functionName1;
    public string functionName2;

    void Awake()
    {
        // The handler is added in Awake and removed only in OnDestroy, so it stays attached while
        // the object is inactive; AutoBtnState then ignores the event.
        Singleton<Client>.Instance.AutoBtnOpen += AutoBtnState;
    }

    // Use this for initialization
    void OnEnable()
    {
        if (!Client.VipMgr.Vip.CanAutoRide)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            UILabel lbl = m_AutoRideBtn.GetComponentInChildren<UILabel>();
            lbl.text = CDataMgr.GetText(EClientText.E_CT_3070);
        } 
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AutoBtnOpen -= AutoBtnState;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // Toggling back off only sends functionName2. The label and the ten-times button are left
        // for AutoBtnState to restore.
        isClick = !isClick;
        UILabel lbl = m_AutoRideBtn.GetComponentInChildren<UILabel>();
        if (isClick)
        {
            m_AutoRideTenBtn.enable = false;
            lbl.text = CDataMgr.GetText(EClientText.E_CT_3071);
            Send(functionName1);
        }
        else
        {
            Send(functionName2);
        }
    }

    void Send(string functionName)
    {
        // Sends nothing when the component is disabled, the object is inactive or the name is
        // empty. A missing target falls back to this object, and no receiver is required.
        if (enabled && gameObject.active && !string.IsNullOrEmpty(functionName))
        {
            if (target == null)
            {
                target = gameObject;
            }
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    void AutoBtnState(bool isOpen)
    {
        if (!gameObject.active)
        {
            return;
        }

        m_AutoRideBtn.enable = isOpen;
        m_AutoRideTenBtn.enable = isOpen;
        UILabel lbl = m_AutoRideBtn.GetComponentInChildren<UILabel>();
        lbl.text = CDataMgr.GetText(EClientText.E_CT_3070);
    }
}
