/*
 * Runs a level object that enters, can be touched or told to leave, and then hides or spawns a
 * follow-up: a blood pickup that adds life, a gold pickup, or a teleport to another scene. Init
 * loads its ModelCross data, animation and up to three weighted follow-ups. An Enter overload sets
 * m_iStatus to 1, and Update moves it to 2 once the action control reports entry done. In state 2,
 * Update tests the local player's collision and applies the pickup or teleport. EndOperate and
 * EndOperateMsg start the exit, ClearOperate walks it off or hides it, and OutNext rolls for a
 * follow-up cross or monster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One weighted follow-up: Type 1 makes OutNext open another cross with this Id, any other type
/// summons a monster with this Id; Probability is a weight against a draw range of at least 10000.
/// </summary>
public class ModelOutNext
{
    /// <summary>
    /// 1 是 子场景  
    /// 2 是 等级
    /// </summary>
    public int Type;
    public int Id;
    public int Probability;
}

/// <summary>
/// 十字门基类
/// </summary>
public class CrossControl : ControlActionBase
{
    /// <summary>
    /// Entry callback: Update calls it once with the two stored params when the cross reaches state
    /// 2, then drops it.
    /// </summary>
    public delegate bool DHandler(int id, int type, CrossControl ccross);
    /// <summary>
    /// 退出后是否执行跳出下一个图的状态
    /// </summary>
    public int OutType;
    /// <summary>
    /// Scene step this cross belongs to: a teleport passes only when the scene's CurrOrder exceeds
    /// it, and follow-ups spawned by OutNext inherit it.
    /// </summary>
    public int SceneOrderId;
    /// <summary>
    /// Reset to false whenever Visible is set to true.
    /// </summary>
    public bool Checked;
    /// <summary>
    /// Sent in the clear messages that report this instance to the server.
    /// </summary>
    public long SessionId;
    /// <summary>
    /// 加金币的数量
    /// </summary>
    public int Count;
    /// <summary>
    /// 如果是触发器 且为 1  nextscene 为下个场景id
    /// </summary>
    public int mNextScene;
    /// <summary>
    /// 出场朝向  -1  向右运动
    /// </summary>
    public int Dir = -1;
    private ModelCross m_mData;
    private MoveControl m_Cmove;
    /// <summary>
    /// Places the cross on entry; every Enter overload except the target-based one does nothing
    /// while it is null.
    /// </summary>
    public InitControl CInit;
    /// <summary>
    /// 离开后要召唤的队列
    /// </summary>
    private List<ModelOutNext> m_lOutNexts = new List<ModelOutNext>();
    /// <summary>
    /// 离开动作
    /// </summary>
    private readonly string m_sNext = "attack";
    private readonly string m_sDead = "dead";
    /// <summary>
    /// 移动速度
    /// </summary>
    private readonly float m_fSpeed = 300;
    /// <summary>
    /// 碰撞的有效时间为从点点入的时间
    /// </summary>
    private readonly long m_lValidBeginTime = 200;
    /// <summary>
    /// 无效碰撞时间，传送点启动之后的多久才可以被碰撞
    /// </summary>
    private readonly long m_lValidAwakeTime = 25000;
    /// <summary>
    /// Forced-entry timeout for teleports; other types use this minus 4000.
    /// </summary>
    private readonly long m_lInitTime = 5000;
    private EasyMotion2D.Camera2D m_Camera2D;
    /// <summary>
    /// 入场事件，当入场一段距离之后响应
    /// </summary>
    private DHandler m_dEnterHandler;
    /// <summary>
    /// 0 未出现
    /// 1 等待上场
    /// 2 上场
    /// 3 执行退场动画
    /// 4 直接退场
    /// </summary>
    private int m_iStatus;
    /// <summary>
    /// Draw range for follow-ups: the sum of their weights, raised to at least 10000.
    /// </summary>
    private int m_iFenMu;
    private int m_iParams1;
    private int m_iParams2;
    /// <summary>
    /// Time state 2 began; pickups ignore collisions until m_lValidBeginTime has passed after it.
    /// </summary>
    private long m_lBeginTime;
    /// <summary>
    /// Set on each enable; the base for both the forced-entry timeout and the teleport time limit.
    /// </summary>
    private long m_lAwakeTime;
    private void Awake()
    {
        Start();
        m_Cmove = GetComponent<MoveControl>();
        CInit = GetComponent<InitControl>();
        // Taken from the scene singleton; while null, state 4 never hides the cross and the
        // target-based Enter keeps the current position.
        m_Camera2D = SceneControl.mSelf.m_Camera2D;
    }

    private void OnEnable()
    {
        m_lAwakeTime = Client.GetServerTimeMills();
    }

    /// <summary>
    /// Three independent checks run in order each frame: entry progress, then exit or pickup
    /// handling, then the teleport time limit.
    /// </summary>
    private void Update()
    {
        ///如果是从地图外面进来的，且进入时间太长，强制进入
        if (m_iStatus == 1)
        {
            // An entry that stalls is forced to end: a teleport waits m_lInitTime (5000), any
            // other type 1000, counted from the last enable.
            long lInitTime = 0;
            if (Data != null && Data.CrossType == (int)CrossType.CrossTeleport)
            {
                lInitTime = m_lInitTime;
            }
            else
            {
                lInitTime = m_lInitTime - 4000;
            }
            if (Client.GetServerTimeMills() - m_lAwakeTime > lInitTime)
            {
                m_aActionControl.ForeceInitEnd();
            }
        }

        bool bStopC = false;
        // Entry counts as done when the action control reports status 1; the handler is cleared
        // after use so it fires once per Enter.
        if (m_iStatus == 1 && m_aActionControl.CurrStatus == 1)
        {
            m_iStatus = 2;
            m_lBeginTime = Client.GetServerTimeMills();
            m_aActionControl.UpdateDepth();
            if (m_dEnterHandler != null)
            {
                m_dEnterHandler(m_iParams1, m_iParams2, this);
                m_dEnterHandler = null;
            }
        }
        if (m_iStatus == 4 && m_Camera2D != null)
        {
            // In state 4 the cross hides once it is 100 units past the camera edge it is moving
            // toward, judged by the x sign of the action control's facing.
            if ((m_aActionControl.CurrDir().x >= 0 && (transform.position.x > m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2 + 100)) ||
                (m_aActionControl.CurrDir().x < 0 && (transform.position.x < m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2 - 100)))
            {
                Visible = false;
            }
        }
        ///判断是否可以过关
        else if (m_iStatus == 2 && Data != null)
        {
            // Only blood, gold and teleport types are collected by touch, and only after
            // m_lValidBeginTime has passed since entry.
            if (Data.CrossType == (int)CrossType.CrossBlood || Data.CrossType == (int)CrossType.CrossGold || Data.CrossType == (int)CrossType.CrossTeleport)
            {
                //进入一段时间之后才可以吃
                if (Client.GetServerTimeMills() - m_lBeginTime > m_lValidBeginTime && m_sSceneControl != null)
                {
                    // Only the friend whose SessionId equals the local role id counts, so each
                    // client collects for its own player; teleports use the standing test, which
                    // also requires the main object's action status to be 1.
                    foreach (ModelGameObject mobj in m_sSceneControl.FriendGamObjs.Values)
                    {
                        bool isStand = false;
                        if (Data.CrossType == (int)CrossType.CrossTeleport)
                        {
                            isStand = true;
                        }
                        if (mobj != null && mobj.SessionId == Client.ClientRole.role_id && JudgyCollided(mobj.GObject.transform.position, isStand))
                        {
                            if (Data.CrossType == (int)CrossType.CrossBlood)
                            {
                                BloodEnd(mobj, true);
                            }
                            else if (Data.CrossType == (int)CrossType.CrossGold)
                            {
                                MoneyEnd(mobj, true);
                            }
                            else if (Data.CrossType == (int)CrossType.CrossTeleport && JudgeChuanSong())
                            {
                                // Marks a teleport already fired this frame, so the time-limit
                                // check below does not fire it again.
                                bStopC = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (Data != null && Data.CrossType == (int)CrossType.CrossTeleport)
        {
            // After m_lValidAwakeTime from enable in scene type 1, a teleport fires on each Update
            // in which the main object is alive and touch did not fire it this frame.
            if (Client.GetServerTimeMills() - m_lAwakeTime > m_lValidAwakeTime && m_sSceneControl.SceneType == 1)
            {
                if (m_sSceneControl != null && m_sSceneControl.MainObject != null && !m_sSceneControl.MainObject.IsDead && !bStopC)
                {
                    EndChuanSong();
                }
            }
        }
    }

    /// <summary>
    /// 判断触发器是否可以进到下一关，当前关卡序列必须大于传送点的场景序列才允许进入下一个场景
    /// </summary>
    /// <returns></returns>
    private bool JudgeChuanSong()
    {
        // Passes when the scene order has moved past this cross's order or the scene has ended,
        // and then triggers the scene change at once.
        if (m_sSceneControl.CurrOrder > SceneOrderId || m_sSceneControl.m_bEnd)
        {
            EndChuanSong();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 触发场景序列
    /// </summary>
    /// <returns></returns>
    private void EndChuanSong()
    {
        // A positive mNextScene is a GameScene row id; its UseSence and Map fields are read by
        // column index and stay empty if the row or field is missing. Without one, the scene runs
        // its win check instead.
        if (mNextScene > 0)
        {
            int id = 0;
            string map = string.Empty;
            string sceneName = string.Empty;
            WDBSheetLine line = CDataMgr.GameScene.GetData(mNextScene);
            if(line != null && CDataMgr.GameScene.GetFieldByName("UseSence",out id))
            {
                sceneName = line.GetData(id).ToString();
            }

            if (line != null && CDataMgr.GameScene.GetFieldByName("Map", out id))
            {
                map = line.GetData(id).ToString();
            }

            print("chuan song map = " +map + "    scene name = "+sceneName);
            m_sSceneControl.ChuanSong(map, sceneName);
        }
        else
        {
            m_sSceneControl.ResultCheckWin();
        }
    }


    #region public
    /// <summary>
    /// 十字门数据
    /// </summary>
    public ModelCross Data
    {
        get
        {
            return m_mData;
        }
    }


    /// <summary>
    /// 退场操作
    /// </summary>
    public void EndOperate()
    {
        // Local exit; it sends the clear message when IsSendMsg and rolls a follow-up, which
        // EndOperateMsg does not.
        if (m_mData != null && m_aActionControl != null)
        {
            if (IsSendMsg)
            {
                CClientSendMessage.SendPveClearCross(Data.ID, SessionId, 1);
            }

            // OutType 2 plays the leave action only when follow-ups exist, with ClearOperate as
            // its callback to walk the cross off; without follow-ups it walks off at once. OutType
            // 1 plays dead and clear, each with ClearOperate, which hides it.
            if (OutType == 2 && JudgyOutNext())
            {
                m_aActionControl.PlayAction(m_sNext, null, ClearOperate);
            }
            else if (OutType == 2)
            {
                ClearOperate();
            }
            else if (OutType == 1)
            {
                m_aActionControl.PlayAction(m_sDead, null, ClearOperate);
                m_aActionControl.PlayAction("clear", null, ClearOperate);
            }

            // Rolls a follow-up right after the exit starts; see GetRandomAIState for the odds.
            OutNext();
        }
    }

    /// <summary>
    /// 退场操作  端通知退场  不用发消息
    /// </summary>
    public void EndOperateMsg()
    {
        if (m_mData != null && m_aActionControl != null)
        {
            if (OutType == 2 && JudgyOutNext())
            {
                m_aActionControl.PlayAction(m_sNext, null, ClearOperate);
            }
            else if (OutType == 2)
            {
                ClearOperate();
            }
            else if (OutType == 1)
            {
                m_aActionControl.PlayAction(m_sDead, null, ClearOperate);
                m_aActionControl.PlayAction("clear", null, ClearOperate);
            }
        }
    }
    /// <summary>
    ///  金币退场操作
    /// </summary>
    /// <param name="targetSession"></param>
    private void MoneyEnd(long targetSession)
    {
        // Local-touch variant: finds the collector by session and reports the pickup.
        ModelGameObject mObj = GetTargetObj(targetSession);
        if (mObj != null)
        {
            MoneyEnd(mObj, true);
        }
    }

    /// <summary>
    /// 收到服务器消息，金币有扫描角色扩散
    /// </summary>
    public void MoneyEndMsg(long targetSession)
    {
        ModelGameObject mObj = GetTargetObj(targetSession);
        if (mObj != null)
        {
            // Passes false so a pickup announced by the server is not reported back.
            MoneyEnd(mObj, false);
        }
    }

    /// <summary>
    /// 主动碰小花  血清除
    /// </summary>
    /// <param name="targetSession"></param>
    private void BloodEnd(long targetSession)
    {
        ModelGameObject mObj = GetTargetObj(targetSession);
        if (mObj != null && Data != null)
        {
            BloodEnd(mObj, true);
        }
    }

    /// <summary>
    /// 收到服务器小花销毁  血清除
    /// </summary>
    /// <param name="targetSession"></param>
    public void BloodEndMsg(long targetSession)
    {
        ModelGameObject mObj = GetTargetObj(targetSession);
        if (mObj != null && Data != null)
        {
            BloodEnd(mObj, false);
        }
    }
    /// <summary>
    /// 金币动画
    /// </summary>
    public void MoneyEnd(ModelGameObject mObj, bool sendMsg)
    {
        if (mObj != null)
        {
            // Adds Count (set from data How in Init) to the collector's money and plays the
            // effect; the clear message goes out only in scene type 1 and only for local pickups.
            mObj.OtherMoney += Count;
            if (m_sSceneControl != null)
            {
                m_sSceneControl.addMoneyEffect.Play(Count, mObj, Color.red, Color.yellow);
                if (m_sSceneControl.SceneType == 1 && sendMsg)
                {
                    CClientSendMessage.SendPveClearCross(Data.Id, SessionId, mObj.SessionId);
                }
            }
        }
        // The cross hides even when no collector was given.
        Visible = false;
    }

    /// <summary>
    /// 血消除
    /// </summary>
    private void BloodEnd(ModelGameObject mObj, bool sendMsg)
    {
        if (Data != null)
        {
            // Heals by Data.How with Data.Effect; callers check that the object is not null before
            // calling.
            mObj.CUnderAttack.AddLife(Data.How, Data.Effect);
            if (m_sSceneControl.SceneType == 1 && sendMsg)
            {
                CClientSendMessage.SendPveClearCross(Data.Id, SessionId, mObj.SessionId);
            }
        }
        Visible = false;
    }

    /// <summary>
    /// 找出对应对象
    /// </summary>
    /// <returns></returns>
    public ModelGameObject GetTargetObj(long targetSession)
    {
        // Session ids of 0 or less never match; otherwise the first friend with that SessionId is
        // returned.
        if (targetSession > 0 && m_sSceneControl != null)
        {
            foreach (ModelGameObject mobj1 in m_sSceneControl.FriendGamObjs.Values)
            {
                if (mobj1 != null && mobj1.SessionId == targetSession)
                {
                    return mobj1;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 判断碰撞
    /// </summary>
    /// <param name="targetPosit"></param>
    /// <param name="bStand"> 角色的碰撞点是否采用站立点</param>
    public bool JudgyCollided(Vector3 targetPosit, bool bStand)
    {
        if (bStand)
        {
            // The standing test additionally requires the main object's current action status to
            // be 1.
            if (m_aActionControl != null && m_aActionControl.SpriteRender != null && m_sSceneControl != null
               && m_sSceneControl.MainObject != null && !m_sSceneControl.MainObject.IsDead && m_sSceneControl.MainObject.CAction.m_iCurrStatus == 1)
            {
                // Hit box around the cross's position: x within half the sprite width on each
                // side, y from half the height below to a full height above. Width 100 and height
                // 80 at (500, 200) accept x 450..550 and y 160..280.
                Rect boundRect = m_aActionControl.SpriteRender.boundingAABB.position;
                if ((targetPosit.x >= transform.position.x - boundRect.width / 2) && (targetPosit.x <= transform.position.x + boundRect.width / 2))
                {
                    if ((targetPosit.y >= transform.position.y - boundRect.height / 2) && (targetPosit.y <= transform.position.y + boundRect.height))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            if (m_aActionControl != null && m_aActionControl.SpriteRender != null && m_sSceneControl != null
               && m_sSceneControl.MainObject != null && !m_sSceneControl.MainObject.IsDead)
            {
                Rect boundRect = m_aActionControl.SpriteRender.boundingAABB.position;
                if ((targetPosit.x >= transform.position.x - boundRect.width / 2) && (targetPosit.x <= transform.position.x + boundRect.width / 2))
                {
                    if ((targetPosit.y >= transform.position.y - boundRect.height / 2) && (targetPosit.y <= transform.position.y + boundRect.height))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 清除动画
    /// </summary>
    public void ClearOperate()
    {
        // State 4 lets Update hide the cross once it has left the screen.
        m_iStatus = 4;
        if (OutType == 2)
        {
            m_iStatus = 4;
            // Flips horizontal facing and drops vertical movement so the cross walks back the way
            // it came; range checking is turned off so it can leave the bounds.
            Vector3 vtemp = m_aActionControl.CurrDir();
            vtemp.x *= -1;
            vtemp.y = 0;
            m_Cmove.ActionControl.m_bCheckRange = false;
            m_Cmove.BeginMove(m_mData.Move, null, vtemp, null);
        }
        else
        {
            Visible = false;
            m_iStatus = 0;
        }
    }

    /// <summary>
    /// 是否执行触发动画
    /// </summary>
    /// <returns></returns>
    public bool JudgyOutNext()
    {
        if (m_lOutNexts.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 触发出亲戚
    /// </summary>
    public void OutNext()
    {
        if (m_mData != null)
        {
            // State 3 marks that a follow-up was rolled.
            ModelOutNext mNext = GetRandomAIState();
            if (mNext != null)
            {
                m_iStatus = 3;
                if (mNext.Type == 1)
                {
                    //开启下一个图
                    CrossControl mswitch = m_sSceneControl.AddCross(mNext.Id, false, false);
                    if (mswitch != null)
                    {
                        // The new cross inherits the scene order and enters at this position
                        // facing -1 at scale 1; the same values are sent when IsSendMsg.
                        mswitch.SceneOrderId = SceneOrderId;
                        mswitch.Enter(transform.position, -1, 1);
                        if (IsSendMsg)
                        {
                            CClientSendMessage.SendPveCross(mNext.Id, mswitch.SessionId, SceneOrderId, transform.position, 1, -1, 1, mswitch.Count);
                        }
                    }
                }
                else
                {
                    ///召唤怪物
                    m_sSceneControl.AddMonster(mNext.Id, transform.position, m_aActionControl.CurrDir(), SceneOrderId, IsSendMsg);
                }

            }
        }
    }

    /// <summary>
    /// 初始化位置
    /// </summary>
    /// <param name="enterType">入场类型</param>
    /// <param name="row">行位</param>
    /// <param name="column">列位</param>
    /// <param name="zoom">缩放</param>
    /// <param name="paras1">参数1</param>
    /// <param name="paras2">参数2</param>
    public void Enter(int enterType, int row, int column, int zoom, int paras1, int paras2, DHandler enterHander)
    {
        if (enterType > 0 && CInit != null)
        {
            m_iStatus = 1;
            CInit.FixureInit(row, column);
            m_iParams1 = paras1;
            m_iParams2 = paras2;
            m_dEnterHandler = enterHander;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// 直接显示到采集引导位置
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="left"></param>
    /// <param name="bottom"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    /// <param name="row"></param>
    /// <param name="column"></param>
    public void Enter(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column)
    {
        // Grid placement with explicit facing; clears any handler left from an earlier Enter.
        if (CInit != null)
        {
            Dir = dir;
            m_iStatus = 1;
            CInit.FixureInit(dir, left, bottom, cellWidth, cellHeight, row, column);
            m_dEnterHandler = null;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// 采集引导点
    /// </summary>
    /// <param name="position"></param>
    /// <param name="dir"></param>
    /// <param name="zoom"></param>
    public void Enter(Vector3 position, int dir, float zoom)
    {
        if (CInit != null)
        {
            // A zoom of 0 or less keeps the current scale.
            if (zoom > 0)
            {
                m_aActionControl.Scale = zoom;
            }

            m_iStatus = 1;
            CInit.PositionEnter(position, dir);
            m_dEnterHandler = null;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// 直接显示到采集引导位置
    /// </summary>
    /// <param name="dis"></param>
    /// <param name="vTarget"></param>
    /// <param name="paras1"></param>
    /// <param name="paras2"></param>
    public void Enter(float dis, Vector3 vTarget, int paras1, int paras2, DHandler enterHander)
    {
        ///计算出生点
        Vector3 tempV = vTarget;
        int tempX = 1;
        if (m_Camera2D != null)
        {
            // Starts 100 beyond a camera edge: the left one when the target is at or right of
            // camera centre, else the right one. The stop point is dis short of the target on the
            // entry side: camera x 1000, width 800, target 1200 and dis 150 start at 500 and stop
            // at 1050, moving at m_fSpeed 300.
            tempV.x = (m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2 - 100);
            if (vTarget.x < m_Camera2D.transform.position.x)
            {
                tempX = -1;
                tempV.x = (m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2 + 100);
            }

            transform.position = tempV;
        }

        if (CInit != null)
        {
            Point mPoint = new Point();
            mPoint.y = tempV.y;
            mPoint.x = vTarget.x - tempX * dis;
            CInit.MoveEnter(mPoint, m_fSpeed);
        }

        m_iParams1 = paras1;
        m_iParams2 = paras2;
        m_dEnterHandler = enterHander;
        // The params, handler and status are set even when CInit is null.
        m_iStatus = 1;
        m_aActionControl.UpdateDepth();
    }

    #endregion

    #region private
    /// <summary>
    /// Selection sort by Probability, ascending, while summing the weights into m_iFenMu, which
    /// InitOutNext zeroes first. Raising the sum to 10000 means total weights under 10000 leave a
    /// chance of no follow-up.
    /// </summary>
    private void ProbabilityListSort()
    {
        int t = 0;
        for (int i = 0; i < m_lOutNexts.Count; i++)
        {
            t = i;
            ModelOutNext tempNext = m_lOutNexts[t];
            for (int j = i + 1; j < m_lOutNexts.Count; j++)
            {
                if (tempNext.Probability > m_lOutNexts[j].Probability)
                {
                    tempNext = m_lOutNexts[j];
                    t = j;
                }
            }

            if (t != i)
            {
                m_lOutNexts[t] = m_lOutNexts[i];
                m_lOutNexts[i] = tempNext;
            }

            m_iFenMu += m_lOutNexts[i].Probability; 
        }

        if (m_iFenMu < 10000)
        {
            m_iFenMu = 10000;
        }
    }

    private ModelOutNext GetRandomAIState()
    {
        // The integer Range overload excludes its top, so f is 0..m_iFenMu-1. With sorted weights
        // [1000, 3000] and total 10000: 0..1000 picks the first, 1001..4000 the second, and
        // 4001..9999 returns null.
        float f = UnityEngine.Random.Range(0, m_iFenMu);
        float tempF = 0;
        foreach (ModelOutNext item in m_lOutNexts)
        {
            tempF += item.Probability;
            if (f <= tempF)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Each of the three data slots becomes an outcome only when both its type and its id are
    /// positive.
    /// </summary>
    private void InitOutNext()
    {
        if (m_mData != null)
        {
            m_lOutNexts.Clear();
            m_iFenMu = 0;
            if (m_mData.OutType_1 > 0 && m_mData.Out_1 > 0)
            {
                ModelOutNext tempNext1 = new ModelOutNext();
                tempNext1.Type = m_mData.OutType_1;
                tempNext1.Id = m_mData.Out_1;
                tempNext1.Probability = m_mData.Probability_1;
                m_lOutNexts.Add(tempNext1);
            }
            if (m_mData.OutType_2 > 0 && m_mData.Out_2 > 0)
            {
                ModelOutNext tempNext2 = new ModelOutNext();
                tempNext2.Type = m_mData.OutType_2;
                tempNext2.Id = m_mData.Out_2;
                tempNext2.Probability = m_mData.Probability_2;
                m_lOutNexts.Add(tempNext2);
            }
            if (m_mData.OutType_3 > 0 && m_mData.Out_3 > 0)
            {
                ModelOutNext tempNext3 = new ModelOutNext();
                tempNext3.Type = m_mData.OutType_3;
                tempNext3.Id = m_mData.Out_3;
                tempNext3.Probability = m_mData.Probability_3;
                m_lOutNexts.Add(tempNext3);
            }

            ProbabilityListSort();
        }
    }
    #endregion

    #region init
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="id"></param>
    public void Init(int id)
    {
        // Ids of 0 or less are ignored and leave the cross unchanged.
        if (id > 0)
        {
            Visible = true;
            m_sSceneControl = SceneControl.mSelf;
            if (m_sSceneControl != null)
            {
                ModelCross mData = m_sSceneControl.GetMCross(id);
                Init(mData);
            }
        }
    }

    protected void Init(ModelCross model)
    {
        if (model != null)
        {
            // Setting Visible clears the outcomes and resets the status, so InitOutNext must come
            // after it.
            Visible = true;
            m_mData = model;
            Count = m_mData.How;
            InitOutNext();
            if (m_mData.Model > 0)
            {
                // The animation tree is loaded only for a positive Model.
                m_aActionControl.LoadTree("AnimationTree/Cross", m_mData.Model, m_mData.Before, string.Empty, m_mData.After, string.Empty, string.Empty, false);
            }
            m_Cmove = GetComponent<MoveControl>();
            m_Cmove.Working = true;
            m_Cmove.AddModel(m_mData.Move);
            CInit = GetComponent<InitControl>();
        }
    }
    #endregion
    #region destroy
    /// <summary>
    /// 销毁全部数据
    /// </summary>
    public void DestroyAll()
    {
        // The instance and its action control cannot be used after this.
        ClearOutNexts();
        m_mData = null;
        CInit = null;
        m_aActionControl.DestoryAll();
        m_aActionControl = null;
        Destroy(gameObject);
    }
    public void ClearOutNexts()
    {
        m_lOutNexts.Clear();
    }
    #endregion

    /// <summary>
    /// 设置实例是否可显示
    /// </summary>
    public bool Visible
    {
        get
        {
            // gameObject.active and SetActiveRecursively are Unity's legacy activation members.
            return gameObject.active;
        }
        set
        {
            // Any assignment, true or false, returns the cross to state 0 and clears its
            // follow-ups.
            m_iStatus = 0;
            if (m_aActionControl.SpriteRender != null)
            {
                m_aActionControl.SpriteRender.visible = value;
            }
            if (!value)
            {
                // Hiding ends the running action, drops any pending entry handler and stops
                // movement.
                m_aActionControl.ForceEnd();
            }
            gameObject.SetActiveRecursively(value);
            if (CInit != null)
            {
                CInit.Working = value;
            }
            if (!value)
            {
                m_dEnterHandler = null;
                m_Cmove.Working = false;
            }
            if (value)
            {
                Checked = false;
            }
            ClearOutNexts();
        }
    }
}
