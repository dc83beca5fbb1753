/*
 * Previews and requests a merge of chosen ghosts into the equipped ghost. The selected item IDs
 * arrive through the SelectedGhost event in RefreshBagUI. OnItemLoaded turns them into
 * GhostMergeCell rows and totals their merge experience and gold cost in m_exps and m_Golds.
 * RefreshUI draws the cost, the experience bar and a projected level gain on the parent
 * GhostInfoUI. BtnClick receives the parent's button indexes. A GhostMerge event resets the
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostMergeCell : MonoBehaviour
{
	public UILabel m_NameLabel;
	public UILabel m_LevelLabel;
	public UILabel m_ExpLabel;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	public void Clear()
	{
		m_LevelLabel.text = string.Empty;
		m_NameLabel.text = string.Empty;
		m_ExpLabel.text = string.Empty;
	}
	/// <summary>
	/// The experience shown is what this ghost gives when merged, looked up from its ability ID and
	/// level, in the ghost's quality colour.
	/// </summary>
	public void SetItem(CItem item)
	{
		if (item != null)
		{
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
			this.Clear();
		}
	}
}

public class GhostMergeUI : MonoBehaviour
{
	public UILabel m_CostGold;
	public UILabel m_FetchExps;
	public UILabel m_ExpBarLabel;
	public UISlider m_Slider;
	public GameObject m_GhostList;
	public GameObject m_CellPrefab;
	/// <summary>
	/// Running totals for the current selection, rebuilt by OnItemLoaded and zeroed when the
	/// selection is cleared or merged.
	/// </summary>
	int m_Golds;
	int m_exps;

	public int m_Height;

	List<GhostMergeCell> m_cells = new List<GhostMergeCell>();
	List<long> m_ItemIDs;
	GhostInfoUI m_ParentUI;

	// Use this for initialization
	void Start()
	{
		Singleton<Client>.Instance.SelectedGhost += new Client.OnSelectedGhost(RefreshBagUI);
		Singleton<Client>.Instance.GhostMerge += new Client.OnGhostMerge(GhostMergeSuccess);
	}
	void OnDestroy()
	{
		Singleton<Client>.Instance.SelectedGhost -= new Client.OnSelectedGhost(RefreshBagUI);
		Singleton<Client>.Instance.GhostMerge -= new Client.OnGhostMerge(GhostMergeSuccess);
	}
	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// m_ParentUI is only found here, and RefreshUI needs it to toggle the blue button and show the
	/// level preview.
	/// </summary>
	void OnEnable()
	{
		if (transform.parent != null)
		{
			m_ParentUI = transform.parent.GetComponent<GhostInfoUI>();
			RefreshUI();
		}
	}
	/// <summary>
	/// The blue (merge) button is enabled only while some items are selected.
	/// </summary>
	void RefreshUI()
	{
		if (m_ItemIDs != null && m_ItemIDs.Count > 0)
		{
			m_ParentUI.SetEnable(true, 1);
		}
		else
		{
			m_ParentUI.SetEnable(false, 1);
		}
		CItem equipGhost = Client.GhostMar.GetEquipGhostItem();
		if (equipGhost != null)
		{
			FormatLabel(m_CostGold, m_Golds);
			FormatLabel(m_FetchExps, m_exps);
			long exp = equipGhost.MutableGhost.Exp;
			int abilityId = equipGhost.ConstGhost.GetAbilityID();
			int level = equipGhost.MutableGhost.Level;
			int levelUp = Client.GhostMar.GetExpLevelUp(abilityId, level);
			// For example, exp 30 with 120 needed for the next level fills the bar to 0.25 and
			// shows "30/120".
			m_Slider.sliderValue = (float)exp / (float)levelUp;
			m_ExpBarLabel.text = string.Format("{0:d}/{1:d}", exp, levelUp);
			if (m_ItemIDs != null && m_ItemIDs.Count > 0)
			{
				// The preview adds the selection's experience to the current experience. If
				// GetLevel reports any levels gained, the parent flashes "+n" and the middle
				// marker fills the bar. Otherwise the marker sits at the new fraction, e.g. (30 +
				// 50) / 120 ≈ 0.67.
				int sumExp = (int)exp + m_exps;
				int levelAdd = WDB_GhostLevelField.GetLevel(sumExp, abilityId, level);
				if (levelAdd > 0)
				{
					m_ParentUI.FlickerLevel(levelAdd);
					m_Slider.GetComponent<UISliderExt>().SetMiddle(1);
				}
				else
				{
					m_Slider.GetComponent<UISliderExt>().SetMiddle((float)sumExp / (float)levelUp);
				}
			}
		}
	}
	/// <summary>
	/// Zero or negative values show nothing; from 1,000,000 up, the number is divided by 10,000
	/// with integer division and given a "w" suffix, so 1,234,567 shows "123w".
	/// </summary>
	void FormatLabel(UILabel label, int num)
	{
		if (num > 0)
		{
			if (num >= 1000000)
			{
				label.text = string.Format("{0}w", num / 10000);
			}
			else
			{
				label.text = num.ToString();
			}
		}
		else
		{
			label.text = string.Empty;
		}
	}
	void RefreshBagUI(List<long> itemIDs)
	{
		m_ItemIDs = itemIDs;
		OnItemLoaded();
		RefreshUI();
	}

	//更新背包数据
	void OnItemLoaded()
	{
		ClearItems();
		int n = 0;
		m_Golds = 0;
		m_exps = 0;
		// The equipped ghost and IDs the item collector cannot find get no row and add no
		// experience; n counts only the rows actually created.
		foreach (long itemID in m_ItemIDs)
		{
			CItem item = null;
			Client.ItemCollector.FindItem(itemID, out item);
			if (item != null && item.m_lItemID != Client.GhostMar.CurEquipItemID)
			{
				GameObject go = AddItemCell(n);
				GhostMergeCell gmCell = go.GetComponent<GhostMergeCell>();
				gmCell.SetItem(item);
				int abilityId = item.ConstGhost.GetAbilityID();
				int level = item.MutableGhost.Level;
				m_exps = m_exps + Client.GhostMar.GetGhostMergeExp(abilityId, level);
				m_cells.Add(gmCell);
				n++;
			}
		}
		CItem equipGhost = Client.GhostMar.GetEquipGhostItem();
		if (equipGhost != null && m_ItemIDs != null)
		{
			int abilityId = equipGhost.ConstGhost.GetAbilityID();
			int level = equipGhost.MutableGhost.Level;
			// The per-item cost comes from the equipped ghost's ability and level and is
			// multiplied by the number of received IDs.
			m_Golds = Client.GhostMar.GetGhostCost(abilityId, level) * m_ItemIDs.Count;
		}
	}

	GameObject AddItemCell(int index)
	{
		GameObject btn = NGUITools.AddChild(m_GhostList, m_CellPrefab);
		Vector3 pos = btn.transform.localPosition;
		// Rows stack downward 48 units apart from m_Height, e.g. m_Height 200 puts index 2 at y
		// 104.
		pos.y = m_Height - index * 48;
		btn.transform.localPosition = pos;
		UIDragObject drag = btn.GetComponent<UIDragObject>();
		drag.target = m_GhostList.gameObject.transform;
		return btn;
	}

	void ClearItems()
	{
		foreach (GhostMergeCell gmCell in m_cells)
		{
			Destroy(gmCell.gameObject);
		}
		m_cells.Clear();
	}
	/// <summary>
	/// Clears the selection the same way as ClearMergeUI, and RefreshUI then disables the merge
	/// button because m_ItemIDs is null.
	/// </summary>
	void GhostMergeSuccess()
	{
		ClearItems();
		m_ItemIDs = null;
		m_Golds = 0;
		m_exps = 0;
		m_Slider.GetComponent<UISliderExt>().HiddenMiddle();
		RefreshUI();
		m_ParentUI.UnFlickerLevel();
	}
	void ClearMergeUI()
	{
		ClearItems();
		m_ItemIDs = null;
		m_Golds = 0;
		m_exps = 0;
		m_Slider.GetComponent<UISliderExt>().HiddenMiddle();
		m_ParentUI.UnFlickerLevel();
		m_ParentUI.SetEnable(false,1);
	}

	void BtnClick(int idx)
	{
		switch (idx)
		{
			case 0:
				//消除记录
				ClearMergeUI();
				//打开选择界面
				Client.DoUINodeShow("GhostSelectUI", true);
				break;
			// Sends the merge request only when a selection exists; the reset follows later in
			// GhostMergeSuccess.
			case 1:
				if (m_ItemIDs != null && m_ItemIDs.Count > 0)
				{
					CClientSendMessage.SendSoulMerge(m_ItemIDs);
				}
				break;
			// Closing hides the selection window if it is open, stops the level pulse and destroys
			// this panel.
			case 2:
				GameObject go = GameObject.Find("GhostSelectUI");
				if (go != null)
				{
					go.SetActiveRecursively(false);
				}
				m_ParentUI.UnFlickerLevel();
				Destroy(gameObject);
				break;
		}
	}
}
