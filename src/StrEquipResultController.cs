/*
 * Shows the chosen equipment item and runs the strengthen action for it. OnChooseEquip sets the
 * item from a message. StrEquipOK, sent by the OK button's click through its parent, checks the
 * equipment-strengthen cooldown, the item's eligibility and the money needed, then sends the
 * request, or offers a coin-paid unfreeze while the cooldown forbids use. Update shows the time
 * left and the button text every frame. An ItemDataChanged event for the chosen item refreshes the
 * display and plays a sound with a tip.
 */
using System;
using UnityEngine;

public class StrEquipResultController : MonoBehaviour
{
    public UITexture result_icon;
    public UILabel result_name;
    public UILabel result_attr;
    public UILabel remain_ml;
    public UIButtonText btn;

    private CItem m_Item = null;

    /// <summary>
    /// Set through StrEquipPageMain.SetAudioData.
    /// </summary>
    public AudioClip item_data_changed;

    void OnEnable() {
        Client.Instance.ItemDataChanged += OnItemDataChanged;
    }

    void OnDisable() {
        Client.Instance.ItemDataChanged -= OnItemDataChanged;
    }

    /// <summary>
    /// Seconds are rounded up and shown as minutes and seconds, in red while forbidden. When no
    /// time is left the text is cleared and the button label reset to white. The button text
    /// changes only while the button is active.
    /// </summary>
    void Update() {
        TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str);
        if (cd != null) {
            if (cd.NowML > 0) {
                int second = (int)(Math.Ceiling(cd.NowML));
                remain_ml.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), second / 60, second % 60);
                remain_ml.color = cd.Forbid ? Color.red : Color.white;
            }
            else {
                remain_ml.text = string.Empty;
                btn.lable.color = Color.white;
            }

            if (btn.gameObject.active) {
                if (!cd.Forbid) {
                    btn.SetText(CDataMgr.GetText(EClientText.E_CT_300));
                }
                else {
                    btn.SetText(CDataMgr.GetText(EClientText.E_CT_303));
                }
            }
        }
    }

    public void Clear() {
        m_Item = null;
        result_icon.material = TextureMgr.Instance.GetMaterial(ItemCellImageData.m_sClear, result_icon);
        result_name.text = string.Empty;
        result_attr.text = string.Empty;
    }

    /// <summary>
    /// A null item clears m_Item but leaves the previous icon and text on screen.
    /// </summary>
    void Set(CItem item) {
        m_Item = item;

        if (m_Item != null) {
            result_icon.material = TextureMgr.Instance.GetMaterial(m_Item.GetIcon(), result_icon);
            result_name.color = m_Item.GetQuatityColor();
            result_name.text = m_Item.GetName();

            result_attr.text = m_Item.GetStrEquipUIAttrbute();
        }
    }

    /// <summary>
    /// Any user_data that is not a CItem becomes null.
    /// </summary>
    void OnChooseEquip(object user_data) {
        CItem item = user_data as CItem;

        Set(item);
    }

    /// <summary>
    /// Does nothing with no item or no cooldown. With the cooldown open, the item must be
    /// strengthenable and the role must have enough money for the next level; otherwise a message
    /// is shown.
    /// </summary>
    void StrEquipOK() {
        if (m_Item != null) {
            TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str);
            if (cd != null) {
                if (!cd.Forbid) {
                    if (!m_Item.CanStrEquip()) {
                        Client.ShowSystemText(EClientText.E_CT_305);

                        return;
                    }
                    if (m_Item.Mutable.GetNextStrMoney(m_Item.Const.GetPartID()) > Client.ClientRole.money) {
                        Client.ShowSystemText(EClientText.E_CT_1102);
                        return;
                    }

                    CClientSendMessage.SendStrEquip(m_Item.m_lItemID);
                }
                else {
                    MessageBox box = new MessageBox();
                    // Same pricing as for skills: 126 s remaining gives 3 minutes ×
                    // ResetEquipmentCDCoefficient coin, checked again on confirm.
                    int minite = (int)(Math.Ceiling(cd.NowML) / 60.0);
                    minite += 1;
                    box.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), minite * ClientValueConfig.ResetEquipmentCDCoefficient),
                        this.gameObject, delegate() {
                            if (Client.ClientRole.coin >= minite * ClientValueConfig.ResetEquipmentCDCoefficient) {
                                CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.equip_str, 0);
                            }
                            else {
                                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
                            }
                        }, null);
                }
            }
        }
    }

    void OnItemDataChanged(CItem item) {
        if (m_Item != null) {
            // The changed item is matched to the chosen one by item ID, not by reference.
            if (item.m_lItemID == m_Item.m_lItemID) {
                Set(item);
                NGUITools.PlaySound(item_data_changed ,Helper.GetMusicEffectVal());
                TextTip.Add("Prefab/UI/TextTip", btn.gameObject, CDataMgr.GetText(EClientText.E_CT_311), Color.green, new Vector3(0, 20, 0));
            }
        }
    }
}
