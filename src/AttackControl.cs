/*
 * Drives a character's attacks by queuing attack commands and feeding them one at a time to the
 * action control. The action control calls back ActionBeginHandler when an action starts,
 * CreateBullet when it should fire, and ActionEndHandler when it finishes. ActionBeginHandler pops
 * the front command into the current-action fields (emitter, end effect, damage, pause, buffers)
 * and starts the next queued command. CreateBullet reads those fields to spawn an emitter, and
 * ActionEndHandler reads them to play a lingering end effect. Up to three such effects are tracked
 * and are repositioned or stopped each LateUpdate.
 */
using UnityEngine;
using EasyMotion2D;

using System.Collections.Generic;

/// <summary>
/// Bookkeeping for one tracked end effect: BeginTime is server time in milliseconds, RunTime is a
/// duration in milliseconds, and Dir is the facing, 1 or -1, used to mirror horizontal offsets.
/// </summary>
public class EndEffectModel
{
    public EffectControl CEffect;
    public long BeginTime;
    public float RunTime;
    public int Dir;
    public ModelEffect Data;
}

public class AttackControl : ControlActionBase
{

    private string m_sAction;

    private float m_fDamage;

    private float m_fAddDamage;

    /// <summary>
    /// Buffer component on the same object, looked up in Awake when not yet set; while it is null,
    /// ActionBeginHandler creates no buffers.
    /// </summary>
    private BufferControl m_cBuffer;

    /// <summary>
    /// Created lazily by Awake, CreateBullet or InitBullet, whichever runs first while it is null.
    /// </summary>
    private EmitterControl m_cEmitter;
    //------current action attack
    private int m_iCurrEmitterId;
    private int m_iCurrEffectId;
    /// <summary>
    /// Seconds; the longest TotalTime among the begun command's buffers, used by ActionEndHandler
    /// instead of the effect's own Time when above zero.
    /// </summary>
    private float m_fCurrEffectTime;

    private int m_iCurrAttackType;
    private ModelEffect m_mCurrEffect;

    private bool m_bAttackCheck;

    protected Vector3 m_vCurrdir = Vector3.zero;
    public int Level = 0;
    private bool m_bAttacking = false;
    private float m_fSpeed;
    /// <summary>
    /// Set false when a status-4 command is cancelled for a steep move direction; while false,
    /// Attack drops status-4 commands issued during status 4, until ActionEndHandler or the next
    /// accepted Attack sets it back.
    /// </summary>
    public bool m_bContinue = true;

    /// <summary>
    /// FIFO of pending commands; index 0 is the next to begin.
    /// </summary>
    private List<ModelAttackCommand> m_lattackCommand = new List<ModelAttackCommand>();
    private int m_iBufferDepth = 30;

    //attack--Pause
    private bool m_bIsPause = false;
    /// <summary>
    /// Milliseconds; replaced by the PauseTime of each begun command.
    /// </summary>
    private float m_fPauseTime = 200f;
    /// <summary>
    /// Zero means no pause has run for the current action; AttackPause sets it, and
    /// ActionBeginHandler and ClearAttack reset it, so a nonzero pause runs at most once per
    /// action.
    /// </summary>
    private float m_fCurrPauseTime;
    public float m_fStuntPer = 0f;
    public float m_fMagicPer = 0f;
    public float m_fPhysicsPer = 0f;
    /// <summary>
    /// Fixed three slots; a slot is free when it is null or its CEffect is null.
    /// </summary>
    private EndEffectModel[] m_cEffects = new EndEffectModel[3];

    private Point m_pStopPoint = new Point();

    /// <summary>
    /// Incremented by every Attack call; CreateBullet turns pausing off while it is at most 1.
    /// </summary>
    private int count;

    private ModelAttackCommand.DHandlerVoid m_dAttackEndHandler;

    private MoveControl m_cMove;

