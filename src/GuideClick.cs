/*
 * Places a guide overlay over one target control. Its box collider is sized and placed over the
 * target, the guide icon points at it, and clicks and other input events the overlay receives are
 * forwarded to the target. Open, OpenGameHallBG and OpenPVPMainUI each set m_Target and m_PopUp,
 * which the other handlers read. A click usually advances the guide to the pop-up's next step. The
 * quest guide button is the exception: it advances when the city reports reaching an NPC or the
 * battle map becomes active.
 */
using UnityEngine;
using System;

public class GuideClick : MonoBehaviour {

    public PopUp m_PopUp;
    public GuideIcon m_GuideIcon;
    public CloseExpectTouchThis m_ToolTips;
    public Camera m_GameHallCamera;
    public Camera m_NGUICamera;
    /// <summary>
    /// Control the overlay stands in for; set by each Open method and read by the forwarders.
    /// </summary>
    GameObject m_Target;//界面上的按钮名称，目前用的都是NGUI思有控件

    BoxCollider m_Collider;//用来点击的碰撞器
    Transform m_Trans;
    public GameObject m_BattleMap;

    public void Open(PopUp pop)
    {
        // Looks the target up by the pop-up's window name; if none is found, only a warning is
        // logged and the overlay stays as it was.
        m_Target = GameObject.Find(pop.WindowName);
        if (m_Target != null)
        {
            m_PopUp = pop;
            gameObject.SetActiveRecursively(true);
            //设置碰撞器的位置和范围
            BoxCollider bc = m_Target.GetComponent<BoxCollider>();
            if (bc != null)
            {
                // Only the size is copied, scaled by the target's local scale: a 100 by 40
                // collider at scale (2, 1, 1) becomes 200 by 40.
                m_Collider.size = Vector3.Scale(bc.size, m_Target.transform.localScale);
            }
            m_GuideIcon.Open(pop, m_Target.transform);

            if (m_ToolTips != null)
            {
                m_ToolTips.enabled =  false;
            }
        }
        else
        {
            Debug.LogWarning("do not find:" + pop.WindowName);
        }
    }

    public void OpenGameHallBG(PopUp pop, GameHallBtn btn)
    {
        m_Target = btn.Target;
        m_PopUp = pop;
        gameObject.SetActiveRecursively(true);
        m_Collider.size = new Vector3(btn.m_Collider.width, btn.m_Collider.height, 0);
        Vector3 worldPos = m_Target.transform.localPosition;

        // Moves to the centre of the collider rectangle, whose y runs downward: position (100, 50)
        // with x -20, y 10, width 40 and height 20 gives (100, 50).
        worldPos.x += btn.m_Collider.x + btn.m_Collider.width * 0.5f;
        worldPos.y += btn.m_Collider.y - btn.m_Collider.height * 0.5f;

        // Converts from the game hall camera to the NGUI camera through screen space, then
        // flattens the local z to 0.
        Vector3 screenPos = m_GameHallCamera.WorldToScreenPoint(worldPos);
        Vector3 pos = m_NGUICamera.ScreenToWorldPoint(screenPos);
        m_Trans.position = pos;
        pos = m_Trans.localPosition;
        pos.z = 0;
        m_Trans.localPosition = pos;

        m_GuideIcon.Open(pop, m_Trans);
    }

    public void OpenPVPMainUI(PopUp pop)
    {
        m_Target = GameObject.Find("PVPMain");
        if (m_Target != null)
        {
            PVPMain main = m_Target.GetComponent<PVPMain>();
            main.m_IsGuide = true;

            m_PopUp = pop;
            gameObject.SetActiveRecursively(true);
            m_Collider.size = new Vector3(400, 300, 0);
            // The collider is a fixed 400 by 300 area; window names other than the two pages keep
            // the overlay's previous position.
            if (m_PopUp.WindowName == "PvpAsyncPage")
            {
                m_Trans.localPosition = new Vector3(-240, 160, 0);
            }
            else if (m_PopUp.WindowName == "PvpPage")
            {
                m_Trans.localPosition = new Vector3(250, -160, 0);
            }
            m_GuideIcon.Open(pop, m_Trans);
        }

    }

    //引导结束，要关闭引导指引箭头，和大黑背景。
    public void OnGuideSectionOver()
    {
        m_GuideIcon.gameObject.SetActiveRecursively(false);
        gameObject.SetActiveRecursively(false);
    }

