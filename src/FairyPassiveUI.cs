/*
 * Shows eight passive fairy skills, read from the passive table at consecutive IDs from
 * PASSIVESKILL_STARTID, on the SkillBtn buttons. It also shows the details of the button whose
 * GameObject is m_SelectOBj. Refresh rebuilds everything on enable, on each skill-data update
 * event, and when OnSelectSkill reports a new selection. FairyPassiveUpGradeBtn reads the
 * selection through GetSelectObj.
 */
using UnityEngine;

public class FairyPassiveUI : MonoBehaviour
{
    /// <summary>
    /// Grey marks icons of skills that cannot be displayed; red marks requirements that are not
    /// met.
    /// </summary>
    Color disable_color = new Color(0.25f, 0.25f, 0.25f, 1f);
    Color normal_color = new Color(1f, 1f, 1f, 1f);
    Color red_color = new Color(1f, 0f, 0f, 1f);
    /// <summary>
    /// Covers IDs 20004 to 20011, so SkillBtn needs at least 8 entries.
    /// </summary>
    private int PASSIVESKILLCOUNT = 8;
    private int PASSIVESKILL_STARTID = 20004;

    public UISprite CurSkillSprite;
    public UILabel SkillNameLabel;
    public UILabel SkillDescLabel;
    public UILabel SkillNeedLevelLabel;
    public UILabel SkillNeedMoneyLabel;
    public UILabel SkillNeedHonor;
    public UILabel SkillLevelLabel;
    public GameObject UpGradBtn;
    public FairyPassiveSkillBtn[] SkillBtn;

    GameObject m_SelectOBj;
    public GameObject GetSelectObj()
    {
        return m_SelectOBj;
    }
    void OnEnable()
    {
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
        // The first button is selected before Refresh so the details show its skill.
        m_SelectOBj = SkillBtn[0].gameObject;
        Refresh();
        SkillBtn[0].SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        if (CurSkillSprite != null)
        {
            // Runs after Refresh has set the button's data, so the first button's current sprite
            // is copied.
            CurSkillSprite.spriteName = SkillBtn[0].Skill_Icon.spriteName;
        }
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
    }

    void OnSkillDataUpdate(int skill_index)
    {
        Refresh();
    }

    void OnSelectSkill(GameObject gameobject)
    {
        m_SelectOBj = gameobject;
        Refresh();
    }

    void Refresh()
    {
        // The upgrade button is hidden first and only shown when the selected skill exists and
        // CanSelfUnlock is true.
        UpGradBtn.SetActiveRecursively(false);

        for (int i = 0; i < PASSIVESKILLCOUNT; ++i)
        {
            // Icons start grey and stay grey when the table gives no RoleSkillData for that ID.
            SkillBtn[i].Skill_Icon.color = disable_color;

            RoleSkillData skilldata = Client.RoleSkills.FairySkillPassiveData[PASSIVESKILL_STARTID + i] as RoleSkillData;
            if (skilldata != null)
            {
                SkillBtn[i].SetData(skilldata);
                if (skilldata.CanIconDisplay())
                {
                    SkillBtn[i].Skill_Icon.color = normal_color;
                }
                else
                {
                    SkillBtn[i].Skill_Icon.color = disable_color;
                }
                // Only the selected button writes the detail labels.
                if (m_SelectOBj == SkillBtn[i].gameObject)
                {
                    SkillNameLabel.text = skilldata.GetName();
                    SkillDescLabel.text = skilldata.GetDesc();
                    SkillNeedMoneyLabel.text = skilldata.GetNextLevelMoney().ToString();
                    if (Client.ClientRole.money >= skilldata.GetNextLevelMoney())
                    {
                        SkillNeedMoneyLabel.color = normal_color;
                    }
                    else
                    {
                        SkillNeedMoneyLabel.color = red_color;
                    }
                    SkillNeedHonor.text = skilldata.GetNextLevelHonor().ToString();
                    if (Client.ClientRole.honor >= skilldata.GetNextLevelHonor())
                    {
                        SkillNeedHonor.color = normal_color;
                    }
                    else
                    {
                        SkillNeedHonor.color = red_color;
                    }
                    int skilllevel = (int)skilldata.skill_level;
                    SkillLevelLabel.text = string.Format("Lvl. {0}", skilllevel);
                    // The needed level is compared with the fairy's level, not the role's; without
                    // a fairy the label keeps its previous colour.
                    SkillNeedLevelLabel.text = skilldata.GetNextSkillRoleLevel().ToString();
                    CFairy fairy = Client.FairyMgr.GetFairy();
                    if (fairy != null)
                    {
                        if (fairy.Level >= skilldata.GetNextSkillRoleLevel())
                        {
                            SkillNeedLevelLabel.color = normal_color;
                        }
                        else
                        {
                            SkillNeedLevelLabel.color = red_color;
                        }
                    }
                    if (skilldata.CanSelfUnlock())
                    {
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