    /// <summary>
    /// Calls Start itself so base setup runs before the emitter, buffer and move components are
    /// resolved.
    /// </summary>
    void Awake()
    {
        Start();

        if (m_cEmitter == null)
        {
            m_cEmitter = new EmitterControl();
            m_cEmitter.Init();
        }
        if (m_cBuffer == null)
        {
            m_cBuffer = GetComponent<BufferControl>();
        }
        m_cMove = GetComponent<MoveControl>();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

    }

    /// <summary>
    /// Runs after movement each frame, so tracked end effects follow the character's final
    /// position.
    /// </summary>
    void LateUpdate()
    {
        MoveCEffectsEnd();
    }

    /// <summary>
    /// Returns attack power for the command's type, using integer-truncated Added values and the
    /// percentage bonus fields. Type 3 takes stunt attack plus half of magic (profession 2) or
    /// physical attack; other types take only magic or physical. Example: type 3, stunt 100+0 at
    /// 0.2 gives 120, physical 80+20 at 0 gives 50, total 170.
    /// </summary>
    private float GetDamage(int type)
    {
        float fdamage = 0;
        if (type == 3)
        {
            fdamage = (Data.Stunt_Attack + (int)Data.AddedStunt_Attack) * (1f + m_fStuntPer);
            if (Data.Profession == 2)
            {
                fdamage += (Data.Magic_Attack + (int)Data.AddedMagic_Attack) * (1f + m_fMagicPer) * 0.5f;
            }
            else
            {
                fdamage += (Data.Physics_Attack + (int)Data.AddedPhysics_Attack) * (1f + m_fPhysicsPer) * 0.5f;
            }
        }
        else
        {
            if (Data.Profession == 2)
            {
                fdamage = (Data.Magic_Attack + (int)Data.AddedMagic_Attack) * (1f + m_fMagicPer);
            }
            else
            {
                fdamage = (Data.Physics_Attack + (int)Data.AddedPhysics_Attack) * (1f + m_fPhysicsPer);
            }
        }

        return fdamage;
    }

    /// <summary>
    /// Empties the queue without touching the pause state, unlike ClearAttack.
    /// </summary>
    public void StopAttackCmd()
    {
        m_lattackCommand.Clear();
        m_bAttacking = false;
    }

    private void CreateAttackCmd(int attackType, bool attackCheck, int attackStatus, string action, Vector3 dir, float dis, int endEffectId, int emitterId, int level, bool isMove, ModelBufferParams buffer1, ModelBufferParams buffer2, ModelBufferParams buffer3, bool isPause, float pauseTime, ModelAttackCommand.DHandler attackStartHandler, ModelAttackCommand.DHandlerVoid attackEndHandler)
    {
        ModelAttackCommand attackCommand = new ModelAttackCommand();
        attackCommand.Action = action;
        attackCommand.AttackCheck = attackCheck;
        attackCommand.AttackType = attackType;
        attackCommand.AttackStatus = attackStatus;
        attackCommand.EndEffectId = endEffectId;
        attackCommand.EmitterId = emitterId;
        attackCommand.Level = level;
        attackCommand.IsMove = isMove;
        attackCommand.MoveDis = dis;
        attackCommand.Buffer1 = buffer1;
        attackCommand.Buffer2 = buffer2;
        attackCommand.Buffer3 = buffer3;
        attackCommand.IsPause = isPause;
        attackCommand.PauseTime = pauseTime;
        attackCommand.Dir = dir;
        attackCommand.AttackStartHandler = attackStartHandler;
        attackCommand.AttackEndHandler = attackEndHandler;
        m_lattackCommand.Add(attackCommand);
    }

