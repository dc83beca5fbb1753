/*
 * Fills a grid of passive skill slots with one group per column; each entry holds an icon and an
 * optional arrow. RefreshAll asks the client's role skills for data by column and row. It sets
 * each icon and dims the arrow when the skill cannot be displayed. It refreshes on enable and on
 * enter, level-up and skill data update events. After an enter event, it selects the first slot of
 * the first column.
 */
using System;
using UnityEngine;

//  每个技能的信息
[System.Serializable]
public class OneSkillCollect {
    
       public UISprite arrow;
       public SkillIconController icon;
}

//  每列技能的信息
[System.Serializable]
public class SkillPassiveCollectGroup
{
    public OneSkillCollect[] skill_line;
}

/// <summary>
/// 技能对话框的逻辑处理控制，
/// 
/// </summary>
public class SkillPassivePageController : MonoBehaviour
{

    //  箭头不可见的颜色
    public static Color arrow_disable_color = new Color(1.0f * 0.25f, 1.0f * 0.25f, 1.0f * 0.25f, 1f);
    public static Color arrow_normal_color = Color.white;

    public SkillPassiveCollectGroup[] skills;


    void OnEnable()
    {
        // Refreshes before subscribing; skills[0] needs at least one entry because OnEnterResp
        // selects it.
        OnEnterResp();
        Singleton<Client>.Instance.EnterResp += OnEnterResp;
        Singleton<Client>.Instance.ExpLevelChanged += OnExpLevelChanged;
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.EnterResp -= OnEnterResp;
        Singleton<Client>.Instance.ExpLevelChanged -= OnExpLevelChanged;
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
    }

    void RefreshAll()
    {



        //  设置被动技能ICON
        for (int i = 0; i < skills.Length; ++i)
        {

            SkillPassiveCollectGroup skillg = skills[i];

            for (int j = 0; j < skillg.skill_line.Length; ++j)
            {

                // Positions without data keep their previous icon and arrow colour.
                RoleSkillData data = Client.RoleSkills.GetSkillPassiveData(i, j);
                if (data != null)
                {

                    skillg.skill_line[j].icon.SetIcon(data);

                    //  更新箭头的颜色
                    UISprite arrow = skillg.skill_line[j].arrow;
                    
                    if (arrow != null)
                    {
                        // The arrow follows the icon's tint rule: white when the skill can be
                        // displayed, quarter brightness otherwise.
                        arrow.color = data.CanIconDisplay() ? arrow_normal_color: arrow_disable_color;
                    }


                }
            }



        }




    }

    //  进入场景的时候
    void OnEnterResp()
    {
        RefreshAll();

        //  显示第一个技能的详细信息
        skills[0].skill_line[0].icon.gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
    }

    //  升级后
    void OnExpLevelChanged(bool levelup)
    {
        if (levelup)
        {
            RefreshAll();
        }
    }

    void OnSkillDataUpdate(int skill_index)
    {

        RefreshAll();
    }


}
