using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 为竖屏模式添加关闭按钮。
/// </summary>
public class RegistCloseButton : MonoBehaviour
{
	void OnEnable()
	{
		// Registers this object as the current top widget for the Escape handling in
		// PhoneButtonEvent.
		WidgetStack.mStack.Add(gameObject);
	}
	
	void OnDisable()
	{
		WidgetStack.mStack.Remove(gameObject);
	}
}
