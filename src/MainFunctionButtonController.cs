/*
 * Lays out a row or column of function buttons and hides any that fall inside a hide area. Reset
 * places the enabled buttons one after another, counting only enabled ones so gaps close, and
 * computes mainSize, which GetStartPostion turns into the start point of a slide. LateUpdate
 * rechecks each enabled button against the hide area every frame, and runs Reset once when
 * refreshNow is set.
 */
using UnityEngine;
[System.Serializable]
public class MainButtonObject
{
    public GameObject btn;
    public bool enable;

    public Vector3 getPostion()
    {
        return btn.transform.position;
    }
    bool inUnValid(ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        Vector3 localPostion = btn.transform.localPosition;
        Vector3 totalPosition = parentLocalPostion + localPostion;
        // A button is in the hide area when its local position plus the parent's is at or right of
        // the area's x and at or below the area's y.
        return totalPosition.x >= hideArea.x && totalPosition.y <= hideArea.y;
    }

    void SetVisable(ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        bool bUnValid = inUnValid(ref hideArea, ref parentLocalPostion);
       



        // Activation changes only when the current state differs from the required one.
        if (btn.active)
        {
            if (bUnValid)
            {
                btn.SetActiveRecursively(false);
            }
        }
        else
        {
            if (!bUnValid)
            {
                btn.SetActiveRecursively(true);
            }
        }

    }
    public void Tick(ref Vector3 hideArea, Vector3 parentLocalPostion)
    {
        if (enable)
        {
            SetVisable(ref hideArea, ref parentLocalPostion);
        }
    }

    /// <summary>
    /// Returns whether the button takes a slot in the layout. Visibility is checked against the old
    /// position before the new one is applied, and the next LateUpdate checks again with the new
    /// position.
    /// </summary>
    public bool SetData(float x, float y, ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        if (enable) // 可见
        {
            SetVisable(ref hideArea, ref parentLocalPostion);

            Transform t = btn.transform;
            Vector3 v = t.localPosition;
            v.x = x;
            v.y = y;
            t.localPosition = v;

            return true;
        }
        else
        {
            btn.SetActiveRecursively(false);
            return false;
        }

    }

}

public class MainFunctionButtonController : MonoBehaviour
{
    // 字段access从小到大排序
    public MainButtonObject[] btn_objects;
    public float btn_size = 70.0f;
    public float btn_space = 10.0f;
   
   
    public enum Direction
    {
        E_D_Horizonta,
        E_D_Vertical,
        E_D_Horizonta2
    };

    public Direction dir;
    float group_end = 0.0f; // 如果 横排E_D_Horizonta,代表y, 竖式 E_D_Vertical 则代表 x
   
    public bool refreshNow = false;


    private Vector2 mainSize;
    public Transform m_HideArea;
    private Vector3 m_vHideArea;    // 隐藏区域的位置

    void OnEnable()
    {
        m_vHideArea = m_HideArea.localPosition;
        if (dir == Direction.E_D_Vertical)
        {
            group_end = transform.localPosition.x;
        }
        else
        {
            group_end = transform.localPosition.y;
        }

        Reset();
    }

    public void GetStartPostion(ref Vector3 outPostion)
    {
        if (dir == Direction.E_D_Vertical)
        {

            // A vertical group starts half its width across and one full height down; other groups
            // start one full width across and half their height up. The z value is 1 in both
            // cases.
            outPostion.Set(mainSize.x / 2, -mainSize.y,1.0f);
        }
        else
        {
            outPostion.Set(mainSize.x, mainSize.y / 2, 1.0f);
        }

    }
    void LateUpdate()
    {
        for (int i = 0; i < btn_objects.Length; ++i)
        {
            btn_objects[i].Tick(ref m_vHideArea, transform.localPosition);
        }

        if (refreshNow)
        {
            refreshNow = false;
            Reset();
        }
    }
	
    public void Reset()
    {
        Vector3 parent_postion = transform.localPosition;

        mainSize.Set(0.0f,0.0f);
        if (dir == Direction.E_D_Vertical)
        {
            int enableCount = 0;
            for (int i = 0; i < btn_objects.Length; ++i)
            {
                MainButtonObject btn = btn_objects[i];
                // Vertical stacks go up from 0. With a size of 70 and spacing of 10, the enabled
                // buttons land at y 35, 115 and 195.
                if (btn.SetData(0.0f, btn_size / 2 + (btn_size + btn_space) * enableCount, ref m_vHideArea, ref parent_postion))
                {
                    enableCount++;
                }
            }
            mainSize.x = group_end * 2;
            // With no enabled buttons, this gives a height of -btn_space.
            mainSize.y = btn_size * enableCount + btn_space * (enableCount - 1);
        }
        else
        {
            int enableCount = 0;
            for (int i = 0; i < btn_objects.Length; ++i)
            {
                MainButtonObject btn = btn_objects[i];
                // Any direction other than vertical, including E_D_Horizonta2, uses this branch.
                // Rows go left from 0, to x -35, -115 and -195 with the same sizes, and the width
                // adds a fixed 140 to the buttons and gaps.
                if (btn.SetData(-btn_size / 2 - (btn_size + btn_space) * enableCount, 0.0f, ref m_vHideArea, ref parent_postion))
                {
                    enableCount++;       // 遍历一遍 设置一下
                }
            }
            mainSize.x =  140.0f + btn_size * enableCount + btn_space * (enableCount - 1);
            mainSize.y = group_end * 2;
        }


    }

    public void GuideOpen(string strBtn)
    {
        foreach (MainButtonObject btn in btn_objects)
        {
            if (btn.btn.name == strBtn)
            {
                // Reset runs immediately, so the newly enabled button gets its slot at once.
                btn.enable = true;
                this.Reset();                 
                return;
            }
        }
    }
}
