/*
 * Turns taps on a background into button clicks without using colliders. Each GameHallBtn carries
 * a rectangle offset from its target's position, and a touch that starts inside an enabled
 * rectangle shows that target as a highlight. When all fingers lift, the target receives an
 * OnClick message if the touch moved less than 100 units, and it is hidden again either way.
 * GuideOpen enables a button by name and shows its text.
 */
using UnityEngine;

[System.Serializable]
public class GameHallBtn
{
    public GameObject Target;
    public GameObject Text;
    public Rect m_Collider;
    public bool Enable;
    /// <summary>
    /// The world position of the rectangle's top-left corner, set once in Start. The hit rectangle
    /// extends right by its width and down by its height.
    /// </summary>
    [System.NonSerialized] public Vector2 m_MapColliderStart;
}

public class GameHallBgTouch : MonoBehaviour
{
    /// <summary>
    /// A squared distance: a press and a release closer than 100 screen units count as a tap.
    /// </summary>
    public static readonly float touchDiff = 10000.0f;

    public GameHallBtn[] Btns;
    GameObject m_ChoosedObject = null;
    Vector2 m_OldPostion;
    Vector2 m_LastPostion = new Vector2(0.0f, 0.0f); // 结束的点
    int m_nOldTouchCount = 0;

    public Camera camera2D = null;

    void Start()
    {
        InitBtns();	
    }

    void OnEnable()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            // Targets serve as highlights, so they stay hidden until a press selects them.
            Btns[i].Target.SetActiveRecursively(false);
        }
        Reset();   // 显示enable的按键文本
    }

    void InitBtns()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            GameObject obj = Btns[i].Target;
            Vector3 postion = obj.transform.position;
            Btns[i].m_MapColliderStart.x = postion.x + Btns[i].m_Collider.x;
            Btns[i].m_MapColliderStart.y = postion.y + Btns[i].m_Collider.y;
           
        }
        
    }
   
    void SetChoosed(Vector3 postion)
    {
        // The screen point is converted with camera2D, and only the first enabled rectangle that
        // contains it is chosen.
        Vector3 v = camera2D.ScreenToWorldPoint(postion);      
        for (int i = 0; i < Btns.Length; i++)
        {         
            if (Btns[i].Enable&& v.x >= Btns[i].m_MapColliderStart.x &&
                v.x <= (Btns[i].m_MapColliderStart.x + Btns[i].m_Collider.width) &&
                v.y >= (Btns[i].m_MapColliderStart.y - Btns[i].m_Collider.height) &&
                v.y <= (Btns[i].m_MapColliderStart.y))
            {
                m_ChoosedObject = Btns[i].Target;
                m_ChoosedObject.SetActiveRecursively(true);
                return;
            }



        }
    }
    //触摸的部分在框内是这个显示
    void Update()
    {
        if (Btns == null || Btns.Length == 0)
        {
           
            return;
        }
        bool bTick = false;
        bool bAlreadHas = false;
        if ( Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            // Selection happens only in the frame the first finger touches down, and not when the
            // press lands on a UI object.
            if (m_nOldTouchCount == 0)
            {
                if (!UICamera.TouchPressObject)
                {
                    m_OldPostion = t.position;                   
                    SetChoosed(new Vector3(m_OldPostion.x, m_OldPostion.y)); // choosed
                }
                
            }

            if (m_ChoosedObject != null)
            {
                // While a target is chosen, the latest position of the first touch is kept as the
                // release point.
                m_LastPostion = t.position;
            }
     
          
            m_nOldTouchCount = Input.touchCount;
          
        }
        else
        {
            if (m_nOldTouchCount > 0)
            {
                // The tap test runs once, in the frame after the last finger lifts. A release over
                // a UI object hides the target without sending a click.
                bAlreadHas = m_ChoosedObject != null;
                if (!UICamera.TouchPressObject && bAlreadHas)
                {
                    Vector2 ss = m_LastPostion - m_OldPostion;
                    if (ss.sqrMagnitude < touchDiff)   // 去除滑动的小误差
                    {                      
                        bTick = true;
                    }
                }
  
                m_nOldTouchCount = 0;
            }
            if (bAlreadHas)
            {
                if (bTick)
                {
                    m_ChoosedObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
                }
                m_ChoosedObject.SetActiveRecursively(false);
                m_ChoosedObject = null;
                                                
            }

         
       
        }
    }

    void Reset()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            // Matches each button's text visibility to its Enable flag, changing only the texts
            // whose state differs.
            if (!Btns[i].Enable)
            {
                if (Btns[i].Text.active)
                {
                    Btns[i].Text.SetActiveRecursively(false);
                }
               
            }
            else if (!Btns[i].Text.active)
            {
                Btns[i].Text.SetActiveRecursively(true);
            }
        }
    }

    public void GuideOpen(string strBtn)
    {
        foreach (GameHallBtn btn in Btns)
        {
            if (btn.Target.name == strBtn)
            {
                btn.Enable = true;
                // Texts are refreshed now only when this object is active; otherwise the Reset in
                // OnEnable shows them later.
                if(this.gameObject.active)
                {
                    Reset();
                }                     
                return;
            }
        }
    }
}
