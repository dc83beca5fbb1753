/*
 * Fills the skill page: active and passive skill slots from the client's role skills, and equipped
 * slots from each active skill's skillPos. It refreshes on enable and on each enter, level-up,
 * skill data update and skill unload event from the client, and unsubscribes on disable. On enter,
 * the first active slot is also selected so its details show.
 */
using UnityEngine;

/// <summary>
/// 技能对话框的逻辑处理控制，
/// 
/// </summary>
public class SkillPageController : MonoBehaviour
{
    public SkillIconController[] skills;

    //  被动技能
    public SkillIconController[] skillPassives;

    public SkillIconController[] equipSkills;



    void OnEnable()
    {
        // Refreshes before subscribing, so the page fills even without a new enter response;
        // skills needs at least one slot.
        OnEnterResp();
        Singleton<Client>.Instance.EnterResp += OnEnterResp;
        Singleton<Client>.Instance.ExpLevelChanged += OnExpLevelChanged;
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
        Singleton<Client>.Instance.SkillUnload += OnSkillUnload;
    }

    private void RefreshAll()
    {

        //  设置技能ICON
        for (int i = 0; i < skills.Length; ++i)
        {
            RoleSkillData data = Client.RoleSkills.GetSkillData(i);
            if (data != null)
            {
                // Null data leaves the slot showing what it had before.
                skills[i].SetIcon(data);
            }
        }

        //  设置被动技能ICON
        for (int i = 0; i < skillPassives.Length; ++i)
        {
            RoleSkillData data = Client.RoleSkills.GetSkillSkillPassiveData(i);
            if (data != null)
            {
                skillPassives[i].SetIcon(data);
            }
        }

        //  清理右边的图片
        for (int i = 0; i < equipSkills.Length; ++i)
        {
            // Every equipped slot is cleared first, so a skill that was unequipped no longer shows
            // there.
            equipSkills[i].SetDefaultEquipSkillIcon();
        }

        //  把技能显示在右边缓存池的位置
        for (int i = 0; i < skills.Length; ++i)
        {
            RoleSkillData data = Client.RoleSkills.GetSkillData(i);
            //  如果装备的话，pos就不为-1.1看排序的。
            if (data != null && data.skillPos != -1)  
            {
                // skillPos is used directly as an index into equipSkills; -1 means the skill is
                // not equipped.
                equipSkills[ data.skillPos].SetEquipSkillIcon(data);
            }
        }

    }

    private void OnEnterResp()
    {
        RefreshAll();

        //  显示第一个技能的详细信息
        skills[0].gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.EnterResp -= OnEnterResp;
        Singleton<Client>.Instance.ExpLevelChanged -= OnExpLevelChanged;
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
        Singleton<Client>.Instance.SkillUnload -= OnSkillUnload;
    }

    //  升级后，可能会可以学习新技能。
    private void OnExpLevelChanged(bool levelup)
    {
        if (levelup)
        {
            RefreshAll();
        }
    }

    private void OnSkillDataUpdate(int skill_index)
    {
        RefreshAll();
    }

    //  脱下装备技能
    private void OnSkillUnload(int skillId)
    {
        //  找到技能的序号
        int index = Client.RoleSkills.GetSkill(skillId);
        // Selects the unloaded skill's slot so its details show, then redraws everything.
        if (index != -1)
        {
            skills[index].gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        }

        RefreshAll();
    }
}
