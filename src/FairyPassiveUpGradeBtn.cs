/*
 * Handles the upgrade button for FairyPassiveUI. On click it asks the server to clear an active
 * skill-upgrade cooldown; otherwise it checks the selected skill and sends the upgrade request.
 * Update rewrites the button label every frame with the remaining cooldown or a ready text.
 */
using UnityEngine;
using System;

public class FairyPassiveUpGradeBtn : MonoBehaviour
{
    public FairyPassiveUI FaiyPassiveUI;
    public UIButtonText upgrade_btn;
    void OnClick()
    {
        TimeWaterCup tw = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        // A missing cooldown object counts as no cooldown and leads to the upgrade path; the clear
        // request is sent without a coin check or a confirmation.
        if (tw != null && tw.Forbid)
        {
            //#清除技能升级的冷却时间
            CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.skill_lv_up, 0);
        }
        else
        {
            SendSkillUpdate();
        }

    }

    /// <summary>
    /// All three checks always run, so every unmet requirement shows its own message: short on both
    /// money and honor gives two messages and false; without a fairy the level check is skipped.
    /// </summary>
    bool isSendMessage(RoleSkillData SkillData)
    {
        bool temp = true;

        if (Client.ClientRole.money < SkillData.GetNextLevelMoney())
        {
            Client.ShowSystemText(EClientText.E_CT_1102);
            temp = false;
        }

        if (Client.ClientRole.honor < SkillData.GetNextLevelHonor())
        {
            Client.ShowSystemText(EClientText.E_CT_1101);
            temp = false;
        }
        CFairy fairy = Client.FairyMgr.GetFairy();
        if (fairy != null && fairy.Level < SkillData.GetNextSkillRoleLevel())
        {
            temp = false;
            Client.ShowSystemText(EClientText.E_CT_1100);
        }
        return temp;
    }

    void SendSkillUpdate()
    {
        if (FaiyPassiveUI == null)
        {
            return;
        }
        GameObject SelectOBj = FaiyPassiveUI.GetSelectObj();
        if (SelectOBj == null)
        {
            return;
        }
        FairyPassiveSkillBtn btn = SelectOBj.GetComponent<FairyPassiveSkillBtn>();
        RoleSkillData SkillData = btn.GetSkillData();
        if (SkillData == null)
        {
            return;
        }
        // isSendMessage is evaluated first, so its messages appear even when CanBeNextLevel then
        // blocks the request.
        if (isSendMessage(SkillData) && SkillData.CanBeNextLevel())
        {
            CClientSendMessage.SendSkillUpdate(SkillData.GetID());
        }
    }

    void Update()
    {
        TimeWaterCup tw = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        if (tw != null)
        {
            if (tw.NowML > 0)
            {
                //将消耗的秒数转化为分秒
                int time = (int)Math.Ceiling(tw.NowML);
                upgrade_btn.SetText(string.Format(CDataMgr.GetText(EClientText.E_CT_301), time / 60, time % 60));
                upgrade_btn.lable.color = tw.Forbid ? Color.red : Color.white;
            }
            else
            {
                upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_5419));
                upgrade_btn.lable.color = Color.white;
            }
        }
    }
}
