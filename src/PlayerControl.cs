/*
 * Drives the local player from on-screen controls. Each frame, Update polls a movement joystick at
 * a fixed interval and passes direction changes to MoveControl. It repeats basic attacks while the
 * attack stick is held, and starts one of four skills through SkillControl when that skill's stick
 * is pressed or chosen by auto-fight. Update does nothing until SetProfession has bound the four
 * skill sticks and set m_bSetSkill, and DisplayOperate can clear that flag to freeze input while
 * hiding the controls. The Enable and CoolDown values on the sticks are shared state that InitCd,
 * BrushAllCdStick and the skill branches all overwrite.
 */
using System;
using UnityEngine;
using EasyMotion2D;

public class PlayerControl : MonoBehaviour
{
	Camera m_Camera;
	Camera2D m_Camera2D;
	ModelPlayer m_mModelPlayer;
	MoveControl m_MoveControl;
	ComAttackControl m_AttackControl;
	SkillControl m_cSkill;
	Joystick m_Joystick;
	Attackstick m_Attackstick;
	/// <summary>
	/// Skill sticks are not set in Init; SetProfession binds them, so they stay null until it runs.
	/// </summary>
	Attackstick m_Skill0stick;
	Attackstick m_Skill1stick;
	Attackstick m_Skill2stick;
	Attackstick m_Skill3stick;

	public int m_iPlayerConfigId = 1;
	bool m_bPreMove = false;
	Vector3 m_vCurrentDir = Vector3.zero;
	Vector2 m_vDir = Vector2.zero;
	Vector2 m_vPreDir = Vector2.zero;
	bool m_bIsStand = true;
	/// <summary>
	/// A new joystick direction is only resent when either normalized axis differs from the last
	/// sent one by more than this.
	/// </summary>
	private static float m_fDelta = 0.003f;
	/// <summary>
	/// Seconds of shared cooldown put on the other three skill sticks whenever one skill starts.
	/// </summary>
	public float PublicCoolDown = 0.5f;

	private bool IsPlayerControlEnable = true;
	public bool Working = true;
	public bool Waiting{
		set{m_bWaiting=value;}
		get{return m_bWaiting;}
	}
	public int Profession = -1;

	float m_CheckTime = 0f;
	/// <summary>
	/// Joystick polling interval in seconds, so movement is re-evaluated about 28 times a second
	/// regardless of frame rate.
	/// </summary>
	const float CHECK_TIME = 0.035f;

	public bool m_BeginRender = true;

	/// <summary>
	/// Gate for all input handling in Update; set by SetProfession and by DisplayOperate.
	/// </summary>
	public bool m_bSetSkill = false;
	/// <summary>
	/// Index of the skill started last; BrushAllCdStick leaves this one's cooldown untouched.
	/// </summary>
	public int m_iCurrSkill = 0;

	bool m_bWaiting = false;
	//-------------专门用到自动拼刺移动近位置的时候的检测时间，免得误判
	float m_AutoAttackTime = 0.2f;
	/// <summary>
	/// Starting m_AutoAttackTime at this value lets the first press of the attack stick fire at
	/// once.
	/// </summary>
	private const float KEY_DOWN_AUTO_TIME = 0.2f;
	#region Init
	void Awake()
	{
		Init();
	}

	/// <summary>
	/// Fills only fields that are still null, so calling it again keeps existing references.
	/// </summary>
	public void Init()
	{
		if (m_MoveControl == null) {
			m_MoveControl = GetComponent<MoveControl> ();
		}
		
		if (m_AttackControl == null) {
			m_AttackControl = GetComponent<ComAttackControl>();
		}

		if (m_cSkill == null) {
			m_cSkill = GetComponent<SkillControl>();
		}


		if (m_Joystick == null) {
			// GameObject.Find only returns active objects, so the joystick and attack stick must
			// be active when this first runs.
			m_Joystick = GameObject.Find("joystick").GetComponent<Joystick>();
		}

		if (m_Attackstick == null) {
			m_Attackstick = GameObject.Find("Attackstick").GetComponent<Attackstick>();
		}
	}



