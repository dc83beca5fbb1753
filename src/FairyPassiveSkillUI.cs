/*
 * Drives a fairy skill panel that shows skills from the client's passive and active fairy-skill
 * tables. On enable it subscribes to the client's skill-data update event, fills the inner slots
 * from the passive table and the outer slots from the active table, and sends OnChooseButton to
 * the first inner slot. Selecting a slot through SetSelectSill sets mType from whether the skill
 * ID is in the passive table. mType then decides whether RefreshSkillDesc shows the requirement
 * labels with the upgrade button or the call-up button. Update tracks the skill-upgrade cooldown
 * each frame and, during a call-up, flashes random active skills in the selected slot until a full
 * Refresh. The button handlers check cooldown, role stats or coins before sending requests.
 */
using UnityEngine;
using System.Collections;
using System;

public class FairyPassiveSkillUI : MonoBehaviour
{
    /// <summary>
    /// Outer slots, indexed by each active skill's skillPos; RefreshActiveSkill blanks every one of
    /// them before placing skills, so slots without a skill show the empty placeholder.
    /// </summary>
    public SkillIconController[] OutSkills;
    /// <summary>
    /// Inner slots, filled in the enumeration order of the passive table; six_star uses the same
    /// index, so both arrays need at least as many entries as that table has.
    /// </summary>
    public SkillIconController[] InSkills;
    public UILabel skill_name;
    public UILabel skill_desc;
    public UILabel money_lv_need;
    public UILabel money_lv_needC;
    public UILabel role_lv_need;
    public UILabel role_lv_needC;
    public UILabel hornor_need;
    public UILabel hornor_needC;
    public UILabel curr_hornor_need;
    public UILabel curr_hornor_needC;
    /// <summary>
    /// One marker per inner slot, switched on for unlocked passive skills; InitSixStar on enable is
    /// the only place they are switched off.
    /// </summary>
    public GameObject[] six_star;
    public GameObject mSelectIcon;
    /// <summary>
    /// Slot whose skill is shown in the description area; set by SetSelectSill, cleared on disable,
    /// and read by Update and the button handlers.
    /// </summary>
    SkillIconController mSelectSkill = default(SkillIconController);
    public UILabel remainML;
    public UILabel mSkillExpain;
    public UIButtonText upgrade_btn;
    public UIButtonText callup_btn;
    public GameObject FairyCollider;
    public UILabel mStudyLabel;

    /// <summary>
    /// Format that wraps a value in red colour markup; SetNeed uses it for requirements the role
    /// does not meet.
    /// </summary>
    public static string error_string = "[ff0000]{0}[-]";
    private int mType = 0; //0为被动技能，1为主动技能
    /// <summary>
    /// Call-up cycle length in seconds; with mfInteral at 0.05 s between swaps, a 3 s cycle shows
    /// fewer than 60 random skills, and fewer at low frame rates.
    /// </summary>
    private float mCallDuringTime = 3.0f;
    /// <summary>
    /// Both timestamps are in Time.timeSinceLevelLoad seconds and are set together when a call-up
    /// is confirmed.
    /// </summary>
    private float mCallStartTime = 0f;
    private float mChangeSkillTime = 0f;
    private float mfInteral = 0.05f;
    /// <summary>
    /// True from a confirmed call-up until Update ends the cycle or a new slot is selected.
    /// </summary>
    private bool mbCall = false;
    /// <summary>
    /// SetDesc places the description at one of these two positions according to mType.
    /// </summary>
    private static Vector3 ACTIVEDESPOS = new Vector3(136, 18, 0);
    private static Vector3 UNACTIVEDESPOS = new Vector3(136, 18, 0);

    /// <summary>
    /// Sent with the call-up request; OnSkillCallUp only starts a call-up when it is zero or more.
    /// </summary>
    private int mIndex = 0;//精灵技能，0保底，1，升级加1

    public void SetIndex(int index)
    {
        mIndex = index;
    }

    /// <summary>
    /// Leaves the label unchanged when no client role exists.
    /// </summary>
    void SetCurrentHonor()
    {
        if (Client.ClientRole != null)
        {
            curr_hornor_need.text = Client.ClientRole.honor.ToString();
        }
    }

    /// <summary>
    /// An empty slot shows the placeholder texture instead of a skill icon.
    /// </summary>
    void SetFairySkillIcon(RoleSkillData data)
    {
        if (data != null)
            SetImage(data.GetIcon());
        else
            SetImage("empty_back_small");
    }

