/*
 * Drives one gang skill icon: it holds the skill id, the owning building's level and the skill's
 * current level, colors the icon and its level labels from those values, and fills the shared
 * result panel with upgrade requirements on request. LoadNdb must succeed first; until it sets the
 * loaded flag, the refresh methods, ShowResult and OnClick return without doing anything. The
 * building level caps the skill level at three per building level. Clicking the icon reports its
 * skill id through OnSelectGangSkill, but only once the building has reached at least level one.
 */
using UnityEngine;
using net_protocol;
using ProtoBuf;

public class GangSkillIconController : MonoBehaviour {
    public UISprite skill_icon;
    public UILabel skill_name;
    public UILabel skill_level;
    public UILabel skill_level_max;
    public GangSkillResultController result;

    public delegate void SelectGangSkillDelegate(int id);

    /// <summary>
    /// Assigned by the page controller after loading; OnClick invokes it with this icon's skill id.
    /// </summary>
    public SelectGangSkillDelegate OnSelectGangSkill;

    private ModelSkill modSkill = null;
    /// <summary>
    /// -1 means no skill is assigned, and LoadNdb refuses to load while it holds that value.
    /// </summary>
    private int skillid = -1;
    private int buildingCategory = 0;
    private int buildingLevel = 0;
    private int skillLevel = 0;
    /// <summary>
    /// Set only by a successful LoadNdb; it guards both refresh methods, ShowResult and OnClick.
    /// </summary>
    private bool bNdbLoaded = false;

    public static Color ink_default = Color.white;
    public static Color ink_dark = new Color(0.25f, 0.25f, 0.25f, 1f);

    public void SetCategory(int id) {
        buildingCategory = id;
    }

    public void SetSkill(int skillid) {
        this.skillid = skillid;
        // A newly assigned skill starts dimmed with its radio button disabled until building info
        // reports a built building.
        SetTinkColor(ink_dark, false);
    }

    public int GetSkillId() {
        return skillid;
    }

    public void RefreshBuildingInfo(int building_category, int building_level) {
        if (!bNdbLoaded)
            return;

        this.buildingCategory = building_category;
        this.buildingLevel = building_level;
        // The cap is three skill levels per building level, e.g. building level 2 gives a cap of
        // 6.
        skill_level_max.text = (buildingLevel * 3).ToString();

        if (buildingLevel < 1) {
            SetTinkColor(ink_dark, false);
        } else {
            SetTinkColor(ink_default, true);
        }

        // The label is white when the skill is unlearned or within the cap and red otherwise (&&
        // binds before ||); e.g. building level 2 with skill level 7 exceeds the cap of 6 and
        // shows red.
        if (skillLevel == 0 || buildingLevel >= 1 && skillLevel <= buildingLevel * 3) {
            skill_level.TopColor = Color.white;
            skill_level.BottomColor = Color.white;
        } else {
            skill_level.TopColor = Color.red;
            skill_level.BottomColor = Color.red;
        }
    }

    public void RefreshSkillInfo(Skill skillData, bool upgrade) {
        if (!bNdbLoaded)
            return;

        // skillData must be non-null; the page controller only calls this with a matched skill.
        this.skillLevel = skillData.level;
        skill_level.text = skillLevel.ToString();

        // Same white/red rule as RefreshBuildingInfo, re-evaluated against the new skill level.
        if (skillLevel == 0 || buildingLevel >= 1 && skillLevel <= buildingLevel * 3) {
            skill_level.TopColor = Color.white;
            skill_level.BottomColor = Color.white;
        } else {
            skill_level.TopColor = Color.red;
            skill_level.BottomColor = Color.red;
        }

        if (upgrade)
            ShowUpgradeEffect();
    }

    /// <summary>
    /// Switches the shared panel to the skill layout without filling any values: note, description
    /// title and building requirements are hidden, and skill requirements are shown.
    /// </summary>
    public void EnableResult() {
        result.note.gameObject.SetActiveRecursively(false);
        result.descTitle.DoDisable();
        result.descTitle.gameObject.SetActiveRecursively(false);
        result.buildingRequestNode.DoDisable();
        result.buildingRequestNode.gameObject.SetActiveRecursively(false);
        result.skillRequestNode.DoEnable();
        result.skillRequestNode.gameObject.SetActiveRecursively(true);
    }

