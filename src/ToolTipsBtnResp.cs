/*
 * One action button in an item tooltip. SetData supplies the item, the order to run and the
 * control to hide, and must be called before any click. A click runs the order through
 * ItemOperator.UseOrder, hiding the control on success and disabling the button on failure.
 * BtnEnable and a tips buy success turn it back on, and a buy success also shows a green text tip
 * if the button had been disabled.
 */
using UnityEngine;

public class ToolTipsBtnResp : MonoBehaviour
{
	private CItemProto m_Item = null;
	private int m_nOrder;
	private GameObject m_Ctrl = null;
    // Use this for initialization
	void Start ()
	{
		Singleton<Client>.Instance.BtnEnable += OnBtnEnable;
        Singleton<Client>.Instance.TipsBtnBuySuccess += OnBuySuccess;
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.BtnEnable -= OnBtnEnable;
        Singleton<Client>.Instance.TipsBtnBuySuccess -= OnBuySuccess;
    }

	public void SetData(GameObject ctrl, CItemProto item, int order)
	{
		m_Ctrl = ctrl;
		m_Item = item;
		m_nOrder = order;
	}

    void OnClick()
    {
        // Order 7 on an upper-limit item first asks for confirmation, and runs only when the
        // Tooltips close handler is active.
        if (m_Item.GetFunction() == (int)ItemTableConst.Function.UPPER_LIMIT && m_nOrder == 7)
        {
            CloseExpectTouchThis ce = GameObject.Find("Tooltips").GetComponent<CloseExpectTouchThis>();
            if (ce != null && ce.gameObject.activeSelf)
            {
                // The close handler stays off while the box is open, and both answers turn it back
                // on before hiding the control.
                ce.enabled = false;
                MessageBox mb = new MessageBox();
                string str = string.Format(Client.GetText(3107), (m_Item as CItem).GetColorName());
                mb.Show(str,gameObject,
                    delegate()
                    {
                        ce.enabled = true;
                        ItemOperator.UseOrder(m_Item, m_nOrder);
                        m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                    },
                    delegate()
                    {
                        ce.enabled = true;
                        m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                    });
            }
        }
        else if (ItemOperator.UseOrder(m_Item, m_nOrder))
        {
            m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            gameObject.GetComponent<UIImageButton>().enable = false;
        }
    }

	void OnBtnEnable()
	{
		UIImageButton btn = gameObject.GetComponent<UIImageButton>();
		btn.enable = true;
	}

    void OnBuySuccess()
    {
        UIImageButton btn = gameObject.GetComponent<UIImageButton>();
        if (!btn.enable)
        {
            TextTip.Add("Prefab/UI/TextTip", btn.gameObject, CDataMgr.GetText(EClientText.E_CT_3046), Color.green, Vector3.zero);
        }
        btn.enable = true;
    }
}