	void Start()
	{
		m_Camera = GameObject.Find("Camera2D").GetComponent<Camera>();
		m_Camera2D = GameObject.Find("Camera2D").GetComponent<Camera2D>();
	}

	void OnRenderObject()
	{
		// Runs once after the first render: the flag is cleared even when SceneControl.mSelf is
		// null.
		if(m_BeginRender)
		{
			SceneControl o = SceneControl.mSelf;
			if(o != null)
			{
				// Scene types 2, 1 and 0 each get their own end-of-setup call; any other value
				// gets none.
				if(o.SceneType == 2)
				{				
					o.InitPVPEnd();
				}
				else if(o.SceneType == 1)
				{
					o.InitPVEMoreEnd();
				}
				else if(o.SceneType == 0)
				{
					o.InitPVEOneEnd();
				}
			}
			m_BeginRender = false;
		}
	}
	#endregion

	/// <summary>
	/// While true, manual movement, attacks and stick presses are ignored; only autorAttackstick
	/// can start a skill.
	/// </summary>
	private bool IsAutoFighting = false;
	void Update()
	{
		if (!Working) {
			return;
		}
		
		bool bMove = false;
		
		if(!m_bSetSkill) 
		{
			return;
		}
		
		//-------Current Player------------
		m_vCurrentDir.x = 0;
		m_vCurrentDir.y = 0;
		
		
		m_CheckTime += Time.deltaTime;
		if (m_CheckTime >= CHECK_TIME) {
			m_CheckTime = 0f;

			if (m_Joystick.Force > 0f && !IsAutoFighting) {
				bMove = true;
				m_vDir.x = m_Joystick.Position.x;
				m_vDir.y = m_Joystick.Position.y;
				m_vDir.Normalize();
				// Sends a move when movement just started or the direction changed. For example,
				// from a sent (1,0) to a new (0.999,0.045), the y change of 0.045 exceeds 0.003,
				// so it is resent.
				if (!m_bPreMove || Mathf.Abs (m_vDir.x - m_vPreDir.x) > m_fDelta || Mathf.Abs (m_vDir.y - m_vPreDir.y) > m_fDelta) {
					PlayerMove (m_vDir, true);
				}
				
				if (m_MoveControl.ActionControl.CanMove ()) {
					m_vPreDir.x = m_vDir.x;
					m_vPreDir.y = m_vDir.y;
				} else {
					// Zeroing the stored direction when movement is blocked makes the next poll
					// differ by more than the threshold, so the move is sent again once it is
					// allowed.
					m_vPreDir = Vector3.zero;
				}
			}
			
			// StopMove is issued once, on the first poll without input after one with input.
			if (!bMove && !m_bIsStand) {
				m_MoveControl.StopMove ();	
			}
			
			m_bIsStand = !bMove;
			m_bPreMove = bMove;
			
			
		}

		//------拼刺的判断--------
		m_AutoAttackTime += Time.deltaTime;
		// While the stick is held, AttackBegin runs at most once per 0.2 seconds.
		if (m_Attackstick.press && m_AutoAttackTime >= KEY_DOWN_AUTO_TIME && !IsAutoFighting)
		{
			m_AttackControl.AttackBegin();
			
			m_AutoAttackTime = 0f;
		}
		// Validity is refreshed every frame, so a disable set below lasts only until the next
		// frame's refresh.
		m_Skill0stick.Enable = m_cSkill.SkillValid(0);
		m_Skill1stick.Enable = m_cSkill.SkillValid(1);
		m_Skill2stick.Enable = m_cSkill.SkillValid(2);
		m_Skill3stick.Enable = m_cSkill.SkillValid(3);
		
		// Because && binds before ||, a stick picked by auto-fight fires even while IsAutoFighting
		// is true, and the pick is then cleared.
		if(m_Skill0stick.down && !IsAutoFighting ||(autorAttackstick == m_Skill0stick && autorAttackstick!=null))
		{
			if(m_Skill0stick.gameObject.active)
			{
				autorAttackstick  =null;
				
				m_iCurrSkill = 0;
				// A positive cooldown from SkillBegin means the skill started. The other sticks
				// then get the shared cooldown and this stick is disabled for the rest of the
				// frame.
				m_Skill0stick.CoolDown = m_cSkill.SkillBegin(0);
				if(m_Skill0stick.CoolDown > 0)
				{
					m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill0stick.Enable = false;
					
				}
			}
		}


		if(m_Skill1stick.down && !IsAutoFighting ||(autorAttackstick == m_Skill1stick && autorAttackstick!=null))
		{
			if(m_Skill1stick.gameObject.active)
			{
				autorAttackstick =null;
				m_iCurrSkill = 1;
				m_Skill1stick.CoolDown = m_cSkill.SkillBegin(1);
				if(m_Skill1stick.CoolDown > 0)
				{
					m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill1stick.Enable = false;
				}
			}
		}
		
		if(m_Skill2stick.down && !IsAutoFighting ||(autorAttackstick == m_Skill2stick && autorAttackstick!=null))
		{
			if(m_Skill2stick.gameObject.active)
			{
				autorAttackstick  =null;
				m_iCurrSkill = 2;
				m_Skill2stick.CoolDown = m_cSkill.SkillBegin(2);
				if(m_Skill2stick.CoolDown > 0)
				{
					m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill2stick.Enable = false;
				}
			}
		}
		
		if(m_Skill3stick.down && !IsAutoFighting ||(m_Skill3stick == autorAttackstick && autorAttackstick!=null))
		{
			
			if(m_Skill3stick.gameObject.active)
			{
				autorAttackstick = null;
				m_iCurrSkill = 3;
				m_Skill3stick.CoolDown = m_cSkill.SkillBegin(3);
				if(m_Skill3stick.CoolDown > 0)
				{
					m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
					
					m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
					m_Skill3stick.Enable = false;
				}
			}
		}
		
		
	}
	//--------------初始化cd----------------
	public void InitCd()
	{
		if (m_cSkill != null && m_cSkill.SkillList != null) {
			if(m_cSkill.SkillValid(0) && m_Skill0stick!=null)
			{
				// Cd is divided by 1000, so a Cd of 1500 shows as 1.5.
				m_Skill0stick.CoolDown = (float)m_cSkill.SkillList[0].Cd/1000.0f;
			}
			
			if(m_cSkill.SkillValid(1))
			{
				m_Skill1stick.CoolDown = (float)m_cSkill.SkillList[1].Cd/1000.0f;
			}
			
			if(m_cSkill.SkillValid(2))
			{
				m_Skill2stick.CoolDown = (float)m_cSkill.SkillList[2].Cd/1000.0f;
			}
			
			if(m_cSkill.SkillValid(3))
			{
				m_Skill3stick.CoolDown = (float)m_cSkill.SkillList[3].Cd/1000.0f;
			}
		}
	}
	
