/*
 * On click, asks the parent object to run StrEquipOK, and a missing receiver is ignored.
 */
using UnityEngine;

public class StrEquipOKResp : MonoBehaviour {
    void OnClick() {
        gameObject.transform.parent.SendMessage("StrEquipOK", SendMessageOptions.DontRequireReceiver);
    }
}
