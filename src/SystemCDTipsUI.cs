/*
 * A cooldown tips panel. SetData looks up the cooldown by type, moves move_object to
 * cdPostions[type], where the type is an index into that array, and keeps the type for OnUnfreeze.
 * An unknown type leaves group_type at -1, so unfreezing does nothing and Update stays idle.
 * Update shows the minutes and seconds left and sends Hide once the time is up.
 */
using UnityEngine;
using System;

public class SystemCDTipsUI : MonoBehaviour {
    public Vector3[] cdPostions;
    public GameObject move_object;

    private TimeWaterCup cdData;
    private int group_type = -1;

    public UILabel time_text;

    public void SetData(int type) {
        cdData = Client.SysCDGroup.GetWaterCup(type);
        if (cdData == null) {
            group_type = -1;
            return;
        }
        group_type = type;
        move_object.transform.localPosition = cdPostions[type];
    }

    void Close() {
        gameObject.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
    }

    void OnUnfreeze() {
        if (group_type != -1) {
            CClientSendMessage.SendUnfreezeSysCD(group_type, 0);
        }
    }

    void Update() {
        if (cdData != null) {
            if (cdData.NowML > 0) {
                int second = (int)(Math.Ceiling(cdData.NowML));
                time_text.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), second / 60, second % 60);
            }
            else {
                Close();
            }
        }
    }
}
