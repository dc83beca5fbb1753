/*
 * Drives one projectile from launch to removal. CreateBullet loads every parameter and calls
 * Begin, which plays the effect clip and stamps the start time from the server clock; each Update
 * then moves the bullet, runs timed hit checks, and stops it when its lifetime ends or it leaves
 * the level range. Movement follows a fixed angle, or, for the random-target and given-target move
 * types, a direction re-aimed at the target at most every 160 ms. A hit check tests objects on the
 * opposing side against an area shape, rolls hit, critical and armour-break chances, and hands the
 * damage to the target. Stop plays an end effect and may spawn a follow-up emitter.
 */
using System;
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

/// <summary>
///  子弹控制类
/// </summary>
public class BulletControl : ControlActionBase
{
	/// <summary>
	/// Movement bounds copied from LevelMgr; JudgeRangeX and JudgeRangeY read them when CheckRange
	/// is set.
	/// </summary>
	public MoveRange m_Range;

	private NearRange m_NearRange;

	public bool CheckRange;

	/// <summary>
	/// Session ids tested during the current CheckAttack pass, including misses; broken crosses add
	/// a placeholder 1. A non-empty list uses up one check.
	/// </summary>
	private List<long> m_lCheckeds = new List<long>();

	private float m_fSpeed;

	private float m_fDamage;

	private float m_fAddDamage;

	private int m_iDir;

	private int m_iLevel;

	private ModelEffect m_MEffect;

	/// <summary>
	/// Lifetime in milliseconds, measured from m_lStartTime.
	/// </summary>
	private long m_lPeriod;

	/// <summary>
	/// Delay in milliseconds after start before the first hit check may run.
	/// </summary>
	private float m_fCheckTime;

	/// <summary>
	/// Remaining hit checks; it drops only on passes that touched at least one object.
	/// </summary>
	private int m_iCheckCount;

	/// <summary>
	/// Minimum milliseconds between two hit checks, measured from m_lCheckBeginTime.
	/// </summary>
	private float m_fInterval;

	private int m_iAreaId;

	private int m_iEndEffectId;

	private int m_iUAEffectId;

	private float m_fUAMoveDis;

	private int m_iDeadId;

	private int m_iNext;

	private long m_lStartTime;

	private long m_lCheckBeginTime;

	private int m_iAttackType;

	/// <summary>
	/// Unit direction of travel; Update scales it by the current speed and frame time.
	/// </summary>
	private float m_fDirX;

	private float m_fDirY;

	private bool m_bMove;

	private float m_fDepth;

	private bool m_bIsCheck;

	private bool m_bCheckClear;

	private Vector2 m_v2Left = new Vector2(-1f, 1f);

	private Vector2 m_v2Right = new Vector2(1f, 1f);

	/// <summary>
	/// Logical position: x matches the transform, but y holds ground depth rather than drawn
	/// height. Area tests and homing use this position, not the transform.
	/// </summary>
	private Vector3 m_vRigidBody = new Vector3(0f, 0f, 0f);

	private long m_lAttackSession;

	private bool m_bUnderAction;

	private ModelBufferParams[] m_lBuffers;

	private int m_iTargetType;

	private List<string> m_sClipNames;

	private EmitterControl m_CEmitter;

	private AttackControl m_CAttack;

	private ModelGameObject m_mAttackGamObj;

	private bool m_bBegin;

	private bool m_bDestoryed;

	private ModelGameObject m_RandomTargetObj;

	private ModelGameObject m_TargetObj;

	private int m_iAddSpeed;

	private long m_lWaitMoveTime;

	/// <summary>
	/// Move type using the EBulletMoveType values: 2 and 3 home on m_RandomTargetObj, anything else
	/// flies along the fixed angle.
	/// </summary>
	private int m_iMoveType;

	private bool m_bTargetCheckMoveDir = true;

	/// <summary>
	/// Server time of the last re-aim, used to limit SetTargetMoveDir to once per 160 ms.
	/// </summary>
	private long m_lSetTargetDirBeginTime;

	/// <summary>
	/// When false, homing stops and the bullet keeps its last direction; JudegTargetValid clears it
	/// once the target enters status 7 or 8.
	/// </summary>
	public bool TargetCheckMoveDir
	{
		get
		{
			return this.m_bTargetCheckMoveDir;
		}
		set
		{
			this.m_bTargetCheckMoveDir = value;
		}
	}

	private void Awake()
	{
		// Runs the base Start, then caches the sprite components that Begin, SetDir and
		// UpdateDepth need.
		this.Start();
		if(this.m_sAnimation == null)
		{
			this.m_sAnimation = base.GetComponent<SpriteAnimation>();
		}
		if (this.m_sRender == null)
		{
			this.m_sRender = base.GetComponent<SpriteRenderer>();
		}
		this.InitRange();
		this.m_lCheckeds = new List<long>();
	}

	public void InitRange()
	{
		this.m_Range = LevelMgr.gMoveRange;
		this.m_NearRange = LevelMgr.gNearRange;
	}

