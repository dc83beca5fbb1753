/*
 * Shows the player's level and battle attributes as label text, filling them once on enable and
 * again when the client raises enter, attribute or experience events. The subscriptions last only
 * while the component is enabled.
 */
using UnityEngine;
using net_protocol;

public class RoleDetailUIController : MonoBehaviour 
{
	public UILabel level;
	public UILabel life;
	public UILabel physics_attack;
	public UILabel physics_defence;
	public UILabel magic_attack;
	public UILabel magic_defence;
	public UILabel stunt_attack;
	public UILabel stunt_defence;

	public UILabel hit;
	public UILabel duck;
	public UILabel crit;
	public UILabel tenacity;
	public UILabel brokenarmour;
	public UILabel ward;
	
	void OnEnable()
	{
		// Fills the labels at once instead of waiting for the next client event.
		OnEnterResp();
		Client.Instance.EnterResp += OnEnterResp;
		Client.Instance.BattleAttrChanged += OnBattleAttrChanged;
        Client.Instance.ExpLevelChanged += OnExpLevelChanged;
        
	}

	void OnDisable()
	{
		Client.Instance.EnterResp -= OnEnterResp;
		Client.Instance.BattleAttrChanged -= OnBattleAttrChanged;
        Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
	}
	
	void SetBattleAttribute()
	{
		PlayerBattleAttr battle = Client.RoleBattle.Battle;
		// The labels keep their previous text while no battle data exists.
		if(battle != null)
		{
			life.text = battle.life.ToString();
			physics_attack.text = battle.physics_attack.ToString();
			physics_defence.text = battle.physics_defence.ToString();
			magic_attack.text = battle.magic_attack.ToString();
			magic_defence.text = battle.magic_defence.ToString();
			stunt_attack.text = battle.stunt_attack.ToString();
			stunt_defence.text = battle.stunt_defence.ToString();

			hit.text = battle.hit.ToString();
			duck.text = battle.duck.ToString();
			crit.text = battle.crit.ToString();
			tenacity.text = battle.tenacity.ToString();
			brokenarmour.text = battle.brokenarmour.ToString();
			ward.text = battle.ward.ToString();
		}
	}
	
	void SetClientRoleLevel()
	{
		RoleAttr role = Client.ClientRole;
		if(role != null)
		{
			level.text = role.level.ToString();
		}
	}
	
	void OnEnterResp()
	{
		SetBattleAttribute();
        SetClientRoleLevel();
	}
	
	void OnBattleAttrChanged()
	{
		SetBattleAttribute();
	}

    void OnExpLevelChanged(bool levelup)
    {
        // Only a level-up changes the level label; plain experience gains leave it as it is.
        if (levelup)
        {
            SetClientRoleLevel();
        }
    }
}
