/*
 * Runs one fairy's equipment page: it shows the fairy's Stirps, type, training attributes, level
 * and experience. It is the IEquipPartOwner for an EquipPartController over the fairy's bag, but
 * it leaves the avatar callbacks empty and refreshes a shared sprite avatar instead. While enabled
 * it registers its BagID in FairyMgr.OpenFairy, and client fairy events refresh its labels from
 * Awake until OnDestroy.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

public class SpriteEquipController : MonoBehaviour, IEquipPartOwner
{
	/// <summary>
	/// Null until Init runs, which is why OnEnable and OnDisable check it.
	/// </summary>
	private EquipPartController m_Equip;
	//初始时需要在场景中绑定的
	
	public ItemCell[] m_Items;

	public EquipDeCraftCellController[] craftCells;
	
	private CFairy fairy;
	public OpenUICommon OpenBag;
	public OpenUICommon OpenCultivateSprite;
	
	public UILabel quality;
	public UILabel strvalue;
	public UILabel level;
	public UILabel intvalue;
	public UILabel m_LabelTirps;
	public UILabel stunvalue;
	public UISlider expBar;
	public UILabel expLabel;
	
	public GameObject sprite_avatar;
	#region IEquipPartOwner接口实现

	ItemCell[] IEquipPartOwner.GetItemCells()
	{
		return m_Items;
	}
	
	EquipDeCraftCellController[] IEquipPartOwner.GetCraftCells()
	{
		return craftCells;
	}
	//这里使用绑定在Avatar上的精灵播放模型，界面上的精灵就不需要换模型，去掉~
	void IEquipPartOwner.SetEquipAvatar(CItem equip)
	{
	}
	
	void IEquipPartOwner.ClearEquipAvator(int partID)
	{
	}
	#endregion

	private void SetFairyAttribute()
	{
		if (fairy != null) 
		{		
			m_LabelTirps.text = fairy.Stirps;
			strvalue.text = fairy.TrainingAttr.Strength.ToString();
			intvalue.text = fairy.TrainingAttr.Intelligence.ToString();
			stunvalue.text = fairy.TrainingAttr.Stunt.ToString();
		}
		// Each attribute refresh also refreshes the avatar, so RefreshUI and every fairy event
		// that updates attributes redraw it too.
		RefreshAvatar();
	}

	private void SetFairyQuality()
	{
		if (fairy != null) 
		{
			quality.text = fairy.Type; 
		}
	}

	private void SetFairyExp()
	{
		if(fairy != null)
		{
			int level = fairy.Level;
			long curexp = fairy.Exp;
			int totalexp = CDataMgr.Exp.GetData<int>(level, CExpField.Experience);
			// Example: 30 of 120 experience fills the bar to 0.25.
			expBar.sliderValue = (float)curexp / (float)totalexp;
			expLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), curexp, totalexp);
			
			this.level.text = level.ToString();
		}
	}


	public void Init(CFairy fairy)
	{
		// Only the first call takes effect; later calls keep the first fairy and its part
		// controller.
		if(m_Equip == null)
		{
			this.fairy = fairy;
			m_Equip = new EquipPartController(this, fairy.BagID);
			
			SetFairyAttribute();
			SetFairyQuality();
			SetFairyExp();
		}
	}

	private void SetCurrentFairy()
	{
		if(fairy != null)
		{
			// Adds the bag ID as a long, matching the long cast used when this list is read; fairy
			// is still null if OnEnable runs before Init, and then nothing is added.
			Client.FairyMgr.OpenFairy.Add((long)fairy.BagID);
		}
	}
	
	private void UndoCurrentFairy()
	{
		if(fairy != null)
		{
			Client.FairyMgr.OpenFairy.Remove((long)fairy.BagID);
		}
	}

	void Awake()
	{
		Client.Instance.FairyDataUPdate += OnFairyDataUpdate;
		Client.Instance.SpriteAdvanceResp += OnFairyAdvanceResp;
		Client.Instance.SpriteUPdate += OnSpirteDataUpdate;
		Client.Instance.SpriteStirpsResp += OnSpriteStirpsResp;
	}
	
	void OnDestroy()
	{
		Client.Instance.FairyDataUPdate -= OnFairyDataUpdate;
		Client.Instance.SpriteAdvanceResp -= OnFairyAdvanceResp;
		Client.Instance.SpriteUPdate -= OnSpirteDataUpdate;
		Client.Instance.SpriteStirpsResp -= OnSpriteStirpsResp;

		if(sprite_avatar != null)
		{
			Helper.SetGameObjVisibleIfNot(sprite_avatar, false);
		}
	}
	
	void OnEnable()
	{
		SetCurrentFairy();
		
		if(m_Equip != null)
		{
			m_Equip.Enable();
		}
		
		RefreshAvatar();
		RefreshUI();
	}
	
	void OnDisable()
	{
		UndoCurrentFairy();
		if(m_Equip != null)
		{
			m_Equip.Disable();
		}
	}
	
	void OnFairyAdvanceResp(int spriteid)
	{
		SetFairyQuality();
	}
	
	void OnFairyDataUpdate(PBSpriteTrainingValue TrainingValue, bool isSaveResp)
	{
		SetFairyAttribute();
	}
	
	void OnSpriteStirpsResp()
	{
		SetFairyAttribute();
		SetFairyQuality();
	}
	
	void OnSpirteDataUpdate()
	{
		SetFairyAttribute();
		SetFairyExp();
	}
	
	public void SetSoundEffect(AudioClip on, AudioClip off)
	{
        m_Equip.SetSoundEffect(on, off);
	}
	
	// 改变精灵在Sprite Avatar挂载时模型
	public void RefreshAvatar()
	{
		// Falls back to the scene object named "SpriteAvatar" when none was assigned, then shows
		// it before CFairy.RefreshFairyAvatar updates it.
		if(sprite_avatar == null)
		{
			sprite_avatar = GameObject.Find("SpriteAvatar");
		}
		
		if(sprite_avatar != null)
		{
			Helper.SetGameObjVisibleIfNot(sprite_avatar, true);
		}
		
		CFairy.RefreshFairyAvatar(sprite_avatar);
	}
	
	public void RefreshUI()
	{
		SetFairyAttribute();
		SetFairyQuality();
		SetFairyExp();
		
	}
}