	private void Update()
	{
		if (!base.Working)
		{
			return;
		}
		// Lifetime check comes first, so an expired bullet stops without taking one more step.
		if (Client.GetServerTimeMills() - this.m_lStartTime > this.m_lPeriod)
		{
			this.Stop();
			return;
		}
		// During the launch wait the bullet neither moves nor checks for hits.
		if (Client.GetServerTimeMills() - this.m_lStartTime < this.m_lWaitMoveTime)
		{
			return;
		}
		if (this.m_bMove)
		{
			float dx = 0f;
			float dy = 0f;
			// Seconds spent moving, counted after the wait. With speed 200, addSpeed 50 and 2 s
			// elapsed, the speed is 200 + 2*50 = 300 units per second, scaled by the frame time.
			float delta = ((float)(Client.GetServerTimeMills() - this.m_lStartTime - this.m_lWaitMoveTime)) / 1000f;
			float num = this.m_fSpeed + delta * (float)this.m_iAddSpeed;
			float deltaTime = Time.deltaTime;
			this.SetTargetMoveDir(this.m_iMoveType, this.m_RandomTargetObj);
			dx = this.m_fDirX * num * deltaTime;
			dy = this.m_fDirY * num * deltaTime;
			this.WalkStep(dx, dy);
		}
		// Three timing gates must all pass. m_lCheckBeginTime starts at 0, so the first check is
		// limited only by m_fCheckTime.
		if (this.m_bIsCheck && Client.GetServerTimeMills() - this.m_lStartTime >= this.m_fCheckTime && Client.GetServerTimeMills() - this.m_lCheckBeginTime >= this.m_fInterval && this.m_iCheckCount > 0)
		{
			this.CheckAttack();
		}
		if (this.JudgeRangeX() || this.JudgeRangeY())
		{
			this.Stop();
		}
	}

	public bool JudgeRangeX()
	{
		// Out of range means more than 100 units past either side. With right = 1000, x = 1200
		// gives 1100 > 1000, so the bullet is out.
		if (this.CheckRange)
		{
			int num = 100;
			float x = base.transform.position.x;
			if (x - (float)num > this.m_Range.right || x + (float)num < this.m_Range.left)
			{
				return true;
			}
		}
		return false;
	}

	public bool JudgeRangeY()
	{
		if (this.CheckRange)
		{
			int num = 100;
			float y = base.transform.position.y;
			// Both comparisons add the 100-unit margin to y.
			if (y + (float)num > this.m_Range.top || y + (float)num < this.m_Range.bottom)
			{
				return true;
			}
		}
		return false;
	}

	public Vector3 WalkStep(float fx, float fy)
	{
		// A step on an axis that is already out of range is zeroed, though Update then stops the
		// bullet because of the same range test.
		if (this.CheckRange)
		{
			if (this.JudgeRangeX())
			{
				fx = 0f;
			}
			if (this.JudgeRangeY())
			{
				fy = 0f;
			}
		}
		// Homing bullets clamp each axis so the step lands on the target instead of passing it.
		// With logical x = 100, target x = 130 and fx = 50, fx becomes 30.
		if ((this.m_iMoveType == 2 || this.m_iMoveType == 3) && this.m_RandomTargetObj != null && this.TargetCheckMoveDir && this.JudegTargetValid(this.m_RandomTargetObj))
		{
			Vector3 position = this.m_RandomTargetObj.GObject.transform.position;
			if ((fx >= 0f && this.m_vRigidBody.x + fx > position.x) || (fx < 0f && this.m_vRigidBody.x + fx < position.x))
			{
				fx = position.x - this.m_vRigidBody.x;
			}
			if ((fy >= 0f && this.m_vRigidBody.y + fy > position.y) || (fy < 0f && this.m_vRigidBody.y + fy < position.y))
			{
				fy = position.y - this.m_vRigidBody.y;
			}
		}
		// The transform and m_vRigidBody move by the same amounts, so the gap between drawn height
		// and depth stays fixed.
		base.transform.Translate(fx, fy, 0f);
		this.UpdateDepth();
		this.m_vRigidBody.x += fx;
		this.m_vRigidBody.y += fy;
		return base.transform.position;
	}

