/*
 * Entry screen split into two clickable halves by the screen diagonal: one half opens the
 * room-based PVP hall, the other the async arena. Each side is enabled in Awake only if the quest
 * tied to its button-open entry is accepted, finishable or finished. Opening a side activates the
 * shared back panel, the role info and the chosen panel. It then fades this screen's widgets over
 * FadeSpeed seconds and disables the screen. OnEnable restores full alpha.
 */
using System;
using UnityEngine;

public class PVPMain : MonoBehaviour
{
    public GameObject PvpBack;
    public GameObject PvpRoleInfo;
    public GameObject PvpHall;
    public GameObject PvpAsync;
    public PVPOpenZSZZ PvpZSZZBtn;


    /// <summary>
    /// Rows in the button-open table whose QuestID gates each side.
    /// </summary>
    public int PvpAsyncOpenId = 31;
    public int PvpOpenId      = 32;
    private bool m_bPvpEnable = false;
    private bool m_bPvpAsyncEnable = false;

    public bool m_IsGuide;

    private bool m_bPressed;

    private bool m_bFading;
    private float m_currentAlpha;
    public float FadeSpeed = 1.0f;
    private Vector2 m_vCutLine;
    private Vector2 m_vLastTouch;
    private UIWidget[] childWidgets;

    void Awake()
    {
        // The screen size is captured once, in Awake.
        m_vCutLine = new Vector2((float)Screen.width, (float)Screen.height);
        childWidgets = GetComponentsInChildren<UIWidget>();
        int queid = (int)CDataMgr.ButtonOpen.GetData(PvpOpenId, WDB_ButtonOpen.QuestID);
        if (Client.QuestMgr.AcceptedQuests.Contains(queid) || Client.QuestMgr.FinishableQuests.Contains(queid)
            || Client.QuestMgr.FinishedQuests.Contains(queid))
        {
            m_bPvpEnable = true;
        }


        int queidAsync = (int)CDataMgr.ButtonOpen.GetData(PvpAsyncOpenId, WDB_ButtonOpen.QuestID);
        if (Client.QuestMgr.AcceptedQuests.Contains(queidAsync) || Client.QuestMgr.FinishableQuests.Contains(queidAsync)
            || Client.QuestMgr.FinishedQuests.Contains(queidAsync))
        {
            m_bPvpAsyncEnable = true;
        }


        

    }

    void OnEnable()
    {
        foreach (UIWidget c  in childWidgets)
        {
            c.color = new Color(c.color.r, c.color.g, c.color.b, 1.0f);
        }
    }

    void OpenPvpHall()
    {
        if (m_bPvpEnable)
        {
            PvpBack.SetActiveRecursively(true);
            PvpRoleInfo.SetActiveRecursively(true);
            this.PvpHall.SetActiveRecursively(true);

            this.m_bFading = true;
            m_currentAlpha = 1.0f;
            
            // The ZSZZ button is enabled while that activity runs or is in progress.
            if (Client.ActivityMgr.HasRunActivity((int)ActivityType.PvpZSZZ) || Client.ActivityMgr.PvpZSZZBeDoing)
            {
                PvpZSZZBtn.SetEnable(true);
            }
            else
            {
                PvpZSZZBtn.SetEnable(false);
            }
        }
    }

    void OpenPvpAsync()
    {
        if (m_bPvpAsyncEnable)
        {
            PvpBack.SetActiveRecursively(true);
            PvpRoleInfo.SetActiveRecursively(true);
            this.PvpAsync.SetActiveRecursively(true);

            this.m_bFading = true;
            m_currentAlpha = 1.0f;
            // Opening the async side ends guide mode; opening the hall side leaves it unchanged.
            this.m_IsGuide = false;
        }
    }

    void OnClick()
    {
        // Cross product of the click position with the screen diagonal from the bottom-left
        // corner; a positive result means the click is below the diagonal. For example, a click at
        // (900, 100) on a 1000x500 screen gives 900*500 - 100*1000 = 350000 > 0, which opens the
        // hall.
        float result = Input.mousePosition.x * m_vCutLine.y - Input.mousePosition.y * m_vCutLine.x;

        if (result > 0)
        {
            // In guide mode, clicks on either side are ignored.
            if (!m_IsGuide)
            {
                this.OpenPvpHall();
            }
        }
        else
        {
            if (!m_IsGuide)
            {
                this.OpenPvpAsync();
            }
        }

    }

    void Update()
    {
        if (m_bFading)
        {
            // Alpha falls by deltaTime/FadeSpeed each frame, so with FadeSpeed 1 the fade lasts
            // about one second.
            m_currentAlpha -= Time.deltaTime / FadeSpeed;
            if (m_currentAlpha < 0.0f)
            {
                m_bFading = false;
                // The screen is deactivated once alpha drops below zero, and OnEnable sets alpha
                // back to 1 for the next showing.
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                foreach (UIWidget c in childWidgets)
                {
                    c.color = new Color(c.color.r, c.color.g, c.color.b, m_currentAlpha);
                }
            }
        }
    }

    
}
