/*
 * Holds one skill's data for a skill slot button, shows its icon and level, and hands the stored
 * data back to callers such as the upgrade button.
 */
using UnityEngine;

public class FairyActiveSkillBtn : MonoBehaviour
{
    private RoleSkillData m_SkillData;
    public UISprite Skill_Icon;
    public UILabel LevelLable;
    public UIAtlas mAtlas;

    public RoleSkillData GetSkillData()
    {
        return m_SkillData;
    }

    public void SetData(RoleSkillData Data)
    {
        Skill_Icon.spriteName =Data.GetIcon();
        LevelLable.text = Data.skill_level.ToString();
        m_SkillData = Data;
    }
}
