/*
 * Keeps a character's skill slots as ModelSkill objects built from the skill config sheets and
 * casts them through AttackControl. SetSkillIds parses ids and LoadSkillConfig fills one slot per
 * id, registering its trigger event and bullet emitter. SetSkill, and for levels alone the
 * SkillDataUpdate callback, then match the client's usable skills against those loaded slots to
 * set levels, icons, validity and passives. SkillBegin checks action state, cooldown and validity,
 * may send a start message, casts, and stamps BeginTime; SkillBeginMsg replays a received cast
 * without those checks. AI helpers pick a castable slot by range, probability or widest reach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillControl : ControlActionBase
{
    
	public int Profession;              //职业
	//技能模型
	private int[] m_iSkillIds;
	/// <summary>
	/// Skill slots indexed by position, and any slot may be null. That index is what SkillBegin,
	/// SkillBeginMsg and the start message refer to.
	/// </summary>
	private ModelSkill[] m_lModelList;
    public string StandClip = "stand";

	private AttackControl m_CAttack;			//攻击
	/// <summary>
	/// Refetches AttackControl only when the cached field has been cleared, for example by
	/// DestoryAll.
	/// </summary>
	public AttackControl CAttack
	{
		get
		{
			if(m_CAttack == null)
			{
				m_CAttack = (AttackControl)GetComponent<AttackControl>( );
			}
			return m_CAttack;
		}
	}

	/// <summary>
	/// Holds AttackStartHandler only during message-sending casts and is null otherwise; it is
	/// passed to AttackControl.Attack as the start callback.
	/// </summary>
	private ModelAttackCommand.DHandler m_dAttackStartHandler;		//技能释放的时候判断的事件，由于战士走技能

	private ComAttackControl m_cComAttack;


	ComAttackControl CComAttack
	{
		get
		{
			if( m_cComAttack == null )
			{
				m_cComAttack = GetComponent<ComAttackControl>( );
			}

			return m_cComAttack;
		}
	}


    private MoveControl m_CMove;
	private BufferControl m_cBuffer;

	/// <summary>
	/// Id of the skill most recently cast through either SkillBegin overload; BrushAllCd leaves
	/// this one's cooldown running.
	/// </summary>
	public int m_iCurrId;

    /// <summary>
    /// Found or added on demand by AddEvent; SetSkill uses it to remove the events of skills that
    /// became invalid.
    /// </summary>
    private EventControl m_CEvent;

   
    private void Awake()
    {
        // Caches sibling components once; the CAttack and CComAttack properties refetch only if
        // these fields are cleared.
        m_CAttack = GetComponent<AttackControl>();
		m_cComAttack = GetComponent<ComAttackControl>();
		m_aActionControl = GetComponent<ActionControl>();

		// Reseeds Unity's global generator, which also drives the rolls in JudgeProbability and
		// any other Random users.
		UnityEngine.Random.seed = UnityEngine.Random.Range(1, 10000000);
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled component no longer receives skill
        // data updates.
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;		//注册技能被动发生变化
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
    }

    private void OnSkillDataUpdate(int nidx)
    {
        // Ignores the index argument and walks the whole usable list, updating only the level of
        // models already in a slot; validity, icons and passives are left to SetSkill.
        ArrayList list = Client.RoleSkills.GetUsableSkillsToGame();

        foreach (GameUseableSkill guSkill in list)
        {
            if (guSkill != null && guSkill.skill != null)
            {
                ModelSkill model = GetMSkill(guSkill.skill.GetID());

                //存在技能
                if (model != null)
                {
                    model.Level = (int)(guSkill.skill.skill_level);
                }
            }
        }
    }

	public void SetSkillIds( string ids )
	{
		// A null or empty string leaves the current ids and slots untouched.
		if( ids != null && ids != "" )
		{
			// StrInts does the parsing, and the slots are loaded right away.
			m_iSkillIds = StrInts( ids );
            LoadSkillConfig();
		}
	}

	//设置技能
	public void SetSkill(ArrayList skills)
	{
		
		// Every existing slot starts invalid; only skills in the new list with a level above zero
		// are turned back on below.
		if( m_lModelList != null )
		{
			foreach (var model in m_lModelList)
			{
				if (model != null)
				{
					model.Valid = false;
				}
			}
		}
		
		// With a null list the slots stay as they are, but all of them are now invalid.
		if (skills != null)
		{
            // Collects the new layout keyed by each skill's skillPos, so it has room for four
            // positions.
            ModelSkill[] modelTempList = new ModelSkill[4];

			foreach( GameUseableSkill guSkill in skills )
			{
                if (guSkill != null && guSkill.skill != null)
				{
                    // Only models already in a slot can match, so LoadSkillConfig must have loaded
                    // the id first; usable skills with no loaded model are dropped.
                    ModelSkill model = GetMSkill(guSkill.skill.GetID());
                    //存在技能
                    if (model != null)
                    {
                        model.Level = (int)(guSkill.skill.skill_level);
                        model.Skill_Icon = guSkill.skill.GetIcon();

                        //判断技能是否有效
                        if (model.Level > 0)
                            model.Valid = true;

                        //去除之前的事件
                        if (!model.Valid && m_CEvent != null)
                        {
                            m_CEvent.RemoveEvent(model.Event);
                        }

                        //技能的被动
                        model.MPassives = null;
                        foreach (RoleSkillData skill_passive in guSkill.skill_skillpassive)
                        {
                            ModelSkill passiveModel = LoadModelSkill(skill_passive.GetID());
                            if (passiveModel != null)
                            {
                                passiveModel.ParseGameUseableSkill(skill_passive);

                                if (model.MPassives == null)
                                {
                                    model.MPassives = new List<ModelSkill>();
                                }
                                model.MPassives.Add(passiveModel);
                            }
                        }
						
						modelTempList[guSkill.skill.skillPos] = model;
                    }
                }
			}
			
			// Copies the new layout over the slots. Slots past the fourth, and slots no matched
			// skill landed in, become null, and their models are no longer reachable through
			// GetMSkill.
			for (int i = 0; i < m_lModelList.Length; i++)
			{
				if (i<modelTempList.Length)
				{
					m_lModelList[i] = modelTempList[i];
				}
				else
				{
					m_lModelList[i] = null;
				}
			}
		}
	}

	//获得技能ids
	public int[] SkillIds
    {
        // Setting ids this way does not reload the slots; LoadSkillConfig has to run afterward.
        set { m_iSkillIds = value; }
		get { return m_iSkillIds; }
	}

	//装载配置技能
	public void LoadSkillConfig( )
	{
		// Nothing is loaded without ids or without the main skill sheet.
		if( m_iSkillIds == null || m_iSkillIds.Length <= 0  || CDataMgr.Skills == null )
		{
			return;
		}

		// The slot array is sized only on the first load; later loads reuse it, so its length
		// stays that of the first id list.
		if( m_lModelList == null )
		{
			m_lModelList = new ModelSkill[m_iSkillIds.Length];
		}
		
		for( int i = 0; i < m_iSkillIds.Length; i ++ )
		{
			int id = m_iSkillIds[i];

            // An id that fails to load leaves whatever the slot already held.
            ModelSkill model = LoadModelSkill(id);

			if( model != null )
			{
				m_lModelList[i] = model;

                // AddEvent skips event ids of zero or below.
                AddEvent(model.Event);

                // Lets the attack component set up the bullet for this skill's emitter.
                CAttack.InitBullet(model.Emitter_Id);//刷新飞行子弹
			}
		}
	}

	//添加事件
	public void AddEvent( int id )
	{
		if( id <= 0 )
		{
			return;
		}
		
		// Looks for an existing EventControl first and adds one to the object only when none
		// exists.
		if( m_CEvent == null )
		{
            m_CEvent = gameObject.GetComponent<EventControl>();

            if (m_CEvent == null)
            {
                m_CEvent = gameObject.AddComponent<EventControl>();
            }
		}
		
		if( m_CEvent != null )
		{
			m_CEvent.AddEvent(id);
		}
	}

    //装载模型技能
    private ModelSkill LoadModelSkill(int id)
    {
        // Ids of zero or below, and ids missing from the skill sheet, yield null.
        if (id > 0)
        {
            WDBSheetLine line = CDataMgr.Skills.GetData(id);

            if (line != null)
            {
                // Base fields come from the general skill sheet. Active and passive types then run
                // LoadConfig again with the row of the same id from their own sheet, and start at
                // level 1.
                ModelSkill model = new ModelSkill();

                //普通技能
                model.LoadConfig(CDataMgr.Skills, line);

                if (model.Skill_Type == (int)Skill_Type.Active)
                {
                    if (CDataMgr.SkillInitiatives != null)
                    {
                        WDBSheetLine lineInitiative = CDataMgr.SkillInitiatives.GetData(model.Id);

                        model.LoadConfig(CDataMgr.SkillInitiatives, lineInitiative);
                        model.Level = 1;
                    }
                }
                else if (model.Skill_Type == (int)Skill_Type.Passive)
                {
                    if (CDataMgr.SkillPassives != null)
                    {
                        WDBSheetLine linePassive = CDataMgr.SkillPassives.GetData(model.Id);

                        model.LoadConfig(CDataMgr.SkillPassives, linePassive);
                        model.Level = 1;
                    }
                }

                // A zero start time makes the elapsed time in the cooldown checks equal to the
                // current server time, so a freshly loaded skill is not held back by any earlier
                // cast.
                model.BeginTime = 0;
                
                return model;
            }
        }

        return null;
    }

    //获得技能模型
    public ModelSkill GetMSkill(int id)
    {
        // Linear search that returns the first slot with this id; an id of zero or below, an
        // unloaded list or no match gives null.
        if (m_lModelList != null && id > 0)
        {
            foreach (ModelSkill model in m_lModelList)
            {
                if (model != null && model.Id == id)
                {
                    return model;
                }
            }
        }

        return null;
    }

	//执行技能
	private void AttackStartHandler(float dis, string state, Vector3 vdir)
	{
		// Start callback of message-sending casts: projects a stop point dis units along the sign
		// of vdir.x. Example: x 10, dis 3 and vdir.x -0.5 give a stop x of 7, with y and z kept.
		// The current and projected positions are both reported.
		Vector3 pos = transform.position;

		int nvdir = 1;
		if( vdir.x < 0 )
		{
			nvdir = -1;
		}
		pos.x = pos.x + nvdir * dis;
		
		if( IsSendMsg )
		{
			CClientSendMessage.SendAttackStopPoint(m_lSessionId, state, transform.position, pos);
		}
	}

	//执行添加被动技能
	public void ProssPassives(List<ModelSkill> mPassives)
	{
		// Each passive can create up to three buffs from its Buffer and Param fields at the
		// passive's own level; an effect id of zero or below is skipped.
		if(mPassives!=null)
		{
			// BufferControl is fetched once; if the object has none, passives create nothing.
			if(m_cBuffer==null)
			{
				m_cBuffer=(BufferControl)GetComponent<BufferControl>();
			}
			
			foreach(ModelSkill passive in mPassives)
			{
                ModelBufferParams mb1=new ModelBufferParams();
                mb1.EffectId = passive.Buffer_1;
                mb1.Param1 = passive.Param_1_1;
                mb1.Param2 = passive.Param_1_2;
                mb1.Param3 = passive.Param_1_3;
				mb1.Level=passive.Level;

                ModelBufferParams mb2=new ModelBufferParams();
                mb2.EffectId = passive.Buffer_2;
                mb2.Param1 = passive.Param_2_1;
                mb2.Param2 = passive.Param_2_2;
                mb2.Param3 = passive.Param_2_3;
				mb2.Level = passive.Level;

                ModelBufferParams mb3 = new ModelBufferParams();
                mb3.EffectId = passive.Buffer_3;
                mb3.Param1 = passive.Param_3_1;
                mb3.Param2 = passive.Param_3_2;
                mb3.Param3 = passive.Param_3_3;
				mb3.Level = passive.Level;

                if (m_cBuffer != null)
                {
					if(mb1.EffectId>0)
					{
						m_cBuffer.CreateBuffer( mb1);
					}
					
					if(mb2.EffectId>0)
					{
						m_cBuffer.CreateBuffer( mb2 );
					}
					
					if(mb3.EffectId>0)
					{
						m_cBuffer.CreateBuffer( mb3 );
					}
                }
			}
		}
	}

	//释放技能
	public float SkillBegin(int index)
	{
		//判断是否在状态
		if (m_aActionControl.CurrStatus == EActionControl.EC_DIZZY ||
			m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING||
		    m_aActionControl.CurrStatus == EActionControl.EC_DEAD ||
		    m_aActionControl.CurrStatus == EActionControl.EC_STRUCK)
		{
			// A dizzy, attacking, dead or struck character cannot cast, so 0 is returned and
			// nothing changes.
			return 0;
		}
		// The attack component takes this component's session id if it has none yet.
		if( m_CAttack.SessionId <= 0 )
		{
			m_CAttack.SessionId = SessionId;
		}

        //技能类型
        if (index >= 0 && index < m_lModelList.Length)
        {
            ModelSkill model = m_lModelList[index];

			// Cd is in milliseconds and ReduceCd in seconds: with Cd 5000 and ReduceCd 1.5 the
			// skill can be cast once more than 3500 ms have passed since BeginTime, and only if it
			// is valid.
			if( model != null && (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)) && model.Valid )		//可释放的技能
			{
				// Direction sign comes from the current facing and goes into the start message.
				int nDir = 1;
				if( m_aActionControl.CurrDir().x < 0 )
				{
					nDir = -1;
				}

				if( IsSendMsg )
				{
					CClientSendMessage.SendSkillStart( m_lSessionId, index,transform.position,nDir);
					// Only message-sending casts get the start callback that reports the stop
					// point.
					m_dAttackStartHandler = new ModelAttackCommand.DHandler(AttackStartHandler);
				}
				else
				{
					m_dAttackStartHandler = null;
				}

               
				m_iCurrId = model.Id;

                //主动技能的buff

                ModelBufferParams mb1 = new ModelBufferParams();
                // Each of the three buff parameter sets copies an effect id and three params from
                // the model at the model's level; all three are handed to Attack.
                mb1.EffectId = model.Buffer_1;
                mb1.Param1 = model.Param_1_1;
                mb1.Param2 = model.Param_1_2;
                mb1.Param3 = model.Param_1_3;
				mb1.Level=model.Level;

                ModelBufferParams mb2 = new ModelBufferParams();
                mb2.EffectId = model.Buffer_2;
                mb2.Param1 = model.Param_2_1;
                mb2.Param2 = model.Param_2_2;
                mb2.Param3 = model.Param_2_3;
				mb2.Level=model.Level;

                ModelBufferParams mb3 = new ModelBufferParams();
                mb3.EffectId = model.Buffer_3;
                mb3.Param1 = model.Param_3_1;
                mb3.Param2 = model.Param_3_2;
                mb3.Param3 = model.Param_3_3;
				mb3.Level=model.Level;

                //被动技能的buff
                ProssPassives(model.MPassives);

				// Passive buffs have already been created at this point, before the attack starts.
				// Is_Move equal to 2 is the only value that sets the attack flag.
				bool isAttack = false;
				if( model.Is_Move == 2 )
				{
					isAttack = true;
				}

				m_CAttack.ClearAttack();

				bool isPause = false;
				// Is_Pause equal to 1 is the only value that turns the pause on, and Pause_Time
				// goes along with it.
				if( model.Is_Pause == 1 )
				{
					isPause = true;
				}

				// MoveControl is fetched lazily, and its Display runs before the attack if the
				// object has one.
				if( m_CMove == null )
				{
					m_CMove = (MoveControl)GetComponent<MoveControl>();
				}
				if( m_CMove != null )
				{
					m_CMove.Display();
				}

                //技能释放回调
				m_CAttack.Attack(
					                (int)EActionControl.EC_USE_SKILL_ATTACK, 
									true,
					                (int)EActionControl.EC_STRUCK, 
					                model.Action_Name,
									(Vector3)m_aActionControl.CurrDir( ),
					                0.0F, 
					                (int)model.EndEffect_Id, 
					                model.Emitter_Id,
					                model.Level, 
					                isAttack, 
					                mb1, 
					                mb2, 
					                mb3,
									isPause,
									model.Pause_Time,
                                    m_dAttackStartHandler,
                                    AttackEndHandler);
				
				// The cooldown clock starts after Attack returns. The return value is the same
				// threshold in seconds, e.g. Cd 5000 with ReduceCd 1.5 returns 3.5.
				model.BeginTime  = Client.GetServerTimeMills();
				return (model.Cd / 1000f) - model.ReduceCd;
			}
		}
		// An index out of range, or a slot that fails the checks, also returns 0.
		return 0;
	}

	//技能攻击的时候判断
	public void SkillBeginMsg(int index,Vector3 position,int dir )
	{
		// Replays a cast received by message. Only an attack already in progress blocks it;
		// cooldown and validity are not checked and BeginTime is not updated.
		if( m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING)
		{
			return;
		}
		
		if( m_CAttack.SessionId <= 0 )
		{
			m_CAttack.SessionId = SessionId;
		}

        if (m_lModelList != null && index >= 0 && index < m_lModelList.Length)
        {
            ModelSkill model = m_lModelList[index];

            if (model != null)
            {
                // Snaps to the sender's position when AttackControl's IsOnceLocation accepts it.
                if (m_CAttack.IsOnceLocation(position))
                {
                    m_aActionControl.SetLocation(position);
                }
                
                //绑定buff效果

                ModelBufferParams mb1 = new ModelBufferParams();
                mb1.EffectId = model.Buffer_1;
                mb1.Param1 = model.Param_1_1;
                mb1.Param2 = model.Param_1_2;
                mb1.Param3 = model.Param_1_3;
				mb1.Level=model.Level;

                ModelBufferParams mb2 = new ModelBufferParams();
                mb2.EffectId = model.Buffer_2;
                mb2.Param1 = model.Param_2_1;
                mb2.Param2 = model.Param_2_2;
                mb2.Param3 = model.Param_2_3;
				mb2.Level=model.Level;

                ModelBufferParams mb3 = new ModelBufferParams();
                mb3.EffectId = model.Buffer_3;
                mb3.Param1 = model.Param_3_1;
                mb3.Param2 = model.Param_3_2;
                mb3.Param3 = model.Param_3_3;
				mb3.Level=model.Level;

                ProssPassives(model.MPassives);

				bool isAttack = false;
				if( model.Is_Move == 2 )
				{
					isAttack = true;
				}

				m_CAttack.ClearAttack();

				// Uses the cached field rather than the lazy property, so this step is skipped
				// when Awake found no ComAttackControl.
				if( m_cComAttack != null ) 
				{
					m_cComAttack.ClearVectors( );
				}

				bool isPause = false;
				if( model.Is_Pause == 1 )
				{
					isPause = true;
				}

                // Facing comes from the message's dir: a negative value means left, anything else
                // means right.
                Vector3 v = (Vector3)m_aActionControl.RightDir;
				if( dir < 0 )
				{
					v = (Vector3)m_aActionControl.LeftDir;
				}

				// Pending action commands are dropped before the replayed attack is issued.
				m_aActionControl.ClearCommands( );
				// A struck character queues the skill through AddAttackCommand instead of
				// attacking now, with no MoveControl call and no callbacks.
				if(m_aActionControl.CurrStatus == EActionControl.EC_STRUCK )
				{
					m_CAttack.AddAttackCommand(
												(int)EActionControl.EC_USE_SKILL_ATTACK, 
												false,
								                (int)EActionControl.EC_STRUCK, 
								                model.Action_Name,
												v,
								                0.0F, 
								                (int)model.EndEffect_Id, 
								                model.Emitter_Id,
								                model.Level, 
								                isAttack, 
								                mb1, 
								                mb2, 
								                mb3,
												isPause,
												model.Pause_Time );
				}
				else
				{
					if( m_CMove == null )
					{
						m_CMove = (MoveControl)GetComponent<MoveControl>();
					}
					if( m_CMove != null )
					{
						m_CMove.Display();
					}
					// Replayed casts pass no start or end callbacks, so no stop messages go out
					// from here.
					m_CAttack.Attack(
						(int)EActionControl.EC_USE_SKILL_ATTACK,
						false,
						(int)EActionControl.EC_STRUCK,
						model.Action_Name,
						v,
						0.0F,
						(int)model.EndEffect_Id,
						model.Emitter_Id,
						model.Level,
						isAttack,
						mb1,
						mb2,
						mb3,
						isPause,
						model.Pause_Time,
						null,
						null);
				}
			}
        }
	}

    //获得技能列表
    public ModelSkill[] SkillList
    {
        // Returns the live slot array rather than a copy, so callers see SetSkill's changes; it is
        // null before the first load.
        get { return m_lModelList; }
    }

    //判断技能的合法性
    public bool SkillValid(int index)
    {
		//判断是否在状态
		if (m_aActionControl != null)
		{
			// Same refusal rules as SkillBegin, but with no side effects; when no ActionControl is
			// set, the state check is skipped.
			if (m_aActionControl.CurrStatus == EActionControl.EC_DIZZY ||
				m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING||
			    m_aActionControl.CurrStatus == EActionControl.EC_DEAD ||
			    m_aActionControl.CurrStatus == EActionControl.EC_STRUCK)
			{
				return false;
			}
		}

        if (m_lModelList != null && index >= 0 && index < m_lModelList.Length)
        {
            ModelSkill model = m_lModelList[index];

			// Same cooldown and validity test that SkillBegin uses.
			if (model != null && (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)) && model.Valid)		//可释放的技能
            {
                return true;
            }
        }

        return false;
    }
    
    //可点击释放技能
    public float SkillBegin(ModelSkill model, Vector3 targetPostion)
    {
		//判断是否在状态
		if (m_aActionControl.CurrStatus == EActionControl.EC_DIZZY ||
			m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING||
		    m_aActionControl.CurrStatus == EActionControl.EC_DEAD ||
		    m_aActionControl.CurrStatus == EActionControl.EC_STRUCK)
		{
			// Casts a given model toward a target point. The model need not sit in a slot, but the
			// start message carries its slot index from GetAttackIndexById, which is -1 if it is
			// absent.
			return 0;
		}
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = SessionId;
        }
		if (model != null && (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)) && model.Valid)		//可释放的技能
        {
            int targetDir = 1;

            // Faces the target by x alone; a target with equal x faces right.
            if (targetPostion.x < this.transform.position.x)
                targetDir = -1;

            m_aActionControl.SetDir(targetDir, 1.0f);


            if (IsSendMsg)
            {
                CClientSendMessage.SendSkillStart(SessionId, GetAttackIndexById(model.Id), transform.position, targetDir);
                m_dAttackStartHandler = new ModelAttackCommand.DHandler(AttackStartHandler);
            }
            else
            {
                m_dAttackStartHandler = null;
            }

            m_iCurrId = model.Id;

            ModelBufferParams mb1 = new ModelBufferParams();
            mb1.EffectId = model.Buffer_1;
            mb1.Param1 = model.Param_1_1;
            mb1.Param2 = model.Param_1_2;
            mb1.Param3 = model.Param_1_3;
			mb1.Level=model.Level;

            ModelBufferParams mb2 = new ModelBufferParams();
            mb2.EffectId = model.Buffer_2;
            mb2.Param1 = model.Param_2_1;
            mb2.Param2 = model.Param_2_2;
            mb2.Param3 = model.Param_2_3;
			mb2.Level=model.Level;

            ModelBufferParams mb3 = new ModelBufferParams();
            mb3.EffectId = model.Buffer_3;
            mb3.Param1 = model.Param_3_1;
            mb3.Param2 = model.Param_3_2;
            mb3.Param3 = model.Param_3_3;
			mb3.Level=model.Level;

            //被动技能的buff
            ProssPassives(model.MPassives);

            bool isAttack = false;
            if (model.Is_Move == 2)
            {
                isAttack = true;
            }

            m_CAttack.ClearAttack();

            bool isPause = false;
            if (model.Is_Pause == 1)
            {
                isPause = true;
            }
            
			if( m_CMove == null )
			{
				m_CMove = (MoveControl)GetComponent<MoveControl>();
			}
			if( m_CMove != null )
			{
				m_CMove.Display();
			}

            //技能释放回调
            m_CAttack.Attack(
                                (int)EActionControl.EC_USE_SKILL_ATTACK,
                                true,
                                (int)EActionControl.EC_STRUCK,
                                model.Action_Name,
                                (Vector3)m_aActionControl.CurrDir(),
                                0.0F,
                                model.EndEffect_Id,
                                model.Emitter_Id,
                                model.Level,
                                isAttack,
                                mb1,
                                mb2,
                                mb3,
                                isPause,
                                model.Pause_Time,
                                m_dAttackStartHandler,
                                AttackEndHandler);

            model.BeginTime = Client.GetServerTimeMills();

            // Returns the cooldown in seconds, like the index overload; a refused cast returns 0
            // below.
            return (model.Cd / 1000f) - model.ReduceCd;
        }
        return 0;
    }

	//攻击结束发送停止
	public void AttackEndHandler( )
	{
		// End callback of message-sending casts; it reports the final position and facing.
		if( IsSendMsg )
		{
			CClientSendMessage.SendWalkStop( SessionId,
				                                    transform.position,
				                                    (Vector3)m_aActionControl.CurrDir() );
		}
	}

    //获得合法的模型
    public ModelSkill GetValidModel(Vector3 target)
    {
		//判断是否在状态
		if (m_aActionControl.CurrStatus == EActionControl.EC_DIZZY ||
			m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING||
		    m_aActionControl.CurrStatus == EActionControl.EC_DEAD)
		{
			// Unlike SkillBegin, a struck character is not refused here.
			return null;
		}

        if (m_lModelList != null && m_lModelList.Length > 0)
        {
            // The target's side is judged by x alone: a target to the left uses -1 in the
            // rectangle test.
            int targetDir = 1;

            if (transform.position.x > target.x)
                targetDir = -1;

            foreach (ModelSkill model in m_lModelList)
            {
                //验证技能释放
				if (model != null && (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)) &&
                    m_sSceneControl.AreaMathControl.JudgeRectangle(model.Attack_Width, model.Attack_Height, targetDir, transform.position, target) &&
                    JudgeProbability(model) && model.Valid)
                {
                    // Returns the first slot, in order, that is off cooldown, reaches the target
                    // within its attack rectangle, wins its probability roll and is valid. The
                    // roll happens only for slots that pass the first two checks.
                    return model;
                }
            }
        }

        return null;
    }

	//重置其他技能的冷却
    public void BrushAllCd()
    {
        // Makes every other slot ready at once by zeroing its start time; slots with id m_iCurrId
        // keep their cooldown.
        if ( m_lModelList != null )
		{
			foreach( ModelSkill model in m_lModelList )
			{
				if (model != null && model.Id != m_iCurrId)
				{
					model.BeginTime = 0;
				}
			}
		}

    }

    #region 打怪物触发事件有关，
    /// <summary>
    /// 通过触发事件获取模型
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public ModelSkill GetMSkillByEvent(int eventId)
    {
        if (eventId > 0 && m_lModelList != null)
        {
            foreach (ModelSkill model in m_lModelList)
            {
				// First slot whose trigger event is open and equal to eventId and that is off
				// cooldown; validity is not checked.
				if (model != null && model.EventOpen && model.Event == eventId &&  
                    (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)))
                {
                    return model;
                }
            }
        }

        return null;
    }

    #endregion

    //概率算法
    public bool JudgeProbability(ModelSkill model)
    {
        if(model!=null)
        {
            // Integer Range excludes its upper bound, so the roll runs from 0 to 10000 and
            // Probability reads as parts in 10000. A value of 2500 succeeds on 2501 of 10001
            // outcomes, about 25%; 10000 or more always succeeds and a negative value never does.
            int ttt = UnityEngine.Random.Range(0, 10001);

			if( ttt <= model.Probability )
			{
                return true;
            }
        }

        return false;
    }

	//判断是否有事件
	public bool JudgeHaveEvent()
	{
		// True as soon as any slot has a positive event id.
		if( m_lModelList != null )
		{
			foreach (ModelSkill model in m_lModelList)
			{
				if (model != null && model.Event > 0)
				{
					return true;
				}
			}
		}

		return false;
	}

	//获得动作id通过技能ID
	public int GetAttackIndexById( int id )
	{
		if( id > 0 )
		{
			// Counts every slot, null ones included, so the result is the slot index used by
			// SkillBegin and the start message.
			int index = -1;
			foreach (ModelSkill model in m_lModelList)
			{
				++ index;
				if (model != null && model.Id == id)
				{
					return index;
				}
			}
		}
		
		// -1 for an id of zero or below, or when no slot matches.
		return -1;
	}

    //AI控制选择攻击距离最大的技能
    public ModelSkill GetAttackFarModel()
    {
		//判断是否在状态
		if (m_aActionControl.CurrStatus == EActionControl.EC_DIZZY ||
			m_aActionControl.CurrStatus == EActionControl.EC_ATTACK_ING||
		    m_aActionControl.CurrStatus == EActionControl.EC_DEAD)
		{
			return null;
		}
        if (m_lModelList != null && m_lModelList.Length > 0)
        {
            // A width must strictly beat the best so far, so ties keep the earlier slot and widths
            // of zero or below are never picked.
            float maxWidth = 0;
            ModelSkill modelMax = null;

            foreach (ModelSkill model in m_lModelList)
            {
				if (model != null && (Client.GetServerTimeMills()-model.BeginTime) > (model.Cd-(model.ReduceCd*1000)) &&
                    model.Attack_Width > maxWidth && model.Valid)
                {
                    modelMax = model;
                    maxWidth = model.Attack_Width;
                }
            }

            // Null when no slot is castable.
            return modelMax;
        }

        return null;
    }

    //删除所有
    public void DestoryAll()
    {
        // Drops ids, slots, cached components and the start callback. The event subscription stays
        // until OnDisable, and CAttack and CComAttack refetch their components if used again.
        if (m_iSkillIds != null)
            m_iSkillIds = null;

        if (m_lModelList != null)
        {
            // Slots are nulled before the array reference is dropped, so anyone still holding
            // SkillList sees empty slots.
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                m_lModelList[i] = null;
            }
            m_lModelList = null;
        }

        if (m_CAttack != null)
            m_CAttack = null;

        if (m_dAttackStartHandler != null)
            m_dAttackStartHandler = null;

        if (m_cComAttack != null)
            m_cComAttack = null;
    }
}
