/*
 * Drives the skill upgrade button. A click either asks the server to lift the upgrade cooldown
 * while it blocks upgrades, or, after checking money, honor and fairy level, requests an upgrade
 * of the skill selected in FairyActiveSkillUI. Each frame, Update labels the button with the
 * remaining cooldown in minutes and seconds, or with the plain upgrade text once the cooldown has
 * run out.
 */
using System;
using UnityEngine;

public class FairyActiveSkillGradeBtn : MonoBehaviour
{
    public FairyActiveSkillUI FairyUI;
    public UIButtonText upgrade_btn;

    private void OnClick()
    {
        TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        // A blocking cooldown takes precedence, so that click sends no upgrade request.
        if (cup != null && cup.Forbid)
        {
            CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.skill_lv_up, 0);
        }
        else
        {
            SendSkillUpdate();
        }
    }

    private void SendSkillUpdate()
    {
        if (FairyUI != null)
        {
            GameObject obj = FairyUI.GetSelectObj();
            if (obj == null)
            {
                return;
            }

            FairyActiveSkillBtn SkillBtn = obj.GetComponent<FairyActiveSkillBtn>();
            if (SkillBtn == null)
            {
                return;
            }

            RoleSkillData SkillData = SkillBtn.GetSkillData();
            if (SkillData == null)
            {
                return;
            }

            if(isSendMessage(SkillData))
                CClientSendMessage.SendSkillUpdate(SkillData.GetID());
        }
    }

    /// <summary>
    /// Runs every check instead of stopping at the first failure, so each unmet requirement shows
    /// its own message. With no fairy, the level check is skipped.
    /// </summary>
    private bool isSendMessage(RoleSkillData SkillData)
    {
        bool isSend = true;
        if (Client.ClientRole.money < SkillData.GetNextLevelMoney())
        {
            Client.ShowSystemText(EClientText.E_CT_1102);
            isSend = false;
        }
        if (Client.ClientRole.honor < SkillData.GetNextLevelHonor())
        {
            Client.ShowSystemText(EClientText.E_CT_1101);
            isSend = false;
        }

        CFairy Data = Client.FairyMgr.GetFairy();
        if (Data != null && Data.Level < SkillData.GetNextSkillRoleLevel())
        {
            isSend = false;
            Client.ShowSystemText(EClientText.E_CT_1100);
        }
        return isSend;
    }

    void Update()
    {
        TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        if (cup != null)
        {
            if (cup.NowML > 0)
            {
                // Rounds the remaining time up. For example, 61.2 becomes 62, which passes 1 and 2
                // to the format. The text turns red while the cooldown blocks upgrades.
                int Now = (int)System.Math.Ceiling(cup.NowML);
                this.upgrade_btn.SetText(String.Format(CDataMgr.GetText(EClientText.E_CT_301), Now / 60, Now % 60));
                this.upgrade_btn.lable.color = (cup.Forbid ? Color.red : Color.white);
            }
            else
            {
                this.upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_5419));
                this.upgrade_btn.lable.color = Color.white;
            }
        }
    }
}
