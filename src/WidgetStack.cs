/*
 * Shared registry of open widgets. RegistCloseButton adds and removes entries, and
 * PhoneButtonEvent treats the last entry as the top.
 */
using System.Collections.Generic;
using UnityEngine;

public class WidgetStack
{
	public static List<GameObject> mStack = new List<GameObject>();
}
