/*
 * Binds a click callback to a game object by storing it in the object's DelegateButton component,
 * adding that component first if absent; a later call replaces the earlier callback.
 */
using UnityEngine;

public class Button {
    public delegate void OnClick();

    public static void SetDelegateToButton(GameObject button, OnClick clickFun)
    {

        if (button == null)
            return;

        DelegateButton buttonFun = button.GetComponent <DelegateButton>();

        if (buttonFun == null)
        {
            button.AddComponent<DelegateButton>().click = clickFun;
        }
        else
        {
            buttonFun.click = clickFun;
        }
    }

}
