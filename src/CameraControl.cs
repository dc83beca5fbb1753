/*
 * Keeps the 2D camera following the character this component is attached to. The view stays inside
 * the level's left and right bounds and between height 0 and the near-range top, and two
 * background layers are placed from the camera position. Awake finds the camera and backgrounds,
 * reads the bounds from LevelMgr, starts the camera at the left edge, places the backgrounds and,
 * when Working, snaps the camera to the character. After that, each Update while Working steps the
 * camera with CameraMove, then moves the backgrounds with SceneMove. Both methods share
 * m_vCurrentCameraPos.
 */
using UnityEngine;
using EasyMotion2D;


public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// 相机Transform
    /// </summary>
    private Camera m_Camera;
    /// <summary>
    /// 相机EasyMotion2D组件
    /// </summary>
    private Camera2D m_Camera2D;
    /// <summary>
    /// 计数对象数据
    /// </summary>
    private MoveRange m_Range;
    /// <summary>
    ///场景数据
    /// </summary>
    private NearRange m_NearRange;
    /// <summary>
    /// 当前相机的坐标，每帧都会变化
    /// </summary>
    private Vector3 m_vCurrentCameraPos = Vector3.zero;

    /// <summary>
    /// 相机移动的速度 (只是相机)
    /// </summary>
    public float AddSpeed = 80f;
    /// <summary>
    /// 人物移动速度
    /// </summary>
    private MoveControl m_MoveControl;

    /// <summary>
    /// 中间背景的Tranform
    /// </summary>
    private Transform m_MiddleTrans;
    /// <summary>
    /// 中间背景的移动速度
    /// </summary>
    private float m_fMiddleScrollSpeedX;
    /// <summary>
    /// Y multiplier read from the Middle object's Scroll component; SceneMove multiplies the
    /// camera's bottom edge by it and clamps the resulting height to 0..20.
    /// </summary>
    private float m_fMiddleScrollSpeedY;

    /// <summary>
    /// 远景背景的Tranform
    /// </summary>
    private Transform m_FarTrans;

    /// <summary>
    /// Records the character's x as of the latest CameraMove step.
    /// </summary>
    public float m_OldFx;
    /// <summary>
    /// 相机是否激活
    /// </summary>
    public bool Working = true;



    /// <summary>
    /// Order matters: InitCamera and SceneMove read the bounds and background transforms that
    /// InitMapDate fills, and RedressCamera then replaces the left-edge start with a position
    /// clamped around the character.
    /// </summary>
    private void Awake()
    {
        ///获取人物的移动组件
        m_MoveControl = GetComponent("MoveControl") as MoveControl;

        ///获取相机
        m_Camera = GameObject.Find("Camera2D").GetComponent<Camera>() as Camera;
        m_Camera2D = GameObject.Find("Camera2D").GetComponent("Camera2D") as Camera2D;
        ///初始化计数关键数据
        InitMapDate();
        ///初始化相机  背景的坐标
        InitCamera();
        ///滚动背景图
        SceneMove();
        ///修正相机的坐标
        if (Working == true)
        {
            RedressCamera();
        }
    }

    /// <summary>
    /// 初始化计数关键数据
    /// 从LevelManager中获取
    /// </summary>
    public void InitMapDate()
    {
        // Bounds come from static LevelMgr fields, so they must be set before this component
        // wakes; m_Range gives left and right, m_NearRange.range gives the top limit.
        m_Range = LevelMgr.gMoveRange;
        m_NearRange = LevelMgr.gNearRange;

        GameObject tempMiddle = GameObject.Find("Middle");
        if (tempMiddle == null)
        {
            Debug.LogError("need a scene load");
        }
        else
        {
            m_MiddleTrans = tempMiddle.transform;
            // Only the Middle layer has multipliers: SceneMove places it at the camera's left edge
            // times the X value, e.g. left edge 1000 and 0.5 give 500, so it moves slower than the
            // camera.
            m_fMiddleScrollSpeedX = tempMiddle.GetComponent<Scroll>().m_ScrollSpeedX;
            m_fMiddleScrollSpeedY = tempMiddle.GetComponent<Scroll>().m_ScrollSpeedY;
        }

        GameObject tempFar = GameObject.Find("Far");
        if (tempFar == null)
        {
            Debug.LogError("need a scene load");
        }
        else
        {
            m_FarTrans = tempFar.transform;
        }
    }

    /// <summary>
    /// CameraMove runs before SceneMove so the backgrounds use this frame's camera position.
    /// </summary>
    void Update()
    {
        ///修正相机的坐标
        ///每帧需要判断坐标是否发生变化
        if (Working == true)
        {
            CameraMove();
            SceneMove();
        }
    }

    /// <summary>
    /// 初始化相机  背景的坐标
    /// </summary>
    public void InitCamera()
    {
        //水平方向,左侧的边界+一个显示器宽度的一半，开始修改

        float x = (m_Range.left) + m_Camera2D.screenWidth / 2;
        // x puts the view's left edge on the left bound; y follows the character but never drops
        // below half a screen, so the view bottom stays at or above 0. z stays 0 because only x
        // and y are written.
        float y = transform.position.y;

        if (transform.position.y < m_Camera2D.screenHeight / 2)
        {
            y = m_Camera2D.screenHeight / 2;
        }

        //将坐标传进m_vCurrentCameraPos
        m_vCurrentCameraPos.x = x;
        m_vCurrentCameraPos.y = y;

        //设置semera的坐标，使其不能显示到无边界的地方
        m_Camera.transform.position = m_vCurrentCameraPos;
    }

    /// <summary>
    /// 跟随主角的方法
    /// </summary>
    public void RedressCamera()
    {
        //摄像机在场景中的坐标
        float x = transform.position.x;
        float y = transform.position.y;

        //首先判断是否是多左边已经到边界  右边是否超出边界  超出调整摄影机的位置
        if (transform.position.x - m_Range.left < m_Camera2D.screenWidth / 2)
        {
            //设置摄影机的的在场景中的坐标  左滚动
            x = m_Range.left + m_Camera2D.screenWidth / 2;
        }

        // Tested after the left clamp, so in a level narrower than the screen the right clamp
        // wins: left 0, right 600, width 800 and character at 300 end at x 200.
        if (m_Range.right - transform.position.x < m_Camera2D.screenWidth / 2)
        {
            //设置摄影机的的在场景中的坐标 右滚动
            x = m_Range.right - m_Camera2D.screenWidth / 2;
        }

        ///判断主角控制节点的坐标--Y is right or not
        ///防止主角掉到屏幕外
        ///Y正向移动时

        y = transform.position.y;
        // The top limit is checked first, so when the screen is taller than the allowed range the
        // camera is held against the top.
        if (m_Range != null
            && y + m_Camera2D.screenHeight / 2 > m_NearRange.range)
        {
            y = m_NearRange.range - m_Camera2D.screenHeight / 2;
        }
        else if (m_Range != null
            && y - m_Camera2D.screenHeight / 2 < 0)
        {
            y = m_Camera2D.screenHeight / 2;
        }

        m_vCurrentCameraPos.x = x;
        m_vCurrentCameraPos.y = y;

        m_Camera.transform.position = m_vCurrentCameraPos;

    }

    /// <summary>
    /// 相机移动
    /// </summary>
    private void CameraMove()
    {
        // Starts from last frame's camera position, so the camera moves at most one step toward
        // the character per frame; a step is (character speed + AddSpeed) × deltaTime, e.g. (200 +
        // 80) × 0.02 = 5.6.
        float x = m_vCurrentCameraPos.x;
        float y = m_vCurrentCameraPos.y;
        ///解决加速时的滑动
        float fSpeed = (m_MoveControl.m_fSpeed + AddSpeed) * Time.deltaTime;
        //判断摄像头是否到边界，不到时跟随主角
        //向右 向左跟随主角 
        if (transform.position.x - x > fSpeed && (x + m_Camera2D.screenWidth / 2 < m_Range.right) || (x - m_Camera2D.screenWidth / 2 < m_Range.left))
        {
            // Because && binds tighter than ||, this branch runs when the character leads by more
            // than a step while the right edge is inside the bound, or whenever the left edge is
            // past the left bound. The step is shortened to land on the right bound: x 1598, half
            // width 400, right 2000 and step 5.6 give a step of 2 and x 1600.
            if (x + fSpeed + m_Camera2D.screenWidth / 2 > m_Range.right)
            {
                fSpeed = m_Range.right - x - m_Camera2D.screenWidth / 2;
            }
            x += fSpeed;
        }

        else if (x - transform.position.x > fSpeed && (x - m_Camera2D.screenWidth / 2 > m_Range.left))
        {
            // Mirror of the right step: the step shrinks so the view's left edge stops exactly on
            // the left bound.
            if (x - fSpeed - m_Camera2D.screenWidth / 2 < m_Range.left)
            {
                fSpeed = x - m_Camera2D.screenWidth / 2 - m_Range.left;
            }
            x -= fSpeed;
        }
        else if (transform.position.x + m_Camera2D.screenWidth / 2 <= m_Range.right &&
        transform.position.x - m_Camera2D.screenWidth / 2 >= m_Range.left)
        {
            // Reached when the character is within one step of the camera; the camera snaps onto
            // it only if a full view around the character fits inside both bounds.
            x = transform.position.x;
        }
        ///判断主角控制节点的坐标--Y  跟随y移动
        ///防止主角掉到屏幕外
        ///Y正向移动时
        if (m_Range != null
            && transform.position.y + m_Camera2D.screenHeight / 2 <= m_NearRange.range
            && transform.position.y - m_Camera2D.screenHeight / 2 >= 0)
        {
            // Follows the character's y exactly while a full view around it fits between 0 and the
            // range top; otherwise the camera is pinned to the top or bottom limit, depending on
            // which side of the camera the character is.
            y = transform.position.y;
        }
        else if (y < transform.position.y
            && y + m_Camera2D.screenHeight / 2 < m_NearRange.range
            && m_Range != null)
        {
            y = m_NearRange.range - m_Camera2D.screenHeight / 2;
        }
        ///Y负向移动时
        else if (y > transform.position.y
            && y - m_Camera2D.screenHeight / 2 > 0
            && m_Range != null)
        {
            y = m_Camera2D.screenHeight / 2;
        }

        m_vCurrentCameraPos.x = x;
        m_vCurrentCameraPos.y = y;

   

        // Stored after the move, so it holds this frame's character x.
        m_OldFx = transform.position.x;

        ///修改相机的位置
        m_Camera.transform.position = m_vCurrentCameraPos;
    }

    /// <summary>
    /// 背景滚动方法
    /// </summary>
    private void SceneMove()
    {
        ///摄像机坐标-屏幕宽度  背景以这个坐标为基准进行移动
        m_MiddleTrans.position = new Vector3((m_vCurrentCameraPos.x - m_Camera2D.screenWidth * 0.5f) * m_fMiddleScrollSpeedX, Mathf.Clamp((m_vCurrentCameraPos.y - m_Camera2D.screenHeight * 0.5f) * m_fMiddleScrollSpeedY,0,20), 0);
        // The far layer tracks the camera's left edge one-to-one at height 0, so it stays fixed on
        // screen.
        m_FarTrans.position = new Vector3(m_vCurrentCameraPos.x - (m_Camera2D.screenWidth * 0.5f), 0, 0);
    }
}
