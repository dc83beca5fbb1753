/*
 * Shows one quest as an expandable LKUITableView cell: a collapsed row with name and button that a
 * click animates open to reveal six detail widgets. Every enable resets the reused cell to its
 * collapsed height, then InitItem fills the labels and restores the padding state QuestUI kept. A
 * click starts a half-second TweenScale on the background; while it runs, Update copies the
 * background height into the cell size and collider, reports it through itemSizeChanging so the
 * table can move later cells, and hides details outside the background. The tween's finish message
 * calls OnPadded or OnShrinked to settle the state.
 */
using UnityEngine;

/*
 * 任务的Item
 */

public class QuestItem : MonoBehaviour
{
    public UISlicedSprite m_Back;

    //button
    public UILabel m_Button;
    //任务名
    public UILabel m_QuestName;
    //要求和目标title
    public UILabel m_RequestTitle;
    //奖励title
    public UILabel m_AwardTitle;
    //要求和目标
    public UILabel m_Request;
    //奖励
    public UILabel m_Award;

    //line1
    public UISprite m_Line1;
    //line3
    public UISprite m_Line3;

    public GuideViewController m_GuideViewController;
    public QuestUI m_QuestUI;

    private BoxCollider m_Collider;
    /// <summary>
    /// These are the detail widgets shown only when the cell is expanded: both titles, the request
    /// and award text, and the two lines, all toggled together.
    /// </summary>
    private GameObject[] m_UIObjects;
    private LKUITableViewCell mTableViewCell;
    private Quest m_Quest;
    private Transform mBackTransform;

    public QuestUI.QuestItemSizeChanging itemSizeChanging;
    public QuestUI.QuestItemDisable itemDisable;
    public QuestUI.QuestItemOnPadded itemOnPadded;
    public QuestUI.QuestItemOnShrinked itemOnShrinked;
    /// <summary>
    /// These are the background y scales for the collapsed and expanded cell. OnEnable also uses
    /// shrinkedScaleY directly as the cell height, which agrees with the Update formula,
    /// relativeSize.y times scale.y, when relativeSize.y is 1.
    /// </summary>
    public float shrinkedScaleY = 76f;
    public float paddedScaleY = 240f;

    private QuestUI.ItemPaddingState mCurrentState = QuestUI.ItemPaddingState.Shrinked;

    void Awake()
    {
        m_Collider = collider as BoxCollider;
        mTableViewCell = GetComponent<LKUITableViewCell>();
        mBackTransform = m_Back.transform;

        m_UIObjects = new GameObject[6];
        m_UIObjects[0] = m_RequestTitle.gameObject;
        m_UIObjects[1] = m_AwardTitle.gameObject;
        m_UIObjects[2] = m_Request.gameObject;
        m_UIObjects[3] = m_Award.gameObject;
        m_UIObjects[4] = m_Line1.gameObject;
        m_UIObjects[5] = m_Line3.gameObject;
    }

    void OnEnable()
    {
        //重置状态
        mCurrentState = QuestUI.ItemPaddingState.Shrinked;
        //reset quest
        m_Quest = null;
        //hide ui
        SetUIVisible(false);
        //reset background image
        Vector3 backScale = m_Back.transform.localScale;
        m_Back.transform.localScale = new Vector3(backScale.x, shrinkedScaleY, backScale.z);
        //reset cell size
        mTableViewCell.cellSize = new Vector2(mTableViewCell.cellSize.x, shrinkedScaleY);
        //reset collider
        m_Collider.size = new Vector3(m_Collider.size.x, shrinkedScaleY, m_Collider.size.z);
        // The collider center sits half its height below the pivot so the box hangs downward from
        // the cell top; with 76 it spans 0 to -76.
        m_Collider.center = new Vector3(m_Collider.center.x, shrinkedScaleY * -.5f, m_Collider.center.z);
        //disable tween
        TweenScale tween = mBackTransform.GetComponent<TweenScale>();
        // This stops any tween left running from the cell's previous use, which would otherwise
        // keep rescaling the background.
        if (tween != null && tween.enabled)
        {
            tween.enabled = false;
        }
    }

    void OnDisable()
    {
        if (itemDisable != null)
        {
            // QuestUI removes its handlers here, so the next TableViewCellAtIndexPath on this
            // reused cell does not add a second copy of each.
            itemDisable(mTableViewCell);
        }
    }

    /////////////////////外接函数/////////////////////
    /**
     * 初始化任务item
     */
    public void InitItem(Quest quest, QuestUI.ItemPaddingState state)
    {
        m_Quest = quest;
        mCurrentState = state;
        // With a null quest the error is logged and the labels keep their previous content, but
        // the state passed in has already been stored.
        if (m_Quest == null)
        {
            Debug.LogError("Quest data is null");
            return;
        }
        Init();
    }

