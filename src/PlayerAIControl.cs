/*
 * Drives a non-player unit through a loop of behaviours picked at random by weight. Each frame,
 * Update either keeps the current behaviour running or, once m_bProcessing is false and MainAi is
 * set, asks ProcessNextAI for a new one. The behaviours are walking to a point near the target,
 * standing for a random time, or approaching and attacking. LoadAIConfig loads them, and a
 * roulette over their Probability values picks one. Attacks try SkillControl first and fall back
 * to ComAttackControl, while MoveControl does the movement. m_iCurrState, m_iAttackState (0 just
 * chosen, 1 approaching, 2 attack started) and m_bProcessing are the shared state that each step
 * reads and writes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PlayerAIControl : ControlActionBase {
	/// <summary>
	/// ProcessNextAI copies ModelMonsterAI.Type into m_iCurrState, so these values must match the
	/// configured behaviour types.
	/// </summary>
	const int				AI_ATTACK=1;
	const int				AI_WALK_ROUND=2;
	const int				AI_STAND=3;

	public	int			m_iPlayerId=1;
	int[]				m_iAIids;
	List<ModelMonsterAI>					m_lModelAI;	
	/// <summary>
	/// Sum of all loaded Probability values, built by ProbabilityListSort and used as the top of
	/// the roulette roll in GetRandomAIState.
	/// </summary>
	float					m_iFenMu;
	/// <summary>
	/// Stand duration and its start time. Update ends standing once Client.GetServerTimeMills minus
	/// the start reaches this duration.
	/// </summary>
	float					m_fTime;
	long					m_fBeginTime;
	int						m_iCurrState;
	/// <summary>
	/// Cap on attacks within one attack behaviour, taken from the chosen ModelMonsterAI.
	/// m_iAttackCount rises with each started attack.
	/// </summary>
	int						m_iAttackMaxCount=1;
	int						m_iAttackCount;
	ModelGameObject			m_mAttackObject;
	int						m_iAttackState;
	bool					m_bProcessing;
	Point					m_pStopPoint;

	/// <summary>
	/// Start of the attack-check cooldown. CheckAttack fires only once m_fCheckAttackTime has
	/// passed since this time, and then restarts it.
	/// </summary>
	long					m_lBeginTime;
	float					m_fCheckAttackTime=5000f;
	float					m_fLife=0;

	MoveControl				m_CMove;
	ComAttackControl		m_CComAttack;
	SkillControl			m_CSkill;
	EasyMotion2D.Camera2D	m_Camera2D;

	bool					m_bMainAi=true;
	
	public PlayerAIControl(){
	}
	void Awake(){
		Start();
		m_CMove=GetComponent<MoveControl>();
		if(m_CMove==null){
			Debug.LogError("not movecontrol");
		}
		m_CComAttack=GetComponent<ComAttackControl>();
			
		m_CSkill=GetComponent<SkillControl>();
		m_Camera2D=SceneControl.mSelf.m_Camera2D;
	}
	#region  get
		public UnityEngine.Vector3 Direction{
			// Faces the target on x, turning right when the target is level or to the right. With
			// no target it keeps the current facing.
			get{
				if(m_mAttackObject!=null){
					if(m_mAttackObject.GObject.transform.position.x>=transform.position.x){
						return m_aActionControl.RightDir;
					}else{
						return m_aActionControl.LeftDir;
					}
				}else{
					return m_aActionControl.CurrDir();
				}
			}
		}
		int IntDir{					
			get{				
				int ir=1;
								 
				if(Direction.x<0)ir=-1;
									
				return ir;
		    }	
		}

		public bool MainAi{
			get{
				return m_bMainAi;
			}
			set{
				m_bMainAi=value;
			}
		}
	#endregion	

	#region Role attack
		Vector3					m_vOldAttackPos=Vector3.zero;
		// Update is called once per frame
		void Update () {
		if(!Working)return;
		// Being hit, hurt or dying interrupts the running behaviour, so a new one is picked once
		// the idle branch below runs.
		if(m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_BEHIT
			||m_aActionControl.CurrStatus==ActionControl.SType.HIT
			||m_aActionControl.CurrStatus==ActionControl.SType.STOP_HURT
			||m_aActionControl.CurrStatus==ActionControl.SType.DEATH){
			m_bProcessing=false;;
			}
		if(m_bProcessing){
			// The periodic attack check can cut walking or standing short. When it starts an
			// attack, the rest of the frame is skipped.
			if(CheckAttack()){
				Attack();
				if(m_iCurrState==AI_ATTACK&&m_iAttackState==2){
					return;
				}
			}
			switch(m_iCurrState){
				case AI_WALK_ROUND:
					if(!m_aActionControl.Moveing){
						m_bProcessing=false;
					}
					break;
				case AI_STAND:
					float st=Client.GetServerTimeMills()-m_fBeginTime;
					if(st>=m_fTime){
						m_bProcessing=false;
					}
					break;
				case AI_ATTACK:
					if(m_iAttackState==1){
						if(CheckAttack()){
							m_iAttackCount=0;
							Attack();
						}
						// On arriving at the attack point, an attack is forced with a fresh count.
						// If nothing could start, the behaviour ends so a new one is chosen.
						if(!m_aActionControl.Moveing&&m_iAttackState==1){
							m_iAttackCount=0;;
							Attack();
							if(m_iAttackState!=2){
								m_bProcessing=false;;
							}
						}
					}else if(m_aActionControl.CurrStatus==ActionControl.SType.SKILL&&m_aActionControl.BSkillMove){
						// During a moving skill, the move is reissued only when the target's x or
						// y changed since the last check, so BeginMove is not called every frame.
						if(m_vOldAttackPos.x!=m_mAttackObject.GObject.transform.position.x
							||m_vOldAttackPos.y!=m_mAttackObject.GObject.transform.position.y){
							m_vOldAttackPos.x=m_mAttackObject.GObject.transform.position.x;
							m_vOldAttackPos.y=m_mAttackObject.GObject.transform.position.y;
							Point p=new Point();
							p.x=m_vOldAttackPos.x;
							p.y=m_vOldAttackPos.y;
							m_CMove.BeginMove(0,p,Vector3.zero,null);
						}
					}else if((m_CSkill==null||m_CSkill.GetValidModel(m_mAttackObject.GObject.transform.position)==null)
						&&m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_ATTACK
						&&m_CComAttack.GetValidNextAttack()){
						if(m_iAttackCount<m_iAttackMaxCount){
							AttackCom();
						}
					}else if(m_aActionControl.CurrStatus==ActionControl.SType.STAND){
						m_bProcessing=false;
						if(m_iAttackCount<m_iAttackMaxCount&&CheckAttack()){
							Attack();
						}
					}
					break;
				default:
					break;
				}
		}
		if(MainAi&&!m_bProcessing){
			ProcessNextAI();	
			}
	}

	public ModelPlayer Data{		
			// Check_Time is multiplied by 1000 to become the cooldown compared against the
			// millisecond clock, so a value of 2 gives 2000. Until Data is set, the cooldown stays
			// at 5000.
			set{
				base.Data=value;
				if(value!=null){
					m_fCheckAttackTime=base.Data.Check_Time*1000;
				}
			}		
	}
	/// <summary>
	/// Returns true only when all of these hold: the cooldown has run out, the behaviour is
	/// standing, walking or approaching, the unit is not hurt, attacking or casting, and the target
	/// can be attacked. It then switches to attack state 2 with a fresh count and cooldown, and
	/// callers follow it with Attack.
	/// </summary>
	bool CheckAttack(){
		if(Client.GetServerTimeMills()-m_lBeginTime>=m_fCheckAttackTime){
			if(m_iCurrState==AI_STAND
				   ||m_iCurrState==AI_WALK_ROUND
				   ||m_iCurrState==AI_ATTACK&&m_iAttackState==1){
				if(m_aActionControl.CurrStatus!=ActionControl.SType.BEGIN_BEHIT
					   &&m_aActionControl.CurrStatus!=ActionControl.SType.HIT
					   &&m_aActionControl.CurrStatus!=ActionControl.SType.STOP_HURT
					   &&m_aActionControl.CurrStatus!=ActionControl.SType.BEGIN_ATTACK
					   &&m_aActionControl.CurrStatus!=ActionControl.SType.SKILL){                            
					if(JudgeIsCanAttack()){
						m_lBeginTime=Client.GetServerTimeMills();
						m_iCurrState=AI_ATTACK;
						m_iAttackState=2;
						m_iAttackCount=0;
						return true;
					}	
				}
			}
		}
		return false;		
	}

	/// <summary>
	/// The target must exist and be Valid, Visible and Display.
	/// </summary>
	public bool JudgeIsCanAttack(){
		if(m_mAttackObject!=null
			&&m_mAttackObject.Valid
			&&m_mAttackObject.Visible
			&&m_mAttackObject.Display){
			return true;
		}
		return false;
	}

	public void Init(int type,int id,int row,int column){
		// Only monsters are repositioned. NPCs and other types keep their position.
		switch(type){
		case EArmyType.MONSTER:
			RandomRightLeft();
			break;
		case EArmyType.NPC:
			break;
		}
	}

	/// <summary>
	/// Places the unit just outside the camera view. Random.Range(1,3) yields 1 or 2 to choose the
	/// left or right side. x lands 40 to 80 units past that screen edge, and y stays 50 units
	/// inside the vertical range. With the camera at x 0 and screenWidth 960, the left side gives x
	/// between -560 and -520.
	/// </summary>
	public void RandomRightLeft(){
		Vector3 vp=transform.position;
		vp.y=UnityEngine.Random.Range(m_CMove.ActionControl.m_Range.bottom+50,m_CMove.ActionControl.m_Range.top-50);

		
		int rr=UnityEngine.Random.Range(1,3);
		float l=m_Camera2D.transform.position.x-m_Camera2D.screenWidth/2f;
		float r=m_Camera2D.transform.position.x+m_Camera2D.screenWidth/2f;
		if(rr==1){
			vp.x=UnityEngine.Random.Range(l-80,l-40);
		}else{
			vp.x=UnityEngine.Random.Range(r+40,r+80);
		}			
		transform.localPosition=vp;
	}	

	public void SetAttackObject(){
		// Picks a random friend as the target by walking the dictionary values up to the chosen
		// index. With no friends, the current target is kept.
		if(m_sSceneControl.FriendGamObjs.Count>0){
			// Random.Range with ints excludes the upper bound, so with Count as the top every
			// friend can be chosen; with a single friend the index is always 0.
			int index=UnityEngine.Random.Range(0,m_sSceneControl.FriendGamObjs.Count);
			int i=0;
			foreach(ModelGameObject mg in m_sSceneControl.FriendGamObjs.Values){
				if(i == index)
				{
					m_mAttackObject=mg;
					return;
				}
				i++;
			}
			m_lBeginTime=Client.GetServerTimeMills();;
		}
	}
	#endregion

	#region AI
		/// <summary>
		/// Selection sort by ascending Probability. Each value is added to m_iFenMu once its
		/// position is fixed. For 60, 10, 30 the order becomes 10, 30, 60, and m_iFenMu grows by
		/// 100.
		/// </summary>
		void ProbabilityListSort(){
		    if(m_lModelAI!=null){
				int count;
				for(int i=0;i<m_lModelAI.Count;i++){
					count = i; 
					ModelMonsterAI temp = m_lModelAI[count];
					for (int j = i+1;j < m_lModelAI.Count;j++){
						if(temp.Probability > m_lModelAI[j].Probability){
							temp = m_lModelAI[j];
							count = j; 
						}
					}
					if(count != i){  
						m_lModelAI[count] = m_lModelAI[i];
						m_lModelAI[i] = temp;  
					}
		    	
					m_iFenMu+=m_lModelAI[i].Probability;
				}	
			}
		}

		/// <summary>
		/// Parses the id string and keeps only the ids found in CDataMgr.MonsterAIs. Nothing
		/// happens for a null or empty string, or when that table is null.
		/// </summary>
		public void LoadAIConfig(string ais){
			if(ais!=null&&ais!=string.Empty){
				m_iAIids=StrInts(ais);
				if(m_iAIids!=null&&m_iAIids.Length>0){
					if(CDataMgr.MonsterAIs==null){
						return;
					}
					if(m_lModelAI==null)
						m_lModelAI=new List<ModelMonsterAI>();
					foreach(int tmpid in m_iAIids){						    
						WDBSheetLine ms=CDataMgr.MonsterAIs.GetData(tmpid);
						if(ms!=null){
							ModelMonsterAI mai =new ModelMonsterAI();
							mai.LoadConfig(CDataMgr.MonsterAIs,ms);
							
							m_lModelAI.Add(mai);
						}
					}
					ProbabilityListSort();
				}
			}
		}

		/// <summary>
		/// Roulette pick: a float roll in 0..m_iFenMu is compared with running sums. With 10, 30,
		/// 60, a roll of 35 passes 10, stops at 40 and returns the second behaviour. Returns null
		/// when no behaviours are loaded.
		/// </summary>
		ModelMonsterAI GetRandomAIState(){
			if(m_lModelAI!=null){
				float randomR=UnityEngine.Random.Range(0,m_iFenMu);
				float temp=0;
				ModelMonsterAI ret=null;
				foreach(ModelMonsterAI ai in m_lModelAI){
					temp+=ai.Probability;
					if(randomR<=temp){
						ret=ai;
						break;
					}
				}
				return ret;
			}
			return null;
		}

		void ProcessNextAI(){
			// Does nothing without an action tree, or while the unit is dead, hurt, attacking or
			// casting.
			if (m_aActionControl.tree == null) {
				return;
			}

			if(m_aActionControl.CurrStatus==ActionControl.SType.DEATH
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_BEHIT
				||m_aActionControl.CurrStatus==ActionControl.SType.HIT
				||m_aActionControl.CurrStatus==ActionControl.SType.STOP_HURT
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_ATTACK
				||m_aActionControl.CurrStatus==ActionControl.SType.SKILL){
				return;
			}
			
			ModelMonsterAI	mai=GetRandomAIState();
			if(mai==null)return;
			m_iCurrState=mai.Type;
			m_iAttackState=0;
			switch(m_iCurrState){
			case AI_WALK_ROUND:
				WalkRound(mai.RoundRadius);
				break;
			case AI_STAND:
				Stand(mai.MinTime,mai.MaxTime);
				break;
			case AI_ATTACK:
				m_iAttackMaxCount=mai.AttackCount;
				AttackBegin();	
				break;
			default:
				break;
			}
		}
		//在移动和站立时检测攻击
		void Stand(float minTime,float maxTime){
			if(m_aActionControl.CurrStatus==ActionControl.SType.STOP_HURT
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_ATTACK
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_BEHIT
				||m_aActionControl.CurrStatus==ActionControl.SType.HIT){
				m_bProcessing=false;
				return;
			}

			m_fBeginTime=Client.GetServerTimeMills();
			// The stand length is a random value between the configured min and max, floored to a
			// whole number. For example, 1000 and 3000 might give 2417.
			m_fTime=Mathf.Floor(UnityEngine.Random.Range(minTime,maxTime));
			m_CMove.StopMove(Direction);
			m_bProcessing=true;
			
		}
		/// <summary>
		/// Returns the target position plus a random offset inside a circle of roundRadius, clamped
		/// to the movement range. Returns null when there is no target.
		/// </summary>
		Point GetRandomPoint(float roundRadius){
			if(m_mAttackObject==null){
				return null;
			}
				Vector2 vr=UnityEngine.Random.insideUnitCircle*roundRadius;
			if(vr.x==m_mAttackObject.GObject.transform.position.x
				||vr.y==m_mAttackObject.GObject.transform.position.y){
				GetRandomPoint(roundRadius);				
			}
			Point pp=new Point();
			pp.x=m_mAttackObject.GObject.transform.position.x+vr.x;
			pp.y=m_mAttackObject.GObject.transform.position.y+vr.y;			
			if(pp.x>m_aActionControl.m_Range.right){
				pp.x=m_aActionControl.m_Range.right;
			}
			if(pp.x<m_aActionControl.m_Range.left){
				pp.x=m_aActionControl.m_Range.left;
			}

			if(pp.y>m_aActionControl.m_Range.top){
				pp.y=m_aActionControl.m_Range.top;
			}
			if(pp.y<m_aActionControl.m_Range.bottom){
				pp.y=m_aActionControl.m_Range.bottom;
			}
			
			return pp;
		}
		//在移动和站立时检测攻击
		void WalkRound(float roundRadius){
			if(m_aActionControl.CurrStatus==ActionControl.SType.STOP_HURT
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_ATTACK
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_BEHIT
				||m_aActionControl.CurrStatus==ActionControl.SType.HIT){
				m_bProcessing=false;
				return;
			}
			m_pStopPoint=GetRandomPoint(roundRadius);	
			
			
			
			// Without a point, no move starts and m_bProcessing stays false, so the next idle
			// frame picks again.
			if(m_pStopPoint!=null){
			
				
				m_CMove.BeginMove(0,m_pStopPoint,Vector3.zero,null);
				
				m_bProcessing=true;
			}
		}
		private void AttackBegin(){		
			if(CheckAttack()){//检测下，以免在移动时发起攻击
				Attack();
			}
			// If no attack started, the unit walks to a spot within attack reach and enters state
			// 1. Without a reachable point, m_bProcessing stays false and a new behaviour follows.
			if(m_iAttackState!=2){
				Point p=GetAttackPoint();
				if(p!=null){			
					m_iCurrState=AI_ATTACK;
					m_CMove.BeginMove(0,p,Vector3.zero,null);
					m_iAttackState=1;
					m_bProcessing=true;
				}
			}
		}

		/// <summary>
		/// Uses the farthest skill's reach, or the farthest common attack's when no skill gives
		/// one; -99999 marks that none was found. The point lies X_Dis to X_Dis+Attack_Width from
		/// the target on this unit's side, with y up to half Attack_Height toward this unit. With
		/// the target at x 500, self at 300, X_Dis 100 and width 50, x lands between 350 and 400.
		/// </summary>
		Point GetAttackPoint(){
			if(m_mAttackObject==null){
				return null;
			}
			float x=-99999;
			float width=-99999;
			float y=-99999;
			if(m_CSkill!=null){
				ModelSkill msKill =  m_CSkill.GetAttackFarModel();
				if(msKill != null){
					x = msKill.X_Dis;
					width = msKill.Attack_Width;
					y = msKill.Attack_Height;
				}
			}			
			if(x==-99999){
				ModelAttack mat = m_CComAttack.GetAttackFarModel();
				if(mat != null){
					x = mat.X_Dis;
					width = mat.Attack_Width;
					y = mat.Attack_Height;
				}
			}
			if(x!=-99999&&width!=-99999&&y!=-99999){
				Point pp=new Point();
				float r=UnityEngine.Random.Range(x,x+width);
				pp.x=m_mAttackObject.GObject.transform.position.x;
				if(m_mAttackObject.GObject.transform.position.y>transform.position.y){
					pp.y=UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y-y/2,m_mAttackObject.GObject.transform.position.y);
				}else{
					pp.y=UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y,m_mAttackObject.GObject.transform.position.y+y/2);
				}
				if(m_mAttackObject.GObject.transform.position.x>=transform.position.x){
					pp.x-=r;
				}else{
					pp.x+=r;
				}
				return pp;
			}
			return null;
		}
		/// <summary>
		/// A common attack is tried only when no skill started. A missing or unattackable target
		/// ends the behaviour.
		/// </summary>
		private void Attack(){	
			if(m_aActionControl.CurrStatus==ActionControl.SType.STOP_HURT
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_ATTACK	
				||m_aActionControl.CurrStatus==ActionControl.SType.BEGIN_BEHIT
				||m_aActionControl.CurrStatus==ActionControl.SType.HIT){
				m_bProcessing=false;
				return;
			}
			if(m_mAttackObject!=null&&JudgeIsCanAttack()){
				if(!AttackSkill()){
					AttackCom();
				}
			}else{
				m_bProcessing=false;
			}		
		}
		//普通攻击
		bool AttackCom(){		
				
			if(m_CComAttack!=null){
				ModelAttack ma=m_CComAttack.GetValidModel(m_mAttackObject.GObject.transform.position);
				if(ma != null){
					if(m_CComAttack==null){
						m_CComAttack=GetComponent<ComAttackControl>();
					}
					bool r=m_CComAttack.AttackBegin(ma,m_mAttackObject.GObject.transform.position);
					if(r){
						m_iCurrState=AI_ATTACK;
						m_iAttackState=2;
						m_bProcessing=true;
						m_iAttackCount+=1;
						return true;
					}
				}
			}
			return false;
			
		}
		//技能攻击
		bool AttackSkill(){			
			if(m_CSkill==null){
				m_CSkill=GetComponent<SkillControl>();
			}
			if(m_CSkill!=null){
				ModelSkill model=m_CSkill.GetValidModel(m_mAttackObject.GObject.transform.position);
				if(model!=null){
					
					float r=m_CSkill.SkillBegin(model,m_mAttackObject.GObject.transform.position);
					if(r>0){
						m_iCurrState=AI_ATTACK;
						m_iAttackState=2;
						m_bProcessing=true;
						m_iAttackCount+=1;
						return true;
					}
				}
			}
			return false;
		}
	#endregion
		
	#region Unload
		/// <summary>
		/// Drops the loaded behaviours and all component and target references.
		/// </summary>
		public void DestoryAll(){
			if(m_lModelAI!=null){
				for (int i = 0; i < m_lModelAI.Count; i++)
				{
					m_lModelAI[i] = null;
				}
				m_lModelAI.Clear();
				m_lModelAI = null;
			}
			m_mAttackObject=null;
			m_CMove=null;
			m_CComAttack=null;
			m_CSkill=null;
			m_Camera2D=null;
		}
	#endregion
}

/// <summary>
/// Integer codes for automatic AI states, kept as plain constants rather than an enum.
/// </summary>
public class EAutoAIState{
	public const int E_INIT=0;
	public const int E_FIGHT=1;
	public const int E_COMMONATTACK=2;
	public const int E_ESCAPE=3;	
	public const int E_TRANSFORM=4;
	public const int E_WALK_RIGHT=5;
	public const int E_HEAL=6;
	public const int E_MONEY=7;
}
