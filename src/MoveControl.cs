/*
 * Drives a character's movement through its ActionControl. It looks up a move model by id in a
 * cache, sets the speed to the model's speed plus a bonus, and starts one of three move kinds: a
 * plain run, a wander that alternates timed runs and pauses, or a flash run that hides the
 * character. Local commands go to ActionControl and, when IsSendMsg is set, to the server as well.
 * The *Msg methods apply server reports, either snapping to the reported spot or queuing a
 * catch-up run before the next command. Update runs the wander timer, keeps the speed effect on
 * the character and fires a pending end handler. AddModel must load an id before GetModel,
 * BeginMove or the speed methods can use it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using EasyMotion2D;
using System.Security.Cryptography;

public class MoveControl : ControlActionBase
{
    /// <summary>
    /// Current move speed used by every move this class starts. BeginMove(id, ...) and AddSpeed set
    /// it to the model's Move_Speed plus m_iAddSpeed, and ResumeSpeed resets it to the bare
    /// Move_Speed.
    /// </summary>
    public float m_fSpeed = 200f;

    public readonly string m_sRunAction = "run";
    public readonly string m_sWalkAction = "run";
    public readonly string m_sStandAction = "stand";
    public readonly string m_sReadyAction = "ready";
    /// <summary>
    /// Action names handed to ActionControl: interim is played by Interim and InterimMsg, and
    /// intermission by the pause phase of a wander in Update.
    /// </summary>
    private readonly string m_sInterim = "interim";
    private readonly string m_sIntermission = "intermission";

    /// <summary>
    /// Animation tree node whose clip is the run clip; AddSpeed scales that clip's playback speed.
    /// </summary>
    private readonly string m_sTreeRunState = "Run";
    /// <summary>
    /// Receives this character's scene object when a move started through BeginMove(id, ...) ends;
    /// MoveEndHandler delivers it.
    /// </summary>
    public delegate void DHandlerMove(ModelGameObject obj);

    /// <summary>
    /// Move models keyed by id. Only AddModel fills this, so GetModel returns null for any id not
    /// added first.
    /// </summary>
    private Dictionary<int, ModelMove> mMoveList = new Dictionary<int, ModelMove>();

    /// <summary>
    /// Stop point shared by BeginMove, FlashMove, BeginIntermission and the catch-up moves in
    /// SetLocation and SetSkillMoveLocation. Those write into it in place, and after BeginMove(id,
    /// ...) it is the caller's own Point object.
    /// </summary>
    private Point m_pStopPoint;
    private Vector3 m_vCurrDir;
    private Vector3 m_vMoveDir;
    private bool m_bMove = false;

    /// <summary>
    /// Wander timing in server-clock milliseconds: when the current run or pause phase began, how
    /// long it lasts, and the run-phase range taken from the model.
    /// </summary>
    private long m_lIntermissionBegin   = 0;
    private long m_lIntermissionTime    = 0;
    private long m_lMinTime             = 0;
    private long m_lMaxTime             = 0;

    /// <summary>
    /// Pause-phase length range, taken from the model's Wait_Min_Time and Wait_Max_Time and cast to
    /// int when rolled.
    /// </summary>
    private float m_fMinIntermissionTime = 0;
    private float m_fMaxIntermissionTime = 0;

    /// <summary>
    /// True while a wander is active. Update clears it as soon as the state leaves move, stand and
    /// intermission, or when the run range is empty.
    /// </summary>
    private bool m_bIntermission = false;
    private int m_iIntermissionState;            // 1. run 2. stand

    private DHandlerMove m_endHandler;

    private EffectControl m_cEffect;

    private SpriteAnimationState m_runState;
    /// <summary>
    /// Base playback speed of the run clip, read the first time AddSpeed finds the clip. AddSpeed
    /// scales from it and ResumeSpeed restores it. Both use it only once the clip is found.
    /// </summary>
    private float m_fRunStateSpeed = -100f;

    /// <summary>
    /// Flat speed bonus. It persists across BeginMove(id, ...) calls until AddSpeed replaces it or
    /// ResumeSpeed zeroes it.
    /// </summary>
    private int m_iAddSpeed;

    private bool m_bYinShen = false;

    /// <summary>
    /// Model id used last. The speed methods fall back to Data.Move while it is still 0.
    /// </summary>
    private int m_currMoveId;

    /// <summary>
    /// Runs Start first, then makes sure an ActionControl is held, creates an empty stop point and
    /// makes stand the ActionControl's DefaultAction.
    /// </summary>
    private void Awake()
    {
        Start();
        if (m_aActionControl == null)
        {
            m_aActionControl = GetComponent<ActionControl>();
        }
        m_pStopPoint = new Point();
        m_aActionControl.DefaultAction = m_sStandAction;
    }

    private void Update()
    {
        // 特效跟随
        if (m_cEffect != null && m_cEffect.Visible)
        {
            m_cEffect.transform.position = transform.position;
        }

        // Wander loop. It runs only when the run range is non-empty (min < max) and the character
        // is moving, standing or pausing. When the current phase runs out, run turns into a pause
        // playing intermission in the same facing, and a pause turns back into a run with a new
        // random length. Example: with a run range of 1000 to 3000 and a roll of 2000, the
        // character runs for about 2 s, then pauses.
        if (m_bIntermission && m_lMinTime < m_lMaxTime &&
            (m_aActionControl.CurrStatus == CActionStatus.AS_Move || m_aActionControl.CurrStatus == CActionStatus.AS_Stand || m_aActionControl.CurrStatus == CActionStatus.AS_Intermission))
        {
            // Uses the same server clock that stamped m_lIntermissionBegin, so the phases do not
            // depend on frame rate.
            if (Client.GetServerTimeMills() - m_lIntermissionBegin > m_lIntermissionTime)
            {
                if (m_iIntermissionState == CIntermissionState.Run)
                {
                    m_iIntermissionState = CIntermissionState.Stand;
                    m_aActionControl.Intermission(m_sIntermission, m_aActionControl.CurrDir());
                    m_lIntermissionTime = GetRamdom((int)m_fMinIntermissionTime, (int)m_fMaxIntermissionTime);
                }
                else
                {
                    m_iIntermissionState = CIntermissionState.Run;
                    m_lIntermissionTime = GetRamdom((int)m_lMinTime, (int)m_lMaxTime);
                    m_aActionControl.Move(m_sRunAction, m_fSpeed, m_aActionControl.CurrDir(), m_pStopPoint, MoveEndHandler);
                }
                m_lIntermissionBegin = Client.GetServerTimeMills();
            }
        }
        else
        {
            // Any other state, such as attack or skill, ends the wander for good; only a new
            // BeginMove(id, ...) or BeginIntermission restarts it.
            m_bIntermission = false;
        }

        // A pending end callback fires once the character has left both move and stand states and
        // is not in a wander pause, for example when a skill or death interrupts it. MoveEndHandler
        // then clears it so it fires only once.
        if (m_endHandler != null)
        {
            if (m_aActionControl.CurrStatus != CActionStatus.AS_Move && m_aActionControl.CurrStatus != CActionStatus.AS_Stand &&
                !(m_bIntermission && m_aActionControl.CurrStatus == CActionStatus.AS_Intermission))
            {
                MoveEndHandler();
            }
        }
    }

    /// <summary>
    /// Endless coroutine that waits a random 1 to 9 ms per pass. The int overload of Random.Range
    /// gives 1..9, which is then divided by 1000 to get seconds.
    /// </summary>
    private IEnumerator StartPing()
    {
        while (true)
        {
            float time = UnityEngine.Random.Range(1, 10);
            yield return new WaitForSeconds(time / 1000);
        }
    }

    /// <summary>
    /// Integer Random.Range, so max is excluded: (1000, 3000) yields 1000..2999, and equal bounds
    /// return min.
    /// </summary>
    public int GetRamdom(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// Turns a fraction of the current model's base speed into a flat bonus. Example: Move_Speed
    /// 200 and percent 0.25 give 50. With no model the bonus is 0, which still goes through
    /// AddSpeed and plays the effect.
    /// </summary>
    public void AddSpeedPercent(float percent, int effectId)
    {
        int speed = 0;
        if(m_currMoveId <= 0)
        {
            m_currMoveId = Data.Move;
        }
        if (m_currMoveId > 0)
        {
            ModelMove model = GetModel(m_currMoveId);
            if (model != null)
            {
                speed = (int)(model.Move_Speed * percent);
            }
        }
        AddSpeed(speed, effectId);
    }

    // 增加速度
    public void AddSpeed(int addSpeed, int effectId)
    { 
        if (m_currMoveId <= 0)
        {
            m_currMoveId = Data.Move;
        }
        // The new bonus replaces the old one rather than adding to it. Speed becomes Move_Speed +
        // addSpeed, and the run clip speeds up by the same ratio p. Example: Move_Speed 200 and
        // addSpeed 50 give speed 250 and p 0.25, so a clip base speed of 1 becomes 1.25. Without a
        // model, p stays 0 and m_fSpeed keeps its old value.
        float p = 0f;
        m_iAddSpeed = addSpeed;
        if (m_currMoveId > 0)
        {
            ModelMove model = GetModel(m_currMoveId);
            if (model != null)
            {
                m_fSpeed = model.Move_Speed + m_iAddSpeed;
                p = (float)m_iAddSpeed / model.Move_Speed;
            }
        }
        // The clip and its base speed are captured only once, so later calls scale from the
        // unscaled base and not from an already boosted speed.
        if (m_runState == null)
        {
            m_runState = GetStateByName(m_sTreeRunState);

            if (m_runState != null)
            {
                m_fRunStateSpeed = m_runState.speed;
            }
        }

        if (m_runState != null)
        {
            m_runState.speed = m_fRunStateSpeed * (1 + p);
        }
        m_aActionControl.Speed = m_fSpeed;
        PlayEffect(effectId);
    }

    /// <summary>
    /// Maps a tree node name to its clip name, then indexes the SpriteAnimation by that clip.
    /// Returns null when there is no ActionControl or no SpriteAnimation.
    /// </summary>
    public SpriteAnimationState GetStateByName(string name)
    {
        if (m_aActionControl != null)
        {
           SpriteAnimation a = m_aActionControl.tree.m_SpriteAnimation;
           if (a != null)
           {
               string clipName = GetClipNameByState(name);
               return a[clipName];
           }
        }
        return null;
    }

    // 获取状态信息
    public string GetClipNameByState(string state)
    {

        // Returns the AnimationName of the first node whose name equals state, cast to
        // AnimationStatus. Returns null when nothing matches or the tree or its node list is
        // missing.
        if (m_aActionControl != null && m_aActionControl.tree != null && m_aActionControl.tree.mAnimationNodes != null)
        {
            string sName = null;

            foreach (AnimationNodeIns nodeIns in  m_aActionControl.tree.mAnimationNodes)
            {
                if (nodeIns != null && nodeIns.mNode.m_Name == state)
                {
                    AnimationStatus node = nodeIns.mNode as AnimationStatus;
                    sName = node.m_AnimationName;
                    break;
                }
            }

            return sName;
        }

        return null;
    }

    /// <summary>
    /// Fetches an effect from the scene control only when none is held, then plays effectId at the
    /// character's current x and y. Update keeps the effect on the character while it is visible.
    /// </summary>
    public void PlayEffect(int effectId)
    {
        if (m_cEffect == null)
        {
            m_cEffect = m_sSceneControl.GetEffect();
        }
        if (m_cEffect != null)
        {
            m_cEffect.PlayEffect(effectId, 1, transform.position.x, transform.position.y, PlayEffectHandler);
        }
    }

    /// <summary>
    /// Completion callback for PlayEffect. Clearing the field makes the next PlayEffect fetch a
    /// fresh effect from the scene.
    /// </summary>
    public void PlayEffectHandler()
    {
        m_cEffect = null;
    }

    public void StopEffect()
    {
        if (m_cEffect != null && m_cEffect.Visible)
        {
            m_cEffect.Stop();
        }
    }

    /// <summary>
    /// Disabling or destroying drops any speed bonus. OnDestroy also resets the tree to full alpha,
    /// alpha blend and uncolored, which undoes YinShen's look for the local player.
    /// </summary>
    private void OnDisable()
    {
        ResumeSpeed();
    }

    private void OnDestroy()
    {
        ResumeSpeed();
        if (m_aActionControl != null)
        {
            if (m_aActionControl.tree != null)
            {
                m_aActionControl.tree.SetAlpha(1f);
                m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_AlphaBlend);
                m_aActionControl.tree.SetColored = false; 
            }
        }
    }

    /// <summary>
    /// Drops the bonus: the speed returns to the model's Move_Speed and the run clip to its saved
    /// base speed. With no move id yet, only ActionControl's speed is synced to the current
    /// m_fSpeed.
    /// </summary>
    public void ResumeSpeed()
    {
        m_iAddSpeed = 0;
        if (m_currMoveId > 0)
        {
            ModelMove model = GetModel(m_currMoveId);
            if (model != null)
            {
                m_fSpeed = model.Move_Speed;
            }
            if ((m_runState != null) && (m_runState.speed != m_fRunStateSpeed))
            {
                m_runState.speed = m_fRunStateSpeed;
            }
        }

        if (m_aActionControl != null)
        {
            if (m_aActionControl.Speed != m_fSpeed)
            {
                m_aActionControl.Speed = m_fSpeed;
            }
        }
    }

    /// <summary>
    /// Sets the base speed from Data.Move only. It leaves m_iAddSpeed, m_currMoveId and
    /// ActionControl's speed unchanged.
    /// </summary>
    public void InitSpeed()
    {
        if (Data != null)
        {
            ModelMove model = GetModel(Data.Move);
            if (model != null)
            {
                m_fSpeed = model.Move_Speed;
            }
        }
    }

    #region
    public Vector3 MoveDir
    {
        get { return m_vMoveDir; }
        set { m_vMoveDir = value; }
    }

    public bool Moveing
    {
        get { return m_bMove; }
        set { m_bMove = value; }
    }

    // 播放动作等待事件
    public void Interim(Vector3 vdir, float speed, Point stopPoint, ActionControl.DHandler endHandler)
    {
        // Starts the interim action through ActionControl.Init. When sending, it reports only the
        // facing, as -1 when x is negative and otherwise 1. InterimMsg rebuilds a direction from
        // that value with y fixed at 1.
        if (m_aActionControl != null)
        {
            m_aActionControl.Init(m_sInterim, vdir, speed, stopPoint, endHandler);
            
            if (IsSendMsg)
            {
                int iDir = 1;
                if (m_aActionControl.CurrDir().x < 0)
                {
                    iDir = -1;
                }
                CClientSendMessage.SendInterim(SessionId, iDir, 0, null);
            }
        }
    }

    /// <summary>
    /// Receiver side of Interim: plays interim facing dir with no end handler and sends nothing.
    /// </summary>
    public void InterimMsg(int dir, float speed, Point stopPoint)
    {
        if (m_aActionControl != null)
        {
            Vector3 vDir = Vector3.zero;
            vDir.y = 1f;
            vDir.x = (float)dir;
            m_aActionControl.Init(m_sInterim, vDir, speed, stopPoint, null);
        }
    }

    /// <summary>
    /// Starts a plain run along m_vMoveDir toward m_pStopPoint. During a skill move that allows
    /// moving, it steers the skill move instead and reports a skill walk. Otherwise the run starts
    /// only if CanMove allows it. The run has no end callback, so a handler set by BeginMove(id,
    /// ...) fires from Update once the state leaves move and stand.
    /// </summary>
    public void BeginMove()
    {
        if (!Working)
        {
            return;
        }

        if ((m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move) && m_aActionControl.BSkillMove)
        {
            m_aActionControl.SkillMove(m_fSpeed, m_vMoveDir, m_pStopPoint);
			
			if (IsSendMsg) 
			{
				CClientSendMessage.SendSkillWalk(SessionId, transform.position, m_vMoveDir, m_fSpeed);
			}
            return;
        }

        if (m_aActionControl.CanMove(m_sRunAction, m_fSpeed, m_vMoveDir))
        {
            m_aActionControl.Move(m_sRunAction, m_fSpeed, m_vMoveDir, m_pStopPoint, null);
            Moveing = true;

			if (IsSendMsg) 
			{
                // z is set to 1 only when a stop point exists, so without one the server receives
                // a zero vector.
                Vector3 vStop = Vector3.zero;
                if (m_pStopPoint != null)
                {
                    vStop.x = m_pStopPoint.x;
                    vStop.y = m_pStopPoint.y;
                    vStop.z = 1;
                }
				CClientSendMessage.SendWalk(SessionId, transform.position, m_vMoveDir, m_fSpeed, vStop);
			}
        }
    }

    /// <summary>
    /// Calls the pending end handler once with this character's scene object, then clears it so
    /// later calls from Update or move callbacks do nothing. Without a scene control the handler
    /// stays pending.
    /// </summary>
    public void MoveEndHandler()
    {
        if (m_endHandler != null && m_sSceneControl != null)
        {
            m_endHandler(m_sSceneControl.GetGameObject(SessionId));
            m_endHandler = null;
        }
    }

    /// <summary>
    /// Flash move: stops the speed effect, hides the character via YinShen, then runs to the stop
    /// point with MoveEndHandler as callback. Moveing is set even when CanMove refuses. Display is
    /// what reverses the hiding.
    /// </summary>
    public void FlashMove()
    {
        if (!Working)
        {
            return;
        }

       Moveing = true;

        if (m_aActionControl.CanMove(m_sRunAction, m_fSpeed, m_vMoveDir))
        {
            // 关闭特效
            StopEffect();

            // 隐身
            YinShen();

            m_aActionControl.Move(m_sRunAction, m_fSpeed, m_vMoveDir, m_pStopPoint, MoveEndHandler);

            if (IsSendMsg)
            {
                Vector3 vStop = Vector3.zero;
                if (m_pStopPoint != null)
                {
                    vStop.x = m_pStopPoint.x;
                    vStop.y = m_pStopPoint.y;
                    vStop.z = 1;
                }
                CClientSendMessage.SendWalk(SessionId, transform.position, m_vMoveDir, m_fSpeed, vStop);
            }
        }
    }

    public bool IsYinShen
    {
        set { m_bYinShen = value; }
        get { return m_bYinShen;  }
    }

    /// <summary>
    /// Finds this character in the friend or enemy list by Target and hides its object. For the
    /// local player, whose SessionId matches the client role id, the sprite renderer is turned back
    /// on and drawn half transparent, additive and colored. For others, only the name label is also
    /// hidden.
    /// </summary>
    public void YinShen()
    {
        ModelGameObject target = null;
        if (Target == (int)TartgetType.TT_Friend)
        {
            target = m_sSceneControl.GetFriendGamObj(SessionId);
        }
        else
        {
            target = m_sSceneControl.GetEnemyGamObj(SessionId);
        }
        if (target != null)
        {
            target.ShowGameObject(false, false);
            IsYinShen = true;
            if (SessionId == Client.ClientRole.role_id)
            {
                if (m_aActionControl.SpriteRender != null)
                {
                    m_aActionControl.tree.SetAlpha(0.5f);
                    m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_Additive);
                    m_aActionControl.tree.SetColored = true;

                    m_aActionControl.SpriteRender.visible = true;
                }
            }
            else if (target.CName != null)
            {
                target.CName.visiable = false;
            }
        }
    }

    /// <summary>
    /// Reverses YinShen, and does so only while IsYinShen is set. The local player's tree returns
    /// to full alpha, alpha blend and uncolored, and other characters get their name label back.
    /// </summary>
    public void Display()
    {
        if (!IsYinShen)
        {
            return;
        }

        ModelGameObject target = null;
        if (Target == (int)TartgetType.TT_Friend)
        {
            target = m_sSceneControl.GetFriendGamObj(SessionId);
        }
        else
        {
            target = m_sSceneControl.GetEnemyGamObj(SessionId);
        }
        if (target != null)
        {
            target.ShowGameObject(true, true);
            IsYinShen = false;

            if (SessionId == Client.ClientRole.role_id)
            {
                m_aActionControl.tree.SetAlpha(1);
                m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_AlphaBlend);
                m_aActionControl.tree.SetColored = false;
            }
            else if (target.CName != null)
            {
                target.CName.visiable = true;
            }
        }
    }

    /// <summary>
    /// Main entry. Picks the model by id, or by Data.Move when id &lt;= 0, then stores the speed
    /// (model speed plus current bonus), stop point, direction and end handler before branching on
    /// the model type. Example: Move_Speed 180 with a bonus of 20 moves at 200. Nothing happens
    /// when the model was not added; an unknown type only stores the state.
    /// </summary>
    public void BeginMove(int id, Point stopPoint, Vector3 vdir, DHandlerMove endHandler = null)
    {
        if (!Working)
        {
            return;
        }

        ModelMove model = null;
        if (id > 0)
        {
            model = GetModel(id);
        }
        else
        {
            model = GetModel(Data.Move);
        }
        
        if (model != null)
        {
            m_currMoveId = model.Id;
            m_fSpeed = model.Move_Speed + m_iAddSpeed;
            m_pStopPoint = stopPoint;
            m_vMoveDir = vdir;
            m_endHandler = endHandler;

            switch (model.Type)
            {
                case CMoveType.Normal:
                    // 正常移动
                    BeginMove();
                    break;
                case CMoveType.Wander:
                    // 游走
                    m_lMinTime = model.Min_Time;
                    m_lMaxTime = model.Max_Time;
                    m_fMinIntermissionTime = model.Wait_Min_Time;
                    m_fMaxIntermissionTime = model.Wait_Max_Time;
                    BeginIntermission();
                    break;
                case CMoveType.Flash:
                    // 瞬移
                    FlashMove();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Starts a wander in its run phase in the current facing, with a random first run length;
    /// Update then alternates run and pause. It requires a positive speed, and the server is told
    /// before the local run starts.
    /// </summary>
    public void BeginIntermission()
    {
        if (!Working)
        {
            return;
        }

        if (m_fSpeed > 0)
        {
            Vector3 vStop = Vector3.zero;
            if (m_pStopPoint != null)
            {
                vStop.x = m_pStopPoint.x;
                vStop.y = m_pStopPoint.y;
                vStop.z = 1;
            }

            m_bIntermission = true;
            m_lIntermissionBegin = Client.GetServerTimeMills();
            m_lIntermissionTime = GetRamdom((int)m_lMinTime, (int)m_lMaxTime);
            m_iIntermissionState = CIntermissionState.Run;

            if (IsSendMsg)
            {
                CClientSendMessage.SendWalk(SessionId, transform.position, m_aActionControl.CurrDir(), m_fSpeed, vStop);
            }
            
            m_aActionControl.Move(m_sRunAction, m_fSpeed, m_aActionControl.CurrDir(), m_pStopPoint, MoveEndHandler);
        }
    }
    
    /// <summary>
    /// Clamps the target with SetStopRange and writes the clamped x and y back into the caller's
    /// stopPoint. It then reports the move, runs in the current facing and records the target in
    /// Client.ClientPos with z 2. It requires CanMove and a positive speed.
    /// </summary>
    public void BeginCityMove(Point stopPoint)
    {
        if (!Working)
        {
            return;
        }

        if (m_aActionControl.CanMove() && m_fSpeed > 0)
        {
            Vector3 vStop = Vector3.zero;
            vStop.x = stopPoint.x;
            vStop.y = stopPoint.y;
            vStop.z = 1;
            vStop = m_aActionControl.SetStopRange(vStop);

            stopPoint.x = vStop.x;
            stopPoint.y = vStop.y;

            if (IsSendMsg)
            { 
                CClientSendMessage.SendCityWalk(SessionId, transform.position, m_aActionControl.CurrDir(), m_fSpeed, vStop);
            }
            
            m_aActionControl.Move(m_sRunAction, m_fSpeed, m_aActionControl.CurrDir(), stopPoint, MoveEndHandler);

            Client.ClientPos = new Vector3(stopPoint.x, stopPoint.y, 2f);
        }
    }
    
    /// <summary>
    /// Same steps as BeginCityMove, but reported as a gang battle city walk.
    /// </summary>
    public void BeginGangBattleMove(Point stopPoint)
    {
        if (!Working)
        {
            return;
        }

        if (m_aActionControl.CanMove() && m_fSpeed > 0)
        {
            Vector3 vStop = Vector3.zero;
            vStop.x = stopPoint.x;
            vStop.y = stopPoint.y;
            vStop.z = 1;
            vStop = m_aActionControl.SetStopRange(vStop);
            
            stopPoint.x = vStop.x;
            stopPoint.y = vStop.y;

            if (IsSendMsg)
            {
                CClientSendMessage.SendGangBattleCityWalk(SessionId, transform.position, m_aActionControl.CurrDir(), m_fSpeed, vStop);
            }
            
            m_aActionControl.Move(m_sRunAction, m_fSpeed, m_aActionControl.CurrDir(), stopPoint, MoveEndHandler);
            
            Client.ClientPos = new Vector3(stopPoint.x, stopPoint.y, 2f);
        }
    }

	/// <summary>
	/// Write-only. It fetches ActionControl itself, so it works even if Awake has not assigned it
	/// yet.
	/// </summary>
	public bool CheckRange
	{
		set
		{
			if (m_aActionControl == null)
				m_aActionControl = GetComponent<ActionControl>();
			m_aActionControl.m_bCheckRange = value;
		}
	}

    // 停止移动
    public void StopMove()
    {
        if (!Working)
        {
            return;
        }

        // A skill move stops with SkillStand. Otherwise the character stands only when CanMove
        // allows it and the state is not ready. In both cases the server is told before the local
        // change.
        if ((m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move) && m_aActionControl.BSkillMove)
        {
            if (IsSendMsg)
            {
                CClientSendMessage.SendSkillWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
            }
            m_aActionControl.SkillStand(m_aActionControl.CurrDir());
            return;
        }
        
        if (m_aActionControl.CanMove() && (m_aActionControl.CurrStatus != CActionStatus.AS_Ready))
        { 
            if (IsSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
            }
            m_aActionControl.Stand(m_sStandAction, m_aActionControl.CurrDir());
        }
    }
	
	/// <summary>
	/// Tries to stand from any state except ready, born, skill and skill shoot, without asking
	/// CanMove. This includes attack and skill move.
	/// </summary>
	public void StopAll()
	{
		if (!Working)
			return;
		
		if (m_aActionControl.CurrStatus != CActionStatus.AS_Ready &&
		    m_aActionControl.CurrStatus != CActionStatus.AS_Born &&
		    m_aActionControl.CurrStatus != CActionStatus.AS_Skill &&
		    m_aActionControl.CurrStatus != CActionStatus.AS_Skill_Shoot)
		{
			if (IsSendMsg)
			{
				CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
			}
			m_aActionControl.Stand(m_sStandAction, m_aActionControl.CurrDir());
		}
	}

    /// <summary>
    /// Same state filter as StopAll, but it only notifies the server and leaves the local action
    /// untouched.
    /// </summary>
    public void StopAllOnlySendMsg()
    {
        if (!Working)
            return;

        if (IsSendMsg && m_aActionControl.CurrStatus != CActionStatus.AS_Ready &&
            m_aActionControl.CurrStatus != CActionStatus.AS_Born &&
            m_aActionControl.CurrStatus != CActionStatus.AS_Skill &&
            m_aActionControl.CurrStatus != CActionStatus.AS_Skill_Shoot)
        {
            CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
        }

    }


    /// <summary>
    /// Sends a stop only when CanMove allows it and the state is not ready, but always asks
    /// ActionControl to play stand1 whatever the state.
    /// </summary>
    public void Stand()
    {
        if (!Working)
            return;

        if (m_aActionControl.CanMove() && m_aActionControl.CurrStatus != CActionStatus.AS_Ready)
        {
            if (IsSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
            }
        }
        m_aActionControl.Stand("stand1", m_aActionControl.CurrDir());
    }

	/// <summary>
	/// Stands facing dir when CanMove allows it, with no ready-state check. The message still
	/// carries the current direction, not dir.
	/// </summary>
	public void StopMove(Vector3 dir)
	{
		if (!Working)
		{
			return;
		}
	
		if (m_aActionControl.CanMove())
		{
			if (IsSendMsg)
			{
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
			}
			m_aActionControl.Stand(m_sStandAction, dir);
		}
	}

    /// <summary>
    /// SetLocation with the character's own position is at distance 0 and so re-applies it directly
    /// (unless it is the origin, which SetLocation ignores). Then it forces a stand, with no
    /// Working check and no message.
    /// </summary>
    public void ForceStopMove()
    {
        SetLocation(transform.position, m_aActionControl.CurrDir());
        m_aActionControl.ForceStand(m_sStandAction, m_aActionControl.CurrDir());
    }

    public void BeginMoveMsg(Vector3 vdir, Vector3 position, Vector3 stopPoint)
    {
        if (!Working)
        {
            return;
        }

        // Remote walk report, ignored while born, attacking or in any skill state. A stop of (0,0)
        // means no stop point.
        if (m_aActionControl.CurrStatus == CActionStatus.AS_Born)
        {
            return;
        }

        if (m_aActionControl.CurrStatus == CActionStatus.AS_Attack ||
            m_aActionControl.CurrStatus == CActionStatus.AS_Skill ||
            m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move ||
            m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Shoot)
        { 
            return;
        }

        Point pStop = null;
        if ((stopPoint.x != 0) || (stopPoint.y != 0))
        {
            pStop = new Point();
            pStop.x = stopPoint.x;
            pStop.y = stopPoint.y;
        }

        // Re-syncs first when the stop still lies ahead or the facing changed. Example: vdir.x 1,
        // own x 100 and stop x 300 pass the check. If SetLocation then starts a catch-up run, the
        // walk is queued behind it instead of starting now.
        if (((vdir.x > 0) && (transform.position.x < stopPoint.x)) || ((vdir.x < 0) && (transform.position.x > stopPoint.x)) || (vdir.x != m_aActionControl.CurrDir().x))
        {
            bool bMoveStopCommand = SetLocation(position, vdir);
            if (bMoveStopCommand)
            {
                m_aActionControl.AddMoveCommand(m_sRunAction, m_fSpeed, vdir, pStop);
                return;
            }
        }

        m_aActionControl.Move(m_sRunAction, m_fSpeed, vdir, pStop, MoveEndHandler);
        // Saved so SkillStopMoveMsg can stand facing the last remotely reported direction.
        m_vCurrDir = vdir;
    }

    public void BeginSkillMoveMsg(float speed, Vector3 vdir, Vector3 stopPoint)
    {
        if (!Working)
        {
            return;
        }

        if (m_aActionControl.CurrStatus == CActionStatus.AS_Born)
        {
            return;
        }

        // Acts only during a skill move that allows moving. While the stop is still ahead, it
        // catches up to the stop point at 2.5 times the reported speed, and the skill move is
        // queued behind that run.
        if ((m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move) && m_aActionControl.BSkillMove)
        {
            if (((vdir.x > 0) && (transform.position.x < stopPoint.x)) || ((vdir.x < 0) && (transform.position.x > stopPoint.x)))
            {
                bool bMoveStopCommand = SetSkillMoveLocation(stopPoint, vdir, speed * 2.5f);
                if (bMoveStopCommand)
                {
                   m_aActionControl.AddSkillMoveCommand(speed, vdir, null);
                   return;
                }
            }

            m_aActionControl.SkillMove(speed, vdir, null);
        }
    }

    public void StopMoveMsg(Vector3 position, Vector3 vdir)
    {
        if (!Working)
        {
            return;
        }

        // During attack or skill states, the reported position is queued as a double-speed run to
        // follow them.
        if ((m_aActionControl.CurrStatus == CActionStatus.AS_Attack) ||
            (m_aActionControl.CurrStatus == CActionStatus.AS_Skill) ||
            (m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move) ||
            (m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Shoot))
        {
            if (m_pStopPoint == null)
            {
                m_pStopPoint = new Point();
            }
            m_pStopPoint.x = position.x;
            m_pStopPoint.y = position.y;

           m_aActionControl.AddMoveCommand(m_sRunAction, m_fSpeed * 2, vdir, m_pStopPoint);
        }
        else
        {
            // Otherwise it re-syncs when the position differs. If that starts a catch-up run, the
            // stand is queued behind it; if not, it stands at once unless in the ready state.
            if ((position.x != transform.position.x) || (position.y != transform.position.y))
            {
                bool bStand = SetLocation(position, vdir);
                if (bStand)
                {
                    m_aActionControl.AddStopCommand(m_sStandAction, vdir);
                    return;
                }
            }

            if (m_aActionControl.CurrStatus != CActionStatus.AS_Ready)
            {
                m_aActionControl.Stand(m_sStandAction, vdir);
            }
        }
    }

    public void SkillStopMoveMsg(Vector3 position, Vector3 vdir)
    {
        if (!Working)
        {
            return;
        }

        if (m_aActionControl.CurrStatus == CActionStatus.AS_Born)
        {
            return;
        }

        // Catches up at double speed when the position differs, then stands facing m_vCurrDir from
        // the last BeginMoveMsg, not vdir.
        if ((m_aActionControl.CurrStatus == CActionStatus.AS_Skill_Move) && m_aActionControl.BSkillMove)
        {
            if ((position.x != transform.position.x) || (position.y != transform.position.y))
            {
                bool bStand = SetSkillMoveLocation(position, vdir, m_fSpeed * 2);
                if (bStand)
                {
                   m_aActionControl.AddSkillStopCommand(m_vCurrDir);
                   return;
                }
            }

            m_aActionControl.SkillStand(m_vCurrDir);
        }
    }

    // 设置坐标，如果距离太远就移动，返回true执行下一个命令，返回false不执行下一个命令
    public bool SetLocation(Vector3 vLocation, Vector3 dir)
    {
        // (0,0,0) counts as no position and does nothing. Within 2 x m_fSpeed x deltaTime it
        // snaps; farther away it runs there at double speed. Example: speed 200 and deltaTime 0.02
        // give a limit of 8, so 5 away snaps and 20 away runs at 400.
        if ((vLocation.x != 0) || (vLocation.y != 0) || (vLocation.z != 0))
        {
            float moveLen = AreaMath.getDis(vLocation, transform.position);
            if (moveLen <= m_fSpeed * 2 * Time.deltaTime)
            {
                m_aActionControl.SetLocation(vLocation);
                return false;
            }
            else
            {
                if (m_pStopPoint == null)
                {
                    m_pStopPoint = new Point();
                }
                m_pStopPoint.x = vLocation.x;
                m_pStopPoint.y = vLocation.y;
                m_aActionControl.Move(m_sRunAction, m_fSpeed * 2, dir, m_pStopPoint, MoveEndHandler);
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Snaps when strictly closer than one frame at normal m_fSpeed; otherwise it skill-moves to
    /// the point at the given speed. Unlike SetLocation, the origin is not skipped.
    /// </summary>
    public bool SetSkillMoveLocation(Vector3 vLocation, Vector3 vdir, float speed)
    {
        float moveLen = AreaMath.getDis(vLocation, transform.position);
        if (moveLen < m_fSpeed * Time.deltaTime)
        {
            m_aActionControl.SetLocation(vLocation);
            return false;
        }
        else
        {
            if (m_pStopPoint == null)
            {
                m_pStopPoint = new Point();
            }
            m_pStopPoint.x = vLocation.x;
            m_pStopPoint.y = vLocation.y;
            m_aActionControl.SkillMove(speed, vdir, m_pStopPoint);
            return true;
        }
    }
    #endregion
    /// <summary>
    /// Returns null for ids &lt;= 0 and for ids never added.
    /// </summary>
    public ModelMove GetModel(int id)
    {
        if ((id > 0) && mMoveList.ContainsKey(id))
        {
            return mMoveList[id];
        }
        return null;
    }

    /// <summary>
    /// Loads id from the MMove sheet at most once. Ids &lt;= 0, ids already cached and ids with no
    /// sheet row add nothing.
    /// </summary>
    public void AddModel(int id)
    {
        if ((id > 0) && !mMoveList.ContainsKey(id))
        {
            if (CDataMgr.MMove != null)
            {
                WDBSheetLine line = CDataMgr.MMove.GetData(id);
                if (line != null)
                {
                    ModelMove model = new ModelMove();
                    model.LoadConfig(CDataMgr.MMove, line);
                    mMoveList.Add(id, model);
                }
            }
        }
    }

    /// <summary>
    /// Only clears the stop point. SetLocation and StopMoveMsg recreate it when needed, and the
    /// move senders report a zero stop vector until then.
    /// </summary>
    public void DestoryAll()
    {
        if (m_pStopPoint != null)
        {
            m_pStopPoint = null;
        }
    }
}
