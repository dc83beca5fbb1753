/*
 * A player detail panel. While enabled, it listens for Client's ShowFriendDetial event and fills
 * its labels from the battle attributes in S2CFriendDetail and the name, level and profession in
 * PlayerBasicInfoForShow. Disabling it unsubscribes and destroys the object, so each opening needs
 * a new panel instance.
 */
using UnityEngine;
using net_protocol;

public class OnePlayerDetailController : MonoBehaviour {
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
	
	public UILabel RoleName;
	public UILabel VipNum; 
	public UILabel Level;
	public UILabel Profession; 
	
	
	void OnEnable()
	{
		Singleton<Client>.Instance.ShowFriendDetial += SetOnPlayerDetail;
		// Each enable lowers the local z by 5.
		transform.localPosition-= Vector3.forward*5;
	}
	
	void OnDisable()
	{
		Singleton<Client>.Instance.ShowFriendDetial-= SetOnPlayerDetail;
		Destroy(gameObject);
	}
	
	public void SetOnPlayerDetail(PlayerBasicInfoForShow player,S2CFriendDetail detail)
	{
		// A null detail leaves all labels as they were.
		if(detail == null)
			return;
		{
			life.text = detail.battleAttr.life.ToString();
			
			physics_attack.text = detail.battleAttr.physics_attack.ToString();
			physics_defence.text = detail.battleAttr.physics_defence.ToString();
			
			magic_attack.text = detail.battleAttr.magic_attack.ToString();
			magic_defence.text = detail.battleAttr.magic_defence.ToString();
			
			stunt_attack.text = detail.battleAttr.stunt_attack.ToString();
			stunt_defence.text = detail.battleAttr.stunt_defence.ToString();
			
			hit.text  = detail.battleAttr.hit.ToString();
			duck.text = detail.battleAttr.duck.ToString();
			crit.text = detail.battleAttr.crit.ToString();
			
			tenacity.text = detail.battleAttr.tenacity.ToString();
			brokenarmour.text = detail.battleAttr.brokenarmour.ToString();
			ward.text = detail.battleAttr.ward.ToString();
			
			// Both level and Level show the player's Dengji text.
			level.text = player.Dengji;	
							
			RoleName.text = player.Name;   
			// Any VIP level above zero shows just the text VIP, not the number.
			if(detail.vip_level > 0)
			{
				VipNum.text = "VIP";  
			}
			else 
				VipNum.text = string.Empty;
			Level.text = player.Dengji;   
			Profession.text = player.Zhiye;
		}
	}
}