    /// <summary>
    /// Queues a command with callbacks and starts an action at once when none is in progress;
    /// otherwise ActionBeginHandler starts it after the earlier commands begin.
    /// </summary>
    public void Attack(int attackType, bool attackCheck, int attackStatus, string action, Vector3 dir, float dis, int endEffectId, int emitterId, int level, bool isMove, ModelBufferParams buffer1, ModelBufferParams buffer2, ModelBufferParams buffer3, bool isPause, float pauseTime, ModelAttackCommand.DHandler attackStartHandler, ModelAttackCommand.DHandlerVoid attackEndHandler)
    {
        count++;
        // Rejects a status-4 command while status 4 runs and the last status-4 command was
        // cancelled by ActionBeginHandler.
        if (m_bContinue == false && m_aActionControl.CurrStatus == 4 && attackStatus == 4)
            return;
        m_bContinue = true;
        CreateAttackCmd(attackType, attackCheck, attackStatus, action, dir, dis, endEffectId, emitterId, level, isMove, buffer1, buffer2, buffer3, isPause, pauseTime, attackStartHandler, attackEndHandler);
        if (m_bAttacking == false)
        {
            m_bAttacking = true;
            // The three handlers are how this class learns when the action begins, when to fire
            // and when it ends.
            m_aActionControl.Attack(action, attackStatus, dir, isMove, ActionBeginHandler, CreateBullet, ActionEndHandler);
        }
    }

    /// <summary>
    /// Queues like Attack but without start and end callbacks, and the action control receives only
    /// the action, status, direction and move flag, not the handlers.
    /// </summary>
    public void AddAttackCommand(int attackType, bool attackCheck, int attackStatus, string action, Vector3 dir, float dis, int endEffectId, int emitterId, int level, bool isMove, ModelBufferParams buffer1, ModelBufferParams buffer2, ModelBufferParams buffer3, bool isPause, float pauseTime)
    {
        CreateAttackCmd(attackType, attackCheck, attackStatus, action, dir, dis, endEffectId, emitterId, level, isMove, buffer1, buffer2, buffer3, isPause, pauseTime, null, null);
        if (m_bAttacking == false)
        {
            m_bAttacking = true;
            m_aActionControl.AddAttackCommand(action, attackStatus, dir, isMove);
        }
    }
    //--------------Cancel attack
    public void ClearAttack()
    {
        m_bAttacking = false;
        m_lattackCommand.Clear();

        m_fCurrPauseTime = 0;
        m_bIsPause = false;
    }

    //--------------Pause attack
    public void AttackPause()
    {
        // Runs only when the current command asked for a pause and none has run yet; PauseTime is
        // in milliseconds, so 200 pauses the animation tree for 0.2 seconds.
        if (m_bIsPause == true && m_fCurrPauseTime == 0f)
        {
            m_fCurrPauseTime = m_fPauseTime;
            m_aActionControl.tree.Pause(m_fCurrPauseTime / 1000.0f);
        }
    }

    public void SetProfession(int profession)
    {
    }

