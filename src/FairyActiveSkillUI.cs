/*
 * Shows a fairy's five skill slots and the details of the selected one: name, description, and the
 * money, honor and fairy level its next level needs, each colored red when unmet. Slot data comes
 * from Client.RoleSkills.FairySkillActiveData, one key per slot counting up from 20000. The
 * selection starts at the first slot on enable and changes through OnSelectSkill. Each selection
 * change and each SkillDataUpdate event reruns Refresh, which rebuilds every slot.
 * FairyActiveSkillGradeBtn reads the selection back through GetSelectObj.
 */
using UnityEngine;

public class FairyActiveSkillUI : MonoBehaviour 
{
    public UISprite CurSkillSprite;
	public UILabel SkillNameLabel;
	public UILabel SkillDescLabel;
    public UILabel SkillNeedLevelLabel;
    public UILabel SkillNeedMoneyLabel;
    public UILabel SkillNeedHonor;
	public UILabel SkillLevelLabel;
	
	public GameObject UpGradBtn;
	
	public FairyActiveSkillBtn[] SkillBtn;
	private static Color disable_color = new Color(0.25f,0.25f,0.25f,1.0f);
	private static Color normal_color = new Color(1.0f,1.0f,1.0f,1.0f);
    private static Color red_color = new Color(1.0f, 0, 0, 1.0f);
	
	/// <summary>
	/// Refresh walks SkillBtn indices 0 to 4, so SkillBtn needs at least five entries. Slot i reads
	/// key 20000 + i; for example, slot 3 reads 20003.
	/// </summary>
	private static int PASSIVESKILLCOUNT = 5;
	private static int PASSIVESKILL_STARTID = 20000;
	private GameObject m_SelectOBj;

    public GameObject GetSelectObj()
    {
        return m_SelectOBj;
    }
	
	void OnEnable()
	{   
        UICursor.UnActive();
		Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
		// The selection is set before Refresh so the first slot's details fill in. The icon copy
		// below then uses whatever sprite name Refresh assigned.
		m_SelectOBj = SkillBtn[0].gameObject;
		Refresh();
		SkillBtn[0].SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        if (CurSkillSprite != null)
        {
            CurSkillSprite.spriteName = SkillBtn[0].Skill_Icon.spriteName;
        }
	}
	
	void OnDisable()
	{
		Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
	}
	
	/// <summary>
	/// The index argument is ignored; every slot is rebuilt.
	/// </summary>
	private void OnSkillDataUpdate(int skill_index)
	{
		Refresh();
	}
	
	private void OnSelectSkill(GameObject gameobject)
	{
		m_SelectOBj = gameobject;
		Refresh();
	}
	
	private void Refresh()
	{
		for(int i = 0;i < PASSIVESKILLCOUNT;i++)
		{
			// Each slot starts dimmed. A slot with no data stays dimmed and keeps its previous
			// icon, level and stored data.
			SkillBtn[i].Skill_Icon.color = disable_color;
			if(Client.RoleSkills.FairySkillActiveData[PASSIVESKILL_STARTID+i] as RoleSkillData != null)
			{
				//更新技能外观
				SkillBtn[i].SetData(Client.RoleSkills.FairySkillActiveData[PASSIVESKILL_STARTID+i] as RoleSkillData);
                if ((Client.RoleSkills.FairySkillActiveData[PASSIVESKILL_STARTID + i] as RoleSkillData).CanIconDisplay())
                {
                    SkillBtn[i].Skill_Icon.color = normal_color;
                }
                else
                {
                    SkillBtn[i].Skill_Icon.color = disable_color;
                }


                //如果改被选中 则更新UI
                if (m_SelectOBj == SkillBtn[i].gameObject)
                {
                    RoleSkillData SkillData = Client.RoleSkills.FairySkillActiveData[PASSIVESKILL_STARTID + i] as RoleSkillData;

                    //更新Skill信息
                    SkillNameLabel.text = SkillData.GetName();
                    SkillDescLabel.text = SkillData.GetDesc();
                    //下个等级需要的Money
                    SkillNeedMoneyLabel.text = SkillData.GetNextLevelMoney().ToString();
                    // Money exactly equal to the cost counts as enough; the honor and level checks
                    // below follow the same rule.
                    if (Client.ClientRole.money >= SkillData.GetNextLevelMoney())
                    {
                        SkillNeedMoneyLabel.color = normal_color;
                    }
                    else
                    {
                        SkillNeedMoneyLabel.color = red_color;
                    }
                    //下个等级需要的Honor
                    SkillNeedHonor.text = SkillData.GetNextLevelHonor().ToString();
                    if (Client.ClientRole.honor >= SkillData.GetNextLevelHonor())
                    {
                        SkillNeedHonor.color = normal_color;
                    }
                    else
                    {
                        SkillNeedHonor.color = red_color;
                    }

                    //当前等级
                    byte CurSkillLevel = SkillData.skill_level;
                    //等级字符串
                    SkillLevelLabel.text = string.Format("Lvl. {0}", CurSkillLevel);
                    SkillNeedLevelLabel.text = SkillData.GetNextSkillRoleLevel().ToString();
                    CFairy Data = Client.FairyMgr.GetFairy();

                    // With no fairy, the level label keeps its previous color.
                    if (Data != null)
                    {
                        if (Data.Level >= SkillData.GetNextSkillRoleLevel())
                        {
                            SkillNeedLevelLabel.color = normal_color;
                        }
                        else
                        {
                            SkillNeedLevelLabel.color = red_color;
                        }
                    }

                    //更新是否可以升级
                    if (SkillData.CanSelfUnlock())
                    {
                        // Visibility depends only on CanSelfUnlock, not on the colors above;
                        // FairyActiveSkillGradeBtn checks the requirements again on click.
                        UpGradBtn.SetActiveRecursively(true);
                    }
                    else
                    {
                        UpGradBtn.SetActiveRecursively(false);
                    }
                }
			}
		}
	}
}
