/*
 * Runs the role equipment page: it shows name, level, experience, occupation, honor and main
 * attributes, and acts as the IEquipPartOwner for an EquipPartController over the role's equip
 * slots. Equip changes reported through the interface become weapon or body model changes on the
 * shared RoleAvatar, and other parts leave it untouched. Client events keep the labels current
 * while the page is enabled, and disabling hides the avatar and stops the part controller.
 */
using UnityEngine;
using net_protocol;

public class RoleEquipController : MonoBehaviour, IEquipPartOwner 
{
    private EquipPartController m_Equip;
	private ItemCell[] m_Items;
    
	public UISlider expBar;
	public UILabel expLable;
	private bool m_bSetRoleName;
	public UILabel levelLable;
	public UILabel roleNameLable;
	public UILabel occupationLable;
	public UILabel lifeLable;
	public UILabel honorLable;
	public UILabel strLable;
	public UILabel intLable;
	public UILabel stuntLable;

	
	public EquipDeCraftCellController[] craftCells;

	public RoleAvatar Avatar;
	
	public OpenUICommon OpenDetail;
	public OpenUICommon OpenBag;
	
	/// <summary>
	/// Created in the constructor, so m_Equip already exists when Awake and OnEnable use it.
	/// </summary>
	public RoleEquipController()
	{
		m_Equip = new EquipPartController(this, 8);	
	}

    #region IEquipPartOwner接口实现
    /// <summary>
    /// Collects every ItemCell under this object on the first call and reuses that array
    /// afterwards, so cells added later are not seen.
    /// </summary>
    ItemCell[] IEquipPartOwner.GetItemCells()
    {
        if (m_Items == null)
        {
            m_Items = gameObject.transform.GetComponentsInChildren<ItemCell>();
        }
        return m_Items;
    }

    EquipDeCraftCellController[] IEquipPartOwner.GetCraftCells()
    {
        return craftCells;
    }

    void IEquipPartOwner.SetEquipAvatar(CItem equip)
    {
        // Parts other than weapon and body are ignored, and a missing avatar or item constant
        // makes the call do nothing.
        if (Avatar != null && equip != null && equip.Const != null)
        {
            int part = equip.Const.GetPartID();
            if (part == EquipSlot.WEAPON)
            {
                Avatar.SetWeaponEquip(equip.Const.GetEquipModel());
            }
            else if (part == EquipSlot.BODY)
            {
                Avatar.SetBodyEquip(equip.Const.GetEquipModel());
            }
        }
    }

    void IEquipPartOwner.ClearEquipAvator(int partID)
    {
        if (Avatar != null)
        {
            if (partID == EquipSlot.WEAPON)
            {
                // An empty model name makes the avatar fall back to the profession's default
                // weapon.
                Avatar.SetWeaponEquip(string.Empty);
            }
            else if (partID == EquipSlot.BODY)
            {
                Avatar.SetBodyEquip(string.Empty);
            }
        }
    }

    #endregion
        
	void OnEnable()
	{
		m_Equip.Enable();
        
		Client.Instance.ExpLevelChanged += OnExpLevelChanged;

		Client.Instance.EnterResp += OnEnterResp;
		Client.Instance.BattleAttrChanged += OnBattleAttrChanged;
		Client.Instance.HonorChanged += OnHonorChanged;
	}
	
	void Awake()
	{
		if(Avatar != null && Avatar.gameObject != null)
		{
			Avatar.gameObject.SetActiveRecursively(true);
		}
		// Calls OnEnterResp directly, which also sets the avatar's profession and starts its asset
		// download.
		OnEnterResp();
	}
	
	void OnDisable()
	{
		if(Avatar != null && Avatar.gameObject != null)
        {
            Avatar.gameObject.SetActiveRecursively(false);
        }
		m_Equip.Disable();
		
		Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
		
		Client.Instance.EnterResp -= OnEnterResp;
		Client.Instance.BattleAttrChanged -= OnBattleAttrChanged;
		Client.Instance.HonorChanged -= OnHonorChanged;
	}
	
	
	void RefreshExpLevel()
	{
		RoleAttr role = Client.ClientRole;
        if (role != null)
        {
            int level = role.level;
            int curExp = (int)role.exp;
            int totalExp = CDataMgr.Exp.GetData<int>(level, CExpField.Experience);
			// Example: 150 of 600 experience gives a slider value of 0.25, and both numbers are
			// passed into the E_CT_1004 text.
			expBar.sliderValue = (float)curExp / (float)totalExp;
			expLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), curExp, totalExp);
			levelLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), level);
		}
	}
	
	void OnExpLevelChanged(bool levelup)
	{
		RefreshExpLevel();
	}
	
	void OnEnterResp()
	{
		SetRoleName();
		RefreshExpLevel ();
		SetBattleAttribute();
		SetRoleOccupation();
		SetHonor ();
	} 

	
	void SetRoleName()
	{
		// The name is written only once per component, so later enter responses do not rewrite it.
		if(m_bSetRoleName == false && Client.ClientRole != null)
		{
			roleNameLable.text = roleNameLable.font.WrapText(Client.ClientRole.name, 5f, false, true);
			m_bSetRoleName = true;
		}
	}
	
	void SetAvatarOccupation()
	{
		if(Client.ClientRole != null && Avatar != null)
		{
			Avatar.SetProfession(Client.ClientRole.occupation);			
		}
	}

	void SetRoleOccupation()
	{
		if(Client.ClientRole != null)
		{
			// The text ID is offset by occupation, so occupation 2 reads the entry two after
			// E_CT_1006.
			occupationLable.text = CDataMgr.GetText(EClientText.E_CT_1006 + Client.ClientRole.occupation);
		}
		SetAvatarOccupation();
	}
	
	void SetHonor()
	{
		if (Client.ClientRole != null) 
		{
				honorLable.text = Client.ClientRole.honor.ToString();
		}
	}
	
	void SetBattleAttribute()
	{
		PlayerBattleAttr battle = Client.RoleBattle.Battle;
		if(battle != null)
		{
			lifeLable.text = string.Format ("{0:d}", battle.life);
			strLable.text = battle.strength.ToString();
			intLable.text = battle.intelligence.ToString();
			stuntLable.text = battle.stunt.ToString();
		}
	}
	
	void OnBattleAttrChanged()
	{
		SetBattleAttribute();
	}
	
	void OnHonorChanged()
	{
		SetHonor();
	}
	
	/// <summary>
	/// AddRoleEquipUI assigns Avatar after the page is instantiated, so this reactivates it,
	/// reapplies the profession and reapplies the current equipment.
	/// </summary>
	public void RefreshAvatar()
	{
		if(Avatar != null && Avatar.gameObject != null)
		{
			Avatar.gameObject.SetActiveRecursively(true);
			SetAvatarOccupation();
            m_Equip.RefreshEquips();
		}
	}
	
	public void SetSoundEffect(AudioClip on, AudioClip off)
	{
        m_Equip.SetSoundEffect(on, off);
	}
}