	//-----刷新cd----------
	public void BrushAllCdStick()
	{
		if(m_Skill0stick != null && m_iCurrSkill != 0)
		{
			m_Skill0stick.CoolDown = 0f;
			m_Skill0stick.Enable = true;
		}
		
		if(m_Skill1stick != null && m_iCurrSkill != 1)
		{
			m_Skill1stick.CoolDown = 0f;
			m_Skill1stick.Enable = true;
		}
		
		if(m_Skill2stick != null && m_iCurrSkill != 2)
		{
			m_Skill2stick.CoolDown = 0f;
			m_Skill2stick.Enable = true;
		}
		
		if(m_Skill3stick != null && m_iCurrSkill != 3)
		{
			m_Skill3stick.CoolDown = 0f;
			m_Skill3stick.Enable = true;
		}
	}

	//为了手动切换职业做的修改
	public void SetProfession(int profession) 
	{
		// Skill index 0 binds to AttackSkill2 and index 2 to AttackSkill0; indices 1 and 3 match
		// their names.
		m_Skill0stick = FindStick("AttackSkill2", m_Skill0stick);
		if (m_cSkill.SkillList != null && m_cSkill.SkillList.Length>0 
			&& m_cSkill.SkillList[0] != null && m_cSkill.SkillList[0].Valid) 
		{
			// A stick is shown only when its list slot exists, is non-null and is Valid; otherwise
			// it is hidden and IsDisplay records that for DisplayOperate.
			m_Skill0stick.gameObject.SetActiveRecursively(true);
			m_Skill0stick.IsDisplay = true;
			m_Skill0stick.SetRoleSkillIcon(0, m_cSkill.SkillList[0].Skill_Icon);
		}
		else
		{
			m_Skill0stick.gameObject.SetActiveRecursively(false);
			m_Skill0stick.IsDisplay = false;
		}

		m_Skill1stick = FindStick("AttackSkill1", m_Skill1stick);
		if (m_cSkill.SkillList != null && m_cSkill.SkillList.Length  > 1
			&& m_cSkill.SkillList[1] != null && m_cSkill.SkillList[1].Valid) {
			m_Skill1stick.gameObject.SetActiveRecursively(true);
			m_Skill1stick.IsDisplay = true;
			m_Skill1stick.SetRoleSkillIcon(1, m_cSkill.SkillList[1].Skill_Icon);
		}
		else
		{
			m_Skill1stick.gameObject.SetActiveRecursively(false);
			m_Skill1stick.IsDisplay = false;
		}
		
		m_Skill2stick = FindStick("AttackSkill0", m_Skill2stick);
		if (m_cSkill.SkillList != null && m_cSkill.SkillList.Length > 2 
			&& m_cSkill.SkillList[2] != null && m_cSkill.SkillList[2].Valid) {
			m_Skill2stick.gameObject.SetActiveRecursively(true);
			m_Skill2stick.IsDisplay = true;
			m_Skill2stick.SetRoleSkillIcon(2, m_cSkill.SkillList[2].Skill_Icon);
		}
		else
		{
			m_Skill2stick.gameObject.SetActiveRecursively(false);
			m_Skill2stick.IsDisplay = false;
		}
		
		m_Skill3stick = FindStick("AttackSkill3", m_Skill3stick);
		if (m_cSkill.SkillList != null && m_cSkill.SkillList.Length > 3 
			&& m_cSkill.SkillList[3] != null &&  m_cSkill.SkillList[3].Valid) {
			m_Skill3stick.gameObject.SetActiveRecursively(true);
			m_Skill3stick.IsDisplay = true;
			m_Skill3stick.SetRoleSkillIcon(3, m_cSkill.SkillList[3].Skill_Icon);
		}
		else
		{
			m_Skill3stick.gameObject.SetActiveRecursively(false);
			m_Skill3stick.IsDisplay = false;
		}

		m_bSetSkill = true;
	}
	