    //////////////////按钮相关//////////////////////
    private void Update()
    {
        // Only the animating states do work; the resting states Padded and Shrinked skip
        // everything.
        if ((mCurrentState == QuestUI.ItemPaddingState.Padding) || (mCurrentState == QuestUI.ItemPaddingState.Shrinking))
        {
            //determine collider size
            float cellHeight = m_Back.relativeSize.y * mBackTransform.localScale.y;

            mTableViewCell.cellSize.y = cellHeight;
            m_Collider.size = new Vector3(m_Collider.size.x, cellHeight, m_Collider.size.z);
            m_Collider.center = new Vector3(m_Collider.center.x, cellHeight * -.5f, m_Collider.center.z);

            if (itemSizeChanging != null)
            {
                itemSizeChanging(mTableViewCell);
            }

            UpdateUIState();
        }
    }

    void OnClick()
    {
        OnClickFun();
    }

    void OnClickFun()
    {
        switch (mCurrentState)
        {
            // An open cell reports the shrink before animating, so QuestUI records Shrinked at
            // once. With the default values the tween then runs y from 240 to 76 over 0.5 s.
            case QuestUI.ItemPaddingState.Padded:
                if (itemOnShrinked != null)
                {
                    itemOnShrinked(mTableViewCell);
                }
                mCurrentState = QuestUI.ItemPaddingState.Shrinking;
                TweenScale shrinkTween = UITweener.Begin<TweenScale>(m_Back.gameObject, .5f);
                shrinkTween.from = new Vector3(mBackTransform.localScale.x, paddedScaleY, mBackTransform.localScale.z);
                shrinkTween.to = new Vector3(mBackTransform.localScale.x, shrinkedScaleY, mBackTransform.localScale.z);
                // NGUI calls the named method on eventReceiver when the tween finishes, and that
                // call is what ends the Shrinking state.
                shrinkTween.callWhenFinished = "OnShrinked";
                shrinkTween.eventReceiver = gameObject;
                break;
            case QuestUI.ItemPaddingState.Shrinked:
                if (itemOnPadded != null)
                {
                    itemOnPadded(mTableViewCell);
                }
                mCurrentState = QuestUI.ItemPaddingState.Padding;
                TweenScale paddTween = UITweener.Begin<TweenScale>(m_Back.gameObject, .5f);
                paddTween.from = new Vector3(mBackTransform.localScale.x, shrinkedScaleY, mBackTransform.localScale.z);
                paddTween.to = new Vector3(mBackTransform.localScale.x, paddedScaleY, mBackTransform.localScale.z);
                paddTween.eventReceiver = gameObject;
                paddTween.callWhenFinished = "OnPadded";
                break;
            // Clicks during Padding or Shrinking fall through here, so a running animation can't
            // be reversed halfway.
            default:
                break;
        }
    }

