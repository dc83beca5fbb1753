/*
 * Drives an automatic-play mode for the player. While enabled, Update runs at most once per 300
 * server milliseconds and calls the handler stored in aiDelegates under m_iAutoState. Each handler
 * writes its own key and start time when it takes over. It then either acts and returns true, or
 * returns false, which makes Update fall back to InitProcess to choose again. Acting means walking
 * through MoveControl, starting a common attack through ComAttackControl, or picking a skill and
 * handing its Attackstick to PlayerControl. The chosen target and destination carry over between
 * ticks in m_mAttackObject and m_pStopPoint.
 */
using EasyMotion2D;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAutoAIControl : ControlActionBase
{
	/// <summary>
	/// Set only by ChangeFightState; Update does nothing while this is false.
	/// </summary>
	private bool AutoAI;

	/// <summary>
	/// Server time in milliseconds of the last tick that ran a handler; paired with
	/// m_lCheckTimeIntv to throttle Update.
	/// </summary>
	private long m_lLastCheckTime;

	private long m_lCheckTimeIntv = 300L;

	/// <summary>
	/// Key into aiDelegates. Each handler writes its own key (0 to 7) on entry, so the next tick
	/// resumes the same handler.
	/// </summary>
	private int m_iAutoState;

	private long m_lProcessBeginTime;

    /// <summary>
    /// Counts consecutive ticks spent in state 2. Update resets it whenever another state is
    /// active.
    /// </summary>
    private int commonAttackCount;

	/// <summary>
	/// Set in ChangeFightState: the horizontal distances from the player between which a common
	/// attack lands, and the height of the vertical band it covers.
	/// </summary>
	private float commonRangeMin;

	private float commonRangeMax;

	private float commonRangeHight;

	private float m_fTime;

	private long m_fBeginTime;

	/// <summary>
	/// Current target. It persists across ticks, is chosen by SetEnemy and is cleared when
	/// FightProcess can neither reach nor hit it.
	/// </summary>
	private ModelGameObject m_mAttackObject;

	/// <summary>
	/// Destination for the walking states. Entering a state clears it, so it is computed once per
	/// entry.
	/// </summary>
	private Point m_pStopPoint;

	private Dictionary<int, AutoAiDelegate> aiDelegates = new Dictionary<int, AutoAiDelegate>();

	private Vector3 m_vOldAttackPos = Vector3.zero;

	private MoveControl m_CMove;

	private ComAttackControl m_CComAttack;

	private SkillControl m_CSkill;

	private UnderAttackControl m_CUnderAttack;

	private EasyMotion2D.Camera2D m_Cameral2D;

	private PlayerControl m_PlayerCon;

	private SceneControl m_SceneControl;

	/// <summary>
	/// Caches sibling components and the scene camera and registers the state handlers. A missing
	/// MoveControl is logged but setup continues.
	/// </summary>
	private void Awake()
	{
		base.Start();
		this.m_CMove = base.GetComponent<MoveControl>();
		if (this.m_CMove == null)
		{
            Debug.LogError("no move control");
		}
		this.m_CComAttack = base.GetComponent<ComAttackControl>();
		this.m_CSkill = base.GetComponent<SkillControl>();
		this.m_CUnderAttack = base.GetComponent<UnderAttackControl>();
		this.m_Cameral2D = SceneControl.mSelf.m_Camera2D;
		this.m_PlayerCon = base.GetComponent<PlayerControl>();
		// These keys must match the number each handler writes into m_iAutoState, because Update
		// looks handlers up by that number.
		this.aiDelegates.Add(0, new AutoAiDelegate(this.InitProcess));
		this.aiDelegates.Add(1, new AutoAiDelegate(this.FightProcess));
		this.aiDelegates.Add(2, new AutoAiDelegate(this.CommonAttackProcess));
		this.aiDelegates.Add(3, new AutoAiDelegate(this.EscapeProcess));
		this.aiDelegates.Add(4, new AutoAiDelegate(this.TransformProcess));
		this.aiDelegates.Add(5, new AutoAiDelegate(this.WalkRightProcess));
		this.aiDelegates.Add(6, new AutoAiDelegate(this.HealProcess));
		this.aiDelegates.Add(7, new AutoAiDelegate(this.MoneyProcess));

        base.Working = true;
	}

	public bool IsAuto()
	{
		return this.AutoAI;
	}

	/// <summary>
	/// Sets the auto-fight message text and hides it until ChangeFightState shows it. A null
	/// control leaves the message calls skipped.
	/// </summary>
	public void SetSceneControl(SceneControl control)
	{
		this.m_SceneControl = control;
		if (this.m_SceneControl != null)
		{
			this.m_SceneControl.DisplayAutoFightMessage(CDataMgr.GetText(502));
			this.m_SceneControl.ShowAutoFightMessage(false);
		}
	}

	/// <summary>
	/// Enabling recomputes the attack band from ComAttackControl each time, shrinking both ends
	/// inward by 10.
	/// </summary>
	public void ChangeFightState(bool enable)
	{
		if (enable)
		{
			this.commonRangeMin = this.m_CComAttack.GetModelRangeXMin() + 10f;
			this.commonRangeMax = this.m_CComAttack.GetModelRangeXMax() - 10f;
			this.commonRangeHight = this.m_CComAttack.GetModelRangeHight();
			// Shrinking can invert the band. For example, a model range of 20 to 25 gives min 30
			// and max 15, so max is raised to 30.
			if (this.commonRangeMax < this.commonRangeMin)
			{
				this.commonRangeMax = this.commonRangeMin;
			}
			this.AutoAI = true;
			if (this.m_SceneControl != null)
			{
				this.m_SceneControl.ShowAutoFightMessage(true);
				this.m_SceneControl.SetAutoFight(true);
			}
		}
		else
		{
			this.AutoAI = false;
			if (this.m_SceneControl != null)
			{
				this.m_SceneControl.ShowAutoFightMessage(false);
				this.m_SceneControl.SetAutoFight(false);
			}
		}
	}

	private void Update()
	{
		if (!base.Working)
		{
			return;
		}
		if (!this.AutoAI)
		{
			return;
		}
		// Throttle: if a tick ran at 1000 ms, no handler runs again until server time reaches
		// 1300.
		if (Client.GetServerTimeMills() - this.m_lLastCheckTime < this.m_lCheckTimeIntv)
		{
			return;
		}
		this.m_lLastCheckTime = Client.GetServerTimeMills();
		if (this.m_iAutoState != 2)
		{
            this.commonAttackCount = 0;
		}
		AutoAiDelegate autoAiDelegate = null;
		// A handler that returns false (or a missing one) hands control to InitProcess, which
		// picks a new state within the same tick.
		if (this.m_iAutoState >= 0)
		{
			autoAiDelegate = this.aiDelegates[this.m_iAutoState];
		}
		if (autoAiDelegate == null || !autoAiDelegate())
		{
			this.InitProcess();
		}
	}

	/// <summary>
	/// Picks the next state by priority: status 6 escapes, then healing, fighting, money, the
	/// CrossType 5 object, and finally walking right. It runs the chosen handler at once and always
	/// reports success, ignoring that handler's result.
	/// </summary>
	private bool InitProcess()
	{
		if (this.m_iAutoState != 0)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 0;
		}
		if (base.m_aActionControl.CurrStatus == 6)
		{
			this.EscapeProcess();
			return true;
		}
		float lifePer = this.m_CUnderAttack.GetLifePer();
		// Healing starts only below 0.9, but HealProcess continues until life exceeds 0.9. At
		// exactly 0.9 an active heal continues but none starts.
		if (lifePer < 0.9 && (this.GetHealBucket() != null || this.GetHealBlood() != null))
		{
			this.HealProcess();
			return true;
		}
		if (this.EnemyExist())
		{
			this.FightProcess();
			return true;
		}
		if (this.GetMoney() != null)
		{
			this.MoneyProcess();
			return true;
		}
		if (this.ChuanSongExist())
		{
			this.TransformProcess();
			return true;
		}
		this.WalkRightProcess();
		return true;
	}

	/// <summary>
	/// Tries, in order, to escape, refresh the target, chase it directly under status 5, use a
	/// skill, common-attack when in range, and otherwise walk to an attack position.
	/// </summary>
	private bool FightProcess()
	{
		if (this.m_iAutoState != 1)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 1;
		}
		if (base.m_aActionControl.CurrStatus == 6)
		{
			this.EscapeProcess();
			return true;
		}
		this.SetEnemy();
		if (this.m_mAttackObject == null)
		{
			return false;
		}
		if (base.m_aActionControl.CurrStatus == 5)
		{
			this.Walk(this.m_mAttackObject.GObject.transform.position);
			return true;
		}
		if (this.AttackSkill())
		{
			return true;
		}
		if (this.InCommonAttackRange(this.m_mAttackObject) && this.Attack(true))
		{
			return true;
		}
		// WalkTo returns false when the player is already at the attack position. In that case one
		// more attack is tried before the target is dropped, so SetEnemy picks again on the next
		// fight tick.
		if (!this.WalkTo(this.m_mAttackObject))
		{
			if (this.Attack(true))
			{
				return true;
			}
			this.m_mAttackObject = null;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Entered from Attack while FightProcess holds state 1, so entry starts the count at 0. Each
	/// later tick adds 1, and the fifth repeat returns false: at most four repeats after entry.
	/// </summary>
	private bool CommonAttackProcess()
	{
		if (this.m_iAutoState != 2)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 2;
		}
		else
		{
			this.commonAttackCount++;
			if (this.commonAttackCount > 4)
			{
				return false;
			}
		}
		// Statuses 5, 6, 7 and 8 block attacking; returning false sends control back to
		// InitProcess.
		if (base.m_aActionControl.CurrStatus == 6 || base.m_aActionControl.CurrStatus == 7 || base.m_aActionControl.CurrStatus == 8 || base.m_aActionControl.CurrStatus == 5)
		{
			return false;
		}
		if (!this.CheckAttackObject())
		{
			return false;
		}
		Vector3 pos = new Vector3(this.m_mAttackObject.GObject.transform.position.x, this.m_mAttackObject.GObject.transform.position.y, this.m_mAttackObject.GObject.transform.position.z);
		// Aims at the near edge of the target's collider on the facing side, but never closer than
		// commonRangeMin. For example, facing right with the player at x 100, min 30 and width 40:
		// a target at 200 gives 180, and a target at 110 gives 90, clamped to 130.
		if (base.m_aActionControl.m_fDirX > 0f)
		{
			pos.x -= this.m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (pos.x < base.transform.position.x + this.commonRangeMin)
			{
				pos.x = base.transform.position.x + this.commonRangeMin;
			}
		}
		else
		{
			pos.x += this.m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (pos.x > base.transform.position.x - this.commonRangeMin)
			{
				pos.x = base.transform.position.x - this.commonRangeMin;
			}
		}
		ModelAttack validModel = this.m_CComAttack.GetValidModel(pos);
		if (validModel != null && this.m_CComAttack.AttackBegin(validModel, pos))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Chooses the farther of the range's top and bottom edges at the player's current x, once per
	/// entry. For example, with bottom 0, top 300 and player y 100, the top edge (distance 200) is
	/// chosen. Arrival returns false.
	/// </summary>
	private bool EscapeProcess()
	{
		if (this.m_iAutoState != 3)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 3;
			this.m_pStopPoint = null;
		}
		if (this.m_pStopPoint == null)
		{
			Point rangeTopPoint = this.GetRangeTopPoint();
			Point rangeBottomPoint = this.GetRangeBottomPoint();
			if (this.Distance(rangeTopPoint) < this.Distance(rangeBottomPoint))
			{
				this.m_pStopPoint = rangeBottomPoint;
			}
			else
			{
				this.m_pStopPoint = rangeTopPoint;
			}
		}
		return this.Walk(this.m_pStopPoint);
	}

	/// <summary>
	/// The destination is the first CrossType 5 object's position, fixed at entry. Returns false if
	/// there is none or once the player has arrived.
	/// </summary>
	private bool TransformProcess()
	{
		if (this.m_iAutoState != 4)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 4;
			this.m_pStopPoint = null;
		}
		if (this.m_pStopPoint == null)
		{
			CrossControl chuanSong = this.GetChuanSong();
			if (chuanSong == null)
			{
				return false;
			}
			this.m_pStopPoint = new Point();
			this.m_pStopPoint.x = chuanSong.transform.position.x;
			this.m_pStopPoint.y = chuanSong.transform.position.y;
		}
		return this.Walk(this.m_pStopPoint);
	}

	/// <summary>
	/// Walks to 100 units inside the right edge of the range at the player's entry y.
	/// </summary>
	private bool WalkRightProcess()
	{
		if (this.m_iAutoState != 5)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 5;
			this.m_pStopPoint = null;
		}
		if (this.m_pStopPoint == null)
		{
			this.m_pStopPoint = this.GetRangeRightPoint();
		}
		if (base.m_aActionControl.CurrStatus == 6)
		{
			this.EscapeProcess();
			return true;
		}
		// Any enemy makes this return false, so InitProcess switches to fighting on the same tick.
		return !this.EnemyExist() && this.Walk(this.m_pStopPoint);
	}

	/// <summary>
	/// Prefers a CrossType 2 object and walks onto it. Otherwise it walks to an attack position
	/// beside a CrossType 3 object and common-attacks it. Returns false once life exceeds 0.9 or
	/// when no action is possible.
	/// </summary>
	private bool HealProcess()
	{
		if (this.m_iAutoState != 6)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 6;
			this.m_pStopPoint = null;
		}
		float lifePer = this.m_CUnderAttack.GetLifePer();
		if (lifePer > 0.9)
		{
			return false;
		}
		CrossControl healBlood = this.GetHealBlood();
		if (healBlood != null)
		{
			return this.Walk(healBlood.transform.position);
		}
		CrossControl healBucket = this.GetHealBucket();
		if (healBucket != null)
		{
			// Uses the same spacing rule as for enemies, so the player stands within common-attack
			// reach of the object.
			Point targetPoint = this.GetTargetPoint(healBucket.transform.position);
			if (this.Arrived(targetPoint))
			{
				ModelAttack validModel = this.m_CComAttack.GetValidModel(healBucket.transform.position);
				if (validModel != null)
				{
					return this.m_CComAttack.AttackBegin(validModel, healBucket.transform.position);
				}
			}
			else
			{
				return this.Walk(targetPoint);
			}
		}
		return false;
	}

	/// <summary>
	/// Walks onto the first money object that GetMoney finds. Returns false when none remains or on
	/// arrival.
	/// </summary>
	private bool MoneyProcess()
	{
		if (this.m_iAutoState != 7)
		{
			this.m_lProcessBeginTime = Client.GetServerTimeMills();
			this.m_iAutoState = 7;
			this.m_pStopPoint = null;
		}
		if (base.m_aActionControl.CurrStatus == 6)
		{
			this.EscapeProcess();
			return true;
		}
		CrossControl money = this.GetMoney();
		return money != null && this.Walk(money.transform.position);
	}

	private bool CheckAttackObject()
	{
		return this.m_mAttackObject != null && this.m_mAttackObject.Valid && this.m_mAttackObject.Visible && this.m_mAttackObject.Display;
	}

	/// <summary>
	/// Turns toward the target and aims at the same clamped point as CommonAttackProcess. If a
	/// skill fits, its stick is passed to PlayerControl and true is returned even when no stick is
	/// found. Otherwise it falls back to a common attack, which switches the state to 2.
	/// </summary>
	private bool Attack(bool log)
	{
		if (base.m_aActionControl.CurrStatus == 6 || base.m_aActionControl.CurrStatus == 7 || base.m_aActionControl.CurrStatus == 8 || base.m_aActionControl.CurrStatus == 5)
		{
			return false;
		}
		if (!this.CheckAttackObject())
		{
			return false;
		}

		Vector3 pos = new Vector3(this.m_mAttackObject.GObject.transform.position.x, this.m_mAttackObject.GObject.transform.position.y, this.m_mAttackObject.GObject.transform.position.z);
		// A positive product means the player faces away. For example, dirX 1 with the player at
		// 200 and the target at 100 gives 100, so the direction flips to -1.
		if (base.m_aActionControl.m_fDirX * (base.transform.position.x - pos.x) > 0f)
		{
			base.m_aActionControl.SetDir(-base.m_aActionControl.m_fDirX, base.m_aActionControl.m_fDirY);
		}
		if (base.m_aActionControl.m_fDirX > 0f)
		{
			pos.x -= this.m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (pos.x < base.transform.position.x + this.commonRangeMin)
			{
				pos.x = base.transform.position.x + this.commonRangeMin;
			}
		}
		else
		{
			pos.x += this.m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (pos.x > base.transform.position.x - this.commonRangeMin)
			{
				pos.x = base.transform.position.x - this.commonRangeMin;
			}
		}
		ModelSkill validModel = this.m_CSkill.GetValidModel(pos);
		if (validModel != null)
		{
			Attackstick attackstick = this.m_PlayerCon.GetAttackstick(validModel);
			if (attackstick != null)
			{
				this.m_PlayerCon.autorAttackstick = attackstick;
			}
			return true;
		}
		return this.CommonAttackProcess();
	}

	/// <summary>
	/// Like Attack, but aims at the target's centre and has no common-attack fallback.
	/// </summary>
	private bool AttackSkill()
	{
		if (base.m_aActionControl.CurrStatus == 6 || base.m_aActionControl.CurrStatus == 7 || base.m_aActionControl.CurrStatus == 8 || base.m_aActionControl.CurrStatus == 5)
		{
			return false;
		}
		if (!this.CheckAttackObject())
		{
			return false;
		}
		Vector3 pos = new Vector3(this.m_mAttackObject.GObject.transform.position.x, this.m_mAttackObject.GObject.transform.position.y, this.m_mAttackObject.GObject.transform.position.z);
		if (base.m_aActionControl.m_fDirX * (base.transform.position.x - pos.x) > 0f)
		{
			base.m_aActionControl.SetDir(-base.m_aActionControl.m_fDirX, base.m_aActionControl.m_fDirY);
		}
		ModelSkill validModel = this.m_CSkill.GetValidModel(pos);
		if (validModel != null)
		{
			Attackstick attackstick = this.m_PlayerCon.GetAttackstick(validModel);
			if (attackstick != null)
			{
				this.m_PlayerCon.autorAttackstick = attackstick;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes the first CrossType 5 object without checking scene order or visibility, unlike the
	/// other lookups.
	/// </summary>
	private CrossControl GetChuanSong()
	{
		List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
		for (int i = 0; i < crosseList.Count; i++)
		{
			if (crosseList[i].Data.CrossType == 5)
			{
				return crosseList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Only objects in the current attack order that are visible count. GetHealBlood and GetMoney
	/// filter the same way, and GetMoney also requires a position inside the range.
	/// </summary>
	private CrossControl GetHealBucket()
	{
		List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
		for (int i = 0; i < crosseList.Count; i++)
		{
			if (crosseList[i].Data.CrossType == 3 && crosseList[i].SceneOrderId == this.m_sSceneControl.CurrAttackOrder && crosseList[i].Visible)
			{
				return crosseList[i];
			}
		}
		return null;
	}

	private CrossControl GetHealBlood()
	{
		List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
		for (int i = 0; i < crosseList.Count; i++)
		{
			if (crosseList[i].Data.CrossType == 2 && crosseList[i].SceneOrderId == this.m_sSceneControl.CurrAttackOrder && crosseList[i].Visible)
			{
				return crosseList[i];
			}
		}
		return null;
	}

	private CrossControl GetMoney()
	{
		List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
		for (int i = 0; i < crosseList.Count; i++)
		{
			if (crosseList[i].Data.CrossType == 4 && crosseList[i].SceneOrderId == this.m_sSceneControl.CurrAttackOrder && crosseList[i].Visible && this.InRange(crosseList[i].transform.position, 0f))
			{
				return crosseList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// While the current target stays usable, it switches to another enemy only if that enemy's
	/// attack position is closer. Otherwise it picks the nearest usable enemy by straight distance.
	/// Ties keep the earlier pick.
	/// </summary>
	private void SetEnemy()
	{
		List<ModelGameObject> allEnemies = this.GetAllEnemies();
		if (this.m_mAttackObject != null)
		{
			if (this.m_mAttackObject.IsDead || this.m_mAttackObject.Disappear || !this.m_mAttackObject.Valid || !this.m_mAttackObject.Visible || !this.m_mAttackObject.Display)
			{
				this.m_mAttackObject = null;
			}
			else
			{
				foreach (ModelGameObject current in allEnemies)
				{
					if (!current.IsDead && current.Valid && current.Visible && current.Display)
					{
						if (this.m_mAttackObject == null)
						{
							this.m_mAttackObject = current;
						}
						else if (this.DistanceAttackRange(current) < this.DistanceAttackRange(this.m_mAttackObject))
						{
							this.m_mAttackObject = current;
						}
					}
				}
				return;
			}
		}
		foreach (ModelGameObject current2 in allEnemies)
		{
			if (!current2.IsDead && current2.Valid && current2.Visible && current2.Display)
			{
				if (this.m_mAttackObject == null)
				{
					this.m_mAttackObject = current2;
				}
				else if (this.Distance(current2) < this.Distance(this.m_mAttackObject))
				{
					this.m_mAttackObject = current2;
				}
			}
		}
	}

	/// <summary>
	/// Returns false when the player already stands at the attack position or the walk does not
	/// start.
	/// </summary>
	private bool WalkTo(ModelGameObject obj)
	{
		Point targetPoint = this.GetTargetPoint(obj);
		return !this.Arrived(targetPoint) && this.Walk(targetPoint);
	}

	private bool Walk(Vector3 v)
	{
		Point targetPoint = new Point();
		targetPoint.x = v.x;
		targetPoint.y = v.y;
		return this.Walk(targetPoint);
	}

	/// <summary>
	/// Arrival means within 5 units on both axes. Movement then stops, the player turns toward the
	/// target's x, and false is returned, so callers treat arrival as their handler being done.
	/// Otherwise BeginMove is issued again each tick.
	/// </summary>
	private bool Walk(Point targetPoint)
	{
		if (targetPoint != null)
		{
			if (this.Arrived(targetPoint))
			{
				this.m_CMove.StopMove((Vector3)base.m_aActionControl.CurrDir());
				if (base.m_aActionControl.m_fDirX * (base.transform.position.x - targetPoint.x) > 0f)
				{
					base.m_aActionControl.SetDir(-base.m_aActionControl.m_fDirX, base.m_aActionControl.m_fDirY);
				}
				return false;
			}
			this.m_CMove.BeginMove(0, targetPoint, Vector3.zero, null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns a spot on the target's y from which a common attack reaches it. The player's x is
	/// kept if already within [min, max] on either side. A player too far away is moved to max
	/// distance; one too close steps back to min, using the side that stays inside the range. For
	/// example, with min 30, max 80 and target x 500: a player at 300 gets 420, at 450 stays, and
	/// at 490 gets 470.
	/// </summary>
	private Point GetTargetPoint(Vector3 pos)
	{
		Point point = new Point();
		point.y = pos.y;
		point.x = pos.x;
		float num = base.transform.position.x;
		if (num < point.x - this.commonRangeMax)
		{
			point.x -= this.commonRangeMax;
			return point;
		}
		if (num < point.x - this.commonRangeMin)
		{
			point.x = num;
			return point;
		}
		if (num <= point.x)
		{
			if (point.x - this.commonRangeMin > base.m_aActionControl.m_Range.left)
			{
				point.x -= this.commonRangeMin;
				return point;
			}
			point.x += this.commonRangeMin;
			return point;
		}
		else
		{
			if (num < point.x + this.commonRangeMin)
			{
				if (point.x + this.commonRangeMin < base.m_aActionControl.m_Range.right)
				{
					point.x += this.commonRangeMin;
					return point;
				}
				point.x -= this.commonRangeMin;
				return point;
			}
			else
			{
				if (num < point.x + this.commonRangeMax)
				{
					point.x = num;
					return point;
				}
				point.x += this.commonRangeMax;
				return point;
			}
		}
	}

	/// <summary>
	/// True when the target collider's horizontal span overlaps the left band [x-max, x-min] or the
	/// right band [x+min, x+max], and its centre y lies within half the band height. For example,
	/// with the player at 100, min 30 and max 80, a target at 160 with width 20 spans 150 to 170
	/// and overlaps 130 to 180.
	/// </summary>
	private bool InCommonAttackRange(ModelGameObject obj)
	{
		Vector3 position = obj.GObject.transform.position;
		float num = base.transform.position.x;
		float num2 = base.transform.position.y;
		float num3 = position.x - obj.CUnderAttack.Data.Collider_Width / 2;
		float num4 = position.x + obj.CUnderAttack.Data.Collider_Width / 2;
		if (num4 > num - this.commonRangeMax && num3 < num - this.commonRangeMin && position.y > num2 - this.commonRangeHight / 2f && position.y < num2 + this.commonRangeHight / 2f)
		{
			return true;
		}
		return num3 < num + this.commonRangeMax && num4 > num + this.commonRangeMin && position.y > num2 - this.commonRangeHight / 2f && position.y < num2 + this.commonRangeHight / 2f;
	}

	private Point GetTargetPoint(ModelGameObject obj)
	{
		return this.GetTargetPoint(obj.GObject.transform.position);
	}

	private Point GetRangeLeftPoint()
	{
		return new Point
		{
			x = (float)(base.m_aActionControl.m_Range.left + 100),
			y = base.transform.position.y
		};
	}

	private Point GetRangeRightPoint()
	{
		return new Point
		{
			x = base.m_aActionControl.m_Range.right - 100f,
			y = base.transform.position.y
		};
	}

	private Point GetRangeTopPoint()
	{
		return new Point
		{
			x = base.transform.position.x,
			y = (float)base.m_aActionControl.m_Range.top
		};
	}

	private Point GetRangeBottomPoint()
	{
		return new Point
		{
			x = base.transform.position.x,
			y = (float)base.m_aActionControl.m_Range.bottom
		};
	}

	/// <summary>
	/// A null point never counts as the same position.
	/// </summary>
	private bool SamePosition(Point from, Point to)
	{
		if (from == null || to == null)
		{
			return false;
		}
		float num = Mathf.Abs(from.x - to.x);
		float num2 = Mathf.Abs(from.y - to.y);
		return num2 < 5f && num < 5f;
	}

	private bool Arrived(Point pos)
	{
		Point from = new Point
		{
			x = base.transform.position.x,
			y = base.transform.position.y
		};
		return this.SamePosition(from, pos);
	}

	/// <summary>
	/// Distance to the spot the player would attack from, not to the enemy itself.
	/// </summary>
	private float DistanceAttackRange(ModelGameObject obj)
	{
		Point targetPoint = this.GetTargetPoint(obj);
		return this.Distance(targetPoint);
	}

	private float Distance(ModelGameObject obj)
	{
		return this.Distance(new Point
		{
			x = obj.GObject.transform.position.x,
			y = obj.GObject.transform.position.y
		});
	}

	private float Distance(Point p)
	{
		float num = p.x - base.transform.position.x;
		float num2 = p.y - base.transform.position.y;
		return Mathf.Sqrt(num * num + num2 * num2);
	}

	/// <summary>
	/// Bounds are strict. rightMargin widens only the right edge, so enemies just past it still
	/// count.
	/// </summary>
	private bool InRange(Vector3 pos, float rightMargin)
	{
		return pos.x > base.m_aActionControl.m_Range.left && pos.x < base.m_aActionControl.m_Range.right + rightMargin && pos.y > base.m_aActionControl.m_Range.bottom && pos.y < base.m_aActionControl.m_Range.top;
	}

	/// <summary>
	/// Objects carrying PlayerAIControl are always included. Other enemies must be in the current
	/// attack order and inside the range.
	/// </summary>
	private List<ModelGameObject> GetAllEnemies()
	{
		List<ModelGameObject> list = new List<ModelGameObject>();
		Dictionary<long, ModelGameObject> enemyGamObjs = this.m_sSceneControl.EnemyGamObjs;
		foreach (ModelGameObject current in enemyGamObjs.Values)
		{
			ModelGameObject item = current;
			if (item.GObject.GetComponent<PlayerAIControl>() != null)
			{
				list.Add(item);
			}
			else
			{
				if (item.SceneOrderId == this.m_sSceneControl.CurrAttackOrder && this.InRange(item.GObject.transform.position, this.commonRangeMax + item.CUnderAttack.Data.Collider_Width / 2))
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	private bool EnemyExist()
	{
		List<ModelGameObject> allEnemies = this.GetAllEnemies();
		return allEnemies.Count > 0;
	}

	/// <summary>
	/// Applies the same test as GetChuanSong but only reports whether a match exists.
	/// </summary>
	private bool ChuanSongExist()
	{
		List<CrossControl> crosseList = this.m_sSceneControl.CrosseList;
		for (int i = 0; i < crosseList.Count; i++)
		{
			if (crosseList[i].Data.CrossType == 5)
			{
				return true;
			}
		}
		return false;
	}
}
