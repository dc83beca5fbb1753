/*
 * Unload button bound to a slot. Clicking requests removal of that slot's item by group and index,
 * and does nothing while unbound.
 */
using System;
using net_protocol;
using UnityEngine;

public class AngelBlessUnload : MonoBehaviour
{
	private AngelBlessItemCell m_item;

	public void SetItem(AngelBlessItemCell item)
	{
		this.m_item = item;
	}

	private void OnClick()
	{
		if (this.m_item != null)
		{
			CClientSendMessage.SendRequestOffLoad(this.m_item.Group, this.m_item.Index);
		}
	}
}
