/*
 * Shows the client role's name in a label, wrapped by the label's font, and refreshes it on enable
 * and on each enter response.
 */
using UnityEngine;

public class RoleNameLableSetting : MonoBehaviour {
    public UILabel lable;

    void OnEnable() {
        if (lable == null) {
            lable = GetComponent<UILabel>();
        }
        
        Singleton<Client>.Instance.EnterResp += OnEnterResp;

        // Runs once now, so the name appears even if no enter response follows.
        OnEnterResp();

    }

    void OnEnterResp()
    {
        SetName();
    }

    void SetName() {
        if (lable != null && Client.ClientRole != null ) {
            lable.text = lable.font.WrapText(Client.ClientRole.name, 5f, false, true);
        }
    }

    void OnDisable() {

        Singleton<Client>.Instance.EnterResp -= OnEnterResp;
    }

}
