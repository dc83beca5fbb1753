/*
 * Fills the ActivityItemCell children for one page of Client.ActivityMgr.ActivityList, and on the
 * first page clicks the first cell once it starts. Pages are sliced by page and perPageSize, and
 * the child cells are cached the first time they are looked up.
 */
using UnityEngine;

public class ActivityPageControl : MonoBehaviour
{
	public int page = 0;
	private ActivityItemCell[] m_Items = null;
	public int perPageSize = 4;	
	
  	private	ActivityItemCell[] GetItemIconSells()
	{
		if(m_Items == null)
			m_Items = GetComponentsInChildren<ActivityItemCell>();
		
		return m_Items;
	}
	
	public int GetStartID()
	{
		// With perPageSize 4, page 1 starts at list index 4.
		return page * perPageSize;
	}
	
	public int GetEndID()
	{
		// The end is inclusive, so page 1 ends at index 7.
		return (page + 1) * perPageSize - 1;
	}
	
	// Use this for initialization
	void Start ()
	{
		RefreshItem();
		
		ActivityItemCell[] ItemTarget = GetItemIconSells();
		
		//默认第一页的第一个图标被点击
		if(page == 0)
		{
			ItemTarget[0].SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void RefreshItem()
	{
	ActivityItemCell[] ItemTargets = GetItemIconSells();
		ItemTargets[0].Clear();
		foreach(ActivityItemCell item in ItemTargets)
		{
			item.Clear();
		}
		
		int id_from = GetStartID();
		int id_to = GetEndID();
		// The loop stops at the list's last index, so a short final page leaves the remaining
		// cells cleared. List index i fills cell i % perPageSize.
		for(int i = id_from ,len= Mathf.Min(id_to,Client.ActivityMgr.ActivityList.Count-1);i<=len;i++)
		{
			Activity ac = Client.ActivityMgr.ActivityList[i] as Activity;
			ItemTargets[i % perPageSize].Init(ac);
		}
	}
}
