/*
 * Grows a UIPageController one page at a time by rebuilding its pages and pageBtns arrays with the
 * new item appended. The overload with a turn button delegates to AddOnePage2. AddOnePage2 adds
 * the page first and then a button with the same index. As long as both arrays grow only through
 * these methods, pages[i] and pageBtns[i] stay paired.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds a page (and optionally its turn button) to a UIPageController: the page goes pageSize to
/// the right of the last one, every page's UIDragXPage learns the new page count, and the turn
/// button turns the pager to its page.
/// </summary>
public static class UIAddPage
{
	public static GameObject AddOnePage(UIPageController pc, GameObject pagePrefab, int pageSize)
	{
		// The index is the page count before adding. With 2 pages and pageSize 640, the new page
		// goes at x = 1280.
		int index = pc.pages == null ? 0 : pc.pages.Length;
		GameObject page = NGUITools.AddChild(pc.gameObject, pagePrefab);
		page.transform.localPosition = new Vector3(index * pageSize, 0, 0);
		List<GameObject> pages = new List<GameObject>();
		if (pc.pages != null)
			pages.AddRange(pc.pages);
		pages.Add(page);
		pc.pages = pages.ToArray();
		pc.pageSize = pageSize;
		// The first page ever added becomes pageCell0; later pages leave it alone.
		if (pc.pageCell0 == null)
			pc.pageCell0 = page;
		// Every page, not just the new one, is told the new total, because each page's UIDragXPage
		// keeps the count.
		foreach (GameObject p in pc.pages)
		{
			UIDragXPage drag = p.GetComponent<UIDragXPage>();
			if (drag != null)
				drag.SetPageInformation(pc.transform, pageSize, pc.pages.Length);
		}
		return page;
	}

	public static GameObject AddOnePage(UIPageController pc, GameObject pagePrefab, GameObject turnPrefab, Transform turnRoot, int pageSize, float turnButtonSpace)
	{
		GameObject page, turn;
		AddOnePage2(pc, pagePrefab, turnPrefab, turnRoot, pageSize, turnButtonSpace, out page, out turn);
		return page;
	}

	public static void AddOnePage2(UIPageController pc, GameObject pagePrefab, GameObject turnPrefab, Transform turnRoot, int pageSize, float turnButtonSpace, out GameObject page, out GameObject turn)
	{
		page = AddOnePage(pc, pagePrefab, pageSize);
		// The page added just above is last, so its index equals the new button's index.
		int index = pc.pages.Length - 1;
		turn = NGUITools.AddChild(turnRoot.gameObject, turnPrefab);
		turn.transform.localPosition = new Vector3(index * turnButtonSpace, 0, 0);
		List<GameObject> btns = new List<GameObject>();
		if (pc.pageBtns != null)
			btns.AddRange(pc.pageBtns);
		btns.Add(turn);
		pc.pageBtns = btns.ToArray();

		UIRadioButton radio = turn.GetComponent<UIRadioButton>();
		if (radio != null)
		{
			// The button is set up to address OnTurnToPage on the controller, carrying its page
			// index.
			radio.user_data = index;
			radio.user_data_recvs = new GameObject[] { pc.gameObject };
			radio.user_data_send_name = "OnTurnToPage";
		}
		// A label-style button is wired the same way. A prefab with both components gets both set.
		UIRadioLableButton lable = turn.GetComponent<UIRadioLableButton>();
		if (lable != null)
		{
			lable.userData = index;
			lable.userDataRecv_Order = new GameObject[] { pc.gameObject };
			lable.sendName = "OnTurnToPage";
		}
	}
}
