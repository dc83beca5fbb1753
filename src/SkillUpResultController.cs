/*
 * Shows one RoleSkillData in a skill detail panel: icon, name, description, level, and the role
 * level, money and honor needed for the next level, with any shortfall drawn in red. SetData fills
 * every part, and while the panel is enabled the Client events re-run just the setters each change
 * affects. Update polls the skill-upgrade cooldown every frame to show the time left and set the
 * upgrade button's text. The button handlers learn a locked skill from a book in the inventory,
 * send an upgrade request after local checks, offer a coin-paid cooldown unfreeze, or equip and
 * unload the skill.
 */
using System;
using System.Collections;
using UnityEngine;
using Games.ItemPart;

public class SkillUpResultController : MonoBehaviour
{
    public UISprite icon;
    public UILabel skill_name;
    public UILabel skill_desc;
    public UILabel skill_level;
    public UILabel role_lv_need;
    public UILabel money_lv_need;
    public UILabel honor_need;
    public UILabel honor_current;
    public UILabel remainML;

    public UIButtonText upgrade_btn;

    /// <summary>
    /// 装备按钮
    /// </summary>
    public UIButtonText updown_btn;

    public UILabel studyTips;

    /// <summary>
    /// Null until SetData is given a skill; the event handlers and button handlers check for null
    /// before using it.
    /// </summary>
    private RoleSkillData skill_data;

    /// <summary>
    /// NGUI color markup that draws the formatted value in red, e.g. 500 becomes "[ff0000]500[-]";
    /// SetNeed uses it for each requirement the role does not meet.
    /// </summary>
    public static string error_string = "[ff0000]{0}[-]";
    /// <summary>
    /// Replaces the icon sprite with a UITexture on this object, giving it the sprite's position
    /// and scale and a depth one above it. Once the sprite is destroyed the field compares equal to
    /// null under Unity's equality, so later calls find the existing texture through
    /// GetComponentInChildren and keep its placement as it is.
    /// </summary>
    void SetIcon() {
        string icon = skill_data.GetIcon();

        UISprite old = this.icon;
        int old_depth = 0;
        Vector2 old_scale = Vector2.zero;
        Vector3 old_position = Vector3.zero;
        if (old != null) {
            old_scale = old.transform.localScale;
            old_position = old.transform.localPosition;
            old_depth = old.depth + 1;
            Destroy(old);
        }

        // Resets the x and y scale of this object to 1 and keeps z.
        Vector3 scale = transform.localScale;
        scale.x = scale.y = 1;
        this.transform.localScale = scale;

        UITexture texture = GetComponentInChildren<UITexture>();
        if (texture == null) {
            texture = NGUITools.AddWidget<UITexture>(this.gameObject);
            texture.depth = old_depth;
            texture.transform.localPosition = old_position;
            texture.transform.localScale = old_scale;
        }
        // The material is looked up by the skill's icon name and assigned to the texture.
        texture.material = TextureMgr.Instance.GetMaterialSkill(icon, texture);
    }

    void SetName() {
        skill_name.text = (string)(skill_data.GetData(WDB_SkillTableField.Skill_Name));
    }

    void SetDesc() {
        skill_desc.text = (string)(skill_data.GetData(WDB_SkillTableField.Desc));
    }

