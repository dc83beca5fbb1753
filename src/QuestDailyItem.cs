/*
 * Drives one row of the daily-quest table: a null quest turns the row into a header showing
 * today's daily-quest counts, and any other quest shows its name, target, award and the buttons
 * its state allows. Accepted or finishable quests expand the row. On first init, PaddedDailyQuest
 * tweens the background's Y scale from shrinkedScaleY to paddedScaleY. While that runs, Update
 * copies the growing height into the table cell, and the tween's finish callback OnPadded shows
 * the stars and action buttons. OnEnable resets the row to its collapsed, quest-less state and
 * subscribes to daily-quest refreshes, and OnDisable unsubscribes. The button handlers send
 * requests to the quest manager, and the paid ones first check coins and ask for confirmation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestDailyItem : MonoBehaviour
{
    public UISlicedSprite m_Back;
    public UISlicedSprite m_BackGround;
    public String m_BigSprite;
    public String m_ActiveSprite;
    public UILabel m_TodayCount;
    public UILabel m_QuestName;
    public UILabel m_Award;
    public UILabel m_AwardTitle;
    public UILabel m_QuestDesc;
    public UILabel m_Button;
    public GameObject m_DiamondBtn;
    public GameObject m_AbandonBtn;
    public GameObject m_AcceptBtn;
    public GameObject m_RefreshBtn;
    public GameObject m_FullBtn;
    public UISprite m_Line;
    public GameObject m_QuestUI;
    /// <summary>
    /// Star objects created by DisplayStar, kept so DestoryAllStar can remove them when the stars
    /// are rebuilt or the row is re-enabled.
    /// </summary>
    private HashSet<QuestStarDisplay> stars;
    /// <summary>
    /// Loaded from Resources on the first DisplayStar call and reused after that.
    /// </summary>
    private GameObject starPrefab = null;
    private Quest m_Quest = null;
    /// <summary>
    /// Table cell whose cellSize.y is kept equal to the background's on-screen height.
    /// </summary>
    private LKUITableViewCell mTableViewCell;
    private Transform mBackGroundTransform;
    /// <summary>
    /// Called every frame while the row is expanding, so the owner can react to the cell's changing
    /// height.
    /// </summary>
    public QuestUI.QuestItemSizeChanging itemSizeChanging;
    public QuestUI.QuestItemDisable itemDisable;
    /// <summary>
    /// Background Y scale when the row is fully expanded; shrinkedScaleY is the collapsed value.
    /// </summary>
    public float paddedScaleY = 160f;
    public float shrinkedScaleY = 81f;

    /// <summary>
    /// Moves Shrinked -&gt; Padding (while the tween runs) -&gt; Padded; Update resizes the cell
    /// only in the Padding state.
    /// </summary>
    private QuestUI.ItemPaddingState mCurrentItemPaddingState = QuestUI.ItemPaddingState.Shrinked; 

    void Awake()
    {
        // Cached here because Unity calls Awake before OnEnable, and OnEnable needs the cell, the
        // transform and the star set.
        mTableViewCell = GetComponent<LKUITableViewCell>();
        mBackGroundTransform = m_BackGround.transform;
        stars = new HashSet<QuestStarDisplay>();
    }

    void OnEnable()
    {
        // Resets the row as if new: old stars go, the quest is cleared, and the background returns
        // to the collapsed sprite and scale.
        DestoryAllStar();

        m_Quest = null;
        m_BackGround.spriteName = m_ActiveSprite;
        m_BackGround.MakePixelPerfect();
        var t = mBackGroundTransform;
        t.localScale = new Vector3(t.localScale.x, shrinkedScaleY, t.localScale.z);
        Layout(false);

        mTableViewCell.cellSize.y = shrinkedScaleY;

        mCurrentItemPaddingState = QuestUI.ItemPaddingState.Shrinked;
        // An unfinished expand tween left from an earlier use is switched off so it cannot keep
        // scaling the collapsed background.
        var list = m_BackGround.GetComponent<TweenScale>();
        if (list != null)
        {
            list.enabled = false;
        }

        // Paired with the removal in OnDisable, so only enabled rows react to daily-quest refresh
        // events.
        Client.Instance.DailyQuestRefresh += RefreshQuestStar;
    }


    void OnDisable()
    {
        if (itemDisable != null)
        {
            // Lets the owner know this cell is no longer in use.
            itemDisable(mTableViewCell);
        }
        Client.Instance.DailyQuestRefresh -= RefreshQuestStar;
    }


    void OnDestroy()
    {
    }

    public void InitItem(Quest quest, bool isListFirstInit)
    {
		// A null quest marks the header row; m_Quest stays null, which RefreshQuestStar relies on
		// to ignore events for this row.
		if (quest == null)
		{
			m_Quest = null;			
			InitHeader();
		}
		else
		{
	        m_Quest = quest;
	        InitItem(isListFirstInit);
		}
    }

    void Update()
    {
        if (mCurrentItemPaddingState == QuestUI.ItemPaddingState.Padding)
        {
            // Cell height is the scale times the sprite's relative size; e.g. with relativeSize.y
            // of 1 and a linear tween halfway from 81 to 160, the cell becomes 120.5 high.
            mTableViewCell.cellSize.y = mBackGroundTransform.localScale.y * m_BackGround.relativeSize.y;
            if (itemSizeChanging != null)
            {
               itemSizeChanging(mTableViewCell);
            }
        }
    }

    void InitHeader()
    {
        Layout(true);
        string format = CDataMgr.GetText(EClientText.E_CT_3017);
        // If the text is missing, the count label keeps whatever it showed before.
        if (format != null)
        {
            int num = 0;
            int numAll = 0;
            num = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST);
            numAll = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST_COUNT);
            // The completed count and the total count are passed as the first and second format
            // arguments.
            m_TodayCount.text = String.Format(format, num, numAll);
        }
    }

    void InitItem(bool isFirstInit)
    {
        Layout(false);
        // Target is rebuilt before it is read, so the description shows current progress.
        m_Quest.RefreshDailyQuestTarget();
        m_QuestDesc.text = m_Quest.Target;
        // Plain award text first; the accepted and finishable cases overwrite it with the double
        // version.
        m_Award.text = m_Quest.DailyAwardText;
        switch (m_Quest.State)
        {
            case QuestState.QS_Accepted:
                // Only the first fill of the list animates; later fills jump straight to the
                // expanded end state through OnPadded.
                if (isFirstInit)
                {
                    PaddedDailyQuest();
                }
                else
                {
                    OnPadded();
                }
                m_Award.text = m_Quest.DailyAwardTextDouble;
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3022);
                ChangeQuestName(m_Quest.Name, true);
                m_AcceptBtn.SetActiveRecursively(false);
                break;

            case QuestState.QS_Finishable:
                if (isFirstInit)
                {
                    PaddedDailyQuest();
                }
                else
                {
                    OnPadded();  
                }
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3008);
                m_Award.text = m_Quest.DailyAwardTextDouble;
                ChangeQuestName(m_Quest.Name, true);
                m_AcceptBtn.SetActiveRecursively(false);
                break;

            // An acceptable quest stays collapsed, shows no stars, and offers only the accept
            // button.
            case QuestState.QS_Acceptable:
                ChangeQuestName(m_Quest.Name, false);
                m_AcceptBtn.SetActiveRecursively(true);
                break;
        }
    }

    /// <summary>
    /// With isTop true only the today-count label remains; with false the quest labels show. Both
    /// paths hide the line and the four action buttons, and OnPadded shows them again for expanded
    /// rows.
    /// </summary>
    public void Layout(bool isTop)
    {
        if (isTop)
        {
            m_QuestName.gameObject.active = false;
            m_QuestDesc.gameObject.active = false;
            m_Award.gameObject.active = false;
            m_AwardTitle.gameObject.active = false;
            m_Button.gameObject.active = false;
            m_AcceptBtn.gameObject.SetActiveRecursively(false);
            m_TodayCount.gameObject.active = true;
        }
        else
        {
            m_QuestName.gameObject.active = true;
            m_QuestDesc.gameObject.active = true;
            m_Award.gameObject.active = true;
            m_AwardTitle.gameObject.active = true;
            m_Button.gameObject.active = true;
            m_TodayCount.gameObject.active = false;
        }
        m_Line.gameObject.active = false;
        m_DiamondBtn.gameObject.SetActiveRecursively(false);
        m_AbandonBtn.gameObject.SetActiveRecursively(false);
        m_RefreshBtn.gameObject.SetActiveRecursively(false);
        m_FullBtn.gameObject.SetActiveRecursively(false);

    }

    void PaddedDailyQuest()
    {
        // The scale is set back to the collapsed value after MakePixelPerfect, so the tween always
        // starts from shrinkedScaleY.
        m_BackGround.spriteName = m_BigSprite;
        m_BackGround.MakePixelPerfect();
        mBackGroundTransform.localScale = new Vector3(mBackGroundTransform.localScale.x, shrinkedScaleY, mBackGroundTransform.localScale.z);
        // Set before the tween starts so Update follows the height from its first frame.
        mCurrentItemPaddingState = QuestUI.ItemPaddingState.Padding;
        TweenScale list = UITweener.Begin<TweenScale>(m_BackGround.gameObject, 0.5f);
        list.from = mBackGroundTransform.localScale;
        list.to = new Vector3(mBackGroundTransform.localScale.x, paddedScaleY, mBackGroundTransform.localScale.z);
        // When the tween ends after 0.5 seconds, it calls OnPadded on this object by name.
        list.eventReceiver = this.gameObject;
        list.callWhenFinished = "OnPadded";
    }

    void OnPadded()
    {
        // Leaving Padding stops the per-frame resizing in Update; the final height is set once
        // below, e.g. 1 × 160 = 160.
        mCurrentItemPaddingState = QuestUI.ItemPaddingState.Padded;
        DisplayStar(m_Quest.Level);
        m_BackGround.spriteName = m_BigSprite;
        m_BackGround.MakePixelPerfect();
        mBackGroundTransform.localScale = new Vector3(mBackGroundTransform.localScale.x, paddedScaleY, mBackGroundTransform.localScale.z);
        mTableViewCell.cellSize.y = m_BackGround.relativeSize.y * mBackGroundTransform.localScale.y;
        m_AcceptBtn.gameObject.SetActiveRecursively(false);
        // The refresh button appears in both states; OnRefreshBtnClick turns it into finish or
        // paid refresh depending on the state.
        m_RefreshBtn.gameObject.SetActiveRecursively(true);
        m_Line.gameObject.active = true;
        // A finishable quest offers only the refresh/finish button. An accepted one always gets
        // abandon, plus diamond and full when the VIP flags allow them.
        if (m_Quest.State == QuestState.QS_Finishable)
        {
            m_DiamondBtn.gameObject.SetActiveRecursively(false);
            m_FullBtn.gameObject.SetActiveRecursively(false);
            m_AbandonBtn.gameObject.SetActiveRecursively(false);
        }
        else
        {
			if(Client.VipMgr.Vip.CanTaskDone)
			{
		        m_DiamondBtn.gameObject.SetActiveRecursively(true);
			}
			if(Client.VipMgr.Vip.CanTaskFull)
			{
		        m_FullBtn.gameObject.SetActiveRecursively(true);
			}
            m_AbandonBtn.gameObject.SetActiveRecursively(true);
        }
    }

    void OnAcceptBtnClick()
    {
        // Only one daily quest may be accepted or finishable at a time; an empty daily list leaves
        // canAccept true.
        var canAccept = true;
        foreach (int questId in Client.QuestMgr.DailyQuests)
        {
            Quest tempQuest = Client.QuestMgr.GetQuest(questId);
            if (tempQuest.State == QuestState.QS_Accepted || tempQuest.State == QuestState.QS_Finishable)
            {
                canAccept = false;
                break;
            }
        }
        if (canAccept)
        {
            Client.QuestMgr.AcceptedDailyQuest(m_Quest.ID);
        }
        else 
        {
            Client.ShowSystemText(EClientText.E_CT_3021);  
        }
    }

    void OnDiamondBtnClick()
    {
        // Acts only on an accepted quest with the VIP right; without that right the click does
        // nothing.
        if (m_Quest.State == QuestState.QS_Accepted)
        {
			if(Client.VipMgr.Vip.CanTaskDone)
			{
	            if(Client.ClientRole.coin>=CPlayerConfig.FinishedDailyCoin) 
	            {
		            MessageBox box = new MessageBox();
		            String localText = CDataMgr.GetText(EClientText.E_CT_3023);
		            // The confirmation text gets the coin cost and an action label; the request is
		            // sent only if the box's confirm callback runs.
		            String message = String.Format(localText,CPlayerConfig.FinishedDailyCoin,CDataMgr.GetText(EClientText.E_CT_3008));
		            box.Show(message, this.gameObject, ()=>{
		                Client.QuestMgr.DiamondFinishedDailyQuest(m_Quest.ID);
		            },null);
	            }else{
	            	// Shown when coins are below the cost; no request is made.
	            	Client.ShowSystemText(EClientText.E_CT_5205);
	            }
			}	
        }
    }

    void OnAbandonBtnClick()
    {
        // Abandon needs no confirmation and works only while the quest is accepted.
        if (m_Quest.State == QuestState.QS_Accepted)
        {
            Client.QuestMgr.AbandonDailyQuest(m_Quest.ID);
        }
    }

    void OnFullBtnClick()
    {
        // Same flow as the diamond button, using the full-star refresh cost and request.
        if (m_Quest.State == QuestState.QS_Accepted)
        {
			if(Client.VipMgr.Vip.CanTaskFull)
			{
	            if(Client.ClientRole.coin>=CPlayerConfig.RfreshFullQuestCoin) 
	            {
		            MessageBox box = new MessageBox();
		            String localText = CDataMgr.GetText(EClientText.E_CT_3023);
		            String message = String.Format(localText,CPlayerConfig.RfreshFullQuestCoin,CDataMgr.GetText(EClientText.E_CT_3026));
		            box.Show(message, this.gameObject, ()=>{
		                Client.QuestMgr.RefreshFullStarDailyQuest(m_Quest.ID);
		            },null);
	            }else{
	            	Client.ShowSystemText(EClientText.E_CT_5205);
	            }
			}
        }
    }


    void OnRefreshBtnClick()
    {
        // One button, two roles: finishable sends the finish request, accepted offers a paid
        // refresh behind a coin check and confirmation.
        if (m_Quest.State == QuestState.QS_Finishable)
        {
            Client.QuestMgr.FinishedDailyQuest(m_Quest.ID);
        }
        if (m_Quest.State == QuestState.QS_Accepted)
        {
            if (Client.ClientRole.coin >= CPlayerConfig.RefreshDailyCoin)
            {
                MessageBox box = new MessageBox();
                String localText = CDataMgr.GetText(EClientText.E_CT_3023);
                String message = String.Format(localText, CPlayerConfig.RefreshDailyCoin, CDataMgr.GetText(EClientText.E_CT_3022));
                box.Show(message, this.gameObject, () =>
                {
                    Client.QuestMgr.RefreshDailyQuest(m_Quest.ID);
                }, null);
            }
            else 
            {
                Client.ShowSystemText(EClientText.E_CT_5205);
            }
        }
    }

    void RefreshQuestStar(int questId,int state,int level)
    {
        // Ignores events for other quests and for the header row, whose m_Quest is null.
        if (m_Quest != null && m_Quest.ID == questId) 
        {
            // Stars use the level carried by the event rather than m_Quest.Level.
            DisplayStar(level);
            m_Award.text = m_Quest.DailyAwardTextDouble;
            m_Quest.RefreshDailyQuestTarget();
            m_QuestDesc.text = m_Quest.Target;
            // When the refresh leaves the quest finishable, the paid and abandon buttons are
            // hidden and the button label switches to the finish text.
            if (m_Quest.State == QuestState.QS_Finishable)
            {
                m_DiamondBtn.gameObject.SetActiveRecursively(false);
                m_FullBtn.gameObject.SetActiveRecursively(false);
                m_AbandonBtn.gameObject.SetActiveRecursively(false);
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3008);
            }
        }
    }

    void ChangeQuestName(String name , bool accepting)
    {
        // The name is wrapped in NGUI color markup; accepted and finishable quests get an extra
        // suffix text.
        m_QuestName.text = "[6fff20]" + name + "[-]";
        if (accepting)
        {
            m_QuestName.text += CDataMgr.GetText(EClientText.E_CT_3019);
        }
    }


    private void DisplayStar(int limitNum)
    {
        // A level above the maximum leaves the stars already shown untouched.
        if (limitNum > CPlayerConfig.MaxQuestStar)
        {
            return;
        }
        DestoryAllStar();

        if (starPrefab == null)
        {
            starPrefab = (GameObject)Resources.Load("prefab/UI/QuestStar");
        }

        // Always builds MaxQuestStar stars, right to left from x = 760 in steps of 30. With a max
        // of 5 and a limit of 3, stars at 760, 730 and 700 get false and the ones at 670 and 640
        // get true.
        for (int i = 0; i < CPlayerConfig.MaxQuestStar; i++)
        {
            Vector3 pos = new Vector3(760 - i * 30, -22, 0);
            GameObject star = (GameObject)GameObject.Instantiate(starPrefab, pos, Quaternion.identity);
            QuestStarDisplay questStarDisplay = star.GetComponent<QuestStarDisplay>();
            questStarDisplay.displayStar(i >= limitNum, this.transform);
            stars.Add(questStarDisplay);
        }
    }

    private void DestoryAllStar()
    {
        foreach (QuestStarDisplay questStarDisplay in stars)
        {
            GameObject.Destroy(questStarDisplay.gameObject);
        }
        // Cleared after destroying so the set holds no references to destroyed objects.
        stars.Clear();
    }
}