    /// <summary>
    /// Consumes the front command only while the action control is in status 4 or 5; otherwise the
    /// queue is left as it is.
    /// </summary>
    public void ActionBeginHandler()
    {
        if ((m_lattackCommand.Count > 0) && (m_aActionControl != null))
        {
            if (m_aActionControl.CurrStatus == 4 || m_aActionControl.CurrStatus == 5)
            {
                ModelAttackCommand attackCommand = m_lattackCommand[0];
                m_lattackCommand.RemoveAt(0);
                //current action init
                m_iCurrEmitterId = attackCommand.EmitterId;
                m_iCurrEffectId = attackCommand.EndEffectId;
                m_fCurrEffectTime = 0;
                m_bAttackCheck = attackCommand.AttackCheck;
                m_iCurrAttackType = attackCommand.AttackType;
                Level = attackCommand.Level;

                //set move
                if (attackCommand.MoveDis > 0f && m_aActionControl.tree.Length > 0f)
                {
                    //add move dis
                    float dis = attackCommand.MoveDis + m_aActionControl.GetAttackDis();
                    // Speed covers dis (MoveDis plus the base attack distance) within the tree's
                    // length, and the enclosing check for a positive length avoids dividing by
                    // zero. Example: MoveDis 50, attack distance 30, length 0.8 gives dis 80 and
                    // speed 100.
                    float speed = dis / m_aActionControl.tree.Length;

                    Vector3 stopPoint = transform.position;

                    int moveDir = 1;
                    if (m_aActionControl.CurrDir().x < 0)
                        moveDir = -1;
                    // Only x moves: the stop point lies dis units to the right, or to the left
                    // when the facing has negative x.
                    stopPoint.x = (stopPoint.x + moveDir * dis);

                    AddStopPointMove((Vector3)m_aActionControl.CurrDir(), speed, stopPoint);
                }

                // Pause settings are copied here and m_fCurrPauseTime is reset below, so
                // AttackPause acts on the command just begun.
                m_bIsPause = attackCommand.IsPause;
                m_fPauseTime = attackCommand.PauseTime;
                //bufferparams
                if (m_cBuffer != null)
                {
                    //createBuffer
                    ModelBuffer mBuffer1 = m_cBuffer.CreateBuffer(attackCommand.Buffer1);
                    ModelBuffer mBuffer2 = m_cBuffer.CreateBuffer(attackCommand.Buffer2);
                    ModelBuffer mBuffer3 = m_cBuffer.CreateBuffer(attackCommand.Buffer3);

                    // Keeps the longest TotalTime among created buffers that do not contain effect
                    // 2050; m_fCurrEffectTime was zeroed above, so with no such buffer it stays 0.
                    if (mBuffer1 != null && !mBuffer1.ContailsEffect(2050) && m_fCurrEffectTime < mBuffer1.TotalTime())
                    {
                        m_fCurrEffectTime = mBuffer1.TotalTime();
                    }
                    if (mBuffer2 != null && !mBuffer2.ContailsEffect(2050) && m_fCurrEffectTime < mBuffer2.TotalTime())
                    {
                        m_fCurrEffectTime = mBuffer2.TotalTime();
                    }
                    if (mBuffer3 != null && !mBuffer3.ContailsEffect(2050) && m_fCurrEffectTime < mBuffer3.TotalTime())
                    {
                        m_fCurrEffectTime = mBuffer3.TotalTime();
                    }
                }

                m_dAttackEndHandler = attackCommand.AttackEndHandler;
                m_fCurrPauseTime = 0f;
                // Damage is computed when the action begins, so later changes to Data or the bonus
                // fields affect only later commands.
                m_fDamage = GetDamage(attackCommand.AttackType);
                m_fAddDamage = (int)Data.AddedDamage;
                if (attackCommand.AttackStartHandler != null)
                {
                    string aniTreeState = m_aActionControl.AnimationTreeState;
                    float attackDis = m_aActionControl.GetAttackDis() + attackCommand.MoveDis;
                    // The handler gets the total reach (base attack distance plus MoveDis), the
                    // tree state and the command's direction before that direction may be
                    // overwritten below.
                    attackCommand.AttackStartHandler(attackDis, aniTreeState, attackCommand.Dir);
                }

                // While the character is moving and a status-4 command begins in status 4, the
                // move direction replaces the command's direction and is consumed by being zeroed.
                if (m_cMove != null && m_cMove.Moveing && attackCommand.AttackStatus == 4 && m_aActionControl.CurrStatus == 4)
                {
                    attackCommand.Dir.x = m_cMove.MoveDir.x;
                    attackCommand.Dir.y = m_cMove.MoveDir.y;
                    float vHDir = 0.0f;
                    m_cMove.MoveDir = Vector3.zero;
                    if ((attackCommand.Dir.x) != 0)
                    {
                        // Angle from the horizontal in degrees, signed by x: (1, 1) gives 45, (-1,
                        // 0.2) about -11.3, and a purely vertical direction 90.
                        vHDir = Mathf.Atan(Mathf.Abs(attackCommand.Dir.y) / attackCommand.Dir.x) * Mathf.Rad2Deg;
                    }
                    else
                        if ((attackCommand.Dir.y) != 0)
                        {
                            vHDir = 90;
                        }

                    // A steep direction, 30 degrees or more either way, cancels the whole queue
                    // and blocks further status-4 attacks until m_bContinue is restored; the next
                    // queued command is not started.
                    if (vHDir >= 30 || vHDir <= -30)
                    {
                        if (m_aActionControl.CurrStatus == 4)
                        {
                            m_bAttacking = false;
                            ClearAttack();
                            m_bContinue = false;
                            return;

                        }
                    }
                    // A shallow direction turns the character unless the tree is in the Attack_01
                    // state.
                    if (vHDir < 30 && m_aActionControl.AnimationTreeState != "Attack_01")
                        m_aActionControl.SetDir(attackCommand.Dir.x, attackCommand.Dir.y);

                }

                attackCommand = null;

                // Starts the following command right away, so the queue advances at each action
                // begin; with none left, m_bAttacking goes false and the next Attack starts an
                // action directly.
                if (m_lattackCommand.Count > 0)
                {
                    attackCommand = m_lattackCommand[0];
                    m_aActionControl.Attack(attackCommand.Action, attackCommand.AttackStatus, attackCommand.Dir, attackCommand.IsMove, ActionBeginHandler, CreateBullet, ActionEndHandler);
                }
                else
                {
                    m_bAttacking = false;
                }
            }
        }
    }

