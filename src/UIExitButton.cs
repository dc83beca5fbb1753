/*
 * Disables itself on the first click so the scene's exit handler runs once.
 */
using UnityEngine;

public class UIExitButton : MonoBehaviour
{
    void OnClick()
    {
        if (enabled)
        {
            enabled = false;
            if (SceneControl.mSelf != null)
            {
                SceneControl.mSelf.OnExitScene();
            }
        }
    }
}
