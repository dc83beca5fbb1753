/*
 * Builds and animates the collapsible list of sub-types under one first-level achievement
 * category. LastAdd rebuilds the children from CAchiType2UIData entries and places each at
 * type2_start_postion + type2_space × index; LastInit then works out the closed and open heights
 * and a reveal threshold for each child. SetType2Opened either shows or hides all children at
 * once, or starts a 0.2 s FeintPostion tween that moves current_type2 between the two heights.
 * Update then moves the next_dis_type2 cursor, showing or hiding one child in any frame where
 * current_type2 has crossed that child's threshold. LastInit must follow the AddChild calls
 * because it reads the child count and type2_bg_y.
 */
using UnityEngine;
using System.Collections;

public class CAchiType2UIData
{
    public AchiType type2_value;

    public string type2_name;

    /// <summary>
    /// The AchiType carries both the parent category value and this entry's own value.
    /// </summary>
    public void SetData(int type1_value, int type2_value, string type2_name)
    {
        this.type2_value = new AchiType(type1_value, type2_value);
        this.type2_name = type2_name;
    }
}

public class FeintPostion : UITweener
{
    public float from;
    public float to;

    public AchiType1Controller achi_ctrl;

    /// <summary>
    /// Linear blend of the two ends. With from 10, to 50 and factor 0.25 the result is 10 × 0.75 +
    /// 50 × 0.25 = 20, written straight into the controller for its Update to read.
    /// </summary>
    protected override void OnUpdate(float factor)
    {
        achi_ctrl.current_type2 = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Puts the tween on the controller's own GameObject, which is where AchiType1Controller.Update
    /// looks for it with GetComponent.
    /// </summary>
    static public FeintPostion Begin(AchiType1Controller go, float duration, float from, float to)
    {
        FeintPostion comp = UITweener.Begin<FeintPostion>(go.gameObject, duration);
        comp.from = from;
        comp.to = to;
        comp.achi_ctrl = go;
        return comp;
    }
}

/// <summary>
/// 一级菜单类型控制脚本
/// </summary>
public class AchiType1Controller : MonoBehaviour
{
    //所有成就点类型存储
    public ArrayList achi_type2 = new ArrayList();

    //子类型是否选中
    public bool[] achi_choosed;

    //预制 与 Panel的顶部的差距
    public float type2_start_postion;

    //预制的 y间隔
    public float type2_space;

    //二级类型预设
    public GameObject type2_prefeb;

    //物体的父为 前一个pane 以用于移动
    public Transform movePanleObject;

    //二级类型接受消息的
    public GameObject type2_choosed_data_recv;

    //收集所有类型
    public GameObject type_collect;

    //子界面活动的panel
    public UIPanel panel;

    //main控制器
    public AchiUIController main;

    //类型是否展开
    private bool type2_opened = false;

    //此类型前一个类型的 y间隔
    public float type1_space;

    //背景图
    public UISprite bg;

    //用于定位的位置
    private float[] perType2Open;

    //类型2背景的高度
    private float type2_bg_y;

    //类型背景的关闭高度
    private float closeBoxY;

    //类型背景的展开高度
    private float openBoxY;

    //是否正在展开
    private bool type2_opening = false;

    //当前子类型位置 此类型未变化直接拨动此位置以方便移动效果实现
    public float current_type2;

    //下次显示子类型，是否下次显示子类型时 使其未Reset状态
    private bool next_reset_type2;

    public bool GetType2Opened(){
        return type2_opened;
    }

    public void LastInit()
    {
        // The header sprite's localScale.y serves as its height. closeBoxY subtracts it from the
        // category spacing, and openBoxY subtracts it from the children's total height; with
        // type1_space -60 and a header of 40, closeBoxY is 20.
        float type1_bg_y = ((Component)bg).gameObject.transform.localScale.y;
        closeBoxY = Mathf.Abs(type1_space) - type1_bg_y;
        openBoxY = Mathf.Abs(GetChildHeight()) - type1_bg_y;

        perType2Open = new float[achi_type2.Count];
        for (int i = 0; i < achi_type2.Count; i++)
        {
            // Threshold current_type2 must reach before child i is shown. With start -50, space
            // -40, child height 30 and header 40: i=0 gives 50+15-20 = 45, and i=1 gives 90+15-20
            // = 85.
            perType2Open[i] = Mathf.Abs(type2_start_postion + type2_space * i) + type2_bg_y * 0.5f - type1_bg_y * 0.5f;
        }

        // Starts at the height that matches the current open state.
        current_type2 = type2_opened == false ? closeBoxY : openBoxY;

        // Reallocated to the new child count with every entry false; UnChooseAllType2 indexes it
        // in step with achi_type2.
        achi_choosed = new bool[achi_type2.Count];
    }

    /// <summary>
    /// 设置类型是否展开
    /// </summary>
    /// <param name="opened"></param>
    public void SetType2Opened(bool opened, bool immediately)
    {
        // XOR means nothing happens unless the requested state differs from the current one.
        if (type2_opened ^ opened)
        {
            type2_opening = opened;
            if (!immediately)
            {
                // The cursor points at the next child to show while opening and at the last shown
                // child while closing. This ±1 moves between those two meanings, so reversing
                // mid-animation continues from the right child; from fully closed (-1) opening
                // starts at 0.
                if (opened)
                {
                    next_dis_type2++;
                }
                else
                {
                    next_dis_type2--;
                }
                // The tween starts from the present current_type2, so a reversal carries on from
                // the height already reached.
                FeintPostion.Begin(this, 0.2f, current_type2, opened ? openBoxY : closeBoxY).method = UITweener.Method.Linear;
            }
            else
            {
                // Parks the cursor at an end (Count or -1) so a later animated reversal starts
                // from the last or first child.
                if (opened)
                {
                    next_dis_type2 = achi_type2.Count;
                }
                else
                {
                    next_dis_type2 = -1;
                }
                // All children are shown or hidden at once to match the requested state.
                SetActive(opened);
            }
        }
        type2_opened = opened;
    }

