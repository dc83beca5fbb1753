/*
 * Owns one page of gang skills for a single building category. It loads the ids of the skills
 * whose Skill_Type equals skill_type, sorts them and assigns them to the icon array in order, so
 * skill_ids[i] belongs to skills[i]. Server updates arrive through RefreshAll, RefreshBuilding and
 * RefreshSkill, which pass the data to the building and icon controllers and redraw the shared
 * result panel. The selection lives in selected_skill, where -1 means the building itself is
 * selected, and clicks come back through delegates wired at the end of loadNdbs. SetCategory must
 * run before loading, since loadNdbs fails while the category is -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using net_protocol;

public class GangSkillPageController : MonoBehaviour {
    
    public GangBuildingController building;

    public GangSkillIconController[] skills;

    public int skill_type;

    public UILabel pageTab;

    private List<int> skill_ids = new List<int>();
    /// <summary>
    /// -1 selects the building; any other value is a skill id, not an icon index.
    /// </summary>
    private int selected_skill = -1;
    private int category = -1;  // for building

    /// <summary>
    /// True only after loadNdbs has finished every step; SelectBuilding and SelectSkill do nothing
    /// until then.
    /// </summary>
    bool bNdbLoaded = false;

    void OnEnable() {
        // Each time the page is shown, the selection resets to the building (a no-op before
        // loading).
        SelectBuilding();
    }

    public void SetCategory(int id) {
        this.category = id;
        this.building.SetCategory(category);
        foreach (GangSkillIconController icon in skills) {
            icon.SetCategory(category);
        }
    }
    
    public void RefreshAll(S2CGangBuilding buildInfo, List<Skill> skillList) {

        // Loading happens lazily on the first server update; if it fails, the update is dropped.
        if (!bNdbLoaded && !loadNdbs()) {
            return;
        }

        this.building.RefreshInfo(buildInfo, false);
        // Walks the loaded ids and stops at whichever list is shorter; ids beyond the icon count
        // have no icon.
        for (int skill_i = 0; skill_i < skill_ids.Count; ++skill_i) {
            if (skill_i >= skills.Length)
                break;
            skills[skill_i].RefreshBuildingInfo(buildInfo.building_category, buildInfo.building_level);
            Skill skillData = null;
            // Linear search of the server list for this icon's skill; an icon with no matching
            // entry keeps its previous skill level.
            foreach (Skill skill in skillList) {
                if (skill.skill_id == skill_ids[skill_i]) {
                    skillData = skill;
                    break;
                }
            }
            if (skillData != null) {
                skills[skill_i].RefreshSkillInfo(skillData, false);
            }
        }

        ShowResult();
    }

    public void RefreshBuilding(S2CGangBuilding buildInfo) {

        if (!bNdbLoaded && !loadNdbs()) {
            return;
        }

        this.building.RefreshInfo(buildInfo, true);
        for (int i = 0; i < skill_ids.Count; ++i) {
            if (i >= skills.Length)
                break;
            skills[i].RefreshBuildingInfo(buildInfo.building_category, buildInfo.building_level);
        }

        ShowResult();
    }

    public void RefreshSkill(Skill skillData) {
        // Maps the skill id to its icon index; an id not on this page leaves -1, and the update is
        // ignored.
        int skill_index = -1;
        for (int i = 0; i < skill_ids.Count; ++i) {
            if (skill_ids[i] == skillData.skill_id) {
                skill_index = i;
                break;
            }
        }

        if (skill_index > -1 && skill_index < skills.Length) {
            // Passing true makes the icon show its upgrade tip; the panel is redrawn only when the
            // updated skill is the selected one.
            skills[skill_index].RefreshSkillInfo(skillData, true);

            if (selected_skill == skillData.skill_id)
                ShowResult();
        }
    }

    public void SelectBuilding() {
        
        if (!bNdbLoaded)
            return;

        selected_skill = -1;
        LightDownSkills();
        ShowResult();
    }

    public void SelectSkill(int skillid) {
        
        if (!bNdbLoaded)
            return;

        selected_skill = skillid;
        LightUpSkill(skillid);
        ShowResult();
    }

    private void ShowResult() {
        if (selected_skill == -1) {
            building.ShowResult();
        } else {
            // If the selected id is not found, the index stays 0 and the first icon's panel is
            // shown.
            int index = 0;
            for (int i = 0; i < skill_ids.Count; ++i) {
                if (skill_ids[i] == selected_skill) {
                    index = i;
                    break;
                }
            }
            if (index >= skills.Length)
                return;
            skills[index].ShowResult();
        }
    }

    /// <summary>
    /// Switches the panel layout and radio highlight for the current selection without refilling
    /// any values.
    /// </summary>
    private void EnableResult() {
        if (selected_skill == -1) {
            LightDownSkills();
            building.EnableResult();
        } else {
            int index = 0;
            for (int i = 0; i < skill_ids.Count; ++i) {
                if (skill_ids[i] == selected_skill) {
                    index = i;
                    break;
                }
            }
            if (index >= skills.Length)
                return;
            LightUpSkill(skill_ids[index]);
            skills[index].EnableResult();
        }
    }

    private void LightDownSkills() {
        foreach (GangSkillIconController skillicon in skills) {
            UIRadioUnactiveButton radio = skillicon.gameObject.GetComponent<UIRadioUnactiveButton>();
            if (radio != null) {
                radio.InitCheck(false);
            }
        }
    }

    /// <summary>
    /// Checks only the icon whose assigned id matches and unchecks all the others.
    /// </summary>
    private void LightUpSkill(int skillid) {
        foreach (GangSkillIconController skillicon in skills) {
            UIRadioUnactiveButton radio = skillicon.gameObject.GetComponent<UIRadioUnactiveButton>();
            if (radio != null) {
                if (skillicon.GetSkillId() == skillid) {
                    radio.InitCheck(true);
                } else {
                    radio.InitCheck(false);
                }
            }
        }
    }

    /// <summary>
    /// Load order: collect and sort the matching ids, assign them to icons, set the tab name, load
    /// the building and then each icon, and finally wire the selection delegates. Any failure
    /// returns false.
    /// </summary>
    public bool loadNdbs() {
        if (bNdbLoaded)
            return true;

        if (category == -1)
            return false;

        int idx_SkillType = -1;
        int idx_ID = -1;
        if (!CDataMgr.Skills.GetFieldByName("Skill_Type", out idx_SkillType)) {
            return false;
        }
        if (!CDataMgr.Skills.GetFieldByName("Id", out idx_ID)) {
            return false;
        }

        skill_ids.Clear();
        int recordCount = CDataMgr.Skills.GetRecordCount();
        for (int i = 0; i < recordCount; ++i) {
            int st = CDataMgr.Skills.GetDataByNumber<int>(i, idx_SkillType);
            if (st == skill_type) {
                int id = CDataMgr.Skills.GetDataByNumber<int>(i, idx_ID);
                skill_ids.Add(id);
            }
        }

        // Sorting by id fixes the icon order regardless of the table's row order.
        skill_ids.Sort();

        // Every icon needs an id; an icon left at -1 fails its LoadNdb below, and the whole load
        // fails with it.
        for (int i = 0; i < skill_ids.Count && i < skills.Length; ++i) {
            skills[i].SetSkill(skill_ids[i]);
        }

        int idx_Name = -1;
        if (!CDataMgr.GangBuildDesc.GetFieldByName("Name", out idx_Name)) {
            return false;
        }

        // The category is also the row key in the building description table.
        this.pageTab.text = CDataMgr.GangBuildDesc.GetData<string>(category, idx_Name);

        // If any step fails, bNdbLoaded stays false and a later retry rebuilds the skill id list
        // from the start.
        if (!building.LoadNdb())
            return false;

        foreach (GangSkillIconController skill in skills) {
            if (!skill.LoadNdb())
                return false;
        }

        // The delegates are wired last, so clicks reach this page only after loading has fully
        // succeeded.
        this.building.OnSelectBuilding = this.SelectBuilding;

        foreach (GangSkillIconController skill in skills) {
            skill.OnSelectGangSkill = this.SelectSkill;
        }

        bNdbLoaded = true;

        return true;
    }
}
