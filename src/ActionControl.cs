/*
 * Drives one 2D sprite character's motion, facing and animation state, and keeps an integer status
 * in step with the animation tree. Callers either act directly (Move, Stand, Attack, UnderAttack,
 * DeathFly and the like) or queue one ModelCommand, which CommandProcess runs when the current
 * move, attack or hit reaction ends. Update advances the transform toward an optional stop point,
 * by a straight step (CommonMove) or a parabolic arc (JumpMove), and LateUpdate adds a straight
 * step while an attack or skill plays. WalkStep clamps every step to the level range and, when
 * enabled, to the camera. End callbacks from the animation tree return the status to Stand, then
 * run any queued command and the caller's handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Action control.
/// </summary>
public partial class ActionControl : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback run when an action phase begins or ends; callers pass these as begin,
	/// end and death-end handlers.
	/// </summary>
	public delegate void DHandler();
    /// <summary>
    /// Receives the emitter id that AttackHandler reads from the animation event's intParameter, or
    /// 0 when the event is null.
    /// </summary>
    public delegate void DHandlerAttack(int emitterId);
    /// <summary>
    /// When true, and m_bCheckCameraed is still false, CameraCheck keeps horizontal steps inside
    /// the camera view. DeathFly sets it; Attack, DeathHandler and DeathEndHandler clear it.
    /// </summary>
    public bool m_bCheckCamera = false;
    /// <summary>
    /// Latch set by CameraCheck after its first camera clamp, so the sprite turns around only once.
    /// No code in this class clears it again.
    /// </summary>
    public bool m_bCheckCameraed = false;
    /// <summary>
    /// Passed as rangeCheck to Fly by FlyUnderAttack, so a knock-up stop point is clamped to
    /// m_Range only when this is set.
    /// </summary>
    public bool m_bCheckRangeFly = false;
    /// <summary>
    /// Level bounds copied from LevelMgr in InitRange; left/right/top/bottom are read by WalkStep,
    /// UpdateDepth and both SetStopRange overloads.
    /// </summary>
    public MoveRange m_Range;
    /// <summary>
    /// Selects the stricter horizontal clamp in WalkStep and SetStopRange(Point), which keeps a
    /// 10-unit margin (half of a 20-unit body width) inside left and right. When false, the raw
    /// edges are used unless MoveRandom is set.
    /// </summary>
    public bool m_bCheckRange = true;
    /// <summary>
    /// ActionStatus stored as an int. Attack writes its attackType argument here directly, so the
    /// value need not be Attack.
    /// </summary>
    public int m_iCurrStatus = (int)ActionStatus.Stand;

    NearRange m_NearRange;
    AudioSource m_AudioSource;
    ScreenShake m_ScreenShake;
    private int m_iActor;
    /// <summary>
    /// Facing sign, 1 for right and -1 for left. CurrDir treats any value &gt;= 0 as right, and
    /// MoveHandler multiplies root motion by it.
    /// </summary>
    private int m_iDir;
    /// <summary>
    /// Action played whenever an end path returns to standing. InitEndHandler and ForeceInitEnd use
    /// the literal "stand" instead.
    /// </summary>
    private string m_sDefaultAction = "stand";
    /// <summary>
    /// Last requested action. PlayAction skips the tree change when the name equals this, so
    /// callers set it to empty first whenever the action must restart.
    /// </summary>
    private string m_sCurrAction;
    /// <summary>
    /// Gates the movement branch of Update. The move functions clear it on arrival.
    /// </summary>
    private bool m_bMove;
    /// <summary>
    /// Movement direction. It is normalised toward the stop point when one is given, otherwise
    /// taken as passed; in a jump only its X sign matters, because Fly stores attackDir here.
    /// </summary>
    public float m_fDirX;
    public float m_fDirY;
    /// <summary>
    /// Units per second for straight moves; for a jump it is the launch speed in the projectile
    /// formula.
    /// </summary>
    private float m_fSpeed = 300;        //way-second
    /// <summary>
    /// Gravity used by JumpMove. Fly replaces the default with a value derived from speed, angle
    /// and distance.
    /// </summary>
    private float m_fG = 10;
    public string m_sTreeName = string.Empty;
    
    /// <summary>
    /// Facing scales assigned to the renderer; x = -1 mirrors the sprite. CurrDir returns these, so
    /// its x is ±1 and its y is 1.
    /// </summary>
    private Vector2 m_v2Left = new Vector2(-1, 1);
    private Vector2 m_v2Right = new Vector2(1, 1);
    /// <summary>
    /// Null means no target. A straight move then continues until another call stops it, while a
    /// jump ends on its first update.
    /// </summary>
    private Point m_pStopPoint;          //stop when current position equal m_stopPoint
    /// <summary>
    /// MoveType as an int. Update runs CommonMove only for Common and JumpMove for every other
    /// value.
    /// </summary>
    private int m_eMoveType;
    /// <summary>
    /// Launch angle in degrees, converted to radians where used.
    /// </summary>
    private float m_fAngle;
    /// <summary>
    /// Seconds since launch, accumulated by JumpMove; Fly and UnderAttackMove reset it to 0.
    /// </summary>
    private float m_fTime;
    /// <summary>
    /// Pending ModelCommands, consumed front first by PopCommand. Each Add*Command clears the list
    /// before pushing, so through these methods it holds at most one command.
    /// </summary>
    private ArrayList m_aCommands = new ArrayList();
    private AnimationTreeIns m_aAnimationTree;
    public AnimationTreeIns tree
    {
        get { return m_aAnimationTree; }
    }
    private SpriteRenderer m_sRender;
    public SpriteRenderer SpriteRender
    {
        get { return m_sRender;}
        set { m_sRender = value;}
    }

    /// <summary>
    /// Horizontal distance from the current "root0" position to the x of its last keyframe. For
    /// example, a last keyframe at x 120 with root at 20 gives 100. It returns 0 until
    /// RegisterMoveHandler has found "root0", or when that transform has no animation component.
    /// </summary>
    public float GetAttackDis()
    {
        if (m_PlayerRoot != null)
        {
            SpriteAnimationComponent comp = m_PlayerRoot.component;
            if (comp!=null)
            {
                float endX = comp.keyFrames[comp.keyFrames.Length - 1].position.x;
                return endX - m_PlayerRoot.position.x;
            }
        }
        return 0.0f;
    }
    /// <summary>
    /// Launch origin of a jump. JumpMove computes absolute arc positions from it, and MoveHandler
    /// uses its y for the "yingzi" offset.
    /// </summary>
    private Vector3 m_vOldPoint = Vector3.zero;

    /// <summary>
    /// Sub-transforms looked up by name in RegisterMoveHandler; they stay null until the first
    /// registration.
    /// </summary>
    SpriteTransform m_PlayerRoot;
    SpriteTransform m_PlayerYingzi;
    SpriteTransform m_PlayerCanying;
    private bool m_bRegisterMoveHandler = false;

    /// <summary>
    /// Root x seen at the previous MoveHandler call; the difference to the current value is the
    /// root motion applied to the body.
    /// </summary>
    float m_LastRootX = 0.0f;

    /// <summary>
    /// When set, and m_bCheckRange is false, WalkStep and SetStopRange(Point) skip the horizontal
    /// clamp.
    /// </summary>
    private bool mbMoveRandom = false;
    public bool MoveRandom
    {
        get { return mbMoveRandom; }
        set { mbMoveRandom = value; }
    }

    /// <summary>
    /// Invoked by AttackHandler for emitter events; EndHandler clears it.
    /// </summary>
    DHandlerAttack m_dAttackHandler;
    DHandler m_dBeginStateHandler;
    DHandler m_dAttackEndHandler;
    DHandler m_dDeathEndHandler;
    /// <summary>
    /// Single end callback shared by Init, Win, Attack, UnderAttack and FlyUnderAttack. Each new
    /// action overwrites it, and most end paths null it after calling.
    /// </summary>
    DHandler m_dEndHandler;
    /// <summary>
    /// While true, CommandProcess does nothing, so a queued command waits for the current
    /// stop-point move, attack or hit reaction to finish. End handlers clear it.
    /// </summary>
    private bool m_bProcessing = false;
    /// <summary>
    /// Arms the extra straight step in LateUpdate. AddStopPointMove sets it; arrival,
    /// BeginStateHandler, AttackEndHandler and EndHandler clear it.
    /// </summary>
    private bool m_bLastUpdateMove = false;
    /// <summary>
    /// X midpoint between launch position and stop point, used by JumpMove's landing test.
    /// </summary>
    private float m_fXParabolaCenter = 0;

    /// <summary>
    /// Caches components and scene references. It requires a scene object named "Camera2D", because
    /// both lookups call GetComponent on the result of GameObject.Find.
    /// </summary>
    void Awake()
    {
        m_sRender = gameObject.GetComponent<SpriteRenderer>();
        
        InitRange();
        
        m_AudioSource = this.GetComponent<AudioSource>();
        m_ScreenShake = GameObject.Find("Camera2D").GetComponent<ScreenShake>();
        m_Camera2D = GameObject.Find("Camera2D").GetComponent<Camera2D>();
        // An OnlyMove status already in the serialized field survives Awake; any other status
        // becomes Stand.
        if (CurrStatus != (int)ActionStatus.OnlyMove)
        {
            m_iCurrStatus = (int)ActionStatus.Stand;
        }
        // A missing preference reads as empty, so sound stays on unless the stored value is
        // exactly "Off".
        string musicStatus = PlayerPrefs.GetString("Music_Effect");
        if (!string.IsNullOrEmpty(musicStatus) && (musicStatus.Equals("Off")))
        {
            m_AudioSource.mute = true;
        }
        
        // Subscribes to the client's volume event. OnDestroy removes the subscription so the
        // singleton no longer calls into a destroyed component.
        Singleton<Client>.Instance.MusicEffect += ChangeAudioSourceState;
        mc = this.gameObject.GetComponent<MoveControl>();
    }
    void Start()
    {
        UpdateDepth();
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.MusicEffect -= ChangeAudioSourceState;
    }

    /// <summary>
    /// Applies the broadcast value as volume; it does not touch the mute flag that Awake may have
    /// set.
    /// </summary>
    private void ChangeAudioSourceState(float val)
    {
        if (m_AudioSource != null)
        {
            m_AudioSource.volume = val;
        }
    }
    /// <summary>
    /// Copies the level-wide range objects. Awake calls this, and UpdateDepth calls it again when
    /// the renderer is missing.
    /// </summary>
    public void InitRange()
    {
        m_Range = LevelMgr.gMoveRange;
        m_NearRange = LevelMgr.gNearRange;
    }

    /// <summary>
    /// When true, depth comes from the near-range table; when false, from raw y. Update restores
    /// the limit as soon as y rises above 0.
    /// </summary>
    bool m_bDepthLimit = true;

	void Update()
	{
        if (!m_bDepthLimit)
        {
            if (this.transform.position.y > 0)
            {
                m_bDepthLimit = true;
            }
        }
        // The move functions may clear m_bMove inside this block when the target is reached.
        if (m_bMove)
		{	
            float fx = 0;
            float fy = 0;
            float nDeltaTime = Time.deltaTime;
			if (m_eMoveType == (int)MoveType.Common)
			{
                CommonMove(out fx, out fy, nDeltaTime);	
			}
            else
            {
                JumpMove(out fx, out fy, nDeltaTime);
            }
			// Re-checked because arrival clears m_bMove. The skipped final step is then about
			// zero, and a landing jump has already snapped the transform onto the stop point.
			if (m_bMove)
			{
				WalkStep(fx, fy);
			}
		}
		// The tree advances every frame, whether or not the body moves.
		if (m_aAnimationTree != null)
		{
			m_aAnimationTree.Update();
		}
	}
    float m_fHeight = 0;
    /// <summary>
    /// Caches the bounding height on first use. A height of 0 is not cached, so it is read again on
    /// the next call.
    /// </summary>
    public float GetHeight()
    {
        if (m_fHeight == 0)
            m_fHeight = m_sRender.boundingAABB.position.height;
        return m_fHeight;
    }
    /// <summary>
    /// Per-axis jump flags. JumpMove clears each one when its axis reaches the stop point, freezing
    /// that axis; Fly resets both.
    /// </summary>
    bool m_bFlyXMove = true;
    bool m_bFlyYMove = true;
    /// <summary>
    /// Computes the absolute arc position x0 + dirX·v·cos(a)·t and y0 + v·sin(a)·t − g·t²/2, and
    /// returns its difference from the current position. Example: v 300, angle 30, dirX 1, g 10, t
    /// 0.1 gives x0 + 25.98 and y0 + 15 − 0.05 = y0 + 14.95.
    /// </summary>
    private void JumpMove(out float fx, out float fy, float a_fdeltaTime)
    {
        m_fTime += a_fdeltaTime;
        fx = fy = 0;
        if (m_bFlyXMove)
        {
            fx = m_vOldPoint.x + m_fDirX * m_fSpeed * Mathf.Cos(m_fAngle * Mathf.PI/180)*m_fTime - this.transform.position.x;
        }
        if (m_bFlyYMove)
        {
            fy = m_vOldPoint.y + (m_fSpeed * Mathf.Sin(m_fAngle * Mathf.PI/180) * m_fTime - m_fG * m_fTime * m_fTime / 2) - this.transform.position.y;
        }
        // An X step that would pass the stop point is shortened to end exactly on it, and X
        // movement stops for the rest of the jump.
        if (m_fDirX > 0)
        {
            if (m_pStopPoint != null && this.transform.position.x + fx > m_pStopPoint.x)
            {
                fx = m_pStopPoint.x - this.transform.position.x;
                m_bFlyXMove = false;
            }
        }
        else if (m_fDirX < 0)
        {
            if (m_pStopPoint != null && this.transform.position.x + fx < m_pStopPoint.x)
            {
                fx = m_pStopPoint.x - this.transform.position.x;
                m_bFlyXMove = false;
            }
        }
        // Stop-point x is compared with the midpoint between launch and stop, so for dirX > 0 the
        // "at or before midpoint" case only occurs when the stop lies at or behind the launch x.
        if (m_pStopPoint != null)
        {
            // Y stops when the body drops below launch height. For dirX > 0 it also stops when the
            // stop lies at or behind the midpoint and height reaches the stop y, or when the stop
            // lies beyond it and height falls below the stop y; dirX < 0 mirrors the sides.
            if (this.transform.position.y + fy < m_vOldPoint.y
                || (m_fDirX > 0 && (m_pStopPoint.x <= m_fXParabolaCenter && this.transform.position.y + fy >= m_pStopPoint.y
                    || m_pStopPoint.x > m_fXParabolaCenter && this.transform.position.y + fy < m_pStopPoint.y))
                ||
                (m_fDirX < 0 && (m_pStopPoint.x >= m_fXParabolaCenter && this.transform.position.y + fy >= m_pStopPoint.y
                    || m_pStopPoint.x < m_fXParabolaCenter && this.transform.position.y + fy < m_pStopPoint.y))
                )
            {
                // Snaps the Y step onto the stop height and freezes vertical motion.
                fy = m_pStopPoint.y - this.transform.position.y;
                m_bFlyYMove = false;
            }
            
        }
        // The jump ends when neither axis moves any more. The body snaps exactly onto the stop
        // point when there is one, and the status decides which end callback runs.
        if (m_pStopPoint == null || (
            Mathf.Approximately(fx, 0)
            && Mathf.Approximately(fy, 0)
            ))
        {
            if (m_pStopPoint != null)
            {
                // Fly built m_vOldPoint from Vector3.zero, so the snapped position also has z = 0.
                m_vOldPoint.x = m_pStopPoint.x;
                m_vOldPoint.y = m_pStopPoint.y;
                this.transform.position = m_vOldPoint;
            }
            m_bMove = false;
            m_pStopPoint = null;
            // Only OnlyMove and Death get an end call here. A Fly status is ended by
            // UnderAttackEndHandler when its animation finishes.
            if (CurrStatus == (int)ActionStatus.OnlyMove)
            {
                InitEndHandler();
            }
            if (CurrStatus == (int)ActionStatus.Death)
            {
                DeathEndHandler();
            }
            
        }
    }
    /// <summary>
    /// Ends a death phase without invoking the caller's death-end handler, unlike DeathEndHandler.
    /// </summary>
    public void DeathHandler()
    {
        m_bCheckCamera = false;
        EndHandler();
    }
    /// <summary>
    /// Step = direction × speed × deltaTime; for example direction (0.6, 0.8), speed 300 and dt
    /// 0.02 give (3.6, 4.8). With a stop point, each axis that would reach or pass the target is
    /// replaced by the exact remaining distance.
    /// </summary>
    private void CommonMove(out float fx, out float fy, float a_fdeltaTime)
    {
        fx = m_fDirX * m_fSpeed * a_fdeltaTime;
        fy = m_fDirY * m_fSpeed * a_fdeltaTime;
        if (m_pStopPoint != null)
		{
            float toX = this.transform.position.x + fx;
            float toY = this.transform.position.y + fy;
            // An axis whose direction is within 0.001 of zero jumps straight to the stop
            // coordinate, closing leftover offsets in one step.
            if ((m_fDirX >= 0 && toX >= m_pStopPoint.x) || (m_fDirX <= 0 && toX <= m_pStopPoint.x) || Math.Abs(m_fDirX) <= 0.001)
            {
                fx = m_pStopPoint.x - this.transform.position.x;
            }
            if ((m_fDirY >= 0 && toY >= m_pStopPoint.y) || (m_fDirY <= 0 && toY <= m_pStopPoint.y) || Math.Abs(m_fDirY) <= 0.001)
            {
                fy = m_pStopPoint.y - this.transform.position.y;
            }
            
            // Both remaining distances are about zero, so the target is reached. What follows
            // depends on the status.
            if (Mathf.Approximately(fx, 0) && Mathf.Approximately(fy, 0))
            {
                m_pStopPoint = null;
                m_bMove = false;
              
                if (m_iCurrStatus == (int)ActionStatus.OnlyMove)
                {
                    InitEndHandler();
                }
				else if (m_iCurrStatus == (int)ActionStatus.Move ||
                    m_iCurrStatus == (int)ActionStatus.SkillMove)
				{
					// Cleared before CommandProcess, which returns early while processing is set.
					m_bProcessing = false;
					if (m_aCommands.Count > 0)
					{
						CommandProcess();
					}
					else
					{
						m_iCurrStatus = (int)ActionStatus.Stand;
						// Emptied so PlayAction does not skip the default action when it equals
						// the previous one.
						m_sCurrAction = string.Empty;
						this.PlayAction(m_sDefaultAction, null, null);
						// Reapplies the current facing; CurrDir's y is 1, so SetDir never ignores
						// this call.
						this.SetDir(this.CurrDir().x, this.CurrDir().y);
					}
				}
            }			
		}
	}
    /// <summary>
    /// Extra straight step after Update, only while an Attack or Skill status plays and
    /// AddStopPointMove has armed it. Unlike CommonMove, an axis with zero direction is not
    /// snapped, and without a stop point the step repeats until the flag is cleared.
    /// </summary>
    void LateUpdate()
    {
        if (m_bLastUpdateMove)
        {
            if (CurrStatus == (int)ActionStatus.Attack || CurrStatus == (int)ActionStatus.Skill)
            {
                if (m_eMoveType == (int)MoveType.Common)
                {
                    float fx = 0;
                    float fy = 0;
                    float nDeltaTime = Time.deltaTime;
                    fx = m_fDirX * m_fSpeed * nDeltaTime;
                    fy = m_fDirY * m_fSpeed * nDeltaTime;
                    if (m_pStopPoint != null)
                    {
                        // Only an axis moving toward the stop point is clamped. An axis with zero
                        // direction keeps a zero step, so the arrival test below can still
                        // succeed.
                        if ((m_fDirX > 0 && this.transform.position.x + fx >= m_pStopPoint.x)
                            || (m_fDirX < 0 && this.transform.position.x + fx <= m_pStopPoint.x)
                            )
                        {
                            fx = m_pStopPoint.x - this.transform.position.x;
                        }
                        if ((m_fDirY > 0 && this.transform.position.y + fy >= m_pStopPoint.y)
                            || (m_fDirY < 0 && this.transform.position.y + fy <= m_pStopPoint.y)
                            )
                        {
                            fy = m_pStopPoint.y - this.transform.position.y;
                        }

                        // On arrival the flag drops, and the zero-length step is not applied.
                        if (Mathf.Approximately(fx, 0) && Mathf.Approximately(fy, 0))
                        {
                            m_pStopPoint = null;
                            m_bLastUpdateMove = false;
                        }
                    }
                    if (m_bLastUpdateMove)
                    {
                        WalkStep(fx, fy);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Write-only; the value is used by the end handlers and the Move/SkillMove arrival path when
    /// returning to stand.
    /// </summary>
    public string DefaultAction
    {
        set
        {
            m_sDefaultAction = value;
        }
    }
    private bool m_bTreeLoaded = false;
    /// <summary>
    /// Allows SkillMove, SkillStand and AddSkillStopCommand to act during a Skill status. Attack
    /// sets it from isMove, and AttackEndHandler clears it.
    /// </summary>
    private bool m_bSkillMove = false;

    /// <summary>
    /// The tree is (re)started on every load. Equipment is not applied to
    /// black sprites. Afterwards the current action is restored, because a reused player would
    /// otherwise lose its animation state.
    /// </summary>
    public void LoadTree(string treeName, int actor, string sDebody, string sDewepon, string sbody, string swepon,string downClip,bool isBlackSprite, params string[] nodeNames)
    {
        m_sTreeName = treeName;
        // An empty tree name skips all tree work; the sound loading below still runs.
        if (m_sTreeName != string.Empty)
        {
            m_aAnimationTree = Singleton<AnimationTreeMgr>.Instance.Load(m_sTreeName);
            m_aAnimationTree.m_SpriteAnimation = this.GetComponent<SpriteAnimation>();
            // Load gives a fresh tree instance each time, so the tree is started on every load,
            // the very first one for actor 0 included.
            if (!isBlackSprite)
            {
                m_aAnimationTree.SetDefaultEquip(sDebody, sDewepon);
                m_aAnimationTree.SetEquip(sbody, swepon);
            }
            m_aAnimationTree.Start(actor,isBlackSprite ,nodeNames);
            m_bTreeLoaded = true;
            //player重用问题，player丢失动画树，必须恢复到原来状态
            if (m_sCurrAction != null && m_sCurrAction != string.Empty)
            {
                m_aAnimationTree.ChangeState(m_sCurrAction, null, null);
            }
            // The actor id is recorded only after a tree was loaded.
            m_iActor = actor;
        }
        //下劈音效
        if (downClip != null && downClip != string.Empty && downClip != "0")
        {
            downClip = "Assets/Resources/" + downClip + ".wav";
            this.m_UnderDownClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(downClip, string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
        }

    }
    /// <summary>
    /// Replaces the event's clip in AudioHandler while the status is Fly.
    /// </summary>
    AudioClip m_UnderDownClip;
    AudioClip m_RoarClip1;
    AudioClip m_RoarClip2;
    AudioClip m_RoarClip3;
    AudioClip m_RoarClip4;
    /// <summary>
    /// Downloads bundles only for usable names, but passes all four raw names as userData so the
    /// callback can map each one back to its own clip slot. Example: ("a","0","","b") requests two
    /// paths, and the callback fills clips 1 and 4.
    /// </summary>
    public void SetRoar(string roar1, string roar2, string roar3, string roar4)
    {
        List<string> list = new List<string>();
        List<string> userData = new List<string>();
        userData.Add(roar1);
        userData.Add(roar2);
        userData.Add(roar3);
        userData.Add(roar4);
        if (roar1 != null && roar1 != string.Empty && roar1 != "0")
        {
            list.Add("Assets/Resources/" + roar1 + ".wav");
        }
        if (roar2 != null && roar2 != string.Empty && roar2 != "0")
        {
            list.Add("Assets/Resources/" + roar2 + ".wav");
        }
        if (roar3 != null && roar3 != string.Empty && roar3 != "0")
        {
            list.Add("Assets/Resources/" + roar3 + ".wav");
        }
        if (roar4 != null && roar4 != string.Empty && roar4 != "0")
        {
            list.Add("Assets/Resources/" + roar4 + ".wav");
        }
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(list, SetRoarCallback, userData);
    }

    /// <summary>
    /// Called after the downloads complete. Unity's overloaded == makes "this == null" true once
    /// the component has been destroyed, so a late download is ignored then.
    /// </summary>
    private void SetRoarCallback(object userData)
    {
        if (this == null || this.gameObject == null)
            return;
        if (userData == null)
            return;
        // Indexes 0 to 3, relying on SetRoar having always packed four entries.
        List<string> ud = userData as List<string>;
        string roar1 = ud[0];
        string roar2 = ud[1];
        string roar3 = ud[2];
        string roar4 = ud[3];
        if (roar1 != null && roar1 != string.Empty && roar1 != "0")
        {
            this.m_RoarClip1 = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + roar1 + ".wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
        }
        if (roar2 != null && roar2 != string.Empty && roar2 != "0")
        {
            this.m_RoarClip2 = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + roar2 + ".wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
        }
        if (roar3 != null && roar3 != string.Empty && roar3 != "0")
        {
            this.m_RoarClip3 = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + roar3 + ".wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
        }
        if (roar4 != null && roar4 != string.Empty && roar4 != "0")
        {
            this.m_RoarClip4 = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + roar4 + ".wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
        }
    }

    /// <summary>
    /// Takes the oldest command, or null when the list is empty.
    /// </summary>
    private ModelCommand PopCommand()
	{
		ModelCommand command = null;
		if (m_aCommands.Count > 0)
		{
			command = m_aCommands[0] as ModelCommand;
			m_aCommands.RemoveAt(0);
		}
		return command;
	}
    /// <summary>
    /// A direction of 0 counts as right; the returned vector is the renderer scale for that facing.
    /// </summary>
    public Vector2 CurrDir()
    {
        if (m_iDir >= 0)
        {
            return m_v2Right;
        }
        return m_v2Left;
    }
    public Vector2 LeftDir
    {
        get { return m_v2Left; }
    }

	public Vector2 RightDir
    {
        get { return m_v2Right; }
    }
	private void PushCommand(ModelCommand command)
	{
		m_aCommands.Add(command);
	}
    /// <summary>
    /// Runs one pending command unless an action is still processing. Each command type calls the
    /// matching public action with null handlers, so any end handler from an earlier caller is
    /// replaced.
    /// </summary>
    private void CommandProcess()
	{
		if (m_bProcessing)
		{
			return;
		}
		ModelCommand command = this.PopCommand();
		if (command != null)
		{
			int type = command.type;
            // Cleared so the command starts without the previous action's target; Move and
            // SkillMove set their own.
            m_pStopPoint = null;
			switch(type)
			{
			case (int)ModelCommand.Command.Stand:
				// A Stand command is consumed but ignored when the status is already Stand.
				if (CurrStatus != (int)ActionStatus.Stand)
				{
					this.Stand(command.action, command.direction);
				}
				break;
			case (int)ModelCommand.Command.Move:
				this.Move(command.action, command.speed, command.direction, command.stop_point, null);
				break;
			case (int)ModelCommand.Command.Attack:
				this.Attack(command.action, command.attack_type, command.direction,command.is_move,null, null, null);
			    break;
			case (int)ModelCommand.Command.SkillMove:
                    this.SkillMove(command.speed, command.direction, command.stop_point);
			    break;
            case (int)ModelCommand.Command.SkillStand:
                this.SkillStand(command.direction);
                break;
			default:
			    break;
			}
			return;
		}
	}
    /// <summary>
    /// Pauses the animation tree for the given time, and only while the status is Attack.
    /// </summary>
    public void StopAction(float time)
    {
        if (CurrStatus == (int)ActionStatus.Attack)
        {
            if (m_aAnimationTree != null)
            {
                m_aAnimationTree.Pause(time);
            }
        }
    }
	bool m_bAttacking = false;
    int m_iAttackAreaId = 0;

    int m_iUnderAttackId;
    /// <summary>
    /// 是否可以处或出击状态
    /// </summary>
    /// <returns></returns>
    public bool Attacking()
    {
        if (m_iCurrStatus == (int)ActionStatus.Attack)
        {
            return true;
        }
        return false;
    }
    long m_lUnderMoveTime;

    SceneControl m_sScenControl;
    float m_fMoveDis = 0;
    public bool BSkillMove
    {
        get { return m_bSkillMove; }
        set { m_bSkillMove = value; }
    }
    /// <summary>
    /// Name of the tree's current state node, or null without a tree or state. RandomMusic and
    /// AudioHandler compare against it.
    /// </summary>
    public string AnimationTreeState
    {
        get
        {
            if (m_aAnimationTree != null && m_aAnimationTree.m_CurrentState != null)
            {
                return m_aAnimationTree.m_CurrentState.mNode.m_Name;
            }
            return null;
        }
    }
    public bool Moveing
    {
        get { return m_bMove; }
    }
    public bool ValidAttacking
    {
        get { return m_bAttacking; }
    }
    public int CurrStatus
    {
        get
        {
            return m_iCurrStatus;
        }
        set
        {
            m_iCurrStatus = value;
        }
    }
    /// <summary>
    /// Refuses during Attack, UnderAttack, Death, Fly and Skill. During Move or SkillMove it also
    /// refuses a request identical to the running one (same action, speed and exact direction
    /// components), so repeated input does not restart the move.
    /// </summary>
    public bool CanMove(string action, float speed, Vector3 vdir)
    {
        if (m_iCurrStatus == (int)ActionStatus.Attack ||
            m_iCurrStatus == (int)ActionStatus.UnderAttack ||
            m_iCurrStatus == (int)ActionStatus.Death ||
            m_iCurrStatus == (int)ActionStatus.Fly ||
            m_iCurrStatus == (int)ActionStatus.Skill)
        {
            return false;
        }
        else if (m_iCurrStatus == (int)ActionStatus.SkillMove || m_iCurrStatus == (int)ActionStatus.Move)
        {
            if (m_sCurrAction == action && m_fSpeed == speed && m_fDirX == vdir.x && m_fDirY == vdir.y)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Same status check without the repeat test.
    /// </summary>
    public bool CanMove()
    {
        if (m_iCurrStatus == (int)ActionStatus.Attack ||
            m_iCurrStatus == (int)ActionStatus.UnderAttack ||
            m_iCurrStatus == (int)ActionStatus.Death ||
            m_iCurrStatus == (int)ActionStatus.Fly ||
            m_iCurrStatus == (int)ActionStatus.Skill)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// Does nothing when the action equals m_sCurrAction or no tree is loaded. It does not update
	/// m_sCurrAction; callers assign it afterwards.
	/// </summary>
	public void PlayAction(string action, AnimationTrigger startHandler, AnimationTrigger endHandler)
	{
        if (m_sCurrAction != action)
        {
            if (m_aAnimationTree != null)
            {
                m_aAnimationTree.ChangeState(action, startHandler, endHandler);
            }
        }
	}
	public void ForceEnd()
	{
		if (m_aAnimationTree != null)
		{
			m_aAnimationTree.ForceEnd();
		}
		m_sCurrAction = string.Empty;
	}
    /// <summary>
    /// Values of 0 or below are ignored.
    /// </summary>
    public void SetStatue(int state)
    {
        if (state > 0)
        {
            m_iCurrStatus = state;
        }
    }
    /// <summary>
    /// Without a renderer only the ranges are re-read and no depth is set. Otherwise y is capped at
    /// the range top before the near-range lookup; for example, with top 400 a y of 450 gets the
    /// depth for 400.
    /// </summary>
    public void UpdateDepth()
    {        
        if (m_sRender == null)
        {
            this.InitRange();
        }
        float currY = this.transform.position.y;
        if (this.SpriteRender != null && m_NearRange != null)
        {
            if (m_bDepthLimit)
            {
                this.SpriteRender.depth = m_NearRange.CalNearDepth(currY < m_Range.top ? currY : m_Range.top);
            }
            else
            {
                // The cast truncates toward zero.
                this.SpriteRender.depth = (int)currY;
            }
        }
    }

	/// <summary>
	/// Replaces any pending command. The move starts when CommandProcess next runs, after the
	/// current action ends.
	/// </summary>
	public void AddMoveCommand(string action, float speed, Vector3 direction, Point stopPoint)
	{
		m_aCommands.Clear();
		ModelCommand command = new ModelCommand();
		command.type = (int)ModelCommand.Command.Move;
		command.speed = speed;
		command.action = action;
        command.direction = direction;
		command.stop_point = stopPoint;
		this.PushCommand(command);
	}
	public void AddSkillMoveCommand(float speed, Vector3 direction, Point stopPoint)
    {
        m_aCommands.Clear();
        ModelCommand command = new ModelCommand();
        command.type = (int)ModelCommand.Command.SkillMove;
        command.speed = speed;
        command.direction = direction;
        command.stop_point = stopPoint;
        this.PushCommand(command);
    }
	public void AddStopCommand(string action, Vector3 vdir)
	{
		m_aCommands.Clear();
		ModelCommand command = new ModelCommand();
        command.type = (int)ModelCommand.Command.Stand;
		command.action = action;
		command.direction = vdir;
		this.PushCommand(command);
	}
    /// <summary>
    /// Queued only during a Skill status with skill movement enabled; otherwise the request is
    /// dropped and the queue is left as it was.
    /// </summary>
    public void AddSkillStopCommand(Vector3 vdir)
    {
        if (CurrStatus == (int)ActionStatus.Skill && m_bSkillMove)
        {
            m_aCommands.Clear();
            ModelCommand command = new ModelCommand();
            command.type = (int)ModelCommand.Command.SkillStand;
            command.direction = vdir;
            this.PushCommand(command);
        }
    }
	public void AddAttackCommand(string action, int attackType, Vector3 direction,bool isMove)
	{
		m_aCommands.Clear();
		ModelCommand command = new ModelCommand();
		command.type = (int)ModelCommand.Command.Attack;
		command.action = action;
		command.attack_type = attackType;
        command.direction = direction;
        command.is_move = isMove;
		this.PushCommand(command);
	}
	public void ClearCommands()
	{
		m_aCommands.Clear();
	}

    private float m_fScale_Zoom = 1.0f;

    /// <summary>
    /// Pushes the zoom to the renderer and the animation tree, so a tree must already be loaded.
    /// </summary>
    public float Scale
    {
        get { return m_fScale_Zoom; }
        set
        {
            m_fScale_Zoom = value;
            m_sRender.scaleFactor = m_fScale_Zoom;
            tree.Scale = m_fScale_Zoom;
        }
    }


    /// <summary>
    /// Starts an OnlyMove phase. With a stop point the direction is normalised toward it; for
    /// example, from (0,0) to (30,40) the hypotenuse is 50, giving (0.6, 0.8). A speed of 0 leaves
    /// m_bMove false, so only the animation end (InitEndHandler) finishes the phase.
    /// </summary>
    public void Init(string action, Vector3 vdir, float speed, Point stopPoint, DHandler endHandler)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_aCommands.Clear();
        
        m_fSpeed = speed;

        float fdirX = vdir.x;
        float fdirY = vdir.y;
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_pStopPoint = stopPoint;
        m_bProcessing = false;
        m_aCommands.Clear();
        if (stopPoint != null)
        {
            m_pStopPoint = stopPoint;
            float dx = m_pStopPoint.x - this.transform.position.x;
            float dy = m_pStopPoint.y - this.transform.position.y;
            float hypotenuse = Mathf.Sqrt(dx * dx + dy * dy);
            fdirX = (hypotenuse == 0) ? 0 : (dx / hypotenuse);
            fdirY = (hypotenuse == 0) ? 0 : (dy / hypotenuse);
            // Clamping happens after the direction was computed, so the direction still points at
            // the unclamped target; CommonMove snaps onto the clamped one.
            this.SetStopRange(m_pStopPoint);
            m_bProcessing = true;
        }
        this.SetDir(fdirX, fdirY);
        // m_iDir follows the sign of the passed vdir, not the direction computed toward the stop
        // point.
        if (vdir.x >= 0)
        {
            m_iDir = 1;
        }
        else
        {
            m_iDir = -1;
        }
        m_eMoveType = (int)MoveType.Common;
        m_bMove = false;
        if (m_fSpeed > 0)
        {
            m_bMove = true;
        }
        m_dEndHandler = endHandler;
        // Emptied so PlayAction replays the action even when it matches the previous one, then set
        // to the new name.
        m_sCurrAction = string.Empty;
        this.PlayAction(action, null, InitEndHandler);
        m_sCurrAction = action;
        m_iCurrStatus = (int)ActionStatus.OnlyMove;
        this.UpdateDepth();
    }
    /// <summary>
    /// Puts the character in OnlyMove with no motion and no end callback on the animation, so it
    /// stays until another action is called; m_dEndHandler is left as it was.
    /// </summary>
    public void InitWaiting(string action, Vector3 vdir)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_bProcessing = true;
        m_aCommands.Clear();
        m_fSpeed = 0;
        float fdirX = vdir.x;
        float fdirY = vdir.y;
        m_pStopPoint = null;
        m_bProcessing = false;
        m_aCommands.Clear();
        this.SetDir(fdirX, fdirY);
        if (vdir.x >= 0)
        {
            m_iDir = 1;
        }
        else
        {
            m_iDir = -1;
        }
        m_eMoveType = (int)MoveType.None;
        m_bMove = false;
        this.PlayAction(action, null, null);
        m_sCurrAction = action;
        m_iCurrStatus = (int)ActionStatus.OnlyMove;
        this.UpdateDepth();
    }

    /// <summary>
    /// Starts a Move status. With a stop point, CommonMove ends it on arrival and then runs the
    /// queued command or returns to stand; without one the move lasts until another call. m_bMove
    /// is set even for speed 0.
    /// </summary>
    public void Move(string action, float speed, Vector3 dir, Point stopPoint, AnimationTrigger endHandler)
    {
        this.EndHandler();
        m_fSpeed = speed;

        float fdirX = dir.x;
		float fdirY = dir.y;
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_pStopPoint = stopPoint;
        m_bProcessing = false;
        m_aCommands.Clear();
        if (stopPoint != null)
        {
            m_pStopPoint = stopPoint;
            SetStopRange(m_pStopPoint);
            float dx = m_pStopPoint.x - this.transform.position.x;
            float dy = m_pStopPoint.y - this.transform.position.y;
            float hypotenuse = Mathf.Sqrt(dx * dx + dy * dy);
            fdirX = (hypotenuse == 0) ? 0 : (dx / hypotenuse);
            fdirY = (hypotenuse == 0) ? 0 : (dy / hypotenuse);
            m_bProcessing = true;
        }
        this.SetDir(fdirX, fdirY);
        this.PlayAction(action, null, endHandler);
        m_sCurrAction = action;
        m_iCurrStatus = (int)ActionStatus.Move;
        m_eMoveType = (int)MoveType.Common;
        m_bMove = true;
    }
    /// <summary>
    /// Arms the LateUpdate step without changing status or animation. A speed of 0 or less only
    /// stores the stop point and disarms the step. Without a stop point the dir argument is not
    /// applied, and the current direction stays.
    /// </summary>
    public void AddStopPointMove(float speed,Vector3 dir, Point stopPoint)
    {
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_pStopPoint = stopPoint;
        m_bLastUpdateMove = false;
        m_sRender.scaleFactor = m_fScale_Zoom;
        if (speed > 0)
        {
            m_fSpeed = speed;
            float fdirX = dir.x;
            float fdirY = dir.y;
            if (stopPoint != null)
            {
                float dx = m_pStopPoint.x - this.transform.position.x;
                float dy = m_pStopPoint.y - this.transform.position.y;
                float hypotenuse = Mathf.Sqrt(dx * dx + dy * dy);
                fdirX = (hypotenuse == 0) ? 0 : (dx / hypotenuse);
                fdirY = (hypotenuse == 0) ? 0 : (dy / hypotenuse);
                SetStopRange(m_pStopPoint);
                m_fDirX = fdirX;
                m_fDirY = fdirY;
            }
            m_eMoveType = (int)MoveType.Common;
            m_bLastUpdateMove = true;
        }
    }
    /// <summary>
    /// Only acts during a Skill status with skill movement enabled. Otherwise it runs a pending
    /// command or returns to the default stand. The status stays Skill, so CommonMove's arrival
    /// just stops the motion.
    /// </summary>
    public void SkillMove(float speed, Vector3 dir, Point stopPoint)
    {
        if (CurrStatus == (int)ActionStatus.Skill && m_bSkillMove)
        {
            if (m_sRender != null)
            {
                m_sRender.visible = true;
            }
            m_fSpeed = speed;
            m_sRender.scaleFactor = m_fScale_Zoom;

            float fdirX = dir.x;
            float fdirY = dir.y;
            m_pStopPoint = null;
            if (stopPoint != null)
            {
                m_pStopPoint = stopPoint;
                float dx = m_pStopPoint.x - this.transform.position.x;
                float dy = m_pStopPoint.y - this.transform.position.y;
                float hypotenuse = Mathf.Sqrt(dx * dx + dy * dy);
                fdirX = (hypotenuse == 0) ? 0 : (dx / hypotenuse);
                fdirY = (hypotenuse == 0) ? 0 : (dy / hypotenuse);
                SetStopRange(m_pStopPoint);
                m_bProcessing = true;
            }
            else
            {
                // Without a stop point, a pending command is run first; the direction and m_bMove
                // set below still apply afterwards.
                if (m_aCommands.Count > 0)
                {
                    m_bProcessing = false;
                    CommandProcess();
                }
            }
            this.SetDir(fdirX, fdirY);
            if (dir.x >= 0)
            {
                m_iDir = 1;
            }
            else
            {
                m_iDir = -1;
            }
            m_bMove = true;
        }
        else if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        else
        {
            m_iCurrStatus = (int)ActionStatus.Stand;
            m_sCurrAction = string.Empty;
            m_aAnimationTree.ChangeState(m_sDefaultAction, null, null);
            this.SetDir(this.CurrDir().x, this.CurrDir().y);
        }
    }
	/// <summary>
	/// Like Stand, but it also clears m_bProcessing and the queue after the status change rather
	/// than before.
	/// </summary>
	public void ForceStand(string action, Vector3 vdir)
	{
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_bMove = false;
		this.PlayAction(action, null, null);
		m_sCurrAction = action;
		float fdirX = vdir.x;
		float fdirY = vdir.y;
		this.SetDir(fdirX, fdirY);
		m_iCurrStatus = (int)ActionStatus.Stand;
		m_bProcessing = false;
		m_aCommands.Clear();
    }
    /// <summary>
    /// Resets handlers, stops motion, plays the action and faces vdir. The queue is cleared, and
    /// m_bProcessing ends false.
    /// </summary>
    public void Stand(string action, Vector3 vdir)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_bProcessing = true;
        m_aCommands.Clear();
        m_bMove = false;
        this.PlayAction(action, null, null);
        m_sCurrAction = action;
        float fdirX = vdir.x;
		float fdirY = vdir.y;
        this.SetDir(fdirX, fdirY);
        m_iCurrStatus = (int)ActionStatus.Stand;
        m_bProcessing = false;
    }
    /// <summary>
    /// Same steps as Stand, with the Intermission status.
    /// </summary>
    public void Intermission(string action, Vector3 vdir)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_bProcessing = true;
        m_aCommands.Clear();
        m_bMove = false;
        this.PlayAction(action, null, null);
        m_sCurrAction = action;
        float fdirX = vdir.x;
        float fdirY = vdir.y;
        this.SetDir(fdirX, fdirY);
        m_iCurrStatus = (int)ActionStatus.Intermission;
        m_bProcessing = false;
    }
    /// <summary>
    /// Plays a win action whose end calls the caller's handler through PublicEndHandler.
    /// m_bProcessing is left true, so CommandProcess ignores queued commands until another action
    /// clears it.
    /// </summary>
    public void Win(string action, Vector3 vdir,DHandler endHandler)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_bProcessing = true;
        m_aCommands.Clear();
        m_bMove = false;
        this.PlayAction(action, null, PublicEndHandler);
        m_sCurrAction = action;
        float fdirX = vdir.x;
        float fdirY = vdir.y;
        this.SetDir(fdirX, fdirY);
        m_dEndHandler = endHandler;
        m_iCurrStatus = (int)ActionStatus.Win;
    }
    /// <summary>
    /// Unlike the other end handlers, it keeps m_dEndHandler after calling it.
    /// </summary>
    private void PublicEndHandler()
    {
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
        }
    }
    /// <summary>
    /// Stops skill movement and turns to vdir during a moving skill. Outside one it runs a pending
    /// command or returns to the default stand.
    /// </summary>
    public void SkillStand(Vector3 vdir)
    {
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        if (CurrStatus == (int)ActionStatus.Skill && m_bSkillMove)
        {
            m_bMove = false;
            float fdirX = vdir.x;
            float fdirY = vdir.y;
            this.SetDir(fdirX, fdirY);
        }
        else if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        else
        {
            m_iCurrStatus = (int)ActionStatus.Stand;
            m_sCurrAction = string.Empty;
            m_aAnimationTree.ChangeState(m_sDefaultAction, null, null);
            this.SetDir(this.CurrDir().x, this.CurrDir().y);
        }
    }

    /// <summary>
    /// Knocks the body back in a straight line toward the stop point under the Death status.
    /// CommonMove has no Death branch, so the phase ends only when the death animation calls
    /// DeathEndHandler. UnderAttackMove still sees the previous status when choosing the facing.
    /// </summary>
    public void DeathMove(string action,float speed,int attackDir, Vector3 vStopPoint, bool rangeCheck,bool changeDir, DHandler deathEndHandler)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_dDeathEndHandler = deathEndHandler;
        PlayAction(action, null, DeathEndHandler);
        UnderAttackMove(rangeCheck, changeDir, speed, attackDir, vStopPoint);
        m_iCurrStatus = (int)ActionStatus.Death;
    }
    /// <summary>
    /// Sets a straight knockback toward vStopPoint. The coordinates are written into the existing
    /// Point object when one exists, so a Point passed earlier to Move or Init changes as well.
    /// </summary>
    private void UnderAttackMove(bool rangeCheck,bool changeDir,float speed,int attackDir,Vector3 vStopPoint)
    {
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        if (m_pStopPoint == null)
        {
            m_pStopPoint = new Point();
        }
        
        if (changeDir)
        {
            // An attacker-relative facing: during an Attack status the body faces attackDir,
            // otherwise the opposite way.
            if(CurrStatus == (int)ActionStatus.Attack)
                SetDir(attackDir, m_fDirY);
            else
                SetDir(attackDir*(-1), m_fDirY);
        }
        else
        {
            // Keeps the current facing; only the Y component is refreshed.
            SetDir(CurrDir().x, m_fDirY);
        }
        
        m_pStopPoint.x = vStopPoint.x;
        m_pStopPoint.y = vStopPoint.y;
     
        float dx = m_pStopPoint.x - this.transform.position.x;
        float dy = m_pStopPoint.y - this.transform.position.y;
        float hypotenuse = Mathf.Sqrt(dx * dx + dy * dy);
        // Overwrites the direction after SetDir without touching the renderer, so the sprite can
        // face one way while sliding the other.
        m_fDirX = (hypotenuse == 0) ? 0 : (dx / hypotenuse);
        m_fDirY = (hypotenuse == 0) ? 0 : (dy / hypotenuse);
        if (rangeCheck)
        {
            SetStopRange(m_pStopPoint);
        }
        m_fSpeed = speed;
        m_bMove = true;
        m_fTime = 0;
        m_eMoveType = (int)MoveType.Common;
		
    }
    /// <summary>
    /// Starts a parabolic jump toward stopPoint. Gravity is derived from the range formula R =
    /// v²·sin(2a)/g. Example: v 300, angle 45 and a distance of 450 from AreaMath.getDis give g =
    /// 90000·1/450 = 200. The distance uses the passed stopPoint, before any clamping.
    /// </summary>
    private void Fly(bool rangeCheck, float angle,float flySpeed,float addSpeed, int attackDir,bool changeDir, Vector3 stopPoint)
    {
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_bFlyXMove = true;
        m_bFlyYMove = true;
        m_sRender.scaleFactor = m_fScale_Zoom;
        if (m_pStopPoint == null)
        {
            m_pStopPoint = new Point();
        }
        m_pStopPoint.x = stopPoint.x;
        m_pStopPoint.y = stopPoint.y;
        
        if (rangeCheck)
        {
            SetStopRange(m_pStopPoint);
        }
        m_bMove = false;
        this.m_fAngle = angle;
        m_fSpeed = flySpeed;
        // A positive addSpeed multiplies the launch speed, for example 300 × 1.5 = 450; 0 or less
        // keeps flySpeed.
        if (addSpeed > 0)
        {
            m_fSpeed = flySpeed * addSpeed;
        }

        m_fG = m_fSpeed * m_fSpeed * Mathf.Sin(2 * m_fAngle * Mathf.PI / 180) / AreaMath.getDis(stopPoint, this.transform.position);
        m_fXParabolaCenter = this.transform.position.x+ (m_pStopPoint.x - this.transform.position.x)*0.5f;
        m_fDirY = 0;
        // changeDir turns the sprite against attackDir; the travel sign is then set to attackDir
        // itself.
        if (changeDir)
        {
            SetDir((attackDir) * (-1), m_fDirY);
        }
        m_fDirX = attackDir;

        m_bMove = true;
        m_vOldPoint = Vector3.zero;
        m_vOldPoint.x = this.transform.position.x;
        m_vOldPoint.y = this.transform.position.y;
        m_eMoveType = (int)MoveType.Jump;
        m_fTime = 0;
        // Registers root-motion transfer, which also holds the "yingzi" y at the launch height
        // during the arc.
        RegisterMoveHandler();
    }
    /// <summary>
    /// Acts only once motion has stopped, so an animation end during a still-running Init move is
    /// ignored, and the arrival in CommonMove finishes the phase.
    /// </summary>
    private void InitEndHandler()
    {
        if (!m_bMove)
        {
            m_bMove = false;
            m_sRender.scaleFactor = m_fScale_Zoom;
            this.UnRegisterMoveHandler();
            m_iCurrStatus = (int)ActionStatus.Stand;
            m_sCurrAction = string.Empty;
            m_aAnimationTree.ChangeState("stand", null, null);
            this.SetDir(this.CurrDir().x, this.CurrDir().y);
            if (m_dEndHandler != null)
            {
                m_dEndHandler();
            }
        }        
    }
    /// <summary>
    /// Same teardown as InitEndHandler without the motion check; it stops any movement immediately.
    /// </summary>
    public void ForeceInitEnd()
    {
        m_bMove = false;
        m_sRender.scaleFactor = m_fScale_Zoom;
        this.UnRegisterMoveHandler();
        m_iCurrStatus = (int)ActionStatus.Stand;
        m_sCurrAction = string.Empty;
        m_aAnimationTree.ChangeState("stand", null, null);
        this.SetDir(this.CurrDir().x, this.CurrDir().y);
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
        }
    }

    public void DeathFly(string action, float angle,float flySpeed,float addSpeed, int attackDir,
        Vector3 stopPoint, bool rangeCheck, bool checkCamera, bool changDir, DHandler deathEndHandler)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_dDeathEndHandler = deathEndHandler;
        // The death always plays, even when it was the last action (a pooled monster killed again
        // before its next action); its end is the only way the death ends.
        m_sCurrAction = string.Empty;
        PlayAction(action, null, DeathEndHandler);
        m_sCurrAction = action;
        // checkCamera enables CameraCheck during the fall, so the body stays on screen and turns
        // around once at the edge.
        m_bCheckCamera = checkCamera;
        Fly(rangeCheck, angle, flySpeed,addSpeed, attackDir, changDir, stopPoint);
        m_iCurrStatus = (int)ActionStatus.Death;
    }
    /// <summary>
    /// Reached from the death animation's end and from JumpMove's landing under the Death status.
    /// It resets flags, then calls the caller's death handler.
    /// </summary>
    public void DeathEndHandler()
    {
        m_bCheckCamera = false;
        this.EndHandler();
        if (m_dDeathEndHandler != null)
        {
            this.m_dDeathEndHandler();
        }
    }

	/// <summary>
	/// Plays an attack with the status set to attackType. Motion stops, the queue is cleared, and
	/// m_bProcessing blocks commands until AttackEndHandler runs. m_sCurrAction stays empty, so
	/// repeating the same attack restarts its animation.
	/// </summary>
	public void Attack(string action, int attackType, Vector3 dir,bool isMove, DHandler beginHandler, DHandlerAttack attackHandler, DHandler endHandler)
    {
        m_bMove = false;
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_bCheckCamera = false;
        m_sRender.scaleFactor = m_fScale_Zoom;
        m_aCommands.Clear();
        m_dBeginStateHandler = beginHandler;
        m_dAttackHandler = attackHandler;
        m_dEndHandler = endHandler;
        m_bSkillMove = isMove;
        SetDir(dir.x, dir.y);
        m_sCurrAction = string.Empty;
        m_iCurrStatus = attackType;
        m_eMoveType = (int)MoveType.Common;
		m_bProcessing = true;
        PlayAction(action, BeginStateHandler, AttackEndHandler);
        this.RandomMusic();
    }
    /// <summary>
    /// Runs when the attack state starts. It drops the stop point and the armed LateUpdate step,
    /// then lets the animation's "root0" motion drive the body through MoveHandler.
    /// </summary>
    public void BeginStateHandler()
    {
        m_pStopPoint = null;
        m_bLastUpdateMove = false;
        RegisterMoveHandler();
        if (m_dBeginStateHandler != null)
        {
            m_dBeginStateHandler();
        }
    }
    /// <summary>
    /// Adds count effect nodes to the tree; a count of 0 or less adds none.
    /// </summary>
    public void InitActionEffect(int count)
    {
        for (int i = 0; i < count; i++)
        {
            tree.CreateEffectNode();
        }
    }
    /// <summary>
    /// Interrupts any attack or skill, then knocks the body back under the UnderAttack status. The
    /// queue is cleared before AttackEndHandler, so that handler runs the attack's end callback but
    /// starts no queued command.
    /// </summary>
    public void UnderAttack(string action, float speed, int attackDir, Vector3 vStopPoint, bool changeDir, DHandler endHandler)
    {
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_bMove = false;
        m_sRender.scaleFactor = m_fScale_Zoom;
        this.EndHandler();
        m_aCommands.Clear();
        if (CurrStatus == (int)ActionStatus.Attack || CurrStatus == (int)ActionStatus.Skill)
        {
            AttackEndHandler();
        }
        m_dEndHandler = endHandler;
        PlayAction(action, null, UnderAttackEndHandler);
        // Left empty, so another hit with the same action restarts the reaction animation.
        m_sCurrAction = string.Empty;
        UnderAttackMove(true, changeDir, speed, attackDir, vStopPoint);
        m_iCurrStatus = (int)ActionStatus.UnderAttack;
        m_bProcessing = true;
    }

    /// <summary>
    /// Launches the body on an arc under the Fly status. JumpMove's landing only stops motion here;
    /// the phase ends when the animation calls UnderAttackEndHandler.
    /// </summary>
    public void FlyUnderAttack(string action, float damageValue,float angle,float flySpeed,float addSpeed, 
        int attackDir, bool changeDir, Vector3 stopPoint, DHandler endHandler)
    {
        this.EndHandler();
        if (m_sRender != null)
        {
            m_sRender.visible = true;
        }
        m_sRender.scaleFactor = m_fScale_Zoom;
        if (CurrStatus == (int)ActionStatus.Attack || CurrStatus == (int)ActionStatus.Skill)
        {
            AttackEndHandler();
        }
        m_dEndHandler = endHandler;
        PlayAction(action, null, UnderAttackEndHandler);
        // Unlike UnderAttack, the action name is kept, so a repeated knock-up with the same action
        // does not restart its animation.
        m_sCurrAction = action;
        Fly(m_bCheckRangeFly, angle,flySpeed,addSpeed, attackDir, changeDir, stopPoint);
        m_iCurrStatus = (int)ActionStatus.Fly;
        m_bProcessing = true;
    }

    /// <summary>
    /// Clamps the given Point in place. Example with m_bCheckRange: right 1000 and x 998 give 990.
    /// With the check off and MoveRandom unset, it clamps to the raw edges only when a MoveControl
    /// is present and its Under_Move is not 2.
    /// </summary>
    public void SetStopRange(Point stopPoint)
    {
        if (stopPoint != null)
        {
            float dx = 20;
            if (m_bCheckRange)
            {
                if (stopPoint.x + (dx / 2) > this.m_Range.right)
                {
                    stopPoint.x = this.m_Range.right - (dx / 2);
                }
                if (stopPoint.x - (dx / 2) < this.m_Range.left)
                {
                    stopPoint.x = this.m_Range.left + (dx / 2);
                }
                if (stopPoint.y > this.m_Range.top)
                {
                    stopPoint.y = this.m_Range.top;
                }
                if (stopPoint.y < this.m_Range.bottom)
                {
                    stopPoint.y = this.m_Range.bottom;
                }
            }
            else if(!mbMoveRandom)
            {
                if (mc != null && mc.Data.Under_Move != 2)//被摔
                {
                    if (stopPoint.x > this.m_Range.right)
                    {
                        stopPoint.x = this.m_Range.right;
                    }
                    if (stopPoint.x < this.m_Range.left)
                    {
                        stopPoint.x = this.m_Range.left;
                    }
                    if (stopPoint.y > this.m_Range.top)
                    {
                        stopPoint.y = this.m_Range.top;
                    }
                    if (stopPoint.y < this.m_Range.bottom)
                    {
                        stopPoint.y = this.m_Range.bottom;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns a clamped copy with the 10-unit horizontal margin, whatever the flags. If either
    /// coordinate is -10000 or lower, the vector is returned unchanged.
    /// </summary>
    public Vector3 SetStopRange(Vector3 vstop)
    {
        float dx = 20;
        if (vstop.x > -10000 && vstop.y > -10000)
        {
            if (vstop.x + (dx / 2) > this.m_Range.right)
            {
                vstop.x = this.m_Range.right - (dx/2);
            }
            if (vstop.x - (dx / 2) < this.m_Range.left)
            {
                vstop.x = this.m_Range.left + (dx/2);
            }
            if (vstop.y > this.m_Range.top)
            {
                vstop.y = this.m_Range.top;
            }
            if (vstop.y < this.m_Range.bottom)
            {
                vstop.y = this.m_Range.bottom;
            }
        }
        return vstop;
    }

	/// <summary>
	/// Forwards an animation event to the attack callback, taking the emitter id from the event's
	/// intParameter.
	/// </summary>
	private void AttackHandler(SpriteAnimationEvent evt)
	{
        if (m_dAttackHandler != null)
        {
            int emitterId = 0;
            if (evt != null)
            {
                emitterId = evt.intParameter;
            }
            m_dAttackHandler(emitterId);
		}
	}
    /// <summary>
    /// Ends a buffered skill: root motion stops, then a pending command runs or the default stand
    /// plays. The caller's handler is called once and cleared.
    /// </summary>
    private void BufferSkillEndHandler()
    {
        this.UnRegisterMoveHandler();
        m_bProcessing = false;
        if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        else
        {
            m_iCurrStatus = (int)ActionStatus.Stand;
            m_sCurrAction = string.Empty;
            m_aAnimationTree.ChangeState(m_sDefaultAction, null, null);
            this.SetDir(this.CurrDir().x, this.CurrDir().y);
        }
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
            m_dEndHandler = null;
        }
    }
    /// <summary>
    /// Returns to Stand before running a pending command, so a queued Stand command is skipped
    /// while a queued move or attack replaces the stand. The caller's end handler runs last and is
    /// cleared so it fires once.
    /// </summary>
    private void AttackEndHandler()
    {
        m_bSkillMove = false;
        m_bLastUpdateMove = false;
        m_bMove = false;
        this.UnRegisterMoveHandler();
        m_dBeginStateHandler = null;
        m_bProcessing = false;
        m_bAttacking = false;
        m_aAnimationTree.ChangeState(m_sDefaultAction, null, null);
        this.SetDir(this.CurrDir().x, this.CurrDir().y);
        m_iCurrStatus = (int)ActionStatus.Stand;
        m_sCurrAction = string.Empty;
        if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
            m_dEndHandler = null;
        }
    }
    /// <summary>
    /// Shared teardown at the start of most actions. It stops root motion and clears flags and the
    /// attack callback, but leaves status, animation and m_bMove alone.
    /// </summary>
    private void EndHandler()
    {
        UnRegisterMoveHandler();
        m_bProcessing = false;
        m_bAttacking = false;
        m_bLastUpdateMove = false;
        m_dAttackHandler = null;
    }
	/// <summary>
	/// Ends a hit or knock-up: it stops motion, returns to the default stand, runs a pending
	/// command, then the one-shot end handler.
	/// </summary>
	private void UnderAttackEndHandler()
    {
        this.UnRegisterMoveHandler();
        m_bProcessing = false;
        m_bMove = false;
        m_aAnimationTree.ChangeState(m_sDefaultAction, null, null);
        this.SetDir(this.CurrDir().x, this.CurrDir().y);
        m_iCurrStatus = (int)ActionStatus.Stand;
        m_sCurrAction = string.Empty;
        if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
            m_dEndHandler = null;
        }
    }
    /// <summary>
    /// A zero vector is ignored so the last direction survives. X = 0 with a nonzero Y stores the
    /// direction but keeps the facing; for example, (0, -1) moves down without turning. The facing
    /// is also passed to the tree's effects.
    /// </summary>
    public void SetDir(float fx, float fy)
    {
        if (Mathf.Approximately(fx, 0) && Mathf.Approximately(fy, 0))
            return;
        m_fDirX = fx;
        m_fDirY = fy;

        if (m_sRender == null)
            m_sRender = GetComponent<SpriteRenderer>();

        if (m_fDirX > 0)
        {
            m_sRender.localScale = m_v2Right;
            m_iDir = 1;
        }
        else if (m_fDirX < 0)
        {
            m_sRender.localScale = m_v2Left;
            m_iDir = -1;
        }
        if (tree != null)
        {
            tree.SetEffectDir(m_sRender.localScale);
        }
    }
    
    /// <summary>
    /// Applies one step after clamping. A step that would cross a limit is zeroed, not shortened.
    /// Example with m_bCheckRange: right 1000, x 985 and fx 10 give 985 + 10 + 10 &gt; 1000, so fx
    /// becomes 0. It returns the resulting position.
    /// </summary>
    public Vector3 WalkStep(float fx, float fy)
    {
        if (m_bCheckRange)
        {
            float dx = 20;
            if (((fx > 0 && this.transform.position.x + fx + (dx / 2) > this.m_Range.right)
                || (fx < 0 && this.transform.position.x + fx - (dx / 2) < this.m_Range.left)))
            {
                fx = 0;
            }
        }
        else
        {
            if (!mbMoveRandom)
            {
                if (((fx > 0 && this.transform.position.x + fx > this.m_Range.right)
                     || (fx < 0 && this.transform.position.x + fx < this.m_Range.left)))
                {
                    fx = 0;
                }
            }
        }

        // Vertical steps use the raw top and bottom without a margin, whatever the flags.
        if (((fy >= 0 && this.transform.position.y + fy > this.m_Range.top)
            || (fy <= 0 && this.transform.position.y + fy < this.m_Range.bottom)))
        {
            fy = 0;
        }
        fx = CameraCheck(fx);

        // A NaN step, for example from a zero-distance gravity calculation, leaves the position
        // untouched.
        if (float.IsNaN(fx) || float.IsNaN(fy))
            return transform.position;
        
        this.transform.Translate(fx, fy, 0);
        this.UpdateDepth();
        return this.transform.position;
    }
    /// <summary>
    /// Shortens a horizontal step so the bounding box stays inside the camera width. Example:
    /// camera x 0, width 800, box width 40, body x 375, fx 10 gives 405 &gt; 400, so dx = 400 − 395
    /// = 5. The first clamp flips the facing, and SetDir also sets the direction to (±1, 1), which
    /// reverses a jump's horizontal travel.
    /// </summary>
    public float CameraCheck(float fx)
    {
        float dx = fx;
        if (m_bCheckCamera && m_Camera2D != null && !m_bCheckCameraed)
        {
            if ((this.transform.position.x + fx + m_sRender.boundingAABB.position.width / 2) > m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2)
            {
                dx = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2 - (this.transform.position.x + m_sRender.boundingAABB.position.width / 2);
            }
            else if ((this.transform.position.x + fx - m_sRender.boundingAABB.position.width / 2) < m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2)
            {
                dx = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2 - (this.transform.position.x - m_sRender.boundingAABB.position.width / 2);
            }
            if (dx != fx)
            {
                this.SetDir(-1* CurrDir().x, CurrDir().y);
                
                m_bCheckCameraed = true;
            }
        }
        return dx;
    }

    /// <summary>
    /// Looks up the named transforms on every call and resets the root baseline. The update
    /// callback is added once and guarded by m_bRegisterMoveHandler; nothing is registered when
    /// "root0" is missing.
    /// </summary>
    private void RegisterMoveHandler()
    {
        m_PlayerRoot = m_sRender.GetSpriteTransform("root0");
        m_PlayerYingzi = m_sRender.GetSpriteTransform("yingzi");
        m_PlayerCanying = m_sRender.GetSpriteTransform("canying");
        if (m_PlayerRoot != null)
        {
            m_LastRootX = m_PlayerRoot.position.x;
            if (!m_bRegisterMoveHandler)
            {
                m_bRegisterMoveHandler = true;
                if (m_aAnimationTree != null)
                {
                    m_aAnimationTree.m_SpriteAnimation.AddComponentUpdateHandler(SpriteAnimationComponentUpdateType.TRANSLATION, MoveHandler);
                }
            }
        }
    }
    /// <summary>
    /// Clears every translation handler on the SpriteAnimation, not only MoveHandler, and allows
    /// the next RegisterMoveHandler to add it again.
    /// </summary>
    private void UnRegisterMoveHandler()
    {
        if (m_aAnimationTree != null)
        {
            m_aAnimationTree.m_SpriteAnimation.ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType.TRANSLATION);
        }
        m_bRegisterMoveHandler = false;
    }
    /// <summary>
    /// Moves the animation's root x motion onto the transform. The "root0" x is zeroed, the other
    /// named transforms are shifted by it, and the body steps by the difference times the facing.
    /// Example: root moving from 12 to 20 while facing left gives WalkStep(-8, 0).
    /// </summary>
    private void MoveHandler(SpriteAnimation ani)
    {
       
        if (m_PlayerRoot != null)
        {
            float difX = m_PlayerRoot.position.x - m_LastRootX;

            m_LastRootX = m_PlayerRoot.position.x;
            m_PlayerYingzi.position.x -= m_PlayerRoot.position.x;
            if (m_eMoveType == (int)MoveType.Jump)
            {
                // During a jump, "yingzi" is held at the launch height relative to the body.
                m_PlayerYingzi.position.y = m_vOldPoint.y - this.transform.position.y;
            }
            if (m_PlayerCanying != null)
            {
                m_PlayerCanying.position.x -= m_PlayerRoot.position.x;
            }
            m_PlayerRoot.position.x = 0;
            if (m_pStopPoint == null)
            {
                WalkStep((difX) * m_iDir, 0);
            }
            else
            {
                // The step is taken only if it does not pass the stop x; otherwise the body snaps
                // to the stop point in both x and y.
                if ((m_fDirX >= 0 && this.transform.position.x + difX * m_iDir <= m_pStopPoint.x) ||
                    (m_fDirX < 0 && this.transform.position.x + difX * m_iDir >= m_pStopPoint.x))
                {
                    WalkStep((difX) * m_iDir, 0);
                }
                else
                {
                    Vector3 current = this.transform.position;
                    current.x = m_pStopPoint.x;
                    current.y = m_pStopPoint.y;
                    this.transform.position = current;
                }
            }
        }
    }
    /// <summary>
    /// Teleports the body and stops Update motion; the stop point and status are kept.
    /// </summary>
    public void SetLocation(Vector3 vLocation)
    {
        m_bMove = false;
        transform.position = vLocation;
    }
    /// <summary>
    /// Sounds played in the current tree state, used by AudioHandler's per-state limit.
    /// </summary>
    private int m_iAutoCount = 0;

    /// <summary>
    /// Plays the event's clip, capped per tree state by the event's intParameter. With a cap of 2,
    /// a third event in the same state is skipped; 0 or below means no cap. The counter resets when
    /// the state differs from the one recorded at the last play, and the volume is reset to the
    /// system setting after every event.
    /// </summary>
    private void AudioHandler(SpriteAnimationEvent evt)
    {
        if (m_AudioSource != null)
        {
            if (m_sCurrTreeState != AnimationTreeState)
            {
                m_iAutoCount = 0;
            }
            int count = evt.intParameter;
            if (count > 0&&this.m_iAutoCount >= count)
            {
                return;
            }
            
            AudioClip clip = evt.objectReferenceParameter as AudioClip;
            if (CurrStatus == (int)ActionStatus.Fly && m_UnderDownClip != null)
            {
                clip = m_UnderDownClip;
            }
            if (clip != null)
            {
                // With client-side clips enabled, a clip of the same name replaces the event's
                // clip when one is found.
                if (Client.LoadAudioClip)
                {
                    AudioClip clip1 = Client.GetAudioClip(clip.name);
                    if (clip1 == null)
                    {
                        clip1 = clip;
                    }
                    m_AudioSource.PlayOneShot(clip1);
                }
                else
                {
                    m_AudioSource.PlayOneShot(clip);
                }
                m_iAutoCount++;
                m_sCurrTreeState = AnimationTreeState;
            }
            m_AudioSource.volume = Singleton<Client>.Instance.systemConfig.Volume;
        }
    }
    /// <summary>
    /// Applies a shake asset carried by an animation event.
    /// </summary>
    private void ScreenShakeHandler(SpriteAnimationEvent evt)
    {
        if (m_ScreenShake != null)
        {
            ScreenShakeAsset asset = evt.objectReferenceParameter as ScreenShakeAsset;
            this.ScreenShake(asset);
        }
    }
    /// <summary>
    /// A null asset skips the shake but still calls HitHard.
    /// </summary>
    public void ScreenShake(ScreenShakeAsset asset)
    {
        if (m_ScreenShake != null)
        {
            if (asset != null)
            {
                m_ScreenShake.m_Asset = asset;
   
                m_ScreenShake.Apply();
            }
            Singleton<PluginTool>.Instance.HitHard();
        }
    }
    /// <summary>
    /// Chooses the roar matching states "Attack_01" to "Attack_04" and plays it with a probability
    /// of about 30%. Range(1, 10000) returns 1 to 9999, and 2999 of those values are below 3000.
    /// </summary>
    public void RandomMusic()
    {
        AudioClip music = null;
        if (AnimationTreeState == "Attack_01")
        {
            music = m_RoarClip1;
        }
        else if (AnimationTreeState == "Attack_02")
        {
            music = m_RoarClip2;
        }
        else if (AnimationTreeState == "Attack_03")
        {
            music = m_RoarClip3;
        }
        else if (AnimationTreeState == "Attack_04")
        {
            music = m_RoarClip4;
        }
        if (music != null)
        {
            if (m_AudioSource != null)
            {
                int rand = UnityEngine.Random.Range(1, 10000);
                if (rand < 3000)
                {
                    m_AudioSource.PlayOneShot(music);
                }
            }
        }
    }
    /// <summary>
    /// Loads "Prefab/" + name into the shake component, then shakes; a null or empty name does
    /// nothing.
    /// </summary>
    public void ScreenShake(string name)
    {
        if (m_ScreenShake != null && name != null && name != string.Empty)
        {
            m_ScreenShake.Load("Prefab/" + name);
            m_ScreenShake.Apply();
            Singleton<PluginTool>.Instance.HitHard();
        }
    }
    private string m_sCurrTreeState;

    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    /// <summary>
    /// Returns the live Point, so changes to it affect the current move.
    /// </summary>
    public Point StopPoint { get { return m_pStopPoint; } }
    Camera2D m_Camera2D;
    MoveControl mc;
    /// <summary>
    /// Empties the command list, releases the animation tree, then destroys the GameObject. Unity
    /// performs that destruction after the current frame's update rather than immediately.
    /// </summary>
    public void DestoryAll()
    {
        for (int i = 0; i < m_aCommands.Count; i++)
        {
            m_aCommands[i] = 0;
        }
        m_aCommands.Clear();
        if (m_aAnimationTree != null)
        {
            m_aAnimationTree.DestoryAll();
            m_aAnimationTree = null;
        }
        GameObject.Destroy(this.gameObject);
    }
}
