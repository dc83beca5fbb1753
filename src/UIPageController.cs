using UnityEngine;

/// <summary>
/// Horizontal pager: pages sit side by side, pageSize apart, under this object, and turning to a
/// page moves this object so that page is at the origin, shows the page, checks its turn button
/// (pageBtns) and tells eventReceiver by "OnTurnPage" with the page number.
/// </summary>
public class UIPageController : MonoBehaviour
{
	public GameObject[] pages = new GameObject[0];
	public GameObject[] pageBtns = new GameObject[0];
	public GameObject pageCell0;
	public GameObject eventReceiver;
	public int pageSize = 0;

	private int mLastPage = 0;
	private bool mTurning = false;

	public int GetLastPage()
	{
		return mLastPage;
	}

	public GameObject[] GetAllPages()
	{
		return pages;
	}

	int GetPageSize()
	{
		if (pages != null && pages.Length > 0 && pages[0] != null)
		{
			UIDragXPage drag = pages[0].GetComponent<UIDragXPage>();
			if (drag != null && drag.pageSize > 0)
				return drag.pageSize;
		}
		return pageSize;
	}

	void TurnTo(int page, bool pressButton)
	{
		// A turn button answers its check with "OnTurnToPage"; that nested call is ignored.
		if (mTurning || pages == null || pages.Length == 0)
			return;
		mTurning = true;
		page = Mathf.Clamp(page, 0, pages.Length - 1);
		mLastPage = page;
		Vector3 pos = transform.localPosition;
		pos.x = -page * GetPageSize();
		transform.localPosition = pos;
		if (pages[page] != null && !pages[page].active)
			pages[page].SetActiveRecursively(true);
		if (pressButton && pageBtns != null && page < pageBtns.Length && pageBtns[page] != null)
			pageBtns[page].SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
		if (eventReceiver != null)
			eventReceiver.SendMessage("OnTurnPage", page, SendMessageOptions.DontRequireReceiver);
		mTurning = false;
	}

	void OnTurnToPage(int page)
	{
		TurnTo(page, true);
	}

	public void SimulatorOnClickTurnPage(int page)
	{
		TurnTo(page, true);
	}

	public void SimulatorOnClickTurnPageImmediately(int page)
	{
		TurnTo(page, true);
	}

	public void SimulatorOnClickTurnPageWithoutButton(int page)
	{
		TurnTo(page, false);
	}

	/// <summary>
	/// Removes every page and turn button and goes back to page 0.
	/// </summary>
	public void OnReset()
	{
		if (pages != null)
		{
			foreach (GameObject p in pages)
				if (p != null) Destroy(p);
		}
		if (pageBtns != null)
		{
			foreach (GameObject b in pageBtns)
				if (b != null) Destroy(b);
		}
		pages = new GameObject[0];
		pageBtns = new GameObject[0];
		pageCell0 = null;
		mLastPage = 0;
		Vector3 pos = transform.localPosition;
		pos.x = 0;
		transform.localPosition = pos;
	}
}