    public void ShowResult() {
        // The player's gang member record supplies the contribution figures; without it the panel
        // is left untouched.
        if (Client.gangManager.Me == null)
            return;

        if (!bNdbLoaded)
            return;

        result.buildingRequestNode.DoDisable();
        result.buildingRequestNode.gameObject.SetActiveRecursively(false);
        result.skillRequestNode.DoEnable();
        result.skillRequestNode.gameObject.SetActiveRecursively(true);

        result.SetSkillIcon(skill_icon);
        result.level.text = string.Format(CDataMgr.GetText(8373), skillLevel);

        result.note.gameObject.SetActiveRecursively(false);
        result.descTitle.DoDisable();
        result.descTitle.gameObject.SetActiveRecursively(false);
        // The description moves to the skill-layout anchor because the same panel is also used by
        // the building view.
        result.desc.transform.localPosition = result.descSkillPos.localPosition;

        int idx_Desc = -1;
        // Without a Desc column the method stops here, leaving the name, requirements and button
        // as they were.
        if (!CDataMgr.Skills.GetFieldByName("Desc", out idx_Desc)) {
            return;
        }

        result.desc.text = CDataMgr.Skills.GetData<string>(skillid, idx_Desc);
        result.name.text = modSkill.Skill_Name;

        bool canUpgrade = true;

        // The required role level grows linearly with the current skill level, e.g. UnLock 10,
        // Level_V 5 and skill level 2 require level 20.
        int request_level = modSkill.UnLock + skillLevel * modSkill.Level_V;

        result.requestLevel.text = request_level.ToString();
        if (Client.ClientRole.level < request_level) {
            result.requestLevel.color = Color.red;
            canUpgrade = false;
        } else {
            result.requestLevel.color = Color.white;
        }

        int contribution = GetNextLevelContri();
        // A zero cost, which includes a missing column, is shown as '--' and blocks upgrading; it
        // also overwrites the role-level requirement written above.
        if (contribution == 0) {
            result.requestLevel.text = "--";
            result.requestLevel.color = Color.white;
            result.requestContri.text = "--";
            result.requestContri.color = Color.white;
            canUpgrade = false;
        } else {
            result.requestContri.text = contribution.ToString();
            if (Client.gangManager.Me.gang_contribution < contribution) {
                result.requestContri.color = Color.red;
                canUpgrade = false;
            } else {
                result.requestContri.color = Color.white;
            }
        }

        int honor = GetNextLevelHonor();
        if (honor == 0) {
            result.requestHonor.text = "--";
            result.requestHonor.color = Color.white;
            canUpgrade = false;
        } else {
            result.requestHonor.text = honor.ToString();
            if (Client.ClientRole.honor < honor) {
                result.requestHonor.color = Color.red;
                canUpgrade = false;
            } else {
                result.requestHonor.color = Color.white;
            }
        }

        result.currentHonor.text = Client.ClientRole.honor.ToString();
        result.myContri.text = Client.gangManager.Me.gang_contribution.ToString();

        // Upgrading is also blocked while the building is unbuilt or the skill already sits at the
        // cap of three per building level.
        if (buildingLevel < 1 || skillLevel >= buildingLevel * 3) {
            canUpgrade = false;
        }

        if (canUpgrade) {
            UIImageButton button = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            button.enable = true;
            Button.SetDelegateToButton(
                result.ok_btn.gameObject,
                () => {
                    SendUpgradeSkill();
                }
            );
        } else {
            UIImageButton button = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            button.enable = true;
            Button.SetDelegateToButton(
                result.ok_btn.gameObject,
                () => {
                    SendUpgradeSkill();
                }
            );
        }

        result.ok_btn.SetText(CDataMgr.GetText(8385));
    }

    /// <summary>
    /// Reads the contribution cost of the next skill level: the column name comes from the skill's
    /// Contribution value (3 gives Contribution_3) and the row is skillLevel + 1. Returns 0 when
    /// the column is missing.
    /// </summary>
    private int GetNextLevelContri() {
        string fieldName = "Contribution_" + modSkill.Contribution;
        int idx_Contribution = 0;
        if (!CDataMgr.Cost.GetFieldByName(fieldName, out idx_Contribution)) {
            return 0;
        }

        return CDataMgr.Cost.GetData<int>(skillLevel + 1, idx_Contribution);
    }

    /// <summary>
    /// Same lookup as GetNextLevelContri, using the Honor_ column family.
    /// </summary>
    private int GetNextLevelHonor() {
        string fieldName = "Honor_" + modSkill.Honor;
        int idx_Honor = 0;
        if (!CDataMgr.Cost.GetFieldByName(fieldName, out idx_Honor)) {
            return 0;
        }

        return CDataMgr.Cost.GetData<int>(skillLevel + 1, idx_Honor);
    }

    /// <summary>
    /// Builds the skill model from the skills table row for skillid and fills the name and level
    /// labels. Returns false, leaving the loaded flag unset, when no skill is assigned or the row
    /// is missing.
    /// </summary>
    public bool LoadNdb() {
        if (skillid == -1)
            return false;

        WDBSheetLine skillRecord = CDataMgr.Skills.GetData(skillid);
        if (skillRecord == null)
            return false;

        modSkill = new ModelSkill();
        modSkill.LoadConfig(CDataMgr.Skills, skillRecord);

        skill_name.text = modSkill.Skill_Name;
        skill_level.text = skillLevel.ToString();
        // Shows the raw building level until RefreshBuildingInfo replaces it with the computed
        // cap.
        skill_level_max.text = buildingLevel.ToString();

        bNdbLoaded = true;
        return true;
    }

    /// <summary>
    /// Tints each direct child widget (not deeper descendants) and switches the radio component on
    /// this object, so a dark icon is also not selectable.
    /// </summary>
    private void SetTinkColor(Color color, bool enableRadio) {
        int childCount = gameObject.transform.GetChildCount();
        for (int i = 0; i < childCount; ++i) {
            Transform child = gameObject.transform.GetChild(i);
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget != null) {
                widget.color = color;
            }
        }

        UIRadioUnactiveButton radio = gameObject.GetComponent<UIRadioUnactiveButton>();
        if (radio != null) {
            radio.enabled = enableRadio;
        }
    }

    private void SendUpgradeSkill() {
        CClientSendMessage.SendGangSkillUpgrade(skillid);
    }

    /// <summary>
    /// Clicks are ignored before loading and while the building level is below one, so skills of an
    /// unbuilt building can't be selected.
    /// </summary>
    void OnClick() {
        if (!bNdbLoaded)
            return;

        if (buildingLevel < 1)
            return;

        if (OnSelectGangSkill != null) {
            OnSelectGangSkill(skillid);
        }
    }

    /// <summary>
    /// Pops a green floating text tip anchored on the result panel's confirm button.
    /// </summary>
    private void ShowUpgradeEffect() {
        GameObject okBtn = result.ok_btn.gameObject;
        TextTip.Add("Prefab/UI/TextTip", okBtn, CDataMgr.GetText(8388), Color.green, Vector3.zero);
    }
}
