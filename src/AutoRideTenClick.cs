/*
 * Drives the auto-ride-ten button. It hides the button when VIP state disallows it, and otherwise
 * labels it with the configured count. A click disables both auto-ride buttons and sends
 * functionName to the target. They stay disabled until the client's AutoBtnOpen event enables them
 * again.
 */
using UnityEngine;

public class AutoRideTenClick : MonoBehaviour
{
    public UIImageButton m_AutoRideBtn;
    public UIImageButton m_AutoRideTenBtn;

    public GameObject target;
    public string functionName;

    void Awake()
    {
        Singleton<Client>.Instance.AutoBtnOpen += AutoBtnState;
    }

    // Use this for initialization
    void OnEnable()
    {
        if (!Client.VipMgr.Vip.CanAutoRideTen)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            UILabel lbl = m_AutoRideTenBtn.GetComponentInChildren<UILabel>();
            // The E_CT_3072 text is a format string whose {0} receives
            // CPlayerConfig.StoreHouseAutoRideNum.
            lbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3072), CPlayerConfig.StoreHouseAutoRideNum);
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
        m_AutoRideTenBtn.enable = false; 
        m_AutoRideBtn.enable = false;
        Send();
    }

    void Send()
    {
        // Sends nothing when the component is disabled, the object is inactive or no name is set.
        // A missing target falls back to this object.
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
    }
}