    /// <summary>
    /// Stops a tracked effect once its run time has elapsed on the server clock and frees its slot;
    /// otherwise keeps the effect attached to the character.
    /// </summary>
    void MoveCEffectsEnd()
    {
        for (int i = 0; i < m_cEffects.Length; i++)
        {
            EndEffectModel model = m_cEffects[i];

            if (model != null && model.CEffect != null)
            {
                if (Client.GetServerTimeMills() - model.BeginTime >= model.RunTime)
                {
                    model.CEffect.Stop();
                    model.CEffect = null;
                }
                else
                {
                    SetEffectPosition(model.CEffect, model.Data, model.Dir);
                }
            }
        }
    }

    /// <summary>
    /// Position is the character's, plus the named sprite's offset when that sprite exists, plus
    /// X_Dis and Y_Dis, with x offsets mirrored by dir. Example: x 100, sprite x 10, X_Dis 5, dir
    /// -1 gives 85.
    /// </summary>
    private void SetEffectPosition(EffectControl cEffect, ModelEffect model, int dir)
    {
        if (cEffect != null)
        {
            Vector3 vpos = transform.position;
            if (model != null)
            {
                //set  collgation
                SpriteTransform sprite = null;
                if (model.Colligation != null && model.Colligation != string.Empty)
                {
                    sprite = m_aActionControl.SpriteRender.GetSpriteTransform(model.Colligation);
                }
                if (sprite != null)
                {
                    vpos.x += dir * sprite.position.x;
                    vpos.y += (sprite.position.y);
                }

                vpos.x += dir * model.X_Dis;
                vpos.y += model.Y_Dis;

            }
            cEffect.gameObject.transform.position = vpos;

        }
    }

    /// <summary>
    /// Uses the first slot that is empty or whose effect has stopped, converting time from seconds
    /// to milliseconds; when all three slots hold running effects, the new effect is not stored and
    /// is neither moved nor stopped by MoveCEffectsEnd.
    /// </summary>
    void PushCEffect(EffectControl cEffect, ModelEffect data, float time, int dir)
    {
        if (cEffect != null && data != null)
        {
            int l = 0;
            EndEffectModel model = null;
            for (l = 0; l < m_cEffects.Length; l++)
            {
                model = m_cEffects[l];
                if (model == null)
                {
                    model = new EndEffectModel();
                }
                if (model.CEffect == null)
                {
                    break;
                }
            }
            if (model == null)
            {
                model = new EndEffectModel();
            }
            if (l < m_cEffects.Length)
            {
                model.CEffect = cEffect;
                model.BeginTime = Client.GetServerTimeMills();
                model.RunTime = time * 1000f;
                model.Data = data;
                model.Dir = dir;
                m_cEffects[l] = model;
            }
        }

    }

