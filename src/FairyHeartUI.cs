/*
 * Shows what the current fairy needs to advance: one cell per required material with owned against
 * required counts, the next type, the attribute gains, a heart sprite chosen by quality, and the
 * required level, shown red while unmet. Refresh() rebuilds everything and runs on enable and on
 * each SpriteUPdate event. Item creation, deletion and quantity events call Refresh(CItem), which
 * updates only the cell already showing that item. All four subscriptions are held only while the
 * component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

public class FairyHeartUI : MonoBehaviour
{
	public FairyMaterialItemCellController[] ItemCells;
	public UILabel PullulationLabel;
	public UILabel StrengthLabel;
	public UILabel IntellectLabel;
	public UILabel StuntLabel;
	public UISprite Heart_Sprite;
	/// <summary>
	/// Heart sprite names indexed by quality minus one, so quality 1 maps to the first name. Awake
	/// fills the list before OnEnable's first Refresh.
	/// </summary>
	private ArrayList m_QulityName = new ArrayList();

	public UILabel EvolveLabel;
	public UILabel NeedLevelLabel;
	private static Color normal_color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private static Color red_color = new Color(1, 0, 0, 1.0f);

	void Awake()
	{
		this.m_QulityName.Add("eidolonheart_white");
		this.m_QulityName.Add("eidolonheart_blue");
		this.m_QulityName.Add("eidolonheart_purple");
		this.m_QulityName.Add("eidolonheart_gold");
		this.m_QulityName.Add("eidolonheart_green");
	}
	
	private void OnEnable()
	{
		Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
		Singleton<Client>.Instance.ItemCreated += OnItemCreated;
		Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
		Singleton<Client>.Instance.SpriteUPdate += OnSpriteUPdate;
		Refresh();
	}
	
	private void OnDisable()
	{
		Singleton<Client>.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
		Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
		Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
		Singleton<Client>.Instance.SpriteUPdate -= OnSpriteUPdate;
	}
	
	private void OnSpriteUPdate()
	{
		Refresh();
	}
	
	private void OnItemQuantityChanged(CItem item, int change_quantity)
	{
		Refresh(item);
	}
	
	private void OnItemCreated(CItem item)
	{
		Refresh(item);
	}
	
	private void OnItemDeleted(CItem item, int slot)
	{
		Refresh(item);
	}
	
	/// <summary>
	/// Looks for the item ID among the first MaterialCount cells and updates only the first match,
	/// keeping that cell's stored required count. When nothing matches, the cells stay as they are.
	/// </summary>
	public void Refresh(CItem item)
	{
		CFairy Fairy = Client.FairyMgr.GetFairy();
		if (Fairy != null)
		{
			for(int i = 0;i < Fairy.MaterialCount;i++)
			{
				FairyMaterialItemCellController tmpCell = this.ItemCells[i];
				if (tmpCell != null && tmpCell.GetID() == item.GetID())
				{
					CItemProto ItemProto = new CItemProto();
					ItemProto.Init(item.GetID());
					tmpCell.ResetData(ItemProto, Client.Inventory.GetBagItemCount(item.GetID()), tmpCell.GetMaxCount());
					break;
				}
			}
		}
	}
	
	//刷新
	public void Refresh()
	{   
		// Hides every cell first, so cells past the fairy's material count, or with no
		// description, stay hidden.
		for(int i = 0; i < this.ItemCells.Length; i++)
		{
			this.ItemCells[i].gameObject.SetActiveRecursively(false);
		}

		CFairy Fairy = Client.FairyMgr.GetFairy();
		if (Fairy != null)
		{
			for(int i = 0;i < Fairy.MaterialCount;i++)
			{
				// Cell i shows material i, so ItemCells needs at least MaterialCount entries.
				STR_MaterialDes MaterialDes = Fairy.MaterialArray[i] as STR_MaterialDes;
				FairyMaterialItemCellController tmpCell = this.ItemCells[i];
				if(MaterialDes != null && tmpCell != null)
				{
					tmpCell.gameObject.SetActiveRecursively(true);
					CItemProto ItemProto = new CItemProto();
					ItemProto.Init(MaterialDes.ID);
					tmpCell.ResetData(ItemProto, Client.Inventory.CountInBagItem(MaterialDes.ID), MaterialDes.Count);
				}
			}
			EvolveLabel.text = Fairy.NextType;
			this.PullulationLabel.text = string.Format("+{0}", Fairy.NextLevelPullulate_Max);
			// Strength, intellect and stunt all show the same NextLevelRise_Max gain.
			this.StrengthLabel.text = string.Format("+{0}", Fairy.NextLevelRise_Max);
			this.IntellectLabel.text = string.Format("+{0}", Fairy.NextLevelRise_Max);
			this.StuntLabel.text = string.Format("+{0}", Fairy.NextLevelRise_Max);
			this.Heart_Sprite.spriteName = m_QulityName[Fairy.Quality-1] as string;
			NeedLevelLabel.text = Fairy.LevelLimit.ToString();
			
			// A level exactly at the limit counts as met, matching FairyHeartComposeBtn, which
			// allows advancing once Level is not below LevelLimit.
			if (Fairy.Level >= Fairy.LevelLimit)
			{
				this.NeedLevelLabel.color = normal_color;
			}
			else
			{
				this.NeedLevelLabel.color = red_color;
			}
		}
	}
}