    /// <summary>
    /// Points mSelectIcon's texture at the named skill material, adding a UITexture on first use.
    /// </summary>
    void SetImage(string dataName)
    {
        GameObject icon = mSelectIcon;
        int depth = 0;
        Vector2 local_v2 = Vector2.zero;
        // The captured scale and depth 10 are only applied when a UITexture has to be added below;
        // an existing texture keeps its own.
        if (null != icon)
        {
            local_v2 = icon.transform.localScale;
            depth = 10;
        }
        Vector3 scale_3 = transform.localScale;
        // Only x and y are forced to 1; z keeps its current value.
        scale_3.x = scale_3.y = 1.0f;
        transform.localScale = scale_3;
        UITexture texture = mSelectIcon.GetComponent<UITexture>();
        if (null == texture)
        {
            texture = mSelectIcon.AddComponent<UITexture>();
            texture.depth = depth;
            texture.transform.localScale = local_v2;
        }
        // The material is looked up by name on every call, so repeated selections swap the same
        // texture's material.
        texture.material = Singleton<TextureMgr>.Instance.GetMaterialSkill(dataName, texture);
    }

    /// <summary>
    /// mType becomes 0 only for a skill found in the passive table; an empty slot or any other
    /// skill gives 1.
    /// </summary>
    public void SetSelectSill(SkillIconController controler)
    {
        mSelectSkill = controler;
        // Clearing the flag makes Update stop any running call-up cycle.
        mbCall = false;
        if (mSelectSkill.SkillData == null)
        {
            mType = 1; //空技能显示主动技能
        }
        else
        {
            if (isPassiveSkill(mSelectSkill.SkillData.GetID()) == true)
            {
                mType = 0;
            }

            else
            {
                mType = 1;
            }
        }
        // RefreshSkillDesc runs first because it sets the button visibility; the lock checks below
        // then override it.
        RefreshSkillDesc();
        SetFairySkillIcon(mSelectSkill.SkillData);

        // An empty slot stops here after the placeholder icon, leaving the buttons as
        // RefreshSkillDesc set them.
        if (mSelectSkill.SkillData == null)
        {
            return;
        }
        // A locked skill needs a matching item to be studied; an unlocked one can be upgraded
        // until GotLimited reports its limit.
        if (mSelectSkill.SkillData.isLock)
        {
            SetSKUButtonEnable();
        }
        else
        {
            mStudyLabel.text = string.Empty;
            upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = !mSelectSkill.SkillData.GotLimited();
        }
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so updates only refresh the panel while it is
        // enabled.
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
        InitSixStar();
        // mSelectSkill is null after OnDisable, so this Refresh hides the name, description and
        // requirement labels.
        Refresh();
        // The first inner slot gets OnChooseButton; DontRequireReceiver avoids an error when
        // nothing handles it.
        InSkills[0].SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        // The collider is only shown while a call-up cycle runs, so it starts hidden.
        FairyCollider.gameObject.SetActiveRecursively(false);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
        mSelectSkill = null;
    }

