/*
 * Drives one slot button on the angel main panel. It holds the item shown for a slot index. On
 * click, it sends a sell request for a quality-1 item or a collect request for any other quality.
 * Before collecting, it shows a system text and stops when the angel bag exists and has no free
 * slot. Init must run before SetItem or ShowSellEffect, because both use the child animation and
 * label that Init looks up.
 */
using UnityEngine;

/// <summary>
/// AngelMain界面内的神力按钮按钮处理。
/// </summary>
public class AngelMainShenLiBtn : MonoBehaviour
{
    [SerializeField]
    private int mIndex;

    //品质
    public int Quality;


    private CItemData m_Item;

    private UISpriteAnimation_Ex m_anim;

    private UILabel m_LableName;

    public UISpriteAnimation_Ex GetSpriteAnimation()
    {
        return m_anim;
    }

    /// <summary>
    /// 神力背包索引
    /// </summary>
    public int Index
    {
        get
        {
            return mIndex;
        }
        set
        {
            mIndex = value;
        }
    }

    public CItemData GetItem()
    {
        return m_Item;
    }
    public void SetItem(CItemData item)
    {
        m_Item = item;

        // A null item clears the animation but keeps the previous label text and Quality.
        if (item == null)
        {
            m_anim.Clear();
        }
        else
        {
            m_LableName.text = item.GetName();
            m_LableName.color = item.GetQuatityColor();
        }
        if (item != null)
        {
            Quality = item.GetQuality();
        }
    }

    public void Init()
    {
        // The children are looked up only once, guarded by m_anim.
        if (m_anim == null)
        {
            m_anim = GetComponentInChildren<UISpriteAnimation_Ex>();
            m_LableName = GetComponentInChildren<UILabel>();
        }
        m_LableName.gameObject.SetActiveRecursively(false);
    }

    public void ShowSellEffect()
    {
        m_LableName.gameObject.SetActiveRecursively(true);
        m_LableName.gameObject.transform.localPosition = this.gameObject.transform.localPosition;
    }

    private void OnClick()
    {
        // Quality is written both by SetItem and by AngelMainUI.Refresh, so a quality-2 slot takes
        // the collect branch.
        if (Quality == 1)
        {
            CClientSendMessage.SendRequestPowerSell(this.mIndex);
        }
        else
        {
            CContainer container = Client.Inventory.GetAngleBag();
            if (container != null && container.GetFreeCount() == 0)
            {
                Client.ShowSystemText(EClientText.E_CT_5207);
                return;
            }
            CClientSendMessage.SendRequestPowerCollect(mIndex);
        }
    }
}
