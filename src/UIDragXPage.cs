using UnityEngine;

/// <summary>
/// Dragging this object slides the pager (target) sideways; on release the pager settles on the
/// nearest of pageCount pages, pageSize wide.
/// </summary>
public class UIDragXPage : MonoBehaviour
{
	public Transform target;
	public int pageSize = 0;
	public int pageCount = 0;

	public int GetPageSize()
	{
		return pageSize;
	}

	public int GetPageCount()
	{
		return pageCount;
	}

	public void SetPageInformation(Transform target, int size, int count)
	{
		this.target = target;
		pageSize = size;
		pageCount = count;
	}

	void OnDrag(Vector2 delta)
	{
		if (target == null)
			return;
		Vector3 pos = target.localPosition;
		pos.x += delta.x;
		target.localPosition = pos;
	}

	void OnPress(bool pressed)
	{
		if (pressed || target == null || pageSize <= 0)
			return;
		int page = Mathf.Clamp(Mathf.RoundToInt(-target.localPosition.x / pageSize), 0, Mathf.Max(0, pageCount - 1));
		UIPageController pc = target.GetComponent<UIPageController>();
		if (pc != null)
		{
			pc.SimulatorOnClickTurnPage(page);
		}
		else
		{
			Vector3 pos = target.localPosition;
			pos.x = -page * pageSize;
			target.localPosition = pos;
		}
	}
}
