/*
 * When the cooldown of the configured type is currently forbidding use, a click opens the cooldown
 * tips panel for it; otherwise the click activates false_open.
 */
using UnityEngine;

public class OpenSystemCDTips : MonoBehaviour
{
    public GameObject false_open;
    public int type;
    public SystemCDTipsUI tips;

    void OnClick() {
        TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(type);
        if (cd != null) {
            if (cd.Forbid) {
                tips.gameObject.SetActiveRecursively(true);
                tips.SetData(type);
                return;
            }
        }

        if (!false_open.active) {
            false_open.SetActiveRecursively(true);
        }
    }
}