	private void CheckAttack()
	{
		// The list is rebuilt on each pass, so the same object can be hit again on later checks.
		this.m_lCheckeds.Clear();
		this.m_sSceneControl = SceneControl.mSelf;
		Dictionary<long, ModelGameObject> dictionary = this.m_sSceneControl.EnemyGamObjs;
		// Target type 1 hits the friend dictionary; every other type hits enemies. SetAttackGamObj
		// looks the attacker up on the opposite side.
		if (this.m_iTargetType == 1)
		{
			dictionary = this.m_sSceneControl.FriendGamObjs;
		}
		int num = 1;
		if (this.m_iDir < 0)
		{
			num = -1;
		}
		this.CheckCross(num);
		if (dictionary != null)
		{
			float num2 = 99999f;
			bool flag = false;
			// The nearest-target info panel is updated only for the local player's own bullets,
			// and only in scene types 0, 1 and 4.
			if (this.m_lAttackSession == Client.ClientRole.role_id && (this.m_sSceneControl.SceneType == 1 || this.m_sSceneControl.SceneType == 0 || this.m_sSceneControl.SceneType == 4))
			{
				flag = true;
			}
			this.SetAttackGamObj(this.m_lAttackSession);
			long minGamage = this.GetMinGamage();
			ModelGameObject modelGameObject = null;
			foreach (ModelGameObject modelGameObject2 in dictionary.Values)
			{
				if (modelGameObject2 != null)
				{
					if (modelGameObject2.Valid)
					{
						// A candidate counts if its type is 0 or it belongs to the scene's current
						// attack order. It is then skipped in status 7 or 8, while protected, or
						// outside the area shape.
						if (modelGameObject2.CUnderAttack.Data.Type == 0 || modelGameObject2.SceneOrderId == this.m_sSceneControl.CurrAttackOrder)
						{
							if (modelGameObject2.CUnderAttack.ActionControl.CurrStatus != 8 && modelGameObject2.CUnderAttack.ActionControl.CurrStatus != 7 && !modelGameObject2.CUnderAttack.Protecting && (this.m_sSceneControl.AreaMathControl.JudgeArea(this.m_iAreaId, num, this.m_vRigidBody, modelGameObject2.GObject.transform.position, modelGameObject2.CUnderAttack.Data.Collider_Width, modelGameObject2.CUnderAttack.Data.Collider_Height)))
							{
								bool isHit = this.Attack(modelGameObject2, this.m_fDamage, (float)minGamage);
								if (isHit)
								{
									if (flag)
									{
										float dis = AreaMath.getDis(base.transform.position, modelGameObject2.GObject.transform.position);
										if (dis < num2)
										{
											num2 = dis;
											modelGameObject = modelGameObject2;
										}
									}
									if (this.m_CAttack != null)
									{
										this.m_CAttack.AttackPause();
									}
								}
								// Recorded whether the hit roll succeeded or not, so a miss still
								// uses up a check.
								this.m_lCheckeds.Add(modelGameObject2.SessionId);
							}
						}
					}
				}
			}
			if (flag && modelGameObject != null)
			{
				this.DisplayUnderInfo(modelGameObject);
			}
			if (this.m_lCheckeds.Count > 0)
			{
				this.m_iCheckCount--;
			}
			// When checkClear was positive, running out of checks ends the bullet; otherwise it
			// flies on until its lifetime or range ends.
			if (this.m_iCheckCount <= 0 && this.m_bCheckClear)
			{
				this.Stop();
			}
		}
		this.m_lCheckBeginTime = Client.GetServerTimeMills();
	}