	/// <summary>
	/// Keeps the current reference when no active object has that name, since a stick hidden
	/// earlier can no longer be found by GameObject.Find.
	/// </summary>
	private Attackstick FindStick(string name, Attackstick current)
	{
		GameObject go = GameObject.Find(name);
		return go != null ? go.GetComponent<Attackstick>() : current;
	}

	public bool DisplayOperate
	{
		set
		{
			// Hiding switches off all four skill sticks; showing restores only those whose
			// IsDisplay was set by SetProfession.
			if(!value)
			{
				if(m_Skill0stick != null)
				{
					m_Skill0stick.gameObject.SetActiveRecursively(value);
				}
				
				if(m_Skill1stick != null)
				{
					m_Skill1stick.gameObject.SetActiveRecursively(value);
				}
				
				if(m_Skill2stick != null)
				{
					m_Skill2stick.gameObject.SetActiveRecursively(value);
				}
				
				if(m_Skill3stick != null)
				{
					m_Skill3stick.gameObject.SetActiveRecursively(value);
				}
			}
			else
			{
				if(m_Skill0stick != null && m_Skill0stick.IsDisplay)
				{
					m_Skill0stick.gameObject.SetActiveRecursively(true);
				}
				
				if(m_Skill1stick != null && m_Skill1stick.IsDisplay)
				{
					m_Skill1stick.gameObject.SetActiveRecursively(true);
				}
				
				if(m_Skill2stick != null && m_Skill2stick.IsDisplay)
				{
					m_Skill2stick.gameObject.SetActiveRecursively(true);
				}
				
				if(m_Skill3stick != null && m_Skill3stick.IsDisplay)
				{
					m_Skill3stick.gameObject.SetActiveRecursively(true);
				}
			}
			
			m_Joystick.gameObject.SetActiveRecursively(value);
			m_Attackstick.gameObject.SetActiveRecursively(value);
			// Also turns Update's input handling off or on, together with the joystick and attack
			// stick.
			m_bSetSkill = value;
		}
		get
		{
			return m_bSetSkill;
		}
	}
	/// <summary>
	/// Starts movement along vDir by passing it to BeginMove with 0 and null for the other
	/// arguments.
	/// </summary>
	void PlayerMove( Vector3 vDir, bool bSendMsg)
	{		
		m_MoveControl.BeginMove (0, null,vDir,null);
	}
	
