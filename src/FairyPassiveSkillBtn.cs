/*
 * Holds one skill's data for a passive skill button, showing its icon and level on SetData and
 * returning the stored data on request.
 */
using UnityEngine;

public class FairyPassiveSkillBtn:MonoBehaviour
    {
        private RoleSkillData m_SkillData;
        public UISprite Skill_Icon;
        public UILabel LevelLable;

         public RoleSkillData GetSkillData()
        {
            return m_SkillData;
        }

       
        /// <summary>
        /// 数据初始化
        /// </summary>
        public void SetData(RoleSkillData Data)
        {
            // Data must not be null, because its icon is read before the data is stored.
            Skill_Icon.spriteName =Data.GetIcon();
            LevelLable.text = Data.skill_level.ToString();
            m_SkillData = Data;
        }
    }
