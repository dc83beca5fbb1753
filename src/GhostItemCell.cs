/*
 * Shows one ghost item in a list cell. SetItem fills the name, level, quality and skill labels in
 * the ghost's quality colour, and shows the selected marker when the ghost is equipped. A null
 * item clears the cell instead. Clicking a filled cell first records its item id on
 * Client.GhostMar, then asks the GhostUI component on m_GhostUI to open the detail view, so that
 * view can read which item to show.
 */
using UnityEngine;

public class GhostItemCell : ItemCellData
{
	CItem m_Item ;
	public UILabel m_NameLabel ;
	public UILabel m_LevelLabel ;
    public UILabel m_QualityLabel;
    public UILabel m_SkillLabel;
	public GameObject m_SelectedImage;
	public GameObject m_GhostUI;

	// Use this for initialization
	void Start ()
	{
	}
	void OnEnable()
	{		
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public CItem GetItem()
	{
		return m_Item;
	}
	public void Clear()
	{
        m_Item = null;		
		m_LevelLabel.text = string.Empty;
		m_NameLabel.text = string.Empty;
        m_QualityLabel.text = string.Empty;
        m_SkillLabel.text = string.Empty;
		m_SelectedImage.SetActive(false);
	}

	public void SetItem(CItem item)
	{
		if( item != null )
		{
			m_Item = item;
			string colorName = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetQualityLevel());
			m_LevelLabel.text = item.MutableGhost.Level.ToString();
			// The "[colour]text[-]" pattern is NGUI colour markup, so the colour covers only the
			// name.
			m_NameLabel.text = string.Format("[{0}]{1}[-]", colorName, item.ConstGhost.GetName());
            m_QualityLabel.text = GhostManager.FormatColorQuality(colorName, item.MutableGhost.QualityValue);
            m_SkillLabel.text = string.Format("[{0}]{1}[-]", colorName, item.ConstGhost.GetSkillName());
			m_SelectedImage.SetActive( m_Item.MutableGhost.Equip == 1 );
		}
		else
		{
			m_SelectedImage.SetActive(false);
			Clear();
		}
	}

	void OnClick()
	{
		if( m_GhostUI != null && m_Item != null)
		{
            Client.GhostMar.ViewItemID = m_Item.m_lItemID;
			GhostUI ui = m_GhostUI.GetComponent<GhostUI>();
			ui.OpenGhostDetailUI();
		}
	}
}
