/*
 * Escape clicks the topmost registered widget by sending it "OnClick". Loading a level clears the
 * registry, because widgets from the old scene are gone.
 */
using UnityEngine;

/// <summary>
/// 为竖屏模式添加关闭按钮。
/// </summary>
public class PhoneButtonEvent : MonoBehaviour
{
	void Update()
	{
		// The last element of WidgetStack.mStack counts as the top, since RegistCloseButton
		// appends on enable.
		if(Input.GetKeyDown(KeyCode.Escape) && WidgetStack.mStack.Count > 0)
		{
			GameObject go = WidgetStack.mStack[WidgetStack.mStack.Count-1];
			go.SendMessage("OnClick");
		}
	}

    void OnLevelWasLoaded()
    {
        WidgetStack.mStack.Clear();
    }
}
