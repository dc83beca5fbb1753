/*
 * Shows one equipment slot and keeps its item in the radio button's user_data, which GetItem reads
 * back. An item with no Mutable data leaves the visuals unchanged but is still stored.
 */
using UnityEngine;

public class StrEquipSlotController : MonoBehaviour
{
    public UITexture icon;
    public UILabel equip_name;
    public UILabel equip_level;
    public UIRadioButton radio;

    public void SetItem(CItem item) {
        if (item != null) {
            if (item.Mutable != null) {
                icon.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), icon);
                equip_name.color = item.GetQuatityColor();
                equip_name.text = item.GetName();
                equip_level.text = item.Mutable.GetStrLevelString();
            }
        }
        else {
            icon.material = TextureMgr.Instance.GetMaterial(ItemCellImageData.m_sClear, icon);
            equip_name.text = string.Empty;
            equip_level.text = string.Empty;
        }

        radio.user_data = item;
    }

    public CItem GetItem() {
        return radio.user_data as CItem;
    }
}
