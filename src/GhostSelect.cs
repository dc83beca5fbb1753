/*
 * Lets the player pick ghosts from the ghost bag as merge material. Each time the window is
 * enabled it rebuilds one GhostSelectCell per bag slot. It then fills the leading cells with the
 * bag's ghosts, leaving out the equipped one and sorting with GhostMergeCompare. Clicking a filled
 * cell toggles its selection. OK gathers the selected item IDs and passes them to
 * Client.DoSelectedGhost, then hides the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class GhostSelectCell : MonoBehaviour
{
	CItem m_Item;
	public UILabel m_NameLabel;
	public UILabel m_LevelLabel;
	public UILabel m_ExpLabel;
	public GameObject m_OkSprite;
	public GameObject m_SelectSprite;
	public GameObject m_Border;
	bool m_Selected;

	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// Resets both the display and the selection flag, so a cleared cell can never be reported as
	/// selected.
	/// </summary>
	public void Clear()
	{
		m_Item = null;
		m_LevelLabel.text = string.Empty;
		m_NameLabel.text = string.Empty;
		m_ExpLabel.text = string.Empty;
		m_Border.active = false;
		m_OkSprite.active = false;
		m_SelectSprite.active = false;
		m_Selected = false;
	}
	public void SetItem(CItem item)
	{
		if (item != null)
		{
			m_Item = item;
			m_Border.active = true;
			string color = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetQualityLevel());
			m_LevelLabel.text = item.MutableGhost.Level.ToString();
			m_NameLabel.text = string.Format("[{0}]{1}[-]", color, item.ConstGhost.GetName());
			int abilityID = item.ConstGhost.GetAbilityID();
			int level = item.MutableGhost.Level;
			int exp = Client.GhostMar.GetGhostMergeExp(abilityID, level);
			m_ExpLabel.text = string.Format("[{0}]{1:d}[-]", color, exp);
		}
		else
		{
			Clear();
		}
	}
	/// <summary>
	/// Empty cells ignore clicks; the tick and highlight sprites always follow m_Selected.
	/// </summary>
	void OnClick()
	{
		if (m_Item != null)
		{
			m_Selected = !m_Selected;
			m_OkSprite.SetActiveRecursively(m_Selected);
			m_SelectSprite.SetActiveRecursively(m_Selected);
		}
	}
	/// <summary>
	/// Relies on m_Item being set, which holds for any selected cell because only filled cells can
	/// toggle.
	/// </summary>
	public long GetItemID()
	{
		return m_Item.m_lItemID;
	}
	public bool IsSelected()
	{
		return m_Selected;
	}
}

public class GhostSelectUI : MonoBehaviour
{
	public UIImageButton m_OKBtn;
	public UIImageButton m_CancelBtn;

	public GameObject m_CellPrefab;
	List<GhostSelectCell> m_cells = new List<GhostSelectCell>();
	public GameObject m_GhostList;
	public int m_Height;

	//更新界面
	void Update()
	{
	}

	/// <summary>
	/// Destroying before rebuilding keeps the cell count equal to the bag capacity instead of
	/// piling up cells on each opening.
	/// </summary>
	void OnEnable()
	{
		ClearItems();
		InitBag();
		OnItemLoaded();
	}

	void OnDisable()
	{
	}
	//初始化背包
	void InitBag()
	{
		CContainer pckOrigine = Client.Inventory.GetGhostBag();
		int itemCap = pckOrigine.GetCapability();
		for (int i = 0; i < itemCap; i++)
		{
			GameObject go = AddItemCell(i);
			GhostSelectCell cell = go.GetComponent<GhostSelectCell>();
			cell.Clear();
			m_cells.Add(cell);
		}
	}
	//更新背包数据
	void OnItemLoaded()
	{
		CContainer pckOrigine = Client.Inventory.GetGhostBag();
		int itemCap = pckOrigine.GetCapability();
		System.Collections.ArrayList items = new System.Collections.ArrayList();
		for (int i = 0; i < itemCap; i++)
		{
			CItem item = pckOrigine.LookItem(i);
			if (item != null && item.m_lItemID != Client.GhostMar.CurEquipItemID)
			{
				items.Add(item);
			}
		}
		GhostMergeCompare comparer = new GhostMergeCompare();
		items.Sort(comparer);
		// Ghosts fill the cells in sorted order from the top. Cells past items.Count stay empty,
		// and the cell count matches the bag capacity, so every ghost has a cell.
		for (int n = 0; n < items.Count; n++)
		{
			m_cells[n].SetItem((items[n] as CItem));
		}
	}
	GameObject AddItemCell(int index)
	{
		GameObject btn = NGUITools.AddChild(m_GhostList, m_CellPrefab);
		Vector3 pos = btn.transform.localPosition;
		pos.y = m_Height - index * 48;
		btn.transform.localPosition = pos;
		UIDragObject drag = btn.GetComponent<UIDragObject>();
		drag.target = m_GhostList.gameObject.transform;
		return btn;
	}
	void ClearItems()
	{
		foreach (GhostSelectCell cell in m_cells)
		{
			Destroy(cell.gameObject);
		}
		m_cells.Clear();
	}

	void OnOkBtnPress()
	{
		List<long> items = new List<long>();
		foreach (GhostSelectCell cell in m_cells)
		{
			if (cell.IsSelected())
			{
				items.Add(cell.GetItemID());
			}
		}
		// With nothing selected, no selection is passed on; the window closes either way.
		if (items.Count > 0)
		{
			Client.DoSelectedGhost(items);
		}
		gameObject.SetActiveRecursively(false);
	}
	void OnCancelBtnPress()
	{
		gameObject.SetActiveRecursively(false);
	}
}
