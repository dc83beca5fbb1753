/*
 * Quest holds one quest's runtime state on top of the QuestData fields. It decides whether the
 * quest can be accepted or finished by checking each condition against counters in
 * Client.QuestMgr, the player's level, the bag contents and the time elapsed since acceptance. It
 * also builds the display target text by replacing a brace placeholder with a "(current/required)"
 * progress fragment. OnAccepted stamps the accept time and asks QuestMgr to begin counting every
 * finish condition, and OnFinished ends that counting. The constructor runs Init before
 * RefreshTarget because RefreshTarget reads m_strTarget and m_FinishConditions, so both must be
 * set by then. The small classes at the end carry the condition, award and dialog data these
 * methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Quest : QuestData
{
    /// <summary>
    /// Time.time at the moment OnAccepted ran; CheckTime measures from here. It stays 0 until
    /// acceptance, so a time condition checked before then counts from the start of play.
    /// </summary>
    private float m_fTime = 0;
    /// <summary>
    /// Starts as QS_CanotAccept and changes only through OnAccepted, OnFinished or the State
    /// setter; PaseDailyQuestTarget chooses its text branch from this value.
    /// </summary>
    private QuestState m_State = QuestState.QS_CanotAccept;

    public Quest(int index)
    {
        Init(index);
        // Must follow Init, since parsing indexes m_FinishConditions by the digit found in
        // m_strTarget.
        RefreshTarget();
    }

    public QuestState State
    {
        get
        {
            return m_State;
        }
        set
        {
            m_State = value;
        }
    }

    /// <summary>
    /// Rebuilds m_strShowTarget from the raw m_strTarget, so it has to be called again to pick up
    /// new kill counts; only a kill-monster placeholder gets replaced here.
    /// </summary>
    public void RefreshTarget()
    {
        m_strShowTarget = PaseTarget(m_strTarget);
    }

    /// <summary>
    /// Daily-quest variant of the refresh: it fills in progress for many more condition types and
    /// shows zero progress while the quest is still only acceptable.
    /// </summary>
    public void RefreshDailyQuestTarget()
    {
        m_strShowTarget = PaseDailyQuestTarget(m_strTarget);
    }

    /// <summary>
    /// 任务被接受后的一些设置
    /// </summary>
    public void OnAccepted()
    {
        // Stored so CheckTime can measure seconds since acceptance.
        m_fTime = Time.time;
        m_State = QuestState.QS_Accepted;
        // Each finish condition is registered with QuestMgr, which presumably keeps the counters
        // that the Check methods read.
        foreach (QuestCondition condition in m_FinishConditions)
        {
            Client.QuestMgr.BeginConditionCount(condition);
        }
    }

    /// <summary>
    /// 任务提交后的一些设置
    /// </summary>
    public void OnFinished()
    {
        m_State = QuestState.QS_Finished;
        // Mirrors OnAccepted: every counter started for a finish condition is ended here.
        foreach (QuestCondition condition in m_FinishConditions)
        {
            Client.QuestMgr.EndConditionCount(condition);
        }
    }

    /// <summary>
    /// Logical AND over all accept conditions. Because it uses &amp;= instead of returning early,
    /// every condition is evaluated; an empty list yields true.
    /// </summary>
    public bool CheckAcceptable()
    {
        bool ret = true;
        foreach (QuestCondition condition in m_AcceptConditions)
        {
            ret &= CheckCondition(condition);
        }
        return ret;
    }

    /// <summary>
    /// Returns Param1 of the first level condition, in list order, that is above the role's current
    /// level, not the smallest such value; 0 means no level gate is pending. Example: level 10 with
    /// level conditions 15 then 12 returns 15.
    /// </summary>
    public int GetNextAcceptableLv()
    {
        int lv = 0;
        foreach (QuestCondition condition in m_AcceptConditions)
        {
            if (condition.m_ConditionType == QuestConditionType.QCT_Level)
            {
                if (condition.m_Param1 > Client.ClientRole.level)
                {
                    lv = condition.m_Param1;
                    break;
                }
            }
        }
        return lv;
    }

    /// <summary>
    /// Same AND as CheckAcceptable but over the finish conditions; an empty list counts as
    /// finishable.
    /// </summary>
    public bool CheckFinishable()
    {
        bool ret = true;
        foreach (QuestCondition condition in m_FinishConditions)
        {
            ret &= CheckCondition(condition);
        }
        return ret;
    }

    /// <summary>
    /// Dispatches on condition type. Any type without a case here, such as QCT_Tower or QCT_PveMore
    /// which the daily target text does display, leaves ret false.
    /// </summary>
    private bool CheckCondition(QuestCondition condition)
    {
        bool ret = false;
        switch (condition.m_ConditionType)
        {
            case QuestConditionType.QCT_None:
				// A QCT_None condition is always satisfied.
				ret = true;
                break;
            case QuestConditionType.QCT_Strengthen:
                ret = CheckStrengthen(condition);
                break;
            case QuestConditionType.QCT_FairyDevelop:
                ret = CheckFairyDevelop(condition);
                break;
            case QuestConditionType.QCT_PassScene:
                ret = CheckPassScene(condition);
                break;
            case QuestConditionType.QCT_PassSceneCount:
                ret = CheckPassedSceneCount(condition);
                break;
            case QuestConditionType.QCT_Divine:
                ret = CheckDivine(condition);
                break;
            case QuestConditionType.QCT_Level:
                ret = CheckLevel(condition);
                break;
            case QuestConditionType.QCT_Talk:
                ret = CheckTalk(condition);
                break;
            case QuestConditionType.QCT_KillMonster:
                ret = CheckKillMonster(condition);
                break;
            case QuestConditionType.QCT_Item:
                ret = CheckItem(condition);
                break;
            case QuestConditionType.QCT_Time:
                ret = CheckTime(condition);
                break;
            case QuestConditionType.QCT_SkillUp:
                ret = CheckSkillUp(condition);
                break;
            case QuestConditionType.QCT_PassiveSkillUp:
                ret = CheckPassiveSkillUp(condition);
                break;
            case QuestConditionType.QCT_FairySkillUp:
                ret = CheckFairySkillUp(condition);
                break;
            case QuestConditionType.QCT_FairyPassiveSkillUp:
                ret = CheckFairyPassiveSkillUp(condition);
                break;
            case QuestConditionType.QCT_Equip:
                ret = CheckEquip(condition);
                break;
            case QuestConditionType.QCT_FairyEquip:
                ret = CheckFairyEquip(condition);
                break;
            case QuestConditionType.QCT_PVP:
                ret = CheckPVP(condition);
                break;
            case QuestConditionType.QCT_PVPAsync:
                ret = CheckPVPAsync(condition);
                break;
            case QuestConditionType.QCT_PVPOrPVPAsync:
                ret = CheckPvPOrPvPAsync(condition);
                break;
            case QuestConditionType.QCT_Star:
                ret = CheckStar(condition);
                break;
            case QuestConditionType.QCT_GodPower:
                ret = CheckGodPower(condition);
                break;
            case QuestConditionType.QCT_ConsumeDiamond:
                ret = CheckConsumeDiamond(condition);
                break;
        }
        return ret;
    }

    /// <summary>
    /// Like most checks below, this compares a QuestMgr counter with Param1 using &gt;=, so
    /// reaching the threshold exactly is enough.
    /// </summary>
    private bool CheckStrengthen(QuestCondition condition)
    {
        return (Client.QuestMgr.StrengthenCount >= condition.m_Param1);
    }

    private bool CheckFairyDevelop(QuestCondition condition)
    {
        return (Client.QuestMgr.FairyDevelopCount >= condition.m_Param1);
    }

    /// <summary>
    /// Here Param1 is a scene id, not a count; whether it was passed is decided by
    /// QuestMgr.PassedScene.
    /// </summary>
    private bool CheckPassScene(QuestCondition condition)
    {
        return Client.QuestMgr.PassedScene(condition.m_Param1);
    }

    private bool CheckPassedSceneCount(QuestCondition condition)
    {
        return (Client.QuestMgr.PassedSceneCount >= condition.m_Param1);
    }

    private bool CheckDivine(QuestCondition condition)
    {
        return (Client.QuestMgr.DivineCount >= condition.m_Param1);
    }

    private bool CheckLevel(QuestCondition condition)
    {
        return Client.ClientRole.level >= condition.m_Param1;
    }

    /// <summary>
    /// Param1 is the NPC id and Param2 the dialog id, matching how ContainsTalk reads them.
    /// </summary>
    private bool CheckTalk(QuestCondition condition)
    {
        return Client.QuestMgr.Talked(condition.m_Param1, condition.m_Param2);
    }

    /// <summary>
    /// Param1 selects the monster and Param2 is the required kill count.
    /// </summary>
    private bool CheckKillMonster(QuestCondition condition)
    {
        return Client.QuestMgr.KilledMonsterCount(condition.m_Param1) >= condition.m_Param2;
    }

    /// <summary>
    /// Param1 is the item id and Param2 the number needed in the bag.
    /// </summary>
    private bool CheckItem(QuestCondition condition)
    {
        if (Client.Inventory.CountInBagItem(condition.m_Param1) >= condition.m_Param2)
            return true;
        return false;
    }

    /// <summary>
    /// Param1 is in seconds and the comparison is strict. Example: accepted at 100.0 with Param1
    /// 30, this becomes true only once Time.time exceeds 130.0.
    /// </summary>
    private bool CheckTime(QuestCondition condition)
    {
        return Time.time - m_fTime > condition.m_Param1;
    }

    private bool CheckSkillUp(QuestCondition condition)
    {
        return (Client.QuestMgr.SkillUpCount >= condition.m_Param1);
    }

    private bool CheckPassiveSkillUp(QuestCondition condition)
    {
        return (Client.QuestMgr.PassiveSkillUpCount >= condition.m_Param1);
    }

    private bool CheckFairySkillUp(QuestCondition condition)
    {
        return (Client.QuestMgr.FairySkillUpCount >= condition.m_Param1);
    }

    private bool CheckFairyPassiveSkillUp(QuestCondition condition)
    {
        return (Client.QuestMgr.FairyPassiveSkillUpCount >= condition.m_Param1);
    }

    private bool CheckEquip(QuestCondition condition)
    {
        return (Client.QuestMgr.EquipCount >= condition.m_Param1);
    }

    private bool CheckFairyEquip(QuestCondition condition)
    {
        return (Client.QuestMgr.FairyEquipCount >= condition.m_Param1);
    }

    private bool CheckPVPAsync(QuestCondition condition)
    {
        return (Client.QuestMgr.PVPAsyncCount >= condition.m_Param1);
    }

    private bool CheckPVP(QuestCondition condition)
    {
        return (Client.QuestMgr.PVPCount >= condition.m_Param1);
    }

    private bool CheckPvPOrPvPAsync(QuestCondition condition)
    {
        return (Client.QuestMgr.PVPOrPVPAsyncCount >= condition.m_Param1);
    }

    private bool CheckStar(QuestCondition condition)
    {
        return (Client.QuestMgr.StarCount >= condition.m_Param1);
    }

    private bool CheckGodPower(QuestCondition conditon)
    {
        return (Client.QuestMgr.GodPowerCount >= conditon.m_Param1);
    }

    private bool CheckConsumeDiamond(QuestCondition condition)
    {
        return (Client.QuestMgr.ConsumeDiamondCount >= condition.m_Param1);
    }

    /// <summary>
    /// Only the first '{' is handled. The three characters starting there, for example "{2}", form
    /// the text that is replaced, and the single character after the brace is a 1-based index into
    /// m_FinishConditions. So "Win {2}" uses m_FinishConditions[1]. A placeholder needs a digit
    /// from 1 up to the number of finish conditions.
    /// </summary>
    private string PaseDailyQuestTarget(string target)
    {
        string ret = target;
        int length = target.Length;
        int index = -1;
        string match = null;
        for (int i = 0; i < length; i++)
        {
            if (target[i] == '{')
            {
                index = i + 1;
                // Substring then Remove(3) keeps exactly three characters, so the brace must be
                // followed by at least two more characters.
                match = target.Substring(i).Remove(3);
                break;
            }
        }
        if (index != -1)
        {
            // Converting a char gives its character code, so subtracting '0' yields the digit: '3'
            // is 51, and 51 - 48 = 3.
            int conditionIndex = Convert.ToInt32(target[index]) - '0';
            QuestCondition condition = m_FinishConditions[conditionIndex - 1];
            // While the quest is only acceptable, no counting has begun, so progress is shown as
            // zero against the target.
            if (State == QuestState.QS_Acceptable)
            {
                string destConditionString = string.Empty;
                switch (condition.m_ConditionType)
                {
                    // For these two types the required amount is in Param2; every other type keeps
                    // it in Param1.
                    case QuestConditionType.QCT_PveMore:
                    case QuestConditionType.QCT_KillMonster:
                        destConditionString = string.Format("({0}/{1})", 0, condition.m_Param2);
                        break;
                    default:
                        destConditionString = string.Format("({0}/{1})", 0, condition.m_Param1);
                        break;
                }
                // string.Replace swaps every occurrence of the matched placeholder text, not just
                // the first.
                ret = ret.Replace(match, destConditionString);
            }
            else
            {
                // In every other state the current counter is clamped with Mathf.Min, so an
                // overshoot still reads as complete. Example: 7 strengthens against 5 shows
                // "(5/5)". PassScene, Talk and any type without a case leave the string empty, so
                // the placeholder is simply removed.
                string destConditionString = string.Empty;
                switch (condition.m_ConditionType)
                {
                    case QuestConditionType.QCT_KillMonster:
                        // The kill count for monster Param1 is shown against the required Param2.
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.KilledMonsterCount(condition.m_Param1), condition.m_Param2), condition.m_Param2);
                        break;
                    case QuestConditionType.QCT_PassScene:
                        break;
                    case QuestConditionType.QCT_PassSceneCount:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PassedSceneCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Talk:
                        break;
                    case QuestConditionType.QCT_Strengthen:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.StrengthenCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_FairyDevelop:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.FairyDevelopCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Divine:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.DivineCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Equip:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.EquipCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_FairyEquip:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.FairyEquipCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_SkillUp:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.SkillUpCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_PassiveSkillUp:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PassiveSkillUpCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_FairySkillUp:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.FairySkillUpCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_FairyPassiveSkillUp:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.FairyPassiveSkillUpCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_PVP:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PVPCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_PVPOrPVPAsync:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PVPOrPVPAsyncCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_PVPAsync:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PVPAsyncCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Star:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.StarCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_GodPower:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.GodPowerCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_ConsumeDiamond:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.ConsumeDiamondCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Tower:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.TowerCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_Rune:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.RuneCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_FeedFariy:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.FeedFariyCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_CompleteGem:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.CompleteGemCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_InlayGem:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.InlayGemCount, condition.m_Param1), condition.m_Param1);
                        break;
                    case QuestConditionType.QCT_PveMore:
                        Debug.Log("condition.m_Param2=" + condition.m_Param2);
                        // Like KillMonster, PveMore takes its required amount from Param2.
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.PveMoreCount, condition.m_Param2), condition.m_Param2);
                        break;
                    case QuestConditionType.QCT_Revenue:
                        destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.RevenueCount, condition.m_Param1), condition.m_Param1);
                        break;
                }
                ret = ret.Replace(match, destConditionString);
            }
        }
        return ret;
    }

    /// <summary>
    /// Uses the same placeholder scan as PaseDailyQuestTarget, but only a kill-monster condition
    /// gets a replacement. For every other type destConditionString stays null and no Replace runs,
    /// so the raw placeholder stays in the shown text.
    /// </summary>
    private string PaseTarget(string target)
    {
        string ret = target;
        int length = target.Length;
        int index = -1;
        string match = null;
        for (int i = 0; i < length; i++)
        {
            if (target[i] == '{')
            {
                index = i + 1;
                match = target.Substring(i).Remove(3);
                break;
            }
        }
        if (index != -1)
        {
            int conditionIndex = Convert.ToInt32(target[index]) - '0';
            QuestCondition condition = m_FinishConditions[conditionIndex - 1];
            string destConditionString = null;
            switch (condition.m_ConditionType)
            {
                case QuestConditionType.QCT_Strengthen:
                    break;
                case QuestConditionType.QCT_FairyDevelop:
                    break;
                case QuestConditionType.QCT_PassScene:
                    break;
                case QuestConditionType.QCT_Divine:
                    break;
                case QuestConditionType.QCT_Level:
                    break;
                case QuestConditionType.QCT_Talk:
                    break;
                case QuestConditionType.QCT_KillMonster:
                    destConditionString = string.Format("({0}/{1})", Mathf.Min(Client.QuestMgr.KilledMonsterCount(condition.m_Param1), condition.m_Param2), condition.m_Param2);
                    ret = ret.Replace(match, destConditionString);
                    // The kill progress fragment is also kept on its own in m_killMonster, in
                    // addition to being written into the target text.
                    m_killMonster = destConditionString;
                    break;
                case QuestConditionType.QCT_Item:
                    break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Matches when the quest has a finish condition of the same type with equal parameters: Param1
    /// for most listed types, and both Param1 and Param2 for Talk. Types outside the six listed
    /// never match, even if a condition of that type exists, because the switch has no case that
    /// returns true for them.
    /// </summary>
    public bool ContainsFinishCondition(QuestCondition condition)
    {
        foreach (QuestCondition c in m_FinishConditions)
        {
            if (c.m_ConditionType == condition.m_ConditionType)
            {
                switch (condition.m_ConditionType)
                {
                    case QuestConditionType.QCT_KillMonster:
                        if (condition.m_Param1 == c.m_Param1)
                            return true;
                        break;
                    case QuestConditionType.QCT_PassScene:
                        if (condition.m_Param1 == c.m_Param1)
                            return true;
                        break;
                    case QuestConditionType.QCT_Talk:
                        if (condition.m_Param1 == c.m_Param1 && condition.m_Param2 == c.m_Param2)
                            return true;
                        break;
                    case QuestConditionType.QCT_Strengthen:
                        if (condition.m_Param1 == c.m_Param1)
                            return true;
                        break;
                    case QuestConditionType.QCT_FairyDevelop:
                        if (condition.m_Param1 == c.m_Param1)
                            return true;
                        break;
                    case QuestConditionType.QCT_Divine:
                        if (condition.m_Param1 == c.m_Param1)
                            return true;
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the first Talk finish condition for the given NPC and returns its dialog id from
    /// Param2; dialogId is -1 when there is none.
    /// </summary>
    public bool ContainsTalk(int npcId, out int dialogId)
    {
        foreach (QuestCondition c in m_FinishConditions)
        {
            if (c.m_ConditionType == QuestConditionType.QCT_Talk && c.m_Param1 == npcId)
            {
                dialogId = c.m_Param2;
                return true;
            }
        }
        dialogId = -1;
        return false;
    }

    /// <summary>
    /// Returns the NPC id of the first Talk finish condition, whichever NPC it is, or -1 when the
    /// quest has no Talk condition.
    /// </summary>
    public bool ContainsTalk(out int npcId)
    {
        foreach (QuestCondition c in m_FinishConditions)
        {
            if (c.m_ConditionType == QuestConditionType.QCT_Talk)
            {
                npcId = c.m_Param1;
                return true;
            }
        }
        npcId = -1;
        return false;
    }
}

public class QuestDrect
{
    public const int QD_Streghen = -1;
    public const int QD_Develop = -2;
    public const int QD_Divine = -3;
    public const int QD_Scene = 1000;
}

public class QuestAward
{
    public AwardType m_AwardType;
    public string m_Param1;
    public int m_Param2;
}

/// <summary>
/// As read by Quest, Param1 is either a threshold count or an id (scene, monster, item, NPC).
/// Param2 is the required count for KillMonster, Item and PveMore, and the dialog id for Talk.
/// Param3 is not read in this file.
/// </summary>
public class QuestCondition
{
    public QuestConditionType m_ConditionType;
    public int m_Param1;
    public int m_Param2;
    public int m_Param3;
}

public class QuestDialogItem
{
    public int m_Flag;
    public string m_strDialog;
}
