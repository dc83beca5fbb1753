/*
 * Lays out buttons in a row or column inside their parent and shows or hides them. Reset goes
 * through btn_objects in array order and turns on each entry that is enabled or whose object is
 * named ActiveBtn. It places each such button at a growing negative offset along x or y and
 * switches the rest off. GuideOpen enables one entry by object name and runs Reset again.
 * SimpleButtonObject also has Tick and SetData, which hide a button whose parent position plus
 * local position falls inside the hide area.
 */
using System;
using UnityEngine;


[System.Serializable]
public class SimpleButtonObject {
    public GameObject btn;
    public bool enable;

    public float btnSize;       //  按钮尺寸
    public float btnSpace;     // 按钮间距

    public Vector3 getPostion() { 
        return  btn.transform.position;
    }

    //  检查某个按钮是否在隐藏区域内
    //   true 不可见， false 可见
    private bool inUnValid(ref Vector3 hideArea, ref Vector3 parentLocalPostion) {

        //  副节点的位置
        Vector3 vChildLocalPostion = btn.transform.localPosition;

        //  当前节点的坐标
        Vector3 vPostion = parentLocalPostion + vChildLocalPostion;

        //  判断是否不可见
        if (vPostion.x >= hideArea.x && vPostion.y <= hideArea.y)
        {
            // True means hidden: the position is at or right of hideArea.x and at or below
            // hideArea.y. For example, hideArea (100,50) and position (120,30) give true.
            return true;
        }

        return false;
    }

    /// <summary>
    /// 设置是否是可见的
    /// </summary>
    /// <param name="hideArea"></param>
    /// <param name="parentLocalPostion"></param>
    private void SetVisable(ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {

        // bValid is true when the button should be hidden; SetActiveRecursively is called only
        // when that differs from the button's current state.
        bool bValid = inUnValid(ref hideArea, ref parentLocalPostion);

        //  判断是否隐藏
        if (btn.active)
        {
            if (bValid)
            {
                btn.SetActiveRecursively(false);
            }

        }
        else
        {
            //  如果之前是隐藏的
            if (!bValid)
                btn.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// 每帧刷新坐标，对seetingId的，click按钮是有效的
    /// </summary>
    /// <param name="hideArea"></param>
    /// <param name="parentLocalPostion"></param>
    public void Tick(ref Vector3 hideArea, Vector3 parentLocalPostion)
    {
        // Disabled entries are left as they are here, while SetData switches them off.
        if (enable)
        {
            SetVisable(ref hideArea, ref parentLocalPostion);

        }
    }

    /// <summary>
    /// 设计坐标
    ///  左上角为0，0点
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="hideArea"></param>
    /// <param name="parentLocalPostion"></param>
    public bool SetData(float x, float y, ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        if (enable)
        {
            // Visibility is judged from the local position before the new x and y are written
            // below.
            SetVisable(ref hideArea, ref parentLocalPostion);

            Transform trans = btn.transform;
            //  修改主按钮在父节点中的位置
            Vector3 up = trans.localPosition;
            up.x = x;
            up.y = y;
            trans.localPosition = up;
            // True is returned only for enabled entries, which are the only ones repositioned.
            return true;
        }
        else
        {
            btn.SetActiveRecursively(false);
        }
        return false;
    }

}

public class SimpleButtonController : MonoBehaviour {

    public SimpleButtonObject[] btn_objects;

    public enum Direction
    {
        E_D_Horizonta,

        E_D_Vertical,
    }

    public Direction dir;


    public bool refreshNow = false;

    /// <summary>
    /// A disabled entry not named ActiveBtn is switched off and takes no space in the layout.
    /// </summary>
    public void Reset() {
        if (dir == Direction.E_D_Horizonta)
        {
            float offset = 0;

            for (int i = 0; i < btn_objects.Length; ++i)
            {
                SimpleButtonObject o = btn_objects[i];

                //  是否是激活按钮,或者打开的按钮
                if ((o.btn.name == "ActiveBtn") || (o.enable))
                {

                    o.enable = true;
                    if (!o.btn.active) {

                        o.btn.SetActiveRecursively(true);
                    }
   

                    Transform trans = o.btn.transform;
                    //  修改主按钮在父节点中的位置
                    Vector3 up = trans.localPosition;
                    // Buttons go leftward from the parent origin. With size 40 and space 10, the
                    // first centre is at -30 and offset becomes 50, so the second is at -80.
                    up.x = -offset - o.btnSize / 2 - o.btnSpace;
                    trans.localPosition = up;
                    offset += (o.btnSize + o.btnSpace);
                }
                else if (o.btn.active)
                {
                    o.btn.SetActiveRecursively(false);

                }
            }

        }
        else
        {
            float offset = 0;

            for (int i = 0; i < btn_objects.Length; ++i)
            {
                SimpleButtonObject o = btn_objects[i];

                //  是否是激活按钮
                if (o.enable || (o.btn.name == "ActiveBtn")) {

                    if (!o.btn.active)
                    {

                        o.btn.SetActiveRecursively(true);
                    }

                    

                    Transform trans = o.btn.transform;
                    //  修改主按钮在父节点中的位置
                    Vector3 up = trans.localPosition;
                    up.y = -offset - o.btnSize / 2 - o.btnSpace;
                    trans.localPosition = up;
                    // The vertical offset grows by btnSize alone, so with size 40 and space 10 the
                    // centres fall at -30, then -70.
                    offset += o.btnSize;

                }else if (o.btn.active)
                {
                    o.btn.SetActiveRecursively(false);
                   
                }
                



            }
        }
    }

    //  不在设计时使用的动态接口
    public void GuideOpen(string strBtn)
    {

        // Only the first entry with a matching name is enabled; if no name matches, nothing
        // changes and Reset is not called.
        foreach (var b in btn_objects)
        {

            if(b.btn.name == strBtn)
            {
                b.enable = true;
                this.Reset();
                return;
            }
        }

    }
}