    void LateUpdate()
    {
        if (m_PopUp.Type == PopUpType.PT_Icon || m_PopUp.Type == PopUpType.PT_NPC)
        {
            //如果按钮在游戏中会移动位置，要编程进行捕捉
            if (m_Target != null)
            {
                // Copies the world position, then zeroes the local z so the overlay stays in the
                // UI plane.
                Vector3 pos = m_Target.transform.position;
                m_Trans.position = pos;
                pos = m_Trans.localPosition;
                pos.z = 0;
                m_Trans.localPosition = pos;
            }
        }
    }

    void Awake()
    {
        m_Collider = GetComponent<BoxCollider>();
        m_Trans = transform;
        
        //监听战斗地图是否Active，如果Acitve则直接进入下个引导步骤。
        if (m_BattleMap != null)
        {
            GameBattleMap map = m_BattleMap.GetComponent<GameBattleMap>();
            // Subscriptions made here are removed in OnDestroy, which fetches the city controller
            // again.
            map.BattleMapActive += new GameBattleMap.OnBattleMapActive(OnBattleMapActive);
        }
        //任务接取弹出封印后，直接支持下一步骤。
        CityControl control = CityControl.CityControlInstance();
	    if (control != null)
	    {
            CityControl.CityControlInstance().ReachNPC += new CityControl.OnReachNPC(OnReachNPC);
	    }

    }

    void OnDestroy()
    {
        if (m_BattleMap != null)
        {
            GameBattleMap map = m_BattleMap.GetComponent<GameBattleMap>();
            map.BattleMapActive -= new GameBattleMap.OnBattleMapActive(OnBattleMapActive);
        }

        CityControl control = CityControl.CityControlInstance();
        if (control != null)
        {
            control.ReachNPC -= new CityControl.OnReachNPC(OnReachNPC);
        }
    }

    void OnReachNPC()
    {
        // The quest guide button advances only here or on battle map activation, never from
        // OnClick.
        if (m_PopUp.WindowName == "QuestGuideBtn")
        {
            m_GuideIcon.HideArrow();
            PopUp(m_PopUp.NextPopUp);
        }
    }

    void OnBattleMapActive()
    {
        if (m_PopUp.WindowName == "QuestGuideBtn")
        {
            m_GuideIcon.gameObject.SetActiveRecursively(false);
            PopUp(m_PopUp.NextPopUp);
        }
    }

    //按钮的处理
    void OnClick()
    {
        switch (m_PopUp.Type)
        {
            // Icon targets get the target itself as the message argument; NPC targets get none.
            case PopUpType.PT_Icon:
                m_Target.SendMessage("OnClick", m_Target, SendMessageOptions.DontRequireReceiver);
                break;
            case PopUpType.PT_NPC:
                m_Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                // Returns early, so NPC steps neither re-enable the tooltips nor advance the guide
                // here.
                return;
            case PopUpType.PT_GameHallBGIcon:
                // The target is active only while it receives the message and is inactive again
                // afterward.
                m_Target.active = true;
                m_Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                m_Target.active = false;
                break;
            case PopUpType.PT_PVPMainUI:
                if (m_PopUp.WindowName == "PvpAsyncPage")
                {
                    m_Target.SendMessage("OpenPvpAsync", SendMessageOptions.DontRequireReceiver);
                }
                else if (m_PopUp.WindowName == "PvpPage")
                {
                    m_Target.SendMessage("OpenPvpHall", SendMessageOptions.DontRequireReceiver);
                }
                break;
            default:
                break;
        }
        if (m_ToolTips != null)
        {
            m_ToolTips.enabled = true;
        }

        if (m_PopUp.WindowName != "QuestGuideBtn")
        {
            m_GuideIcon.HideArrow();
            PopUp(m_PopUp.NextPopUp);
        }
    }

    /// <summary>
    /// Each handler relays its event to m_Target, which must already be set.
    /// </summary>
    void OnPress(object	obj)
    {
        m_Target.SendMessage("OnPress", obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnSelect(object obj)
    {
        m_Target.SendMessage("OnSelect", obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnDrop(object obj)
    {
        m_Target.SendMessage("OnDrop", obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(object obj)
    {
        m_Target.SendMessage("OnDrag", obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnHover(object obj)
    {
        m_Target.SendMessage("OnHover", obj, SendMessageOptions.DontRequireReceiver);
    }

    void PopUp(int nextPopUp)
    {
        Client.GuideMgr.PopUp(nextPopUp);
    }

}