    /// <summary>
    /// Converts the stop point to a Point, keeping only x and y.
    /// </summary>
    public void AddStopPointMove(Vector3 vdir, float speed, Vector3 stopPoint)
    {
        Point point = new Point();
        point.x = stopPoint.x;
        point.y = stopPoint.y;
        m_aActionControl.AddStopPointMove(speed, vdir, point);
    }

    public string GetCurrState()
    {
        return m_aActionControl.AnimationTreeState;
    }

    /// <summary>
    /// A positive emitterId replaces the current command's emitter id; nothing is fired unless
    /// m_iCurrEmitterId is positive.
    /// </summary>
    public void CreateBullet(int emitterId)
    {
        int currEmitterId = m_iCurrEmitterId;
        if (emitterId > 0)
        {
            currEmitterId = emitterId;
        }
        if (m_iCurrEmitterId > 0)
        {
            float attackDis = m_aActionControl.GetAttackDis();
            if (m_cEmitter == null)
            {
                m_cEmitter = new EmitterControl();
                m_cEmitter.Init();
            }
            // Pausing is turned off while count is at most 1, that is, during actions from the
            // first Attack call.
            if (count <= 1)
            {
                m_bIsPause = false;
            }
            int dir = 1;
            if (m_aActionControl.CurrDir().x < 0)
                dir = -1;
            // This instance is passed to the emitter only when the command requested a pause;
            // otherwise null is passed.
            if (m_bIsPause)
            {
                m_cEmitter.CreatEmitter(SessionId, Target, m_iCurrAttackType, dir, currEmitterId, transform.position.x, transform.position.y, transform.position.y, Level, m_fDamage, m_fAddDamage, attackDis, m_bAttackCheck, this, null);
            }
            else
            {
                m_cEmitter.CreatEmitter(SessionId, Target, m_iCurrAttackType, dir, currEmitterId, transform.position.x, transform.position.y, transform.position.y, Level, m_fDamage, m_fAddDamage, attackDis, m_bAttackCheck, null, null);
            }
        }
    }

    /// <summary>
    /// Clears the queue and restores m_bContinue, then plays the current command's end effect, if
    /// any, and runs its end callback once.
    /// </summary>
    public void ActionEndHandler()
    {
        m_bContinue = true;
        m_bAttacking = false;
        m_lattackCommand.Clear();
        if (m_iCurrEffectId > 0)
        {
            m_mCurrEffect = GetEffectModel(m_iCurrEffectId);

            if (m_mCurrEffect != null)
            {
                //endEffect
                EffectControl cEffect = m_sSceneControl.GetEffect();

                if (cEffect != null)
                {
                    int dir = 1;
                    if (m_aActionControl.CurrDir().x < 0)
                        dir = -1;

                    // Draw depth follows the character's y plus m_iBufferDepth.
                    cEffect.SetDePth((int)transform.position.y + m_iBufferDepth);
                    float time = m_mCurrEffect.Time;
                    if (m_fCurrEffectTime > 0)
                    {
                        time = m_fCurrEffectTime;
                    }
                    // The effect plays one second longer than the tracked time, and PushCEffect
                    // stops it after time seconds. Example: time 2 plays for 3 seconds and is
                    // stopped after 2000 ms.
                    cEffect.PlayEffect(m_mCurrEffect.Name, time + 1, m_mCurrEffect.RenderMode, dir, transform.position.x, transform.position.y);
                    SetEffectPosition(cEffect, m_mCurrEffect, dir);
                    PushCEffect(cEffect, m_mCurrEffect, time, dir);

                }
            }
        }

        // The callback is cleared after use, so a later end without a new begin does not run it
        // again.
        if (m_dAttackEndHandler != null)
        {
            m_dAttackEndHandler();
            m_dAttackEndHandler = null;
        }

    }

