/*
 * Two-state check box: a click forwards a named message to the receiver object, and SetEnable
 * shows exactly one of its two sprites.
 */
using UnityEngine;

public class PveRankCheckBox : MonoBehaviour
{
    public UISprite normalSprite;
    public UISprite checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnBtnClieck";

    private void OnClick()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void SetEnable(bool state)
    {
        normalSprite.gameObject.SetActiveRecursively(false);
        checkSprite.gameObject.SetActiveRecursively(false);

        // The mapping is inverted: false shows checkSprite and true shows normalSprite.
        if(state == false)
        {
            checkSprite.gameObject.SetActiveRecursively(true);
        }
        else
        {
            normalSprite.gameObject.SetActiveRecursively(true);
        }
    }
}
