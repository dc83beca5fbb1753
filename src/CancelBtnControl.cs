/*
 * On click, asks the assigned CultivateUI object to run OnChangeToCultimate; no error is raised if
 * nothing receives it.
 */
using UnityEngine;

public class CancelBtnControl : MonoBehaviour {
    public GameObject CultivateUI;

	void OnClick()
    {
        if (CultivateUI != null)
            CultivateUI.SendMessage("OnChangeToCultimate", SendMessageOptions.DontRequireReceiver);   
    }

}