    /// <summary>
    /// Returns the cached model when its Id matches; otherwise asks the scene control for the model
    /// of m_iCurrEffectId.
    /// </summary>
    private ModelEffect GetEffectModel(int effectId)
    {
        if (m_mCurrEffect != null && effectId == m_mCurrEffect.Id)
        {
            return m_mCurrEffect;
        }
        return m_sSceneControl.GetEffectModelById(m_iCurrEffectId);
    }

    /// <summary>
    /// Looks up the emitter's two bullet models and prepares each; either may be null, which the
    /// overload ignores.
    /// </summary>
    public void InitBullet(int emitterId)
    {
        if (emitterId > 0)
        {
            if (m_cEmitter == null)
            {
                m_cEmitter = new EmitterControl();
                m_cEmitter.Init();
            }
            ModelEmitter mEmitter = m_cEmitter.GetMEmitter(emitterId);
            if (mEmitter != null)
            {
                ModelBullet mBullet1 = m_cEmitter.GetMBullet1(mEmitter.Bullet_Id_1);
                InitBullet(mBullet1);
                mBullet1 = m_cEmitter.GetMBullet2(mEmitter.Bullet_Id_2);
                InitBullet(mBullet1);
            }

        }
    }

    public void InitBullet(ModelBullet model)
    {
        if (model != null && m_sSceneControl != null)
        {
            // An empty effect name is filled from the effect model, writing into the passed bullet
            // model before the scene control is asked for the bullet.
            if (model.Effect_Name == null || model.Effect_Name == string.Empty)
            {
                ModelEffect mEffect = m_sSceneControl.GetEffectModelById(model.Effect_Id);
                if (mEffect != null)
                {
                    model.Effect_Name = mEffect.Name;
                }
            }

            m_sSceneControl.GetCBullet(model.Effect_Name);
        }
    }

    //移动到指定点
    public void SetLocation(Vector3 vLocation)
    {
        // Snaps to the point when it is within three frames of travel at the current speed;
        // otherwise issues a run command. Example: speed 200 and deltaTime 0.02 give a threshold
        // of 12.
        float dis = AreaMath.getDis(vLocation, transform.position);
        if (dis < m_aActionControl.Speed * Time.deltaTime * 3)
        {
            m_aActionControl.SetLocation(vLocation);
        }
        else
        {
            m_pStopPoint.x = vLocation.x;
            m_pStopPoint.y = vLocation.y;
            // Runs at twice m_fSpeed. That field takes the action control's speed just before the
            // move is issued.
            m_fSpeed = m_aActionControl.Speed;
            m_aActionControl.AddMoveCommand("run", m_fSpeed * 2f, Vector3.zero, m_pStopPoint);
        }
    }

    /// <summary>
    /// Uses the same three-frame threshold as SetLocation.
    /// </summary>
    public bool IsOnceLocation(Vector3 vLocation)
    {
        float dis = AreaMath.getDis(vLocation, transform.position);
        if (dis < m_aActionControl.Speed * Time.deltaTime * 3)
        {
            return true;
        }
        return false;
    }

    //当前方向1右,-1左
    public int GetCurrDir()
    {
        // An x of zero counts as facing right.
        if (m_aActionControl.CurrDir().x < 0)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// Drops references and destroys the emitter; tracked effects are forgotten without being
    /// stopped.
    /// </summary>
    public void DestoryAll()
    {
        m_cBuffer = null;
        if (m_cEmitter != null)
        {
            m_cEmitter.DestoryAll();
            m_cEmitter = null;
        }
        m_mCurrEffect = null;
        for (int i = 0; i < m_lattackCommand.Count; i++) { m_lattackCommand[i] = null; }
        m_lattackCommand.Clear();
        for (int i = 0; i < m_cEffects.Length; i++) { m_cEffects[i] = null; }
        m_dAttackEndHandler = null;
    }



}