    /**
 * 关闭战斗场景
 */
    void CloseBattleMap()
    {
        GameObject exitObj = GameObject.Find("BattleMapExit");
        if (exitObj != null)
        {
            OpenMultiUI b = exitObj.GetComponent<OpenMultiUI>();
            // The battle map is closed by simulating a click on the OpenMultiUI of the
            // BattleMapExit object; nothing happens if no such object is found.
            b.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnButtonClick()
    {
        CityControl control = CityControl.GetCitySceneControl();
        // Acceptable and finishable quests close the battle map and walk to the accept or finish
        // NPC. An accepted quest with Direct of 1000 or more, say 1005, stores its ID as
        // BattleMapGuid and enters battle. Any other Direct below 1000 except -1, -2 and -3, say
        // 12, opens the discuss center with that value.
        switch (m_Quest.State)
        {
            case QuestState.QS_Acceptable:
                CloseBattleMap();
                if (control != null)
                {
                    control.GoToNpc(m_Quest.AccecptNPC);
                }
                break;
            case QuestState.QS_Finishable:
                CloseBattleMap();
                if (control != null)
                {
                    control.GoToNpc(m_Quest.FinishNPC);
                }
                break;
            case QuestState.QS_Accepted:
                if (m_Quest.Direct == -1)
                {
                }
                else if (m_Quest.Direct == -2)
                {
                }
                else if (m_Quest.Direct == -3)
                {
                }
                else if (m_Quest.Direct < 1000)
                {//去讨伐
                    m_GuideViewController.OpenDiscussCenter(m_Quest.Direct);
                }
                else
                {//战场
                    if (control != null)
                    {
                        Client.QuestMgr.BattleMapGuid = m_Quest.ID;
                        control.GoToBattle();
                    }
                }
                break;
            default:
                Debug.Log("error");
                break;
        }
        //关闭界面
        m_QuestUI.gameObject.SetActiveRecursively(false);
    }

    /**
     * 获取CitySceneControl
     */
    private CityControl GetCitySceneControl()
    {
        return CityControl.mSelf;
    }


    void Init()
    {
        string name = m_Quest.Name;

        // Main and branch quests get a localized type prefix; other types show the bare name.
        if (m_Quest.Type == QuestType.QT_Main)
        {
            name = CDataMgr.GetText(EClientText.E_CT_3013) + name;
        }
        else if (m_Quest.Type == QuestType.QT_Branch)
        {
            name = CDataMgr.GetText(EClientText.E_CT_3014) + name;
        }
        // NGUI color markup tints the name, and [-] ends the tint before the target is appended.
        name = "[6fff20]" + name + "[-]";
        m_QuestName.text = name + ": " + m_Quest.Target;
        m_Request.text = CDataMgr.GetText(EClientText.E_CT_3001) + "[e3bf8f]" + m_Quest.AcceptNPCName + "[-]"
            + "   " + CDataMgr.GetText(EClientText.E_CT_3002) + "[e3bf8f]" + m_Quest.FinishNPCName + "[-]\n" + m_Quest.Target;

        m_Award.text = m_Quest.AwardText;
        // States other than the three below leave the button label's existing text, which on a
        // reused cell is the previous quest's.
        switch (m_Quest.State)
        {
            case QuestState.QS_Accepted:
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3007);
                break;
            case QuestState.QS_Finishable:
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3008);
                break;
            case QuestState.QS_Acceptable:
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3009);
                break;
            default:
                break;
        }

        // A row that was open when it scrolled away comes back open at once, with no tween. Its
        // details are visible and the cell and collider are sized from the background, e.g. 240
        // high with the collider centered at -120 when relativeSize.y is 1.
        if (mCurrentState == QuestUI.ItemPaddingState.Padded)
        {
            SetUIVisible(true);
            Vector3 backScale = mBackTransform.localScale;
            m_Back.transform.localScale = new Vector3(backScale.x, paddedScaleY, backScale.z);
            mTableViewCell.cellSize = new Vector2(mTableViewCell.cellSize.x, m_Back.relativeSize.y * mBackTransform.localScale.y);
            m_Collider.size = new Vector3(m_Collider.size.x, m_Back.relativeSize.y * mBackTransform.localScale.y, m_Collider.size.z);
            m_Collider.center = new Vector3(m_Collider.center.x, m_Back.relativeSize.y * mBackTransform.localScale.y * -.5f, m_Collider.center.z);
        }
    }

    void OnPadded()
    {
        // Apply and report the final height while the state is still Padding.
        Update();
        // Leaving Padding stops the per-frame resizing in Update, and showing every detail
        // afterwards overrides whatever UpdateUIState hid mid-animation.
        mCurrentState = QuestUI.ItemPaddingState.Padded;
        SetUIVisible(true);
    }

    void OnShrinked()
    {
        // Apply and report the final height while the state is still Shrinking.
        Update();
        mCurrentState = QuestUI.ItemPaddingState.Shrinked;
        SetUIVisible(false);
    }

    void SetUIVisible(bool bVisible)
    {
        foreach (GameObject ui in m_UIObjects)
        {
            if (ui.active != bVisible)
            {
                ui.active = bVisible;
            }
        }
    }

    void UpdateUIState()
    {
        // This is the background's bottom edge in local y: its position minus its height. Each
        // widget's bottom is worked out the same way, and both are treated as coordinates in the
        // same space.
        float bottom = mBackTransform.localPosition.y - m_Back.relativeSize.y * mBackTransform.localScale.y;
        foreach (GameObject ui in m_UIObjects)
        {
            float bottomY = ui.transform.localPosition.y;
            UIWidget widget = ui.GetComponent<UIWidget>();
            if (widget != null)
            {
                bottomY -= (widget.relativeSize.y * widget.transform.localScale.y);
            }
            // A widget that reaches below the background is hidden. With the background at 0 and
            // 150 high, the bottom is -150, so a label at -120 that is 40 high has its bottom at
            // -160 and is hidden.
            if (bottomY < bottom)
            {
                if (ui.active)
                {
                    //state change
                    ui.SetActiveRecursively(false);
                }
            }
            else
            {
                if (!ui.active)
                {
                    //state change
                    ui.SetActiveRecursively(true);
                }
            }
        }
    }
}
