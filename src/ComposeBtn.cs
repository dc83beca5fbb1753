/*
 * On click, sends an OnCompose message to the parent object, but only when that parent carries a
 * ComposePageControl; a missing receiver is tolerated.
 */
using UnityEngine;

public class ComposeBtn : MonoBehaviour
{

    void OnClick()
    {
        GameObject rootObj = transform.parent.gameObject;
        ComposePageControl composePageController = rootObj.GetComponent<ComposePageControl>();
        if (composePageController != null)
        {
            composePageController.SendMessage("OnCompose", SendMessageOptions.DontRequireReceiver);
        }
    }
}
