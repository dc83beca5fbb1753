/*
 * Turns touches on the 2D city view into OnClick messages for NPC objects. Each GameHallBtn pairs
 * a target with a rectangle, and Start places those rectangles in world space. Update picks the
 * first enabled rectangle under the first touch. When every finger lifts and the touch moved only
 * a little, Update sends OnClick to that target. Buttons start enabled, or become enabled when the
 * player's level reaches the NPC's unlock level; this is checked in Awake and on each level-up.
 */
using UnityEngine;
using System;

public class NPCTouch : MonoBehaviour
{
    public GameHallBtn[] Btns;
    public Camera camera2D;
    /// <summary>
    /// Compared with a squared distance, so a touch still counts as a click while it has moved less
    /// than 100 units (100 × 100 = 10000).
    /// </summary>
    static public readonly float touchDiff = 10000f;

    void Awake()
    {
        Singleton<Client>.Instance.ExpLevelChanged += OnLevelUp;
        for (int i = 0; i < Btns.Length; ++i)
        {
            if (!Btns[i].Enable)
            {
                // A locked button unlocks once the player's level is at least the NPC's Unlock
                // field; targets without an Npc component stay locked.
                Npc npc = Btns[i].Target.GetComponent<Npc>();
                if (npc != null)
                {
                    System.Int32 unlcok_level = (System.Int32)CDataMgr.NPC.GetData(npc.ID, WDB_NpcField.Unlock);
                    if (Client.ClientRole.level >= unlcok_level)
                    {
                        Btns[i].Enable = true;
                    }
                }
            }
        }
    }

	void OnDestroy()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= OnLevelUp;
    }

    void OnEnable()
    {
        for (int i = 0; i < Btns.Length; ++i)
        {
            if (!Btns[i].Enable)
            {
                // Hides targets that are still locked; OnLevelUp reactivates them once they
                // unlock.
                Btns[i].Target.SetActiveRecursively(false);
            }
        }
    }

    void Start()
    {
        InitBtns();
    }

    void InitBtns()
    {
        for (int i = 0; i < Btns.Length; ++i)
        {
            GameObject theGameobject = Btns[i].Target;
            Vector3 vLocalPos = theGameobject.transform.position;
            // m_MapColliderStart is the rectangle's top-left corner: the target's position plus
            // the collider offset. From there the rectangle spans width to the right and height
            // downward, as SetChoosed tests.
            Btns[i].m_MapColliderStart.x = +vLocalPos.x + Btns[i].m_Collider.x;
            Btns[i].m_MapColliderStart.y = vLocalPos.y + Btns[i].m_Collider.y;
        }
    }

    [HideInInspector]
    GameObject m_ChoosedObject = null;

    void SetChoosed(Vector3 postion)
    {
        Vector3 vScreen2World = camera2D.ScreenToWorldPoint(postion);

        for (int i = 0; i < Btns.Length; i++)
        {
            if (Btns[i].Enable)
            {
                // The first enabled button whose rectangle contains the point wins; if none does,
                // m_ChoosedObject is left as it was.
                if ((vScreen2World.x >= Btns[i].m_MapColliderStart.x && vScreen2World.x <= Btns[i].m_MapColliderStart.x + Btns[i].m_Collider.width) &&
                   (vScreen2World.y >= Btns[i].m_MapColliderStart.y - Btns[i].m_Collider.height && vScreen2World.y <= Btns[i].m_MapColliderStart.y))
                {
                    m_ChoosedObject = Btns[i].Target;
                    return;
                }
            }
        }
    }

	void Update()
    {
        if (Btns == null || Btns.Length == 0)
        {
            return;
        }
	    bool isClick = false;
        bool isChoosedObject = false;
        if (Input.touchCount > 0)
        {
            // A target is picked only on the frame the first finger goes down, and not when NGUI
            // reports a press on a UI object.
            if (System.Convert.ToInt32(m_nOldTouchCount) == 0 && !UICamera.TouchPressObject)
            {
                m_OldPostion = Input.GetTouch(0).position;

                SetChoosed(new Vector3(m_OldPostion.x, m_OldPostion.y));

            }

            if (m_ChoosedObject != null)
            { 
                m_LastPostion = Input.GetTouch(0).position;
            }

            m_nOldTouchCount = System.Convert.ToInt32(Input.touchCount);
            return;
        }
        else if (m_nOldTouchCount > 0)
        {
            // On the frame all fingers lift, a click needs a chosen target, no NGUI press, and a
            // move from down position to last position under touchDiff. The chosen target is
            // cleared whether or not it was a click.
            isChoosedObject = (m_ChoosedObject != null);
            if (!UICamera.TouchPressObject && isChoosedObject)
            {
                Vector2 vDiff = m_LastPostion - m_OldPostion;
                if (vDiff.sqrMagnitude < touchDiff)
                {
                    isClick = true;
                }
            }
            
            m_nOldTouchCount = 0;
        }
     
        if (isChoosedObject)
        {
            if(isClick)
			m_ChoosedObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            m_ChoosedObject = null;
        }
    }

    [HideInInspector]
    Vector2 m_OldPostion;
    Vector2 m_LastPostion;
    [HideInInspector]
    int m_nOldTouchCount = 0;


    void OnLevelUp(bool bLevelUp)
    {
        // Does nothing unless the level went up. Newly unlocked targets are also reactivated,
        // since OnEnable hid them.
        if (bLevelUp)
        {
            for (int i = 0; i < Btns.Length; ++i)
            {
                if (!Btns[i].Enable)
                {
                    Npc npc = Btns[i].Target.GetComponent<Npc>();
                    if (npc != null)
                    {
                        System.Int32 unlcok_level = (System.Int32)CDataMgr.NPC.GetData(npc.ID, WDB_NpcField.Unlock);
                        if (Client.ClientRole.level >= unlcok_level)
                        {
                            Btns[i].Enable = true;
                            Btns[i].Target.SetActiveRecursively(true);
                        }
                    }
                }
            }
        }
    }
}
