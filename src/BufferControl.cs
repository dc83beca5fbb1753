/*
 * Applies timed status effects to the game object this component sits on, and reverts them when
 * they run out. CreateBuffer resolves a ModelBufferParams into a ModelBuffer through SceneControl.
 * ProcessBuffer then runs one apply step per effect id: most steps change a stat on a sibling
 * control, stamp BeginTime and push the entry into m_mBuffers. Each frame, Update hands every
 * listed entry to ProcessBuffering, whose per-id step compares elapsed server time with the
 * entry's total time and, once it is past, undoes the change and drops the entry. LateUpdate keeps
 * the stun effect pinned to a sprite bind point, and every revert assumes its apply step ran first
 * with the same Param_1 and Level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class BufferControl : ControlActionBase {
	#region 控件引用
	/// <summary>
	/// Sibling controls whose stats and Working flags the effects change; Awake fills any that are
	/// still null from the same GameObject.
	/// </summary>
	public MoveControl m_cMove = null;
	public ComAttackControl m_cComAttack = null;
	public SkillControl m_cSkill = null;
	public UnderAttackControl m_cUnderAttack = null;
	public MonsterAIControl m_cAIControl = null;
	#endregion

	#region 相关字段
	/// <summary>
	/// Pooled effect obtained by ProcessSwoon; LateUpdate moves it while it reports Working, and
	/// the stun expiry step drops this reference.
	/// </summary>
	public EffectControl m_cSwoonEffect = null;			// 眩晕控制器
	private EasyMotion2D.SpriteTransform m_SwoonRoot = null;	// 眩晕效果绑定点
	/// <summary>
	/// Bind point name taken from the effect model; LateUpdate looks the sprite transform up by
	/// this name again every frame.
	/// </summary>
	private String m_sColligation;							// 绑定点
	/// <summary>
	/// Offsets copied from the effect model and added after the bind point position, both when the
	/// effect starts and when LateUpdate repositions it.
	/// </summary>
	private float m_fSwoonX_Dis = 0;						// 效果X偏移量
	private float m_fSwoonY_Dis = 0;						// 效果Y偏移量
	#endregion

	#region 缓存
	/// <summary>
	/// Entries whose revert step is still pending. Only PushBuffer adds to this list; the expiry
	/// steps, RemoveBuffer, case 13000 and DestoryAll remove from it.
	/// </summary>
	public List<ModelBuffer> m_mBuffers = new List<ModelBuffer>();	// 当前状态缓存库
	/// <summary>
	/// Cap enforced by PushBuffer after each add.
	/// </summary>
	public int m_iMaxCount = 20;									// 缓存库最大缓存数
	#endregion

	#region 初始化
	void Awake() {
		// Start runs before the lookups; references already assigned are kept, and only null ones
		// are filled from components on the same GameObject.
		Start();
		if (m_cMove == null) {
			m_cMove = GetComponent<MoveControl>();
		}
		if (m_cComAttack == null) {
			m_cComAttack = GetComponent<ComAttackControl>();
		}
		if (m_cSkill == null) {
			m_cSkill = GetComponent<SkillControl>();
		}
		if (m_cUnderAttack == null) {
			m_cUnderAttack = GetComponent<UnderAttackControl>();
		}
		if (m_sRender == null) {
			m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
		}
		if (m_cAIControl == null) {
			m_cAIControl = GetComponent<MonsterAIControl>();
		}
	}
	#endregion

	#region Unity 事件
	#region Update 更新缓存队列
	// Update 更新缓存队列
	void Update() {
		// Runs the per-id expiry check on the listed entries in list order.
		for (int i = 0; i < m_mBuffers.Count; i++) {
			ProcessBuffering(m_mBuffers[i]);
		}
	}
	#endregion

	#region LateUpdate
	// LateUpdate
	void LateUpdate() {
		// Runs only while a stun effect is held and still playing. The bind point is resolved
		// again each frame so the effect follows the animated sprite; when the bind point is not
		// found, the effect sits at the object position plus the offsets.
		if ((m_cSwoonEffect != null) && m_cSwoonEffect.Working) {
			m_SwoonRoot = SpriteRender.GetSpriteTransform(m_sColligation);
			Vector3 pos = transform.position;
			if (m_SwoonRoot != null) {
				pos.x += m_SwoonRoot.position.x;
				pos.y += m_SwoonRoot.position.y;
			}
			pos.x += m_fSwoonX_Dis;
			pos.y += m_fSwoonY_Dis;
			m_cSwoonEffect.transform.position = pos;
		}
	}
	#endregion
	#endregion

	#region 缓存队列接口函数
	#region 创建缓存数据
	// 创建缓存数据 
	public ModelBuffer CreateBuffer(ModelBufferParams buffer) {
		if ((buffer == null) || (buffer.EffectId <= 0)) {
			return null;
		}
		// Null params or a non-positive EffectId return null without touching any state;
		// GetMBuffer also returns null when SceneControl has no model for the id, and
		// ProcessBuffer then does nothing.
		ModelBuffer model = GetMBuffer(buffer);
		// 改变状态 
		ProcessBuffer(model);	
		return model;
	}
	#endregion

	#region 进入缓存队列
	// 进入缓存队列
	private void PushBuffer(ModelBuffer buffer) {
		// Entries with a non-positive Id are not listed, so they never get a revert step.
		if ((buffer != null) && (buffer.Id > 0)) {
			m_mBuffers.Add(buffer);
		}
		// With the default cap of 20, a list already holding 20 grows to 21, and RemoveAt(20)
		// drops the entry just added, leaving the older 20 in place.
		if (m_mBuffers.Count > m_iMaxCount) {
			m_mBuffers.RemoveAt(m_iMaxCount);
		}
	}
	#endregion

	#region 改变缓存状态
	// 改变缓存状态
	private void ProcessBuffer(ModelBuffer buffer) {
		if (buffer == null) { return; }

		// One entry can carry several effect ids; each is applied in array order against the same
		// buffer variable.
		int[] ids = buffer.GetEffectIds();
		if (ids == null) { return; }
		for (int i = 0; i < ids.Length; i++) {
			int id = ids[i];
			Start();
			switch (id) {
				// Knock-up: the three params go to UnderAttackFly and the entry is never listed.
				// Nulling buffer makes later ids in the same array reach their Process methods
				// with null, which those methods ignore.
				case 12000:
					if (m_cUnderAttack != null) {
						m_cUnderAttack.UnderAttackFly(buffer.Param_1, buffer.Param_2, buffer.Param_3);
						buffer = null;
					}
					break;
				// Push-back: the move runs only when IsCheck is set, and the entry is removed from
				// the list whether or not it ran.
				case 13000:
					if (m_cUnderAttack != null) {
						if (buffer.IsCheck) {
							m_cUnderAttack.UnderAttackMove(buffer.Param_1, buffer.Param_2, buffer.Param_3);
						}
						m_mBuffers.Remove(buffer);
						buffer = null;
					}
					break;
				// Stun and the handlers below apply at once, and ProcessBuffering holds their
				// matching expiry steps. Ids 1010, 2040, 2050, 15000, 12000 and 13000 have no
				// expiry step there because they are never kept.
				case 10000:
					ProcessSwoon(buffer);
					break;
				case 50:
					Process50(buffer);
					break;
				case 60:
					Process60(buffer);
					break;
				case 70:
					Process70(buffer);
					break;
				case 80:
					Process80(buffer);
					break;
				case 90:
					Process90(buffer);
					break;
				case 100:
					Process100(buffer);
					break;
				case 110:
					Process110(buffer);
					break;
				case 120:
					Process120(buffer);
					break;
				case 130:
					Process130(buffer);
					break;
				case 170:
					Process170(buffer);
					break;
				case 1010:
					Process1010(buffer);
					break;
				case 1050:
					Process1050(buffer);
					break;
				case 1060:
					Process1060(buffer);
					break;
				case 1070:
					Process1070(buffer);
					break;
				case 1080:
					Process1080(buffer);
					break;
				case 1090:
					Process1090(buffer);
					break;
				case 1100:
					Process1100(buffer);
					break;
				case 2030:
					Process2030(buffer);
					break;
				case 2040:
					Process2040(buffer);
					break;
				case 2050:
					Process2050(buffer);
					break;
				case 11000:
					Process11000(buffer);
					break;
				case 15000:
					Process15000(buffer);
					break;
				case 16000:
					Process16000(buffer);
					break;
				case 18000:
					Process18000(buffer);
					break;
				case 19000:
					Process19000(buffer);
					break;
			}
		}
	}
	#endregion

	#region 持续改变缓存状态
	// 持续改变缓存状态
	private void ProcessBuffering(ModelBuffer buffer) {
		if (buffer == null) { return; }
		int[] ids = buffer.GetEffectIds();
		if (ids == null) { return; }
		for (int i = 0; i < ids.Length; i++) {
			int id = ids[i];
			switch (id) {
				case 10000:
					// 计算眩晕时间
					if ((Client.GetServerTimeMills() - buffer.BeginTime) >= buffer.TotalTime()) {	// 眩晕结束（更改状态）
                        // Stun ends once elapsed server time reaches TotalTime() with no scaling,
                        // whereas the other expiry checks scale TotalTime() by 1000. Control is
                        // handed back only if the action status is not UnderAttack, but the entry
                        // and the effect reference are dropped either way.
                        if (m_cComAttack != null && m_cComAttack.ActionControl.CurrStatus != (int)ActionStatus.UnderAttack)
                        {
                            AllWorking(true);
                        }
						m_mBuffers.Remove(buffer);
						buffer = null;
						m_cSwoonEffect = null;
					}
					break;
				case 50:
					Processing50(buffer);
					break;
				case 60:
					Processing60(buffer);
					break;
				case 70:
					Processing70(buffer);
					break;
				case 80:
					Processing80(buffer);
					break;
				case 90:
					Processing90(buffer);
					break;
				case 100:
					Processing100(buffer);
					break;
				case 110:
					Processing110(buffer);
					break;
				case 120:
					Processing120(buffer);
					break;
				case 130:
					Processing130(buffer);
					break;
				case 170:
					Processing170(buffer);
					break;
				case 1050:
					Processing1050(buffer);
					break;
				case 1060:
					Processing1060(buffer);
					break;
				case 1070:
					Processing1070(buffer);
					break;
				case 1080:
					Processing1080(buffer);
					break;
				case 1090:
					Processing1090(buffer);
					break;
				case 1100:
					Processing1100(buffer);
					break;
				case 2030:
					Processing2030(buffer);
					break;
				case 11000:
					Processing11000(buffer);
					break;
				case 16000:
					Processing16000(buffer);
					break;
				case 18000:
					Processing18000(buffer);
					break;
				case 19000:
					Processing19000(buffer);
					break;
			}
		}	
	}
	#endregion
	#endregion

	#region 具体改变缓存逻辑

	#region id_10000 眩晕
	/// <summary>
	/// Requires the entry's own Id to be 10000 as well as the dispatched effect id. Param_1 above 0
	/// overrides Time, and Param_2 above 0 names the effect model to play. The object is frozen
	/// through AllWorking(false) and listed whether or not an effect played.
	/// </summary>
	private void ProcessSwoon(ModelBuffer model) {
		if (model != null && model.Id == 10000) {
			if (model.Param_1 > 0) {
				model.Time = model.Param_1;
			}
			if (model.Param_2 > 0) {	// 是否播放眩晕特效
				m_cSwoonEffect = m_sSceneControl.GetEffect();
				if (m_cSwoonEffect != null) {
					ModelEffect effect = m_sSceneControl.GetEffectModelById(model.Param_2);
					if (effect != null) {
						m_sColligation = effect.Colligation;
						m_SwoonRoot = SpriteRender.GetSpriteTransform(m_sColligation);
						// When the bind point has no sprite yet, the animation data is
						// recalculated and the lookup is repeated once before any positions are
						// read.
						if (m_SwoonRoot != null && m_SwoonRoot.sprite == null) {
                            EasyMotion2D.SpriteAnimation sa = GetComponent<EasyMotion2D.SpriteAnimation>();
							sa.CalculateData();
							m_SwoonRoot = SpriteRender.GetSpriteTransform(m_sColligation);
						}
						float x = transform.position.x;
						float y = transform.position.y;
						if (m_SwoonRoot != null) {
							x += m_SwoonRoot.position.x;
							y += m_SwoonRoot.position.y;
						}
						m_fSwoonX_Dis = effect.X_Dis;
						m_fSwoonY_Dis = effect.Y_Dis;
						// The duration passed is TotalTime() divided by 1000. The start position
						// is object position plus bind point plus offsets, the same sum LateUpdate
						// keeps applying.
						m_cSwoonEffect.PlayEffect(effect.Name, 
												  model.TotalTime() / 1000.0f, 
												  effect.RenderMode, 
												  1,
												  x + m_fSwoonX_Dis,
												  y + m_fSwoonY_Dis);
					}
				}
			}
			model.BeginTime = Client.GetServerTimeMills();
			AllWorking(false);
			PushBuffer(model);
		}
	}
	#endregion

	/// <summary>
	/// Passing false stops movement first. Either value then toggles the AI, move, attack and skill
	/// controls, plus any player, player AI or auto AI components on the object. The move, attack
	/// and skill references are written without a null check, so all three must be resolved before
	/// a stun applies or ends.
	/// </summary>
	private void AllWorking(bool working) {
		if (!working) {
			if (m_cMove != null) {
				m_cMove.ForceStopMove();
			}
		}
		if (m_cAIControl != null) {
			m_cAIControl.Working = working;
		}

		m_cMove.Working = working;
		m_cComAttack.Working = working;
		m_cSkill.Working = working;

		PlayerControl player = GetComponent<PlayerControl>();
		if (player != null) {
			player.Working = working;
		}
		PlayerAIControl ai = GetComponent<PlayerAIControl>();
		if (ai != null) {
			ai.Working = working;
		}
		PlayerAutoAIControl autoai = GetComponent<PlayerAutoAIControl>();
		if (autoai != null) {
			autoai.Working = working;
		}
	}


	#region id_50 攻击增加
	/// <summary>
	/// Adds Param_1 times Level to the bonus, and Processing50 subtracts the same product: with
	/// Param_1 30 and Level 3, the bonus goes up by 90 and later down by 90. A zero Param_1 applies
	/// nothing and lists nothing.
	/// </summary>
	private void Process50(ModelBuffer model) {
		if (model != null && m_cComAttack != null && model.Param_1 != 0) {
			m_cComAttack.Data.AddedPhysics_Attack = m_cComAttack.Data.AddedPhysics_Attack + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing50(ModelBuffer model) {
		// Expires once elapsed server time exceeds TotalTime() times 1000. The revert reads
		// Param_1 and Level again, so changing either while the entry is listed would leave a
		// remainder on the bonus.
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cComAttack != null) {
				m_cComAttack.Data.AddedPhysics_Attack = m_cComAttack.Data.AddedPhysics_Attack - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_60 防御增加
	/// <summary>
	/// Same add-then-subtract pattern as id 50, applied to physical defence on the under-attack
	/// control.
	/// </summary>
	private void Process60(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			m_cUnderAttack.Data.AddedPhysics_Defence = m_cUnderAttack.Data.AddedPhysics_Defence + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing60(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedPhysics_Defence = m_cUnderAttack.Data.AddedPhysics_Defence - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_70 魔攻增加
	/// <summary>
	/// Same pattern for magic attack on the attack control.
	/// </summary>
	private void Process70(ModelBuffer model) {
		if (model != null && m_cComAttack != null && model.Param_1 != 0) {
			m_cComAttack.Data.AddedMagic_Attack = m_cComAttack.Data.AddedMagic_Attack + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing70(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cComAttack != null) {
				m_cComAttack.Data.AddedMagic_Attack = m_cComAttack.Data.AddedMagic_Attack - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_80 魔防增加
	/// <summary>
	/// Same pattern for magic defence on the under-attack control.
	/// </summary>
	private void Process80(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			m_cUnderAttack.Data.AddedMagic_Defence = m_cUnderAttack.Data.AddedMagic_Defence + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing80(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedMagic_Defence = m_cUnderAttack.Data.AddedMagic_Defence - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region 技能威力增加
	/// <summary>
	/// Same pattern for skill attack on the skill control, skipped when that control is null.
	/// </summary>
	private void Process90(ModelBuffer model) {
		if (model != null && m_cSkill != null && model.Param_1 != 0) {
			m_cSkill.Data.AddedStunt_Attack = m_cSkill.Data.AddedStunt_Attack + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing90(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cSkill != null) {
				m_cSkill.Data.AddedStunt_Attack = m_cSkill.Data.AddedStunt_Attack - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_100 技能防御力增加
	/// <summary>
	/// Resolves the under-attack control lazily if Awake left it unset. The 110, 120 and 130
	/// handlers do the same, while the other stat handlers skip the effect when it is null.
	/// </summary>
	private void Process100(ModelBuffer model) {
		if (model != null) {
			if (m_cUnderAttack == null) {
				m_cUnderAttack = GetComponent<UnderAttackControl>();
			}
			if (m_cUnderAttack != null && model.Param_1 != 0) {
				m_cUnderAttack.Data.AddedStunt_Defence = m_cUnderAttack.Data.AddedStunt_Defence + model.Param_1 * model.Level;
				model.BeginTime = Client.GetServerTimeMills();
				PushBuffer(model);
			}
		}
	}
	private void Processing100(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedStunt_Defence = m_cUnderAttack.Data.AddedStunt_Defence - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_110 命中增加
	private void Process110(ModelBuffer model) {
		if (model != null) {
			if (m_cUnderAttack == null) {
				m_cUnderAttack = GetComponent<UnderAttackControl>();
			}
			if (m_cUnderAttack != null && model.Param_1 != 0) {
				m_cUnderAttack.Data.AddedHit = m_cUnderAttack.Data.AddedHit + model.Param_1 * model.Level;
				model.BeginTime = Client.GetServerTimeMills();
				PushBuffer(model);
			}
		}
	}
	private void Processing110(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedHit = m_cUnderAttack.Data.AddedHit - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_120 闪避增加
	private void Process120(ModelBuffer model) {
		if (model != null) {
			if (m_cUnderAttack == null) {
				m_cUnderAttack = GetComponent<UnderAttackControl>();
			}
			if (m_cUnderAttack != null && model.Param_1 != 0) {
				m_cUnderAttack.Data.AddedDuck = m_cUnderAttack.Data.AddedDuck + model.Param_1 * model.Level;
				model.BeginTime = Client.GetServerTimeMills();
				PushBuffer(model);
			}
		}
	}
	private void Processing120(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedDuck = m_cUnderAttack.Data.AddedDuck - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_130 暴击增加
	private void Process130(ModelBuffer model) {
		if (model != null) {
			if (m_cUnderAttack == null) {
				m_cUnderAttack = GetComponent<UnderAttackControl>();
			}
			if (m_cUnderAttack != null && model.Param_1 != 0) {
				m_cUnderAttack.Data.AddedCrt = m_cUnderAttack.Data.AddedCrt + model.Param_1 * model.Level;
				model.BeginTime = Client.GetServerTimeMills();
				PushBuffer(model);
			}
		}
	}
	private void Processing130(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedCrt = m_cUnderAttack.Data.AddedCrt - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_170 特殊伤害增加
	/// <summary>
	/// Same add-then-subtract pattern for the added damage value.
	/// </summary>
	private void Process170(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			m_cUnderAttack.Data.AddedDamage = m_cUnderAttack.Data.AddedDamage + model.Param_1 * model.Level;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing170(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.Data.AddedDamage = m_cUnderAttack.Data.AddedDamage - model.Param_1 * model.Level;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1010 瞬间加血
	/// <summary>
	/// Heals by Param_1 ten-thousandths of Data.Life, clamped so life ends between 1 and Data.Life.
	/// With Data.Life 1000, Param_1 2500 and life 900, the raw 250 is cut to 100. With Param_1
	/// -5000 at life 300, the raw -500 becomes -299, leaving 1. Nothing is listed.
	/// </summary>
	private void Process1010(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			// 计算回血值
			int addLife = (int)(m_cUnderAttack.Data.Life * ((float)model.Param_1 / 10000.0f));
			int tmpSumHP = m_cUnderAttack.Life + addLife;
			if (tmpSumHP < 1) {
				addLife = 1 - m_cUnderAttack.Life;
			} else if (tmpSumHP > m_cUnderAttack.Data.Life) {
				addLife = m_cUnderAttack.Data.Life - m_cUnderAttack.Life;
			}
			m_cUnderAttack.AddLife(addLife, 0);	// 改变生命
		}
	}
	#endregion

	#region id_1050 攻击力系数
	/// <summary>
	/// A non-negative Param_2 replaces Level before use. The multiplier then grows by Param_1 times
	/// Level over 10000, so 500 and 2 add 0.1. The expiry step subtracts the same amount using the
	/// overwritten Level.
	/// </summary>
	private void Process1050(ModelBuffer model) {
		if (model != null && m_cComAttack != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cComAttack.CAttack.m_fPhysicsPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1050(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cComAttack != null) {
				m_cComAttack.CAttack.m_fPhysicsPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1060 攻击力防御系数
	/// <summary>
	/// Same Param_2-overrides-Level rule as 1050, applied to the physical multiplier on the
	/// under-attack control.
	/// </summary>
	private void Process1060(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cUnderAttack.m_fPhysicsPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1060(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.m_fPhysicsPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1070 魔法攻击力系数
	/// <summary>
	/// Same rule, applied to the magic multiplier of the attack control.
	/// </summary>
	private void Process1070(ModelBuffer model) {
		if (model != null && m_cComAttack != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cComAttack.CAttack.m_fMagicPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1070(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cComAttack != null) {
				m_cComAttack.CAttack.m_fMagicPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1080 魔法攻击力防御系数
	private void Process1080(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cUnderAttack.m_fMagicPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1080(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.m_fMagicPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1090 技能伤害系数
	/// <summary>
	/// Same rule, applied to the skill multiplier held by the skill control's attack data.
	/// </summary>
	private void Process1090(ModelBuffer model) {
		if (model != null && m_cSkill != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cSkill.CAttack.m_fStuntPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1090(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cSkill != null) {
				m_cSkill.CAttack.m_fStuntPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_1100 技能防御系数
	private void Process1100(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null && model.Param_1 != 0) {
			if (model.Param_2 >= 0) {
				model.Level = model.Param_2;
			}
			m_cUnderAttack.m_fStuntPer += (float)(model.Param_1 * model.Level / 10000.0f);
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing1100(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.m_fStuntPer -= (float)(model.Param_1 * model.Level / 10000.0f);
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region 减技能CD
	/// <summary>
	/// Affects only the skill in m_iCurrId, and only once, since bUsed is set on first use. The
	/// expiry step just delists the entry and leaves ReduceCd and bUsed as they are.
	/// </summary>
	private void Process2030(ModelBuffer model) {
		if (model != null && m_cSkill != null && model.Param_1 != 0) {
			if (m_cSkill.m_iCurrId > 0) {
				ModelSkill ms = m_cSkill.GetMSkill(m_cSkill.m_iCurrId);
				if (ms != null && !ms.bUsed) {
					ms.bUsed = true;
					ms.ReduceCd += model.Param_1 * model.Level;
					model.BeginTime = Client.GetServerTimeMills();
					PushBuffer(model);
				}
			}
		}
	}
	private void Processing2030(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			RemoveBuffer(model);
		}
	}
	#endregion

	#region 所有CD归零
	/// <summary>
	/// Resets cooldowns at once on the skill control and, when present, the player's stick
	/// cooldowns; nothing is listed.
	/// </summary>
	private void Process2040(ModelBuffer model) {
		if (model != null) {
			if (m_cSkill != null) {
				m_cSkill.BrushAllCd();
			}
			PlayerControl player = GetComponent<PlayerControl>();
			if (player != null) {
				player.BrushAllCdStick();
			}
		}
	}
	#endregion

	#region 增加buff时间
	/// <summary>
	/// Adds Param_1 times Level to the AddTime of the first listed entry whose Id equals Param_2.
	/// Nothing happens when no such entry is listed, and this entry itself is never listed.
	/// </summary>
	private void Process2050(ModelBuffer model) {
		if (model != null && model.Param_1 != 0) {
			ModelBuffer mb = GetMBuffering(model.Param_2);
			if (mb != null) {
				mb.AddTime += model.Param_1 * model.Level;
			}
		}
	}
	#endregion

	#region id_11000 移动速度加成开始
	/// <summary>
	/// Param_1 is passed to AddSpeedPercent as ten-thousandths, so 2000 gives 0.2. An earlier
	/// listed entry with the same PubEffect_Id is dropped through RemoveBuffer without its expiry
	/// step running, so only the new entry's expiry calls ResumeSpeed.
	/// </summary>
	private void Process11000(ModelBuffer model) {
		if (model != null && m_cMove != null && model.Param_1 != 0) {
			m_cMove.AddSpeedPercent(model.Param_1 / 10000.0f, model.Param_2);
			model.BeginTime = Client.GetServerTimeMills();

			ModelBuffer mbuffbreath = GetMBufferingByPubEffectId(model.PubEffect_Id);
			if (mbuffbreath != null) {
				RemoveBuffer(mbuffbreath);
			}

			PushBuffer(model);
		}
	}
	private void Processing11000(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cMove != null) {
				m_cMove.StopEffect();
				m_cMove.ResumeSpeed();
			}
			RemoveBuffer(model);
		}
	}
	#endregion id_11000 移动速度加成结束

	#region id_15000 瞬间移动开始（视觉）
	private void Process15000(ModelBuffer model) {
		// Fires once, with no list entry. Param_1 and Param_2 must be positive and Param_3
		// non-negative; the scene control receives the current position and facing.
		if (model != null && model.Param_1 > 0 && model.Param_2 > 0 && model.Param_3 >= 0
		&& m_sSceneControl != null && m_aActionControl != null) {
			m_sSceneControl.AddMPlayer(Target,
				model.Param_1,
				model.Param_2,
				model.Param_3,
			base.transform.position,
			m_aActionControl.CurrDir());
		}
	}
	#endregion id_15000 瞬间移动结束（视觉）

	#region id_16000 免疫伤害
	/// <summary>
	/// Sets the immunity flag and drops any listed entry with the same PubEffect_Id, so only the
	/// new entry's expiry clears the flag.
	/// </summary>
	private void Process16000(ModelBuffer model) {
		if (model != null && m_cUnderAttack != null) {
			ModelBuffer mbuffProtect = GetMBufferingByPubEffectId(model.PubEffect_Id);
			if (mbuffProtect != null) {
				RemoveBuffer(mbuffProtect);
			}
			m_cUnderAttack.m_bUnderAttackNoEffect = true;
			model.BeginTime = Client.GetServerTimeMills();
			PushBuffer(model);
		}
	}
	private void Processing16000(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cUnderAttack != null) {
				m_cUnderAttack.m_bUnderAttackNoEffect = false;
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_18000 保护
	/// <summary>
	/// Re-reads the scene singleton, then moves the object Param_1 along the x facing of its own
	/// ModelGameObject: a facing x below 0 gives -1, so a Param_1 of 3 shifts x by -3. SetStopRange
	/// clamps the position before and after the shift, and Disappear and Protecting stay set until
	/// Processing18000 clears them.
	/// </summary>
	private void Process18000(ModelBuffer model) {
		if (model != null) {
			m_sSceneControl = SceneControl.mSelf;
			if (m_sSceneControl != null) {
				ModelGameObject go = m_sSceneControl.GetGameObject(this.SessionId);
				if (go != null && m_aActionControl != null) {
					int change = 1;
					if (go.CAction.CurrDir().x < 0) {
						change = -1;
					}
					go.Disappear = true;
					go.CUnderAttack.Protecting = true;
					Vector3 vec = transform.position;
					vec = m_aActionControl.SetStopRange(vec);
					vec.x = vec.x + change * model.Param_1;
					vec = go.CMove.ActionControl.SetStopRange(vec);
					transform.position = vec;
					model.BeginTime = Client.GetServerTimeMills();
					ModelBuffer mbuffProtect = GetMBufferingByPubEffectId(model.PubEffect_Id);
					if (mbuffProtect != null) {
						RemoveBuffer(mbuffProtect);
					}

					PushBuffer(model);
				}
			}
		}
	}
	/// <summary>
	/// On expiry, the object's Disappear and Protecting flags are cleared through a fresh lookup by
	/// SessionId before the entry is delisted.
	/// </summary>
	private void Processing18000(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			m_sSceneControl = SceneControl.mSelf;
			if (m_sSceneControl != null) {
				ModelGameObject go = m_sSceneControl.GetGameObject(this.SessionId);
				if (go != null) {
					go.Disappear = false;
					go.CUnderAttack.Protecting = false;
				}
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#region id_19000 治疗
	/// <summary>
	/// Calls YinShen on the move control and blocks attacks on this object's ModelGameObject. As
	/// with 11000, an earlier entry with the same PubEffect_Id is dropped, so only the new one runs
	/// Display on expiry.
	/// </summary>
	private void Process19000( ModelBuffer model ) {
		if (model != null && m_cMove != null) {
			m_cMove.YinShen();
		    
			// 治疗状态不能攻击 
			m_sSceneControl = SceneControl.mSelf;
			if (m_sSceneControl != null) {
				ModelGameObject go = m_sSceneControl.GetGameObject(this.SessionId);
				if (go != null) {
					go.CanAttack = false;
				}
			}

			model.BeginTime = Client.GetServerTimeMills();
			ModelBuffer mbuffTreat = GetMBufferingByPubEffectId(model.PubEffect_Id);
			if (mbuffTreat != null) {
				RemoveBuffer(mbuffTreat);
			}
			PushBuffer(model);
		}
	}
	private void Processing19000(ModelBuffer model) {
		if (model != null && (Client.GetServerTimeMills() - model.BeginTime) > (model.TotalTime() * 1000f)) {
			if (m_cMove != null) {
				m_cMove.Display();
			}
			RemoveBuffer(model);
		}
	}
	#endregion

	#endregion

	#region 基本方法
	#region 从环境获取缓存对象（映射）
	/// <summary>
	/// Fetches the model for EffectId from the scene control and overlays the params. A value of -1
	/// in Param1, Param2, Param3 or Level keeps the model's value, Time is taken only when above 0,
	/// and IsCheck is always copied.
	/// </summary>
	private ModelBuffer GetMBuffer(ModelBufferParams bufferParam) {
		if ((bufferParam != null) && (bufferParam.EffectId > 0)) {
			m_sSceneControl = SceneControl.mSelf;
			ModelBuffer model = m_sSceneControl.GetMBuffer(bufferParam.EffectId);
			if (model != null) {
				if (bufferParam.Param1 != -1) {
					model.Param_1 = bufferParam.Param1;
				}
				if (bufferParam.Param2 != -1) {
					model.Param_2 = bufferParam.Param2;
				}
				if (bufferParam.Param3 != -1) {
					model.Param_3 = bufferParam.Param3;
				}
				if (bufferParam.Level != -1) {
					model.Level = bufferParam.Level;
				}
				if (bufferParam.Time > 0) {
					model.Time = bufferParam.Time;
				}
				model.IsCheck = bufferParam.IsCheck;
				return model;
			}
		}
		return null;
	}
	#endregion

	#region 从列表中去除
	/// <summary>
	/// List.Remove drops only the first matching reference; nulling the parameter has no effect on
	/// the caller's variable.
	/// </summary>
	private void RemoveBuffer(ModelBuffer model) {
		m_mBuffers.Remove(model);
		model = null;
	}
	#endregion

	#region 按id查找缓存状态
	/// <summary>
	/// Linear scan that returns the first entry with a matching Id, or null.
	/// </summary>
	private ModelBuffer GetMBuffering(int id) {
		foreach (ModelBuffer mb in m_mBuffers) {
			if (mb != null && mb.Id == id) {
				return mb;
			}
		}
		return null;
	}
	#endregion

	#region 按缓存的外部特效id查找缓存状态
	/// <summary>
	/// Compares PubEffect_Id by string equality and returns the first match, or null.
	/// </summary>
	private ModelBuffer GetMBufferingByPubEffectId(String id) {
		foreach (ModelBuffer mb in m_mBuffers) {
			if (mb != null && mb.PubEffect_Id.Equals(id)) {
				return mb;
			}
		}
		return null;
	}
	#endregion
	#endregion

	#region 引用对象释放
	/// <summary>
	/// Drops all references, empties the list, then destroys the whole GameObject; Unity defers the
	/// actual destruction until after the current update loop.
	/// </summary>
	public void DestoryAll() {
		m_cMove = null;
		m_cComAttack = null;
		m_cSkill = null;
		m_cUnderAttack = null;
		m_cAIControl = null;
		for (int i = 0; i < m_mBuffers.Count; i++) {
			m_mBuffers[i] = null;
		}
		m_mBuffers.Clear();
		m_cSwoonEffect = null;
		m_SwoonRoot = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}
	#endregion
}
