/*
 * Draws cooldown progress by setting the material float _CullOff, also in edit mode. It starts at
 * 1 and Update sets 1 minus remaining over full, so 30 of 120 remaining gives 0.75; when no time
 * is left it sets 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SystemCDDisplay : MonoBehaviour {
    public UITexture texture;
    public int cd_group_type;

    void OnEnable() {
        if (texture == null) {
            texture = GetComponent<UITexture>();
        }
        SetProgress(1);
    }

    void SetProgress(float a) {
        texture.material.SetFloat("_CullOff", a);
    }

    void Update() {
        if (Client.SysCDGroup != null) {
            TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(cd_group_type);
            if (cd != null) {
                if (cd.NowML > 0) {
                    SetProgress(1 - (float)(cd.NowML / cd.GetFullML()));
                }
                else {
                    SetProgress(1);
                }
            }
        }
    }
}
