/*
 * Drags a camera across a background by turning pointer movement into per-frame deltas. The mouse
 * and touch subclasses of BGScrollCtrl report the movement since the last frame, and a drag starts
 * only when the press did not land on a UI object. GameHallBgScroll receives the background to
 * show, remembers its own position for each background in m_CameraSave, and in Update moves
 * opposite to the drag and clamps its position.
 */
using UnityEngine;
using System.Collections;

//负责滑动背景的相关逻辑
/// 顺序的 滑动ctrl 类
abstract class BGScrollCtrl
{
    protected Vector2 m_vOldPostion;
    /// <summary>
    /// Set on a press that lands away from the UI; deltas are reported only while it is true.
    /// </summary>
    protected bool m_bValidStart = false;
    abstract public void GetDevicePostionT(out float xT, out float yT);

    virtual public void clear()
    {
        m_bValidStart = false;
    }

}

//pc端
class MouseBgScroll : BGScrollCtrl
{
    public override void GetDevicePostionT(out float xT, out float yT)
    {
        xT = 0;
        yT = 0;
        if (Input.GetMouseButtonDown(0))
        {       
          
            // A press on a UI object disables the drag until the next press.
            if (!UICamera.TouchPressObject)
            {
                m_vOldPostion.x= Input.mousePosition.x;
                m_vOldPostion.y = Input.mousePosition.y;
                m_bValidStart = true;
            }
            else
            {
                m_bValidStart = false;
            }
            
        }
        else if (m_bValidStart && Input.GetMouseButton(0))
        {
            // The delta is measured from last frame's position, and then the stored position moves
            // on, so a pointer that stays still yields zero.
            xT = Input.mousePosition.x - m_vOldPostion.x;
            yT = Input.mousePosition.y - m_vOldPostion.y;
            m_vOldPostion.x= Input.mousePosition.x;
            m_vOldPostion.y = Input.mousePosition.y;
        }
    }
}

//触摸屏
class TouchBgScroll : BGScrollCtrl
{
    private int m_nTouchRecord = 0;
    public override void  GetDevicePostionT( out float xT ,out float yT)
    {   
        xT = 0;
        yT = 0;
        // Only single-finger input scrolls. m_nTouchRecord holds last frame's touch count, so a
        // drag starts in the frame the count goes from 0 to 1, and later frames produce deltas.
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (m_nTouchRecord == 0)
            {
           
                if (!UICamera.TouchPressObject)
                {
                    m_vOldPostion.x = t.position.x;
                    m_vOldPostion.y = t.position.y;
                    m_bValidStart = true;
                }
                else
                {
                    m_bValidStart = false;
                }
            }
            else if (m_bValidStart)
            {
                xT = t.position.x - m_vOldPostion.x;
                yT = t.position.y - m_vOldPostion.y;
                m_vOldPostion.x = t.position.x;
                m_vOldPostion.y = t.position.y;
            }
                              
        }  
        m_nTouchRecord = Input.touchCount;
    }


}

class CameraSaveSlot
{
    public GameObject m_bg;
    public Vector3 m_Postion;
    public CameraSaveSlot(GameObject obj, ref Vector3 postion)
    {
        m_bg = obj;
        m_Postion = postion;
    }
}


public class GameHallBgScroll : MonoBehaviour
{
    GameObject bg = null;
    float m_fWidth = 0.0f;
    float m_fHeight = 0.0f;
    Vector3 m_vOriPostion; // 对应的背景的位置
    BGScrollCtrl m_Ctrl = null;
    /// <summary>
    /// Gains one slot the first time each background is shown.
    /// </summary>
    public ArrayList m_CameraSave = new ArrayList(2);
    void Init()
    {
        if (m_Ctrl == null)
        {
            // Init creates only the touch controller, so this component does not scroll from mouse
            // input.
            m_Ctrl = new TouchBgScroll();
        }
    }

    void OnSetBG(CListenBgOpen look)
    {
        Init();
        if (bg != null)   // 让相机记录住上次跳走的点，保存到放camerasave里面。这样返回回来就能看出记忆效果了
        {            
            foreach (CameraSaveSlot cs in m_CameraSave)
            {
                if (cs.m_bg == bg)
                {
                    cs.m_Postion = this.transform.position;
                }
            }
        }
        bg = look.bg;
        m_Ctrl.clear();   // mouse-scroll 重置
        m_fWidth = look.width;
        m_fHeight = look.height;
        // Clamping in Update is measured from the background position recorded here.
        m_vOriPostion = bg.transform.position;
       
        foreach (CameraSaveSlot cs in m_CameraSave)
        {
            if (cs.m_bg == bg)  // 如果已经有存储过，就从存储的里面显示
            {
                this.transform.position = cs.m_Postion;
                return;
            }
        }
        //第一次进来时一般比较好的一个点，偏屏幕左边，这样有从左往右渐入的感觉
        Vector3 postion = this.transform.position;
        postion.x = 0.0f;
        postion.y = 0.0f;
        postion.z = -1.0f;
        this.transform.position = postion;
        // The first visit places the camera at (0, 0, -1) and records that position as this
        // background's slot.
        m_CameraSave.Add(new CameraSaveSlot(bg, ref postion));
    }

    void Update()
    {
        if (m_Ctrl == null)
            return;
        float x, y;
        m_Ctrl.GetDevicePostionT(out x, out y);
        if (x != 0.0f || y != 0.0f)
        {
            // The camera moves opposite to the drag, and then each axis is clamped: x between the
            // background x + 480 and x + width - 480, and y between the background y - height +
            // 320 and y - 320. For example, a background at x 0 with a width of 2000 keeps x
            // within 480 to 1520.
            Vector3 postion = this.transform.position;
            postion.x -= x;
            postion.y -= y;

            postion.x = GemFormula.FixValue(postion.x, m_vOriPostion.x + 480.0f, m_vOriPostion.x + m_fWidth - 480.0f);
            postion.y = GemFormula.FixValue(postion.y, m_vOriPostion.y - m_fHeight + 320.0f, m_vOriPostion.y - 320.0f);
            this.transform.position = postion;
        }
    }
}