    void SetSkillLevel() {
        skill_level.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), skill_data.skill_level);
    }

    void SetTextTip() {
        TextTip.Add("Prefab/UI/TextTip", upgrade_btn.gameObject, string.Format(CDataMgr.GetText(EClientText.E_CT_312)), Color.green, new Vector3(0, 20, 0));
    }

    /// <summary>
    /// At the level limit all three requirements show "--". Otherwise each is shown plainly when
    /// the role meets it and red through error_string when it does not, or when ClientRole is null.
    /// </summary>
    void SetNeed() {
        if (skill_data.GotLimited()) {
            role_lv_need.text = "--";
            money_lv_need.text = "--";
            honor_need.text = "--";
            return;
        }

        // The level shown is the larger of the unlock level and the role level needed: an unlock
        // level of 10 and a role need of 15 gives 15.
        int nextSkillLevel = Math.Max(skill_data.GetUnLockLevel(), skill_data.GetSelfRoleLevelNeeded());
        string levelDisplay = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), nextSkillLevel);

        if (Client.ClientRole != null && Client.ClientRole.level >= nextSkillLevel) {
            role_lv_need.text = levelDisplay;
        }
        else {
            role_lv_need.text = string.Format(error_string, levelDisplay);
        }

        int need_money = skill_data.GetNextLevelMoney();
        if (Client.ClientRole != null && Client.ClientRole.money >= need_money) {
            money_lv_need.text = need_money.ToString();
        }
        else {
            money_lv_need.text = string.Format(error_string, need_money);
        }

        int need_honor = skill_data.GetNextLevelHonor();
        if (Client.ClientRole != null && Client.ClientRole.honor >= need_honor) {
            honor_need.text = need_honor.ToString();
        }
        else {
            honor_need.text = string.Format(error_string, need_honor);
        }
    }

    void SetCurrentHonor() {
        if (Client.ClientRole != null) {
            honor_current.text = Client.ClientRole.honor.ToString();
        }
    }

    /// <summary>
    /// The upgrade button is enabled only when the icon can be displayed and the skill is below its
    /// limit. The equip button reads the equip label while skillPos is -1 and the unload label
    /// otherwise. It is enabled only for displayable Culture-type skills whose level is above 0.
    /// </summary>
    void SetSKUButtonEnable() {
        //升级按钮的显示
        upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = skill_data.CanIconDisplay() && !skill_data.GotLimited();

        if (updown_btn != null) {
            //装备按钮的显示
            if (skill_data.skillPos == -1) {
                updown_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1502));
            }
            else {
                updown_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1503));
            }

            //可装备可卸下按钮的显示
            var skillTableData = CDataMgr.Skills.GetData(skill_data.GetID());
            int skill_type = (int)skillTableData.GetData(WDB_SkillTableField.Skill_Type);
            updown_btn.gameObject.GetComponent<UIImageButton>().enable = skill_data.CanIconDisplay() && skill_type == (int)SkillType.Culture
                && skill_data.skill_level > 0;
        }

        // For a locked skill, the upgrade button is shown and force-enabled only if a matching
        // skill book is held, which overrides the enable state set above; without a book it is
        // hidden and a tip is shown. An unlocked skill keeps the enable state set above.
        if (studyTips != null) {
            if (skill_data.isLock) {
                if (HasSkillBook()) {
                    upgrade_btn.gameObject.SetActiveRecursively(true);
                    upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = true;
                    studyTips.text = string.Empty;
                }
                else {
                    upgrade_btn.gameObject.SetActiveRecursively(false);
                    studyTips.text = CDataMgr.GetText(EClientText.E_CT_3077);
                }
            }
            else {
                upgrade_btn.gameObject.SetActiveRecursively(true);
                studyTips.text = string.Empty;
            }

        }
    }

    /// <summary>
    /// A null argument clears skill_data but leaves the current display as it is.
    /// </summary>
    public void SetData(RoleSkillData data) {
        skill_data = data;
        if (data != null) {
            SetIcon();
            SetName();
            SetDesc();
            SetSkillLevel();
            SetNeed();
            SetSKUButtonEnable();

            SetCurrentHonor();
        }
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so updates reach the panel only while it is
    /// enabled.
    /// </summary>
    void OnEnable() {
        Client.Instance.SkillDataUpdate += OnSkillDataUpdate;
        Client.Instance.EnterResp += OnEnterResp;
        Client.Instance.HonorChanged += OnHonorChanged;
        Client.Instance.MoneyChanged += OnMoneyChanged;
    }

    void OnDisable() {
        Client.Instance.SkillDataUpdate -= OnSkillDataUpdate;
        Client.Instance.EnterResp -= OnEnterResp;
        Client.Instance.HonorChanged -= OnHonorChanged;
        Client.Instance.MoneyChanged -= OnMoneyChanged;
    }

    /// <summary>
    /// An index of -1 refreshes whatever skill is shown; any other index refreshes only if it
    /// matches this skill's ID.
    /// </summary>
    void OnSkillDataUpdate(int skill_index) {
        if (skill_data != null) {
            if (skill_index != -1 &&
                skill_index != skill_data.GetID()) {
                return;
            }

            SetSkillLevel();
            SetNeed();
            SetSKUButtonEnable();
        }
    }

    /// <summary>
    /// Shows the text tip even when no skill is set; OnHonorChanged shows it too when a skill is
    /// set.
    /// </summary>
    void OnEnterResp() {
        OnHonorChanged();
        SetTextTip();
    }

    void OnHonorChanged() {
        if (skill_data != null) {
            SetTextTip();
            SetCurrentHonor();
            SetNeed();
        }
    }

    void OnMoneyChanged() {
        if (skill_data != null) {
            SetNeed();
        }
    }

    /// <summary>
    /// Each frame, the remaining time is rounded up to whole seconds and split into minutes and
    /// seconds: 125.3 becomes 126, shown as 2 and 6. The text is red while the cooldown forbids
    /// use. The button shows the cooldown label while forbidden, otherwise the learn or upgrade
    /// label depending on isLock. Nothing changes when no cooldown exists.
    /// </summary>
    void Update() {
        TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        if (cd != null) {
            if (cd.NowML > 0) {
                int second = (int)(Math.Ceiling(cd.NowML));
                remainML.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), second / 60, second % 60);
                remainML.color = cd.Forbid ? Color.red : Color.white;
            }
            else {
                remainML.text = string.Empty;
                remainML.color = Color.white;
            }

            if (!cd.Forbid) {
                if (skill_data != null) {
                    if (skill_data.isLock) {
                        upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1108));
                    }
                    else {
                        upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1501));
                    }
                }
            }
            else {
                upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_303));
            }
        }
    }

    /// <summary>
    /// Does nothing when no skill is set or no skill-upgrade cooldown exists. When the cooldown is
    /// not forbidding, a locked skill is learned from a held book and an unlocked one is upgraded.
    /// </summary>
    void OnSkillUpBtnPress() {
        if (skill_data != null) {
            TimeWaterCup cd = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
            if (cd != null) {
                if (!cd.Forbid) {
                    if (skill_data.isLock) {
                        if (!HasSkillBook()) {
                            Client.ShowSystemText(EClientText.E_CT_1107, skill_data.GetName());
                        }
                        else {
                            UseExistSkillBook();
                        }
                    }
                    else {
                        SkillUpgrade();
                    }
                }
                else {
                    MessageBox box = new MessageBox();
                    // The rounded-up seconds are divided into whole minutes and one is added: 126
                    // s gives 2 + 1 = 3 minutes, so the price is 3 × ResetSkillCDCoefficient coin.
                    int minite = (int)(Math.Ceiling(cd.NowML) / 60.0);
                    minite += 1;
                    box.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), minite * ClientValueConfig.ResetSkillCDCoefficient),
                        this.gameObject, delegate() {
                            // Coin is checked again when the dialog is confirmed, using the minute
                            // count captured when the dialog opened.
                            if (Client.ClientRole.coin >= minite * ClientValueConfig.ResetSkillCDCoefficient) {
                                CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.skill_lv_up, 0);
                            }
                            else {
                                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
                            }
                        }, null);
                }
            }

        }
    }

    /// <summary>
    /// Checks run in the order role level, money, honor, and the first failure shows its message
    /// and stops before any request is sent.
    /// </summary>
    void SkillUpgrade() {
        if (skill_data.CanIconDisplay() && !skill_data.GotLimited()) {
            if (skill_data.GetNextSkillRoleLevel() > Client.ClientRole.level) {
                Client.ShowSystemText(EClientText.E_CT_1100);
                return;
            }
            if (Client.ClientRole.money < skill_data.GetNextLevelMoney()) {
                Client.ShowSystemText(EClientText.E_CT_1102);
                return;
            }
            if (Client.ClientRole.honor < skill_data.GetNextLevelHonor()) {
                Client.ShowSystemText(EClientText.E_CT_1101);
                return;
            }
            CClientSendMessage.SendSkillUpdate(skill_data.GetID());
        }
    }

    /// <summary>
    /// Learn-skill items store the ID of the skill they teach in Para1; the search stops at the
    /// first match.
    /// </summary>
    bool HasSkillBook() {
        bool haveBook = false;
        ArrayList array = Client.Inventory.FindItemFunction((int)ItemFunction.LearnSkill);
        foreach (CItem item in array) {
            int skillID = (int)item.GetData(CItemTableField.Para1);
            if (skillID == skill_data.GetID()) {
                haveBook = true;
                break;
            }
        }
        return haveBook;
    }

    /// <summary>
    /// Only the first matching book is used.
    /// </summary>
    void UseExistSkillBook() {
        ArrayList array = Client.Inventory.FindItemFunction((int)ItemFunction.LearnSkill);
        foreach (CItem item in array) {
            int skillID = (int)item.GetData(CItemTableField.Para1);
            if (skillID == skill_data.GetID()) {
                ItemOperator.UseItem(item, false, true);
                break;
            }
        }
    }

    /// <summary>
    /// An unequipped skill (skillPos -1) is equipped unless every skill slot is full; an equipped
    /// one is unloaded by its slot position.
    /// </summary>
    void OnSkillEquipBtnPress() {
        if (skill_data != null) {
            if (skill_data.skillPos == -1) {
                if (Client.RoleSkills.FullEquipSkill()) {
                    Client.ShowSystemText(EClientText.E_CT_21013);
                }
                else {
                    CClientSendMessage.SendSkillEquip(skill_data.GetID());
                }
            }
            else {
                CClientSendMessage.SendSkillUnload(skill_data.skillPos);
            }
        }
    }
}