	/// <summary>
	/// Each stick gets its own DestoryAll call before its reference is dropped; the other
	/// references are only cleared.
	/// </summary>
	public void DestoryAll()
	{
		
		if (m_Camera != null) {
			m_Camera = null;
		}
		
		if (m_Camera2D != null) {
			m_Camera2D = null;
		}
		
		if (m_mModelPlayer != null) {
			m_mModelPlayer = null;
		}
		
		if (m_MoveControl != null) {
			m_MoveControl = null;
		}
		
		if (m_AttackControl != null) {
			m_AttackControl = null;
		}
		
		if (m_cSkill != null) {
			m_cSkill = null;
		}
		
		if (m_Joystick != null) {
			m_Joystick.DestoryAll();
			m_Joystick = null;
		}
		
		if (m_Attackstick != null) {
			m_Attackstick.DestoryAll();
			m_Attackstick = null;
		}
		
		if (m_Skill0stick != null) {
			m_Skill0stick.DestoryAll();
			m_Skill0stick = null;
		}
		
		if (m_Skill1stick != null) {
			m_Skill1stick.DestoryAll();
			m_Skill1stick = null;
		}
		
		if (m_Skill2stick != null) {
			m_Skill2stick.DestoryAll();
			m_Skill2stick = null;
		}
		
		if (m_Skill3stick != null) {
			m_Skill3stick.DestoryAll();
			m_Skill3stick = null;
		}
		
	}

	/// <summary>
	/// A skill stick chosen by auto-fight; Update starts that skill on its next frame and resets
	/// this to null.
	/// </summary>
	public Attackstick autorAttackstick = null;

	/// <summary>
	/// Only the flag changes here; the controls shown still follow IsPlayerControlEnable through
	/// ResetPlayerOperator.
	/// </summary>
	public void SetAutoFight(bool auto)
	{
		IsAutoFighting = auto;
		ResetPlayerOperator();
	}

	public void SwitchPlayerOperator(bool bOp)
	{
		IsPlayerControlEnable = bOp;
		ResetPlayerOperator();
	}

	private void ResetPlayerOperator()
	{
		DisplayOperate = IsPlayerControlEnable;
	}
	/// <summary>
	/// Finds the skill's index by reference in SkillList and returns the stick bound to it; an
	/// unmatched skill or an index above 3 gives null.
	/// </summary>
	public Attackstick GetAttackstick(ModelSkill ms)
	{
		int skillType = -1;
		// 找到被释放的技能是第几个
		for (int i = 0, j = m_cSkill.SkillList.Length; i < j; i++)
		{
			if (ms == m_cSkill.SkillList[i])
			{
				skillType = i;
				break;
			}
		}
		if (skillType == 0)
		{
			return m_Skill0stick;
		}
		if (skillType == 1)
		{
			return m_Skill1stick;
		}
		if (skillType == 2)
		{
			return m_Skill2stick;
		}
		if (skillType == 3)
		{
			return m_Skill3stick;
		}
		return null;
	}
}