	public void CheckCross(int attackDir)
	{
		// Only bullets with target type 2 can break crosses, and only crosses of type 3 in the
		// current attack order.
		if (this.m_iTargetType == 2)
		{
			List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
			int count = crosseList.Count;
			for (int i = 0; i < count; i++)
			{
				CrossControl crossControl = crosseList[i];
				if (crossControl.SceneOrderId == this.m_sSceneControl.CurrAttackOrder)
				{
					if (!(crossControl == null) && !crossControl.Checked && crossControl.Visible)
					{
						if (crossControl.Data != null && crossControl.Data.CrossType == 3)
						{
							// Crosses are tested as points, with zero collider width and height.
							if (this.m_sSceneControl.AreaMathControl.JudgeArea(this.m_iAreaId, attackDir, this.m_vRigidBody, crossControl.transform.position, 0f, 0f))
							{
								crossControl.Checked = true;
								crossControl.EndOperate();
								this.m_lCheckeds.Add(1L);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Attacker level minus target level. For example, 12 - 10 = 2, which adds 200 to the hit base
	/// and to the critical chance.
	/// </summary>
	public int GetLevelDifference(int level1, int level2)
	{
		int result = level1 - level2;
		return result;
	}

	private void PlayAttackEffect(ModelGameObject target, int type)
	{
		AttackEffect attackEffect = this.m_sSceneControl.GetAttackEffect();
		if (attackEffect != null)
		{
			Vector2 attackEffectPos = this.GetAttackEffectPos(target);
			attackEffect.PlayEffect(attackEffectPos.x, attackEffectPos.y, type);
			// In scene types 1 and 2 the effect is also sent to the server so other clients can
			// show it.
			if (this.m_sSceneControl.SceneType == 2 || this.m_sSceneControl.SceneType == 1)
			{
				CClientSendMessage.SendPlayEffect(type, attackEffectPos.x, attackEffectPos.y);
			}
		}
	}

	public bool TestHit(ModelGameObject underGamObj, long levelCha)
	{
		long num = 0L;
		long num2 = 0L;
		if (underGamObj != null && this.m_mAttackGamObj != null)
		{
			// Chances are out of 10000. With a level difference of 2, Hit+AddedHit = 300 and
			// Duck+AddedDuck = 500, the chance is 9700 + 300 - 500 = 9500, so a roll above 9500
			// (about 5%) misses.
			num = 9500L + 100L * levelCha;
			if (this.m_iAttackType == 3)
			{
				// Attack type 3 gets a bonus of 3500 and a floor of 2000; other types have a floor
				// of 1000. Without an attacker the threshold stays 0, so only a roll of 0 hits.
				num2 = 3500L + num + (long)(this.m_mAttackGamObj.CAttack.Data.Hit + (int)this.m_mAttackGamObj.CAttack.Data.AddedHit) - (long)(underGamObj.CUnderAttack.Data.Duck + (int)underGamObj.CUnderAttack.Data.AddedDuck);
				if (num2 < 2000L)
				{
					num2 = 2000L;
				}
			}
			else
			{
				num2 = num + (long)(this.m_mAttackGamObj.CAttack.Data.Hit + (int)this.m_mAttackGamObj.CAttack.Data.AddedHit) - (long)(underGamObj.CUnderAttack.Data.Duck + (int)underGamObj.CUnderAttack.Data.AddedDuck);
				if (num2 < 1000L)
				{
					num2 = 1000L;
				}
			}
		}
		int num3 = UnityEngine.Random.Range(0, 10000);
		if ((long)num3 > num2)
		{
			// A miss plays effect type 1 at the target's head height.
			this.PlayAttackEffect(underGamObj, 1);
			return false;
		}
		return true;
	}

	public bool JumpCrt(ModelGameObject underGamObj, float damageValue, long levelCha, out float outDamageValue)
	{
		long num = 0L;
		if (underGamObj != null && this.m_mAttackGamObj != null)
		{
			if (this.m_iAttackType == 3)
			{
				// Critical chance out of 10000, capped at 7000. With levelCha 0, Crt total 200 and
				// Tenacity 100, a normal attack crits on rolls up to 200.
				num = 1000L + 100L * levelCha + (long)(this.m_mAttackGamObj.CAttack.Data.Crt + (int)this.m_mAttackGamObj.CAttack.Data.AddedCrt) - (long)underGamObj.CUnderAttack.Data.Tenacity;
			}
			else
			{
				num = 100L + 100L * levelCha + (long)(this.m_mAttackGamObj.CAttack.Data.Crt + (int)this.m_mAttackGamObj.CAttack.Data.AddedCrt) - (long)underGamObj.CUnderAttack.Data.Tenacity;
			}
		}
		if (num > 7000L)
		{
			num = 7000L;
		}
		// The damage passes through unchanged; a critical is reported only through the return
		// value.
		outDamageValue = damageValue;
		// Range(0, 1000001) / 100 gives an integer from 0 to 10000, the same scale as num.
		int num2 = UnityEngine.Random.Range(0, 1000001) / 100;
		if ((long)num2 > num)
		{
			return false;
		}
		// The critical effect is played over the attacker, not the target.
		this.PlayAttackEffect(this.m_mAttackGamObj, 2);
		return true;
	}

	public void JumpBrokenArmour(ModelGameObject underGamObj, long levelCha, out float addValue)
	{
		long num = 0L;
		if (underGamObj != null && this.m_mAttackGamObj != null)
		{
			// The chance is BrokenArmour minus the target's Ward, plus 200 per level of
			// difference. A success gives a factor of 0.5 instead of 1 and plays effect type 3
			// over the attacker.
			num = (long)this.m_mAttackGamObj.CAttack.Data.BrokenArmour - (long)underGamObj.CUnderAttack.Data.Ward + 200L * levelCha;
		}
		int num2 = UnityEngine.Random.Range(0, 1000001) / 100;
		if ((long)num2 > num)
		{
			addValue = 1f;
		}
		else
		{
			addValue = 0.5f;
			this.PlayAttackEffect(this.m_mAttackGamObj, 3);
		}
	}

	private bool Attack(ModelGameObject underGamObj, float damageValue, float minDamage)
	{
		if (underGamObj != null && this.m_mAttackGamObj != null)
		{
			long levelDifference = (long)this.GetLevelDifference(this.m_mAttackGamObj.CAttack.Data.Level, underGamObj.CUnderAttack.Data.Level);
			if (this.TestHit(underGamObj, levelDifference))
			{
				float addValue = 1f;
				float outDamageValue;
				// Only a non-critical hit rolls for armour break, so the two outcomes never
				// combine.
				bool flag = this.JumpCrt(underGamObj, damageValue, levelDifference, out outDamageValue);
				if (!flag)
				{
					this.JumpBrokenArmour(underGamObj, levelDifference, out addValue);
				}
				// The flat bonus m_fAddDamage is added here. The minimum damage and the multiplier
				// go to UnderAttack along with every reaction setting that CreateBullet stored.
				underGamObj.CUnderAttack.UnderAttack(this.m_lAttackSession, this.m_iAttackType, flag, outDamageValue + this.m_fAddDamage, addValue, minDamage, this.m_iDir, this.m_iUAEffectId, this.m_fUAMoveDis, this.m_iDeadId, this.m_bUnderAction, this.m_lBuffers);
				return true;
			}
		}
		return false;
	}

	private Vector3 GetAttackEffectPos(ModelGameObject gamObj)
	{
		if (gamObj != null)
		{
			Vector3 position = gamObj.GObject.transform.position;
			// The effect sits at the object's feet raised by its action height. A null object
			// yields the origin.
			position.y += gamObj.CAction.GetHeight();
			return position;
		}
		return Vector2.zero;
	}

	public void SetAttackGamObj(long session)
	{
		// A non-positive session keeps whatever attacker was already cached.
		if (session <= 0L)
		{
			return;
		}
		// The cached attacker is kept while its session and its attack target still match.
		// Otherwise it is replaced only when the session is in the opposite dictionary.
		if (this.m_mAttackGamObj != null && this.m_mAttackGamObj.SessionId == session && this.m_mAttackGamObj.CAttack.Target == this.m_iTargetType)
		{
			return;
		}
		if (this.m_iTargetType == 2 && this.m_sSceneControl.FriendGamObjs.ContainsKey(session))
		{
			this.m_mAttackGamObj = this.m_sSceneControl.FriendGamObjs[session];
		}
		else if (this.m_iTargetType == 1 && this.m_sSceneControl.EnemyGamObjs.ContainsKey(session))
		{
			this.m_mAttackGamObj = this.m_sSceneControl.EnemyGamObjs[session];
		}
	}

	private long GetMinGamage()
	{
		// The damage floor comes from the attacker's stat for the attack type: 1 uses Str, 2 uses
		// Int, 3 uses Stunt. Anything else, or no attacker, gives 1.
		long result = 1L;
		if (this.m_mAttackGamObj != null)
		{
			if (this.m_iAttackType == 1)
			{
				result = this.m_mAttackGamObj.CAttack.Data.Str;
			}
			else if (this.m_iAttackType == 2)
			{
				result = this.m_mAttackGamObj.CAttack.Data.Int;
			}
			else if (this.m_iAttackType == 3)
			{
				result = this.m_mAttackGamObj.CAttack.Data.Stunt;
			}
		}
		return result;
	}

	public void DisplayUnderInfo(ModelGameObject GObj)
	{
		if (this.m_sSceneControl != null)
		{
			int num = 0;
			// Panel type 0 is used for targets of data type 3, and panel type 1 for all others.
			if (GObj.CUnderAttack.Data.Type != 3)
			{
				num = 1;
			}
			UIPlayerInfo uiplayerInfo = null;
			if (this.m_sSceneControl.UIRPlayerPanel.PlayerInfos != null)
			{
				foreach (UIPlayerInfo uiplayerInfo2 in this.m_sSceneControl.UIRPlayerPanel.PlayerInfos.Values)
				{
					if (uiplayerInfo2.Type == num)
					{
						uiplayerInfo = uiplayerInfo2;
						break;
					}
				}
				if (uiplayerInfo != null)
				{
					// Showing a hidden panel first hides all the others, so only one target panel
					// is visible.
					if (!uiplayerInfo.Visible)
					{
						this.m_sSceneControl.UIRPlayerPanel.AllNoDisPlayer();
						uiplayerInfo.SetMonsterHeadImg(GObj.CUnderAttack.Data.Head_img);
						uiplayerInfo.Visible = true;
					}
					if (GObj.CUnderAttack != null)
					{
						uiplayerInfo.SetName(GObj.CUnderAttack.Data.Level, GObj.CComAttack.Data.Name);
						uiplayerInfo.SetMonsterHeadImg(GObj.CUnderAttack.Data.Head_img);
						if (GObj.CUnderAttack.GetLifePer() > 0f)
						{
							uiplayerInfo.SetLife(GObj.CUnderAttack.GetOldLifePer(), GObj.CUnderAttack.GetLifePer());
						}
						else
						{
							uiplayerInfo.Death(GObj.CUnderAttack.GetOldLifePer());
						}
					}
					return;
				}
			}
			// No panel of that type exists yet, so one is created with the target's name, level
			// and current life ratio.
			if (uiplayerInfo == null)
			{
				this.m_sSceneControl.UIRPlayerPanel.AllNoDisPlayer();
				uiplayerInfo = this.m_sSceneControl.UIRPlayerPanel.CreateUIInfo(num, GObj.SessionId, GObj.CUnderAttack.Data.Name, GObj.CUnderAttack.Data.Level, GObj.CUnderAttack.GetLifePer());
				if (uiplayerInfo != null)
				{
					uiplayerInfo.SetMonsterHeadImg(GObj.CUnderAttack.Data.Head_img);
					if (GObj.CUnderAttack.GetLifePer() <= 0f)
					{
						uiplayerInfo.Death(GObj.CUnderAttack.GetOldLifePer());
					}
				}
			}
		}
	}

	public void UpdateDepth()
	{
		if (this.m_sRender == null)
		{
			this.m_sRender = base.GetComponent<SpriteRenderer>();
		}
		if (this.m_sRender != null)
		{
			// The level ranges are read again on every call. The depth is always computed from
			// m_fDepth, which is set only in CreateBullet.
			this.m_Range = LevelMgr.gMoveRange;
			this.m_NearRange = LevelMgr.gNearRange;
			this.m_sRender.depth = this.m_NearRange.CalNearDepth(this.m_fDepth);
		}
	}

	public void CreateBullet(long attackSession, int attackTarget, int attackType, int level, int dir, float x, float y, float depth, bool isCheck, float damage, float addDamage, int effectId, float speed, float angle, float period, float checkTime, int checkCount, float interval, int areaId, int checkClear, int endEffectId, int uaEffectId, float uaMoveDis, int deadId, int next, bool underAction, ModelGameObject targetObj, int moveType, float waitTime, int addSpeed, ModelBufferParams buffer1, ModelBufferParams buffer2, ModelBufferParams buffer3, AttackControl cattack)
	{
		this.TargetCheckMoveDir = true;
		this.m_iMoveType = moveType;
		this.Working = true;
		this.m_lAttackSession = attackSession;
		this.m_iTargetType = attackTarget;
		Vector3 position = base.transform.position;
		this.m_vRigidBody.x = x;
		// The logical y starts at the ground depth while the transform starts at the drawn y.
		this.m_vRigidBody.y = depth;
		position.x = x;
		position.y = y;
		base.transform.position = position;
		this.m_bUnderAction = underAction;
		this.m_fDamage = damage;
		this.m_fAddDamage = addDamage;
		this.m_fSpeed = speed;
		this.m_iUAEffectId = uaEffectId;
		this.m_fUAMoveDis = uaMoveDis;
		this.m_iDeadId = deadId;
		this.m_iDir = dir;
		this.m_iLevel = level;
		this.m_iAttackType = attackType;
		this.m_fDepth = depth;
		this.m_CAttack = cattack;
		this.m_bCheckClear = true;
		this.m_TargetObj = targetObj;
		this.m_iAddSpeed = addSpeed;
		// The target must be chosen before the directions are set, because SetTargetMoveDir aims
		// at it straight away.
		this.m_RandomTargetObj = this.GetTargetObjByType(moveType, attackTarget, this.m_TargetObj);
		this.SetCommonMoveDir(moveType, angle, dir);
		this.SetTargetMoveDir(moveType, this.m_RandomTargetObj);
		// All time parameters arrive in seconds and are stored in milliseconds to match the server
		// clock.
		this.m_lWaitMoveTime = (long)(waitTime * 1000f);
		// A checkClear of zero or less keeps the bullet alive after its checks run out.
		if (checkClear <= 0)
		{
			this.m_bCheckClear = false;
		}
		// The three-slot buffer array is created once and overwritten on each reuse.
		if (this.m_lBuffers == null)
		{
			this.m_lBuffers = new ModelBufferParams[3];
		}
		this.m_lBuffers[0] = buffer1;
		this.m_lBuffers[1] = buffer2;
		this.m_lBuffers[2] = buffer3;
		this.m_bIsCheck = isCheck;
		this.m_lPeriod = (long)(period * 1000f);
		this.m_fCheckTime = checkTime * 1000f;
		this.m_iCheckCount = checkCount;
		this.m_fInterval = interval * 1000f;
		this.m_iAreaId = areaId;
		this.m_iEndEffectId = endEffectId;
		this.m_iNext = next;
		// Begin stamps m_lStartTime, so every stored delay is measured from this point.
		this.Begin(effectId);
		this.JudgeIsMove(speed, addSpeed);
	}

	private void JudgeIsMove(float speed, int addSpeed)
	{
		this.m_bMove = false;
		if (speed != 0f || addSpeed != 0)
		{
			this.m_bMove = true;
		}
	}

	private void SetTargetMoveDir(int moveType, ModelGameObject targetObj)
	{
		// Re-aiming is limited to once per 160 ms. The facing updates even if the target proves
		// invalid, using the previous direction.
		if ((moveType == 2 || moveType == 3) && targetObj != null && this.TargetCheckMoveDir && Client.GetServerTimeMills() - this.m_lSetTargetDirBeginTime > 160L)
		{
			Vector3 position = targetObj.GObject.transform.position;
			if (this.JudegTargetValid(targetObj))
			{
				float dis = AreaMath.getDis(position, this.m_vRigidBody);
				float num = position.y - this.m_vRigidBody.y;
				float num2 = position.x - this.m_vRigidBody.x;
				// Normalizing by distance gives a unit vector. A distance of 0 leaves the old
				// direction in place.
				if (dis != 0f)
				{
					this.m_fDirX = num2 / dis;
					this.m_fDirY = num / dis;
				}
			}
			int dir = 1;
			if (this.m_fDirX < 0f)
			{
				dir = -1;
			}
			this.SetDir(dir);
			this.m_lSetTargetDirBeginTime = Client.GetServerTimeMills();
		}
	}

	private bool JudegTargetValid(ModelGameObject targetObj)
	{
		// A target is usable when it has a move component that is not set to IsYinShen, and is not
		// in action status 7 or 8.
		if (targetObj != null && targetObj.CMove != null && !targetObj.CMove.IsYinShen)
		{
			if (targetObj.CAction != null)
			{
				if (targetObj.CAction.CurrStatus == 8 || targetObj.CAction.CurrStatus == 7)
				{
					this.TargetCheckMoveDir = false;
					return false;
				}
			}
			return true;
		}
		return false;
	}

	private void SetCommonMoveDir(int moveType, float angle, int dir)
	{
		// Bullets that do not move keep their old direction.
		if (this.m_fSpeed > 0f || this.m_iAddSpeed != 0)
		{
			// The angle is converted from degrees to radians, and dir mirrors only the horizontal
			// part. For angle 30 and dir -1, the result is (-0.866, 0.5).
			this.m_fDirX = (float)dir * Mathf.Cos(0.017453292f * angle);
			this.m_fDirY = Mathf.Sin(0.017453292f * angle);
		}
	}

	private ModelGameObject GetTargetObjByType(int type, int attackTarget, ModelGameObject targetObj)
	{
		// Move type 2 picks a random object from the side being attacked. Type 3 uses the target
		// passed in. Other types have no target.
		if (type == 2)
		{
			ModelGameObject result = null;
			if (this.m_sSceneControl == null)
			{
				this.m_sSceneControl = GameObject.Find("MainControl").GetComponent<SceneControl>();
			}
			if (this.m_sSceneControl != null)
			{
				if (attackTarget == 2)
				{
					// The upper bound of the integer Random.Range is exclusive; for an empty
					// dictionary it returns 0, and GetGameObjs then returns null.
					int index = UnityEngine.Random.Range(0, this.m_sSceneControl.EnemyGamObjs.Count);
					result = this.GetGameObjs(index, this.m_sSceneControl.EnemyGamObjs);
				}
				else if (attackTarget == 1)
				{
					int index2 = UnityEngine.Random.Range(0, this.m_sSceneControl.FriendGamObjs.Count);
					result = this.GetGameObjs(index2, this.m_sSceneControl.FriendGamObjs);
				}
				return result;
			}
		}
		else if (type == 3)
		{
			return targetObj;
		}
		return null;
	}

	/// <summary>
	/// Returns the value at a position in the dictionary's enumeration order, or null when the
	/// index is out of range.
	/// </summary>
	public ModelGameObject GetGameObjs(int index, Dictionary<long, ModelGameObject> list)
	{
		if (list != null && index >= 0 && index < list.Count)
		{
			int num = 0;
			foreach (ModelGameObject result in list.Values)
			{
				if (num == index)
				{
					return result;
				}
				num++;
			}
		}
		return null;
	}

	public void Begin(int effectId)
	{
		if (this.m_sAnimation == null)
		{
			this.m_sAnimation = base.GetComponent<SpriteAnimation>();
		}
		ModelEffect mEffect = this.GetMEffect(effectId);
		base.Visible = true;
		if (mEffect != null && this.m_sAnimation != null)
		{
			if (this.m_sRender == null)
			{
				this.m_sRender = base.GetComponent<SpriteRenderer>();
			}
			if (this.m_sRender != null)
			{
				// Render mode 0 is additive and 1 is alpha blend; any other value keeps the
				// renderer's current mode.
				switch (mEffect.RenderMode)
				{
				case 0:
					this.m_sRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
					break;
				case 1:
					this.m_sRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
					break;
				}
			}
			this.m_sAnimation.StopAll();
			this.m_sAnimation.Play(mEffect.Name);
			// The bullet is shown only when an effect clip is playing. It still runs, and can
			// still hit, without one.
			this.visible = true;
		}
		else
		{
			this.visible = false;
		}
		this.SetDir(this.m_iDir);
		this.UpdateDepth();
		this.m_lStartTime = Client.GetServerTimeMills();
	}

	public void SetDir(int dir)
	{
		// Faces right for positive directions; zero and negative directions mirror the X scale.
		if (dir > 0)
		{
			this.m_sRender.localScale = this.m_v2Right;
		}
		else
		{
			this.m_sRender.localScale = this.m_v2Left;
		}
	}

	public void Stop()
	{
		// Unlike StopMsg, this also tells the server the bullet has been cleared.
		if (base.IsSendMsg)
		{
			CClientSendMessage.SendBulletClear(base.SessionId);
		}
		this.m_bMove = false;
		if (this.m_sAnimation != null && this.m_sAnimation.isPlaying)
		{
			this.m_sAnimation.StopAll();
		}
		this.PlayEndEffect();
		// A positive m_iNext chains a follow-up emitter at the current drawn position, using the
		// logical y as its depth, with the same attacker, damage and target.
		if (this.m_iNext > 0)
		{
			if (this.m_CEmitter == null)
			{
				this.m_CEmitter = new EmitterControl();
				this.m_CEmitter.Init();
			}
			this.m_CEmitter.CreatEmitter(this.m_lAttackSession, this.m_iTargetType, this.m_iAttackType, this.m_iDir, this.m_iNext, base.transform.position.x, base.transform.position.y, this.m_vRigidBody.y, this.m_iLevel, this.m_fDamage, this.m_fAddDamage, this.m_fUAMoveDis, this.m_bIsCheck, this.m_CAttack, this.m_TargetObj);
		}
		// Clearing Working makes Update return at once, leaving the object ready for another
		// CreateBullet.
		base.Working = false;
		base.Visible = false;
	}

	/// <summary>
	/// Same teardown as Stop without the clear message, and it stops the animation even when it is
	/// not playing.
	/// </summary>
	public void StopMsg()
	{
		this.m_bMove = false;
		if (this.m_sAnimation != null)
		{
			this.m_sAnimation.StopAll();
		}
		this.PlayEndEffect();
		if (this.m_iNext > 0)
		{
			if (this.m_CEmitter == null)
			{
				this.m_CEmitter = new EmitterControl();
				this.m_CEmitter.Init();
			}
			this.m_CEmitter.CreatEmitter(this.m_lAttackSession, this.m_iTargetType, this.m_iAttackType, this.m_iDir, this.m_iNext, base.transform.position.x, base.transform.position.y, this.m_vRigidBody.y, this.m_iLevel, this.m_fDamage, this.m_fAddDamage, this.m_fUAMoveDis, this.m_bIsCheck, this.m_CAttack, this.m_TargetObj);
		}
		base.Working = false;
		base.Visible = false;
	}

	/// <summary>
	/// Animation-event handler. Zeroing the id afterwards stops a later Stop or StopMsg from
	/// playing the end effect again.
	/// </summary>
	private void PlayEndEffect(SpriteAnimationEvent evt)
	{
		this.PlayEndEffect();
		this.m_iEndEffectId = 0;
	}

	private ModelEffect GetMEffect(int effectId)
	{
		// The last effect model is cached, so replaying the same effect id skips the scene lookup.
		if (this.m_MEffect != null && this.m_MEffect.Id == effectId)
		{
			return this.m_MEffect;
		}
		if (this.m_sSceneControl == null)
		{
			this.m_sSceneControl = GameObject.Find("MainControl").GetComponent<SceneControl>();
		}
		this.m_MEffect = this.m_sSceneControl.GetEffectModelById(effectId);
		return this.m_MEffect;
	}

	private void PlayEndEffect()
	{
		if (this.m_iEndEffectId > 0)
		{
			if (this.m_sSceneControl == null)
			{
				this.m_sSceneControl = new SceneControl();
			}
			EffectControl effect = this.m_sSceneControl.GetEffect();
			effect.SetDePth((int)base.transform.position.y);
			effect.PlayEffect(this.m_iEndEffectId, this.m_iDir, base.transform.position.x, base.transform.position.y);
		}
	}

	public bool IsExistEffect(string actionName)
	{
		// A null or empty name counts as present, so callers never try to load it.
		if (actionName == null || actionName == string.Empty)
		{
			return true;
		}
		if (this.m_sAnimation != null)
		{
			if (this.m_sClipNames != null)
			{
				// Only clips registered through AddEffectClip are known here.
				return this.m_sClipNames.Contains(actionName);
			}
		}
		return false;
	}

	public void AddEffectClip(string actionName)
	{
		if (this.m_sAnimation == null)
		{
			this.m_sAnimation = base.GetComponent<SpriteAnimation>();
		}
		string downLoadAssetPath = BundleManager.GetDownLoadAssetPath(actionName);
		// The clip is loaded from an asset bundle. A failed load or wrong type leaves the
		// animation and the name list untouched.
		SpriteAnimationClip spriteAnimationClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(downLoadAssetPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
		if (spriteAnimationClip != null)
		{
			this.m_sAnimation.AddClip(spriteAnimationClip, actionName);
			if (this.m_sClipNames == null)
			{
				this.m_sClipNames = new List<string>();
			}
			this.m_sClipNames.Add(actionName);
		}
	}

	public void DestoryAll()
	{
		this.m_lCheckeds.Clear();
		if (this.m_sAnimation != null)
		{
			this.m_sAnimation.Clear();
			this.m_sAnimation = null;
		}
		if (this.m_sClipNames != null)
		{
			for (int i = 0; i < this.m_sClipNames.Count; i++)
			{
				this.m_sClipNames[i] = null;
			}
			this.m_sClipNames.Clear();
			this.m_sClipNames = null;
		}
		// Skips Destroy when OnDestroy has already run for this object.
		if (!this.m_bDestoryed)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		this.m_bDestoryed = true;
	}
}
