/*
 * Drives a character's combo attacks from a list of attack models and keeps them in step with the
 * server. Attack ids are parsed from a ';'-separated string and loaded into the parallel
 * m_lModelList, and m_iAttackIndex walks that list as the combo advances. Local input goes through
 * AttackBegin, which plays the attack on AttackControl and, when IsSendMsg is set, reports the
 * start and the stop point. Remote messages arrive through AttackBeginMsg and AttackStopPointMsg.
 * Stop points are kept per animation-tree state in m_dVectors, and Update consumes one when that
 * state begins, turning it into a move on AttackControl.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

public class ComAttackControl : ControlActionBase
{
    /// <summary>
    /// Ids parsed by SetAttackIds; slot i of m_lModelList holds the model loaded for
    /// m_iAttackIds[i], or null if its row was not found.
    /// </summary>
    private int[] m_iAttackIds;
    private ModelAttack[] m_lModelList;

    /// <summary>
    /// Position of the next combo step in m_lModelList; reset to 0 outside Hegemony and by
    /// AttackEndHandler.
    /// </summary>
    private int m_iAttackIndex;
    private AttackControl m_CAttack;
    /// <summary>
    /// Callback handed to AttackControl.Attack; it is AttackStartHandler only while IsSendMsg is
    /// set, otherwise null.
    /// </summary>
    private ModelAttackCommand.DHandler m_dAttackStartHandler;
    private MoveControl m_CMove;
	
	public readonly string StandClip = "stand";
	public readonly string AttackClip = "attack";
	
	/// <summary>
	/// Server-sent stop points keyed by animation-tree state; each entry is removed once
	/// AttackPositionCheck uses it.
	/// </summary>
	private Dictionary<string, Vector3> m_dVectors = new Dictionary<string, Vector3>();
    /// <summary>
    /// Last animation-tree state that had a stop point; Update compares against it so each state
    /// change is handled once.
    /// </summary>
    private string m_sCurrState = string.Empty;

    void Awake()
    {
        m_iAttackIndex = 0;
        // Calls the base Start here so the animation, renderer and ActionControl are cached before
        // the lookups below and before any attack call.
        Start();
        m_CAttack = GetComponent<AttackControl>();
        m_CMove = GetComponent<MoveControl>();
        if (m_CMove == null)
        {
            Debug.LogError("move control is null");
        }
    }

    void Update()
    {
        if (m_aActionControl != null)
        {
            // Only reacts when the tree state changes. If the new state has no stored stop point,
            // the state is cleared, so a point stored for it later is still picked up on a
            // following frame.
            if (m_sCurrState != m_aActionControl.AnimationTreeState)
            {
                if (m_dVectors.ContainsKey(m_aActionControl.AnimationTreeState))
                {
                    m_sCurrState = m_aActionControl.AnimationTreeState;
                    AttackPositionCheck();
                }
                else
                {
                    m_sCurrState = string.Empty;
                }
            }
        }
    }
    
    private void AttackStartHandler(float dis,string state,Vector3 vdir)
    {
        // Builds the stop point by shifting the current x by dis toward vdir.x, e.g. x=100,
        // dis=50, vdir.x<0 gives 50, and sends it with the state name.
        Vector3 dPos = transform.position;

        int sign = 1;
        if (vdir.x < 0)
        {
            sign = -1;
        }

        dPos.x += sign*dis;

        if (IsSendMsg)
        {
            CClientSendMessage.SendAttackStopPoint(m_lSessionId, state, transform.position, dPos);
        }
    }

    public AttackControl CAttack
    {
        get
        {
            return m_CAttack;
        }
    }

    /// <summary>
    /// Starts the next combo step from local input; does nothing while attacking, hit, in the Bling
    /// or Dizziness states, or in Hegemony once every step has been used.
    /// </summary>
    public void AttackBegin()
    {
        if (m_aActionControl.CurrStatus == EActionPlayerState.Attacking
            || m_aActionControl.CurrStatus == EActionPlayerState.BeHit
            || m_aActionControl.CurrStatus == EActionPlayerState.Bling     
            || m_aActionControl.CurrStatus == EActionPlayerState.Dizziness
            || (m_aActionControl.CurrStatus == EActionPlayerState.Hegemony && m_iAttackIndex >= m_iAttackIds.Length))
        {
            return;
        }
        
        // Gives AttackControl this control's session id if it has none yet, so its messages carry
        // the same id.
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = SessionId;
        }

        if (m_iAttackIds != null && m_iAttackIds.Length > 0)
        {
            ModelAttack mAttack = null;
            
            // Outside Hegemony every press starts a new combo from step 0 and drops any attack
            // still held by AttackControl.
            if (m_aActionControl.CurrStatus != EActionPlayerState.Hegemony)
            {
                m_iAttackIndex = 0;
                m_CAttack.ClearAttack();
            }

            if (GetValidNextAttack())
            {
                mAttack = m_lModelList[m_iAttackIndex];

                if (mAttack != null)
                {
                    bool bStuPause = false;
                    
                    if (mAttack.Is_Pause == 1)
                    {
                        bStuPause = true;
                    }

                    float fMoveDis = 0f;

                    // If the character is moving toward the side it faces, the attack carries the
                    // model's Move_Dis. If it is moving the other way, the attack turns to the
                    // move direction with no move distance.
                    Vector2 dir = m_aActionControl.CurrDir();

                    if (m_CMove.Moveing)
                    {
                        if ((m_CMove.MoveDir.x <= 0f && m_aActionControl.CurrDir().x <= 0f)
                            || (m_CMove.MoveDir.x > 0f && m_aActionControl.CurrDir().x > 0f))
                        {
                            fMoveDis = mAttack.Move_Dis;
                        }
                        else
                        {
                            dir = m_CMove.MoveDir;
                        }
                    }

                    int sign = 1;
                    if (dir.x < 0)
                    {
                        sign = -1;
                    }

                    if (IsSendMsg)
                    {
                        // The server receives the step index, the start position, the facing sign
                        // and the move distance; AttackBeginMsg on other clients replays them.
                        CClientSendMessage.SendAttackStart(m_lSessionId, m_iAttackIndex, transform.position, sign, fMoveDis);

                        m_dAttackStartHandler = AttackStartHandler;
                    }
                    else
                    {
                        m_dAttackStartHandler = null;
                    }

                    // Display is called on MoveControl before every Attack call in this class.
                    m_CMove.Display();

                    // The first Attack argument is 2 for profession 2 and 1 for every other
                    // profession; nothing else differs between the two calls.
                    if (Data.Profession == 2)
                    {
                        m_CAttack.Attack(2, true, 4, AttackClip,
                                         (Vector3) dir, fMoveDis, -1,
                                         mAttack.Emitter_Id, m_CAttack.Level, false,
                                         null, null, null, bStuPause, mAttack.Pause_Time, m_dAttackStartHandler, AttackEndHandler);
                    }
                    else
                    {
                        m_CAttack.Attack(1, true, 4, AttackClip,
                                         (Vector3) dir, fMoveDis, -1, mAttack.Emitter_Id, m_CAttack.Level, false,
                                         null, null, null, bStuPause, mAttack.Pause_Time, m_dAttackStartHandler, AttackEndHandler);
                    }


                    // Advanced only after a step is played, so the next press (in Hegemony) checks
                    // the following model.
                    m_iAttackIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Passed to every local Attack call; reports a walk stop at the current position and facing,
    /// then restarts the combo at step 0.
    /// </summary>
    public void AttackEndHandler()
    {

        if (IsSendMsg)
        {
            CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir());
        }
        m_iAttackIndex = 0;
    }

    public int GetAttackCount()
    {
        if (m_iAttackIds != null)
        {
            return m_iAttackIds.Length;
        }
        return 0;
    }

    /// <summary>
    /// A step is allowed when the index is inside the list and it is either the first step or the
    /// previous model's State matches the current animation-tree state. Outside Hegemony it first
    /// resets to step 0, so only the first step is reachable there.
    /// </summary>
    public bool GetValidNextAttack()
    {
        if (m_aActionControl.CurrStatus != EActionPlayerState.Hegemony)
        {
            m_iAttackIndex = 0;
            m_CAttack.ClearAttack();
        }
        
        if (m_iAttackIndex < m_lModelList.Length)
        {
            if (m_iAttackIndex == 0 || m_lModelList[m_iAttackIndex - 1].State == m_aActionControl.AnimationTreeState)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Plays a given model aimed at a target position and returns whether an attack was started; it
    /// blocks on the same states as the parameterless AttackBegin.
    /// </summary>
    public bool AttackBegin(ModelAttack model, Vector3 targetPostion)
    {
        if (m_aActionControl.CurrStatus == EActionPlayerState.Attacking 
            || m_aActionControl.CurrStatus == EActionPlayerState.BeHit
            || m_aActionControl.CurrStatus == EActionPlayerState.Bling
            || m_aActionControl.CurrStatus == EActionPlayerState.Dizziness
            || (m_aActionControl.CurrStatus == EActionPlayerState.Hegemony && m_iAttackIndex >= m_iAttackIds.Length))
        {
            return false;
        }
        
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = SessionId;
        }

        if (model != null)
        {

            // Using the first model in the list counts as a new combo, so the attack held by
            // AttackControl is cleared.
            if (m_lModelList != null && m_lModelList.Length > 0)
            {
                if (m_lModelList[0] == model)
                {
                    m_CAttack.ClearAttack();
                }
            }

            float moveDis = 0;

            if (m_CMove.Moveing)
            {
                // Move distance is kept only when the x components of the move and facing
                // directions are exactly equal.
                if (m_CMove.MoveDir.x == m_aActionControl.CurrDir().x)
                {
                    moveDis = model.Move_Dis;
                }
            }

            // The sent index comes from the model's id; it is -1 if the id is not in the list.
            m_iAttackIndex = GetAttackIndexById(model.Id);


            float sign = 1;
            // Faces the target, e.g. own x=100, target x=40 gives sign -1; SetDir then turns the
            // character before the attack reads CurrDir.
            if (targetPostion.x < transform.position.x)
            {
                sign = -1;
            }

            if (IsSendMsg)
            {
                CClientSendMessage.SendAttackStart(m_lSessionId, m_iAttackIndex, transform.position, (int)sign, moveDis);

                m_dAttackStartHandler = AttackStartHandler;
            }
            else
            {
                m_dAttackStartHandler = null;
            }

            m_aActionControl.SetDir(sign, 1);

            bool bStuPause = false;
            if (model.Is_Pause == 1)
            {
                bStuPause = true;
            }

            m_CMove.Display();

            if (Data.Profession == 2)
            {
                m_CAttack.Attack(2, true, 4, AttackClip,
                                (Vector3)m_aActionControl.CurrDir(), 0, -1,
                                 model.Emitter_Id, m_CAttack.Level, false,
                                 null, null, null, bStuPause, model.Pause_Time, m_dAttackStartHandler, AttackEndHandler);
            }
            else
            {
                m_CAttack.Attack(1, true, 4, AttackClip,
                                (Vector3)m_aActionControl.CurrDir(), 0, -1,
                                 model.Emitter_Id, m_CAttack.Level, false,
                                 null, null, null, bStuPause, model.Pause_Time, m_dAttackStartHandler, AttackEndHandler);
            }
             

            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the index to the model's position by reference; if the model is not in the list the
    /// index ends at the list length.
    /// </summary>
    private void SetAttackIndex(ModelAttack mAttack)
    {
        if (mAttack != null && m_lModelList != null)
        {
            m_iAttackIndex = 0;
            foreach (ModelAttack model in m_lModelList)
            {
                if (model == mAttack)
                {
                    break;
                }
                m_iAttackIndex++;
            }
        }
    }

    /// <summary>
    /// Returns the current combo model if the target lies in its hit box and advances the index;
    /// otherwise null. The box starts X_Dis in front and spans Attack_Width, and it covers
    /// Attack_Height centred on the character. For example, x=0, X_Dis=20, Attack_Width=100 and
    /// target x=50 to the right gives 20&lt;50&lt;120, a hit.
    /// </summary>
    public ModelAttack GetValidModel(Vector3 target)
    {
        if (m_aActionControl.CurrStatus == EActionPlayerState.Attacking
            || m_aActionControl.CurrStatus == EActionPlayerState.BeHit
            || m_aActionControl.CurrStatus == EActionPlayerState.Bling)
        {
            return null;
        }

        if (m_lModelList != null && m_iAttackIndex < m_lModelList.Length)
        {
            // Outside Hegemony the check always uses the first model.
            if (m_iAttackIndex >= m_lModelList.Length || m_aActionControl.CurrStatus != EActionPlayerState.Hegemony)
            {
                m_iAttackIndex = 0;
            }

            int sign = 1;
            if (transform.position.x > target.x)
            {
                sign = -1;
            }

            ModelAttack model = m_lModelList[m_iAttackIndex];
            Vector3 position = transform.position;
            if (sign > 0 && target.x > (position.x + model.X_Dis)
                && target.x < (position.x + model.X_Dis) + model.Attack_Width
                || sign < 0 && target.x < (position.x - model.X_Dis)
                && target.x > (position.x - model.X_Dis) - model.Attack_Width)
            {
                if (target.y > position.y - model.Attack_Height / 2
                    && target.y < position.y + model.Attack_Height / 2)
                {
                    m_iAttackIndex += 1;
                    return model;
                }
                
            }
        }
        return null;
    }

    /// <summary>
    /// Picks the model with the largest X_Dis; on ties the first one wins, and null slots are
    /// skipped.
    /// </summary>
    public ModelAttack GetAttackFarModel()
    {
        if (m_aActionControl == null ||
            m_aActionControl.CurrStatus == EActionPlayerState.Attacking
            || m_aActionControl.CurrStatus == EActionPlayerState.BeHit
            || m_aActionControl.CurrStatus == EActionPlayerState.Bling)
        {
            return null;
        }

        if (m_lModelList != null && m_lModelList.Length > 0)
        {
            // Only wraps the index back to 0 so the next combo starts in range; the choice below
            // does not use it.
            if (m_iAttackIndex >= m_lModelList.Length)
            {
                m_iAttackIndex = 0;
            }

            float dif_x = -1;
            ModelAttack maxModel = null;

            foreach (ModelAttack model in m_lModelList)
            {
                if(model != null)
                {
                    if (model.X_Dis > dif_x)
                    {
                        dif_x = model.X_Dis;
                        maxModel = model;
                    }
                }
            }

            return maxModel;
        }
        return null;
    }

    public void SetAttackIds(string ids)
    {
        // Ignores null or empty input, leaving the current ids and models as they are.
        if (ids != null && ids != string.Empty)
        {
            m_iAttackIds =StrInts(ids);
            LoadAttackConfig();
        }
    }

    /// <summary>
    /// Returns the list position of the model with this id, counting null slots; gives -1 for ids
    /// of 0 or below or when no model matches.
    /// </summary>
    public int GetAttackIndexById(int id)
    {
        if (id > 0)
        {
            int index = -1;
            foreach (ModelAttack attack in m_lModelList)
            {
                index++;
                if (attack != null)
                {
                    if (attack.Id == id)
                    {
                        return index;
                    }
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Replays an attack start received from the server. It is ignored while being hit, and any
    /// index outside the loaded list is dropped.
    /// </summary>
    public void AttackBeginMsg(int index, Vector3 position, int dir,float moveDis)
    {
        if (m_aActionControl.CurrStatus == EActionPlayerState.BeHit)
        {
            return;
        }
        if (index >= 0 && m_lModelList != null && m_lModelList.Length > index)
        {
            // Step 0 starts a new combo: the held attack is cleared, the position may snap to the
            // sent one, and stop points left from the last combo are discarded.
            if (index == 0)
            {
                m_CAttack.ClearAttack();
                
                if (m_CAttack.IsOnceLocation(position))
                {
                    m_aActionControl.SetLocation(position);
                }
                
				ClearVectors();
            }

            ModelAttack model = m_lModelList[index];

            if (model != null)
            {
                bool bStuPause = false;
                if (model.Is_Pause == 1)
                {
                    bStuPause = true;
                }

                Vector3 dirVector = m_aActionControl.RightDir;

                if (dir < 0)
                {
                    dirVector = m_aActionControl.LeftDir;
                }

                
                // Pending commands are cleared before the replayed step is played or queued.
                m_aActionControl.ClearCommands();
                
                // While already busy the step is queued with AddAttackCommand so it follows the
                // current action; otherwise it is played at once with no start or end callbacks,
                // so a replay never sends messages.
                if (m_aActionControl.CurrStatus == EActionPlayerState.Attacking 
                    || m_aActionControl.CurrStatus == EActionPlayerState.Bling 
                    || m_aActionControl.CurrStatus == EActionPlayerState.Dizziness)
                {
                    
                    if (Data.Profession == 2)
                    {
                        m_CAttack.AddAttackCommand(2, false, 4, AttackClip,
                                                   dirVector, moveDis, -1,
                                                   model.Emitter_Id, m_CAttack.Level, false,
                                                   null, null, null, bStuPause, model.Pause_Time);
                    }
                    else
                    {
                        m_CAttack.AddAttackCommand(1, false, 4, AttackClip,
                                                   dirVector, moveDis, -1, model.Emitter_Id, m_CAttack.Level, false,
                                                   null, null, null, bStuPause, model.Pause_Time);
                    }
                }
                else
                {
                    m_CMove.Display();
                    if (Data.Profession == 2)
                    {
                        m_CAttack.Attack(2, false, 4, AttackClip,
                                         dirVector, moveDis, -1,
                                         model.Emitter_Id, m_CAttack.Level, false,
                                         null, null,null,bStuPause, model.Pause_Time, null, null);
                    }
                    else
                    {
                        m_CAttack.Attack(1, false, 4, AttackClip,
                                         dirVector, moveDis, -1, model.Emitter_Id, m_CAttack.Level, false,
                                         null, null, null, bStuPause, model.Pause_Time, null, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the stop point stored for the current state into a move. The speed covers the
    /// remaining distance, minus the state's attack distance, over the tree length. For example,
    /// 200 units away, attack distance 50 and length 0.5 give a speed of 300.
    /// </summary>
    private bool AttackPositionCheck()
    {
        //检测当前状态攻击推移
        float dis = m_aActionControl.GetAttackDis();

        Vector3 dir = m_aActionControl.CurrDir();

        if (m_sCurrState != null && m_sCurrState != string.Empty)
        {
            if (m_dVectors.ContainsKey(m_sCurrState))
            {
                Vector3 stopPos = m_dVectors[m_sCurrState];

                if (stopPos.x != transform.position.x || stopPos.x != transform.position.x)
                {
                    float toDis = AreaMath.getDis(transform.position, stopPos) - dis;
                    float speed = toDis/(m_aActionControl.tree.Length);

                    m_CAttack.AddStopPointMove(dir, speed, stopPos);

                    // Removing the entry makes each stop point drive a single move; returns true
                    // only when a move was added.
                    m_dVectors.Remove(m_sCurrState);

                    return true;
                }
            }
        }
        return false;
    }

    public void ClearVectors()
	{
		m_dVectors.Clear();
	}

    /// <summary>
    /// Stores the stop point sent for a state, replacing any earlier one; Update applies it when
    /// that state begins. Empty state names are not stored, but the position snap still runs.
    /// </summary>
    public void AttackStopPointMsg(string state, Vector3 position, Vector3 stopPoint)
    {
        if (m_CAttack.IsOnceLocation(position))
        {
            m_aActionControl.SetLocation(position);
        }
		
        if (state != null && state != string.Empty)
        {
            if (m_dVectors.ContainsKey(state))
            {
                m_dVectors[state] = stopPoint;
            }
            else
            {
                m_dVectors.Add(state, stopPoint);
            }
        }
    }

    public ModelAttack GetMAttackById(int id)
    {
        if (m_lModelList != null)
        {
            foreach (ModelAttack model in m_lModelList)
            {
                if (model.Id == id)
                {
                    return model;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Hides the base Data so the model also reaches AttackControl; fetches AttackControl first in
    /// case m_CAttack is still unset.
    /// </summary>
    public ModelPlayer Data
    {
        set
        {
            if (m_CAttack == null)
            {
                m_CAttack = GetComponent<AttackControl>();
            }
            m_CAttack.Data = value;
            ez = value;
        }
        get
        {
            return ez;
        }
    }

    /// <summary>
    /// Fills m_lModelList slot by slot from the Attacks table and prepares each model's emitter
    /// through InitBullet. The array is sized by the ids on first load only, and slots whose row is
    /// missing stay null.
    /// </summary>
    public void LoadAttackConfig()
    {
        if (m_iAttackIds != null && m_iAttackIds.Length > 0 && CDataMgr.Attacks != null)
        {
            if (m_lModelList == null)
            {
                m_lModelList = new ModelAttack[m_iAttackIds.Length];
            }

            for (int i = 0; i < m_iAttackIds.Length; i++)
            {
                int id = m_iAttackIds[i];
                WDBSheetLine line = CDataMgr.Attacks.GetData(id);

                if (line != null)
                {
                    ModelAttack model = new ModelAttack();
                    model.LoadConfig(CDataMgr.Attacks, line);
                    m_lModelList[i] = model;
                    CAttack.InitBullet(model.Emitter_Id);
                }
            }
        }
    }

    /// <summary>
    /// Drops ids, models, component references, the start callback and stored stop points;
    /// AttackBegin and the other members that use them need them set again.
    /// </summary>
    public void DestoryAll()
    {
        m_iAttackIds = null;

        if (m_lModelList != null)
        {
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                m_lModelList[i] = null;
            }
            m_lModelList = null;
        }

        m_CAttack = null;
        m_dAttackStartHandler = null;

        m_dVectors.Clear();
        m_CMove = null;
    }
	
	/// <summary>
	/// Returns the largest X_Dis among the models; 0 when the list is empty.
	/// </summary>
	public float GetModelRangeXMin()
	{
		float re = 0;
		
		for(int i = 0;i < m_lModelList.Length;i++)
		{
			if(i==0)
			{
				re = m_lModelList[i].X_Dis;
			}else
			{
				if(re < m_lModelList[i].X_Dis)
				{
					re = m_lModelList[i].X_Dis;
				}
			}
		}
		
		return re;
	}
	
	/// <summary>
	/// Returns the smallest X_Dis + Attack_Width among the models; 0 when the list is empty.
	/// </summary>
	public float GetModelRangeXMax()
	{
		float re = 0;
		
		for(int i = 0;i < m_lModelList.Length;i++)
		{
			if(i==0)
			{
				re = m_lModelList[i].X_Dis+m_lModelList[i].Attack_Width;
			}else
			{
				if(re > m_lModelList[i].X_Dis+m_lModelList[i].Attack_Width)
				{
					re = m_lModelList[i].X_Dis+m_lModelList[i].Attack_Width;
				}
			}
		}
		
		return re;
	}
	
	/// <summary>
	/// Returns the smallest Attack_Height among the models; 0 when the list is empty.
	/// </summary>
	public float GetModelRangeHight()
	{
		float re = 0;
		
		for(int i = 0;i < m_lModelList.Length;i++)
		{
			if(i==0)
			{
				re = m_lModelList[i].Attack_Height;
			}else
			{
				if(re > m_lModelList[i].Attack_Height)
				{
					re = m_lModelList[i].Attack_Height;
				}
			}
		}
		
		return re;
	}
}