    /// <summary>
    /// A skill counts as passive exactly when its ID is a key of the passive table.
    /// </summary>
    bool isPassiveSkill(int skillid)
    {
        if (Client.RoleSkills.FairySkillPassiveData.ContainsKey(skillid))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Honor and both slot rows are updated before the description, which reads mType and
    /// mSelectSkill.
    /// </summary>
    void Refresh()
    {
        SetCurrentHonor();
        RefreshPassiveSkill();
        RefreshActiveSkill();
        RefreshSkillDesc();
    }

    void InitSixStar()
    {
        foreach (GameObject cell in six_star)
        {
            cell.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Quality picks the name colour: 4 gives blue, 5 purple, 6 gold, and 3 or any other value
    /// keeps ActiveColor.
    /// </summary>
    void SetName()
    {
        if (mSelectSkill == null)
        {
            return;
        }
        if (mSelectSkill.SkillData == null)
        {
            return;
        }
        skill_name.gameObject.SetActiveRecursively(true);
        skill_name.text = (string)mSelectSkill.SkillData.GetData(WDB_SkillTableField.Skill_Name);
        int quality = mSelectSkill.SkillData.GetSkill_Quality();
        skill_name.color = CItemData.ActiveColor;
        if (quality == 3)
        {
            skill_name.color = CItemData.ActiveColor;
        }
        if (quality == 4)
        {
            skill_name.color = CItemData.BlueColor;
        }
        else if (quality == 5)
        {
            skill_name.color = CItemData.PurpleColor;
        }
        else if (quality == 6)
        {
            skill_name.color = CItemData.GoldColor;
        }
    }

    void SetDesc()
    {
        if (mSelectSkill == null)
        {
            return;
        }
        if (mSelectSkill.SkillData == null)
        {
            return;
        }
        if (mType == 0)
        {
            skill_desc.transform.localPosition = UNACTIVEDESPOS;
        }
        else
        {
            skill_desc.transform.localPosition = ACTIVEDESPOS;
        }
        skill_desc.gameObject.SetActiveRecursively(true);
        skill_desc.text = (string)mSelectSkill.SkillData.GetData(WDB_SkillTableField.Desc);
    }

    /// <summary>
    /// Shows the six requirement labels, marking each requirement in red when the role falls short
    /// or no role exists.
    /// </summary>
    void SetNeed()
    {
        if (mSelectSkill == null)
        {
            return;
        }
        if (mSelectSkill.SkillData == null)
        {
            return;
        }
        money_lv_need.gameObject.SetActiveRecursively(true);
        money_lv_needC.gameObject.SetActiveRecursively(true);
        role_lv_need.gameObject.SetActiveRecursively(true);
        role_lv_needC.gameObject.SetActiveRecursively(true);
        hornor_need.gameObject.SetActiveRecursively(true);
        hornor_needC.gameObject.SetActiveRecursively(true);

        // Skills at their limit show "--" for all three requirements and skip the checks.
        if (mSelectSkill.SkillData.GotLimited())
        {
            role_lv_need.text = "--";
            money_lv_need.text = "--";
            hornor_need.text = "--";
            return;
        }
        // The level needed is the higher of the two: unlock level 20 and self level 25 give 25, so
        // a level-22 role sees it in red.
        int nextSkillRoleLevel = Math.Max(mSelectSkill.SkillData.GetUnLockLevel(), mSelectSkill.SkillData.GetSelfRoleLevelNeeded());
        string levelStr = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), nextSkillRoleLevel);
        if (Client.ClientRole != null && Client.ClientRole.level >= nextSkillRoleLevel)
        {
            role_lv_need.text = levelStr;
        }
        else
        {
            role_lv_need.text = string.Format(error_string, levelStr);
        }
        int money = mSelectSkill.SkillData.GetNextLevelMoney();
        if (Client.ClientRole != null && Client.ClientRole.money >= money)
        {
            money_lv_need.text = money.ToString();
        }
        else
        {
            money_lv_need.text = string.Format(error_string, money);
        }
        int honor = mSelectSkill.SkillData.GetNextLevelHonor();
        if (Client.ClientRole != null && Client.ClientRole.honor >= honor)
        {
            hornor_need.text = honor.ToString();
        }
        else
        {
            hornor_need.text = string.Format(error_string, honor);
        }
    }

    /// <summary>
    /// Hides every label first, so an empty or missing selection leaves only the buttons chosen
    /// below.
    /// </summary>
    void RefreshSkillDesc()
    {
        skill_name.gameObject.SetActiveRecursively(false);
        skill_desc.gameObject.SetActiveRecursively(false);
        money_lv_need.gameObject.SetActiveRecursively(false);
        money_lv_needC.gameObject.SetActiveRecursively(false);
        role_lv_need.gameObject.SetActiveRecursively(false);
        role_lv_needC.gameObject.SetActiveRecursively(false);
        hornor_need.gameObject.SetActiveRecursively(false);
        hornor_needC.gameObject.SetActiveRecursively(false);
        if (mType == 0)
        {
            mSkillExpain.gameObject.SetActiveRecursively(true);
            callup_btn.gameObject.SetActiveRecursively(false);
            upgrade_btn.gameObject.SetActiveRecursively(true);
            // The cooldown label is only shown for a selected, unlocked skill.
            if (mSelectSkill != null && mSelectSkill.SkillData != null && !mSelectSkill.SkillData.isLock)
            {
                remainML.gameObject.SetActiveRecursively(true);
            }
            else
            {
                remainML.gameObject.SetActiveRecursively(false);
            }

            // Each Set* call returns early without a selected skill, so those labels stay hidden.
            SetNeed();
            SetName();
            SetDesc();
        }
        else
        {
            SetName();
            SetDesc();
            mSkillExpain.gameObject.SetActiveRecursively(false);
            callup_btn.gameObject.SetActiveRecursively(true);
            remainML.gameObject.SetActiveRecursively(false);
            upgrade_btn.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Slot order follows the dictionary's enumeration order, not the skill IDs; the stars are only
    /// switched on here.
    /// </summary>
    void RefreshPassiveSkill()
    {
        int index = 0;
        foreach (System.Collections.DictionaryEntry entry in Client.RoleSkills.FairySkillPassiveData)
        {
            RoleSkillData data = (RoleSkillData)entry.Value;
            InSkills[index].SetIcon(data);
            if (!data.isLock)
            {
                six_star[index].SetActiveRecursively(true);
            }
            index++;
        }
    }

    /// <summary>
    /// Uses the first item from function 506 whose Para1 equals the selected skill's ID; with none,
    /// nothing happens.
    /// </summary>
    void SkillStudy()
    {
        ArrayList lis = Client.Inventory.FindItemFunction(506);
        foreach(CItem it in lis)
        {
            int skillid = (int)it.GetData(CItemTableField.Para1);
            if(skillid == mSelectSkill.SkillData.GetID())
            {
                ItemOperator.UseItem(it, false, true);
                break;
            }
        }
    }

    /// <summary>
    /// Shows an enabled upgrade button when a matching item exists; otherwise it hides the button
    /// and shows a text in mStudyLabel.
    /// </summary>
    void SetSKUButtonEnable()
    {
        if (HasSkillBook())
        {
            upgrade_btn.gameObject.SetActiveRecursively(true);
            upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = true;
            mStudyLabel.text = string.Empty;
        }
        else
        {
            upgrade_btn.gameObject.SetActiveRecursively(false);
            mStudyLabel.text = CDataMgr.GetText(EClientText.E_CT_3077);
        }
    }

    /// <summary>
    /// Uses the same matching rule as SkillStudy, so the button is shown exactly when SkillStudy
    /// would find an item.
    /// </summary>
    bool HasSkillBook()
    {
        bool bHaveSkillBook = false;
        ArrayList bookList = Client.Inventory.FindItemFunction(506);
        foreach (CItem book in bookList)
        {
            int skillid = (int)book.GetData(CItemTableField.Para1);
            if (skillid == mSelectSkill.SkillData.GetID())
            {
                bHaveSkillBook = true;
                break;
            }
        }
        return bHaveSkillBook;
    }

    /// <summary>
    /// Every active skill is marked unlocked as it is placed; skills with a negative skillPos stay
    /// in the table but get no slot.
    /// </summary>
    void RefreshActiveSkill()
    {
        for (int i = 0; i < OutSkills.Length; i++)
        {
            OutSkills[i].SetClearIcon("empty_back_small");
        }
        foreach (System.Collections.DictionaryEntry entry in Client.RoleSkills.FairySkillActiveData)
        {
            RoleSkillData data = (RoleSkillData)entry.Value;
            data.isLock = false;
            if (data.skillPos >= 0)
            {
                OutSkills[data.skillPos].SetActiveSkillIcon(data);
            }
        }
    }

    void Update()
    {
        // Cooldown display only applies in passive mode.
        if (mType == 0)
        {
            TimeWaterCup tw = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
            if (tw != null)
            {
                if (tw.NowML > 0)
                {
                    //将消耗的秒数转化为分秒
                    int time = (int)Math.Ceiling(tw.NowML);
                    // NowML is rounded up to whole seconds and split: 125.3 becomes 126, shown as
                    // 2 minutes and 6 seconds.
                    remainML.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), time / 60, time % 60);
                    remainML.color = tw.Forbid ? Color.red : Color.white;
                }
                else
                {
                    remainML.text = string.Empty;
                    remainML.color = Color.white;
                }
                if (!tw.Forbid)
                {
                    // 未冷却时才会触发，按钮恢复
                    if (mSelectSkill != null && mSelectSkill.SkillData != null)
                    {
                        if (mSelectSkill.SkillData.isLock)
                        {
                            upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1108));
                            remainML.gameObject.SetActiveRecursively(false);
                            // mStudyLabel is only cleared while the button is visible, so the text
                            // from SetSKUButtonEnable stays when no item matches.
                            if (upgrade_btn.gameObject.active) mStudyLabel.text = string.Empty;
                        }
                        else
                        {
                            remainML.gameObject.SetActiveRecursively(true);
                            upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1501));

                        }
                    }
                }
                else
                {
                    upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_303));
                }
            }
        }
        // Every swap draws a position and walks the enumeration to it, because the non-generic
        // table has no positional indexer; with an empty table nothing is shown.
        if (mbCall)
        {
            if ((Time.timeSinceLevelLoad - mCallStartTime) < mCallDuringTime)
            {
                if ((Time.timeSinceLevelLoad - mChangeSkillTime) > mfInteral)
                {
                    mChangeSkillTime = Time.timeSinceLevelLoad;
                    // The int overload of Random.Range excludes its upper bound, so with Count as
                    // the bound every entry can be drawn.
                    int randomIndex = UnityEngine.Random.Range(0, Client.RoleSkills.FairySkillActiveData.Count);
                    int dataIndex = 0;
                    foreach (System.Collections.DictionaryEntry entry in Client.RoleSkills.FairySkillActiveData)
                    {
                        if (randomIndex == dataIndex)
                        {
                            RoleSkillData data = (RoleSkillData)entry.Value;
                            data.isLock = false;
                            mSelectSkill.SetActiveSkillIcon(data);
                            RefreshSkillDesc();
                            break;
                        }
                        dataIndex++;
                    }
                }
            }
            else
            {
                // When the cycle ends, Refresh replaces the random icons with the table's real
                // data.
                mbCall = false;
                FairyCollider.gameObject.SetActiveRecursively(false);
                Refresh();
            }
        }
    }

    /// <summary>
    /// Needs a selected skill and a cooldown object; without the cooldown object the press does
    /// nothing.
    /// </summary>
    void OnSkillUpBtnPress()
    {
        if (mSelectSkill != null && mSelectSkill.SkillData != null)
        {
            TimeWaterCup tw = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
            if (tw != null)
            {
                if (!tw.Forbid)
                {
                    if (mSelectSkill.SkillData.isLock)
                    {
                        SkillStudy();
                    }
                    else
                    {
                        SkillUpgrade();
                    }
                }
                else
                {
                    MessageBox msg = new MessageBox();
                    // The coin cost is whole minutes left plus one: 125.3 s rounds up to 126,
                    // 126/60 truncates to 2, so the dialog asks for 3.
                    int minite = (int)(System.Math.Ceiling(tw.NowML) / 60);
                    minite += 1;
                    msg.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), minite), this.gameObject, delegate()
                    {
                        // Coins are checked locally; the unfreeze request itself carries 0.
                        if (Client.ClientRole.coin >= minite)
                        {
                            //#清除技能升级的冷却时间
                            CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.skill_lv_up, 0);
                        }
                        else
                        {
                            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
                        }
                    }, null);
                }
            }
        }
    }

    /// <summary>
    /// Checks level, money and honor in that order and stops at the first failure with its message;
    /// only when all pass is the upgrade request sent.
    /// </summary>
    void SkillUpgrade()
    {
        if (mSelectSkill == null)
        {
            return;
        }
        if (mSelectSkill.SkillData == null)
        {
            return;
        }
        if (mSelectSkill.SkillData.CanIconDisplay() && !mSelectSkill.SkillData.GotLimited())
        {
            if (mSelectSkill.SkillData.GetNextSkillRoleLevel() > Client.ClientRole.level)
            {
                Client.ShowSystemText(EClientText.E_CT_1100);
                return;
            }
            if (Client.ClientRole.money < mSelectSkill.SkillData.GetNextLevelMoney())
            {
                Client.ShowSystemText(EClientText.E_CT_1102);
                return;
            }
            if (Client.ClientRole.honor < mSelectSkill.SkillData.GetNextLevelHonor())
            {
                Client.ShowSystemText(EClientText.E_CT_1101);
                return;
            }
            CClientSendMessage.SendSkillUpdate(mSelectSkill.SkillData.GetID());
        }
    }

    void OnSkillCallUp()
    {
        MessageBox msg = new MessageBox();
        // The dialog and the coin check both use a cost of 10.
        msg.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_8015), 10), this.gameObject, delegate()
        {
            if (Client.ClientRole.coin >= 10)
            {
                if (mIndex >= 0)
                {
                    // Both timestamps start now so the first swap in Update waits one full
                    // interval.
                    mCallStartTime = Time.timeSinceLevelLoad;
                    mChangeSkillTime = Time.timeSinceLevelLoad;
                    mbCall = true;
                    CClientSendMessage.SendGenSpriteSkill(mIndex);
                    FairyCollider.gameObject.SetActiveRecursively(true);
                }
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
            }
        }, null);
    }

    /// <summary>
    /// The index is ignored; any update refreshes the whole panel.
    /// </summary>
    void OnSkillDataUpdate(int skill_index)
    {
        Refresh();
    }
}
