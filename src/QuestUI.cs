/*
 * Feeds the quest window's table view from three tabs: accepted, acceptable and daily quests. Each
 * tab handler rebuilds mCurrentQuestList, plus a parallel padding-state list for the first two,
 * and calls ReloadData; the table then asks for the row count and for a cell per index.
 * TableViewCellAtIndexPath fills recycled or new QuestItem and QuestDailyItem cells and subscribes
 * to their events. Size changes are relayed to the table, expand and collapse are recorded per
 * index, and a disabled cell loses its subscriptions. Client daily-quest events, added in Awake
 * and removed in OnDestroy, rebuild or open the daily tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestUI : MonoBehaviour, ILKUITableViewDataSourceInterface
{
    private enum QuestPageTag
    {
        Accepted,
        Acceptable,
        Daily
    }

    /// <summary>
    /// Shrinking and Padding last only while a cell's tween runs; Shrinked and Padded are the
    /// resting states kept between cell rebuilds.
    /// </summary>
    public enum ItemPaddingState
    { 
        Shrinking,
        Shrinked,
        Padding,
        Padded
    }

    public GameObject m_QuestItemPreb;

    //包含两个子项
    public GameObject m_AcceptedLabel;
    public GameObject m_DailyLabel;

    public GameObject m_DailyQuestCountPreb;

    public GuideViewController m_GuideViewController;

    private QuestPageTag mCurrentPageTag;
    public QuestTableView questTableView;
    private List<Quest> mCurrentQuestList = new List<Quest>();
    /// <summary>
    /// This list shares indexes with mCurrentQuestList on the accepted and acceptable pages. The
    /// daily page clears it and leaves it empty, and daily cells never read it.
    /// </summary>
    private List<ItemPaddingState> mCurrentQuestItemPaddingStateList = new List<ItemPaddingState>();

    void Awake()
    {
        Singleton<Client>.Instance.DailyQuestAccepted += RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestFinished += RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestAbandon += RefreshDailyQuest;
        Singleton<Client>.Instance.GetDailyQuest += LoadDailyQuest;
        Singleton<Client>.Instance.ShowDailyQuest += PressDailyQuestBtn;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DailyQuestAccepted -= RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestFinished -= RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestAbandon -= RefreshDailyQuest;
        Singleton<Client>.Instance.GetDailyQuest -= LoadDailyQuest;
        Singleton<Client>.Instance.ShowDailyQuest -= PressDailyQuestBtn;
    }

	void OnEnable()
	{
        // The daily tab appears only from level CPlayerConfig.CanDoDailyQuestLV upward, and every
        // enable starts on the accepted tab.
        if (Client.ClientRole.level >= CPlayerConfig.CanDoDailyQuestLV)
        {
            m_DailyLabel.SetActiveRecursively(true);
        }
        else
        {
            m_DailyLabel.SetActiveRecursively(false);
        }
        m_AcceptedLabel.SendMessage("OnChooseButton");
        questTableView.dataSource = this;
    }

    void OnClose()
    {
    }

    void OnAcceptedActive()
    {
        mCurrentQuestList.Clear();
        mCurrentQuestItemPaddingStateList.Clear();
        mCurrentPageTag = QuestPageTag.Accepted;

        // Insert(0) reverses order. With accepted mains A1, A2 and finishable mains F1, F2, the
        // list ends as F2, F1, A2, A1, followed by finishable branches and then accepted branches
        // in their original order. Other quest types are left out.
        foreach (int id in Client.QuestMgr.AcceptedQuests)
        {
            Quest q = Client.QuestMgr.GetQuest(id);
            if (q.Type == QuestType.QT_Main)
            {
                mCurrentQuestList.Insert(0, q);
                mCurrentQuestItemPaddingStateList.Insert(0, QuestUI.ItemPaddingState.Shrinked);
            }
        }
        foreach (int id in Client.QuestMgr.FinishableQuests)
        {
            Quest q = Client.QuestMgr.GetQuest(id);
            if (q.Type == QuestType.QT_Main)
            {
                mCurrentQuestList.Insert(0, q);
                mCurrentQuestItemPaddingStateList.Insert(0, QuestUI.ItemPaddingState.Shrinked);
            }
            else if (q.Type == QuestType.QT_Branch)
            {
                mCurrentQuestList.Add(q);
                mCurrentQuestItemPaddingStateList.Add(QuestUI.ItemPaddingState.Shrinked);
            }
        }
        foreach (int id in Client.QuestMgr.AcceptedQuests)
        {
            Quest q = Client.QuestMgr.GetQuest(id);
            if (q.Type == QuestType.QT_Branch)
            {
                mCurrentQuestList.Add(q);
                mCurrentQuestItemPaddingStateList.Add(QuestUI.ItemPaddingState.Shrinked);
            }
        }

        questTableView.ReloadData();
    }

    void OnAcceptableActive()
    {
        // Every row starts Shrinked, so switching tabs collapses any cell that was open.
        mCurrentQuestList.Clear();
        mCurrentQuestItemPaddingStateList.Clear();
        mCurrentPageTag = QuestPageTag.Acceptable;

        // Main quests go to the front in reverse order and branch quests after them in order;
        // other types are left out.
        foreach (int id in Client.QuestMgr.AcceptableQuests)
        {
            Quest q = Client.QuestMgr.GetQuest(id);
            if (q.Type == QuestType.QT_Main)
            {
                mCurrentQuestList.Insert(0, q);
                mCurrentQuestItemPaddingStateList.Insert(0, QuestUI.ItemPaddingState.Shrinked);
            }
            else if (q.Type == QuestType.QT_Branch)
            {
                mCurrentQuestList.Add(q);
                mCurrentQuestItemPaddingStateList.Add(QuestUI.ItemPaddingState.Shrinked);
            }
        }

        questTableView.ReloadData();
    }

    void OnDailyActive()
    {
        mCurrentPageTag = QuestPageTag.Daily;
        // Daily data is requested only when none is held. The list is built from what is present
        // now, and the GetDailyQuest event calls LoadDailyQuest again.
        if (gameObject.active && Client.QuestMgr.DailyQuests.Count == 0)
        {
            Client.QuestMgr.GetDailyQuestData();
        }
        LoadDailyQuest();
    }

    /// <summary>
    /// 加载每日任务列表
    /// </summary>
    void LoadDailyQuest()
    {
        // Client events also land here, so a rebuild happens only in an active window that is
        // showing the daily tab.
        if (gameObject.active && mCurrentPageTag == QuestPageTag.Daily)
        {
            mCurrentQuestList.Clear();

            mCurrentQuestItemPaddingStateList.Clear();
            mCurrentPageTag = QuestPageTag.Daily;
            // Row 0 is a null placeholder drawn as the header item. Accepted and finishable quests
            // are inserted right after it, so they end up in reverse order, and acceptable ones go
            // to the end. Quests in other states are left out.
            mCurrentQuestList.Add(null);
            foreach (int id in Client.QuestMgr.DailyQuests)
            {
                Quest q = Client.QuestMgr.GetQuest(id);
                if (q.State == QuestState.QS_Accepted || q.State == QuestState.QS_Finishable)
                {
                    mCurrentQuestList.Insert(1, q);
                }
                else if (q.State == QuestState.QS_Acceptable)
                {
                    mCurrentQuestList.Add(q);
                }
            }

            // The next accepted or finishable cell built after this load gets true passed to its
            // InitItem, once per load.
            isDailyListFirstInit = true;
            questTableView.ReloadData();
        }
    }

    private bool isDailyListFirstInit = false;

    void RefreshDailyQuest(int id)
    {
        // The quest id is ignored; any accept, finish or abandon rebuilds the whole daily list.
        LoadDailyQuest();
    }

    /// <summary>
    /// 远程每日任务按钮
    /// </summary>
    private void PressDailyQuestBtn()
    {
        // Selects the daily tab the same way OnEnable selects the accepted tab.
        m_DailyLabel.SendMessage("OnChooseButton");
    }

    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        LKUITableViewCell cell = null;
        if (mCurrentPageTag == QuestPageTag.Acceptable || mCurrentPageTag == QuestPageTag.Accepted)
        {
            // An inactive cell with this identifier is reused when the table has one; otherwise
            // the prefab is instantiated.
            cell = tableView.GetUnactivedCell("QuestItem");
            if (cell == null)
            {
                GameObject obj = Instantiate(m_QuestItemPreb) as GameObject;
                cell = obj.GetComponent<LKUITableViewCell>();
            }

            QuestItem item = cell.GetComponent<QuestItem>();
            item.InitItem(mCurrentQuestList[index], mCurrentQuestItemPaddingStateList[index]);
            item.m_QuestUI = this;
            item.m_GuideViewController = m_GuideViewController;
            // Handlers are added on every build. QuestItemDisabled removes them when the cell is
            // disabled, which keeps a reused cell from firing each handler twice.
            item.itemSizeChanging += QuestItemSizeChanged;
            item.itemDisable += QuestItemDisabled;
            item.itemOnPadded += QuestItemPadded;
            item.itemOnShrinked += QuestItemShrinked;
        }
        else if (mCurrentPageTag == QuestPageTag.Daily)
        {
            cell = tableView.GetUnactivedCell("DailyItem");
            if (cell == null)
            {
                GameObject obj = Instantiate(m_DailyQuestCountPreb) as GameObject;
                cell = obj.GetComponent<LKUITableViewCell>();
            }

            Quest q = mCurrentQuestList[index];

            QuestDailyItem item = cell.GetComponent<QuestDailyItem>();
            // Only the placeholder at row 0 is built with a null quest.
            if ((index == 0) && (q == null))
            {
                item.InitItem(null, false);
            }
            else if (q.State == QuestState.QS_Accepted || q.State == QuestState.QS_Finishable)
            {
                item.InitItem(q, isDailyListFirstInit);
                if (isDailyListFirstInit)
                {
                    isDailyListFirstInit = false;
                }
            }
            else
            {
                item.InitItem(q, false);
            }
            // Daily cells subscribe only to the size and disable events, so their expansion is
            // never recorded in the state list.
            item.itemSizeChanging += QuestItemSizeChanged;
            item.itemDisable += QuestItemDisabled;
        }
        return cell;
    }

    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        // On the daily page this count includes the placeholder row.
        return mCurrentQuestList.Count;
    }

    #region expand Item methods

    public delegate void QuestItemSizeChanging(LKUITableViewCell cell);
    public delegate void QuestItemDisable(LKUITableViewCell cell);
    public delegate void QuestItemOnPadded(LKUITableViewCell cell);
    public delegate void QuestItemOnShrinked(LKUITableViewCell cell);

    private void QuestItemSizeChanged(LKUITableViewCell cell)
    {
        // Size changes from inactive cells are ignored; an active one makes the table move the
        // cells after this index.
        if (cell.gameObject.active)
        {
            questTableView.UpdateCellAtIndex(cell.cellIndex);
        }
    }

    private void QuestItemDisabled(LKUITableViewCell cell)
    {
        QuestDailyItem daily = cell.GetComponent<QuestDailyItem>();
        QuestItem item = cell.GetComponent<QuestItem>();
        if (daily != null)
        {
            daily.itemSizeChanging -= QuestItemSizeChanged;
            daily.itemDisable -= QuestItemDisabled;
        }
        if (item != null)
        {
            item.itemSizeChanging -= QuestItemSizeChanged;
            item.itemDisable -= QuestItemDisabled;
            item.itemOnPadded -= QuestItemPadded;
            item.itemOnShrinked -= QuestItemShrinked;
        }
    }

    private void QuestItemPadded(LKUITableViewCell cell)
    {
        if (cell != null)
        {
            // The state is stored by cellIndex so that a cell rebuilt later for the same row
            // restores its open state through InitItem; cellIndex must be within the state list.
            mCurrentQuestItemPaddingStateList[cell.cellIndex] = QuestUI.ItemPaddingState.Padded;
        }
    }

    private void QuestItemShrinked(LKUITableViewCell cell)
    {
        if (cell != null)
        {
            mCurrentQuestItemPaddingStateList[cell.cellIndex] = QuestUI.ItemPaddingState.Shrinked;
        }
    }
    #endregion
}
