/*
 * Forwards the object's OnClick message to the click callback, if one is set.
 */
using UnityEngine;

public class DelegateButton : MonoBehaviour
{
    public Button.OnClick click;

    void OnClick()
    {
        if (click != null)
        {
            click();
        }
    }
}