    void OnEnable()
    {
        if (!type2_opened)
            SetActive(false);
    }

    /// <summary>
    /// 添加一个类型
    /// </summary>
    public GameObject AddChild(AchiType data, string name)
    {
        // Reparenting keeps world scale, so the local scale is reset to 1 afterwards. The y
        // position uses the count before adding: with start -50 and space -40, the third child
        // lands at -130.
        GameObject o = (GameObject)Object.Instantiate(type2_prefeb);
        o.transform.parent = type_collect.transform;
        Vector3 s = o.transform.localScale;
        s.Set(1, 1, 1);
        o.transform.localScale = s;
        Vector3 p = o.transform.localPosition;
        p.x = 0;
        p.y = type2_start_postion + type2_space * achi_type2.Count;
        p.z = 0;
        o.transform.localPosition = p;

        // Dragging any child moves movePanleObject, so the list scrolls as one.
        o.GetComponent<UIDragObject>().target = movePanleObject;
        UIRadioLableButton script = o.GetComponent<UIRadioLableButton>();
        script.userData = data;
        script.userDataRecv_Order = new GameObject[1];
        script.userDataRecv_Order[0] = type2_choosed_data_recv;
        o.GetComponentInChildren<UILabel>().text = name;
        achi_type2.Add(o);

        // Overwritten by each added child; every child comes from type2_prefeb, so the last one's
        // sprite height stands for all when LastInit reads it.
        type2_bg_y = ((Component)o.GetComponentInChildren<UISprite>()).gameObject.transform.localScale.y;
        return o;
    }

    /// <summary>
    /// 此一级类型下的所有类型不选中
    /// </summary>
    public void UnChooseAllType2()
    {
        // Requires achi_choosed to have been sized by LastInit for the same children, or the index
        // goes out of range.
        for (int i = 0; i < achi_type2.Count; i++)
        {
            GameObject go = (GameObject)achi_type2[i];
            UIRadioLableButton script = go.GetComponent<UIRadioLableButton>();
            ((Component)script).SendMessage("OnReset");
            achi_choosed[i] = false;
        }
    }

    public void SetActive(bool active)
    {
        foreach (GameObject go in achi_type2)
        {
            go.SetActiveRecursively(active);
        }
    }

    public void Clear()
    {
        // Destroy is deferred to the end of the frame, but the list is emptied at once.
        foreach (GameObject go in achi_type2)
        {
            Object.Destroy(go);
        }
        achi_type2.Clear();
    }

    public void LastAdd(CAchiType2UIData[] datas)
    {
        Clear();

        foreach (CAchiType2UIData data in datas)
        {
            AddChild(data.type2_value, data.type2_name);
        }
        // LastInit has to come after the children are added, and UnChooseAllType2 after LastInit,
        // because it writes into achi_choosed.
        LastInit();

        UnChooseAllType2();
        SetActive(false);
    }

    //用于显示的子预制
    private int next_dis_type2 = -1;

    //type2是否展开
    void Update()
    {
        FeintPostion move = GetComponent<FeintPostion>();
        // Nothing happens unless a FeintPostion exists on this object and the cursor is a valid
        // child index; at most one child changes per frame.
        if (move != null && next_dis_type2 >= 0 && next_dis_type2 < achi_type2.Count)
        {
            if (type2_opening == true)
            {
                if (current_type2 >= perType2Open[next_dis_type2])
                {
                    ((GameObject)achi_type2[next_dis_type2]).SetActiveRecursively(true);
                    // A pending reset sends OnReset to each child as it appears, and is cleared
                    // once the last child is shown.
                    if (next_reset_type2)
                        ((GameObject)achi_type2[next_dis_type2]).SendMessage("OnReset");

                    if (next_dis_type2 == achi_type2.Count - 1)
                    {
                        // If the last child sticks out of the panel's clip area (non-zero
                        // constrain offset), movePanleObject's y is sprung by -type2_space with
                        // strength 13, ignoring time scale.
                        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, ((GameObject)achi_type2[next_dis_type2]).transform);
                        if (panel.CalculateConstrainOffset(b.min, b.max).magnitude > 0f)
                        {
                            Vector3 v = movePanleObject.localPosition;
                            v.y -= type2_space;
                            SpringPosition spring = SpringPosition.Begin(movePanleObject.gameObject, v, 13f);
                            spring.ignoreTimeScale = true;
                            spring.worldSpace = false;
                        }
                        next_reset_type2 = false;
                    }

                    next_dis_type2++;
                }
            }
            else
            {
                // Closing hides children from the last down as the height falls to each threshold,
                // and stops when the cursor reaches -1.
                if (current_type2 <= perType2Open[next_dis_type2])
                {
                    ((GameObject)achi_type2[next_dis_type2]).SetActiveRecursively(false);
                    next_dis_type2--;
                }
            }
        }
    }

    public void OnClick()
    {
        main.ChooseType1(this, type2_opened, false);
    }

    //获取 背景子节点的高度
    public float GetChildHeight()
    {
        // With start -50, space -40 and 3 children this gives -100 + -80 = -180; LastInit takes
        // the absolute value.
        return type2_start_postion * 2 + type2_space * (achi_type2.Count - 1);

    }

    public void nextResetType2()
    {
        // Arms a reset only while closed, so the next opening resets each child as it appears.
        next_reset_type2 = !type2_opened;
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException when there are no children.
    /// </summary>
    public void Click0()
    {
        ((GameObject)achi_type2[0]).SendMessage("OnClick");
    }
}
