/*
 * Keeps the client's quest bookkeeping. It creates a Quest object for each record in the quest
 * table and sorts non-daily quest ids into five state sets: cannot accept, acceptable, accepted,
 * finishable and finished. Daily quest ids go into a separate list. Outgoing requests go through
 * CClientSendMessage, and the matching On methods apply the server's answer, move ids between sets
 * and raise Client notifications. Every condition counter follows one convention: -1 means the
 * condition is not being counted, BeginConditionCount starts it at 0, OnQuestCondition overwrites
 * it with server values, and EndConditionCount returns it to -1 or 0. Init must run first; Clear
 * undoes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

/// <summary>
/// Quest ids are the keys everywhere, and most members dereference GetQuest results without a null
/// check. Any id placed in a set or list is therefore expected to have a Quest registered by Init.
/// </summary>
public class QuestManager
{
	// 引导任务
	private int m_GuideQuestId = 0;

	// 日常任务列表
	private List<int> m_DailyQuests = new List<int>();

	// 可以接取的任务
	private HashSet<int> m_AcceptableQuests = new HashSet<int>();

	// 已经接取的任务
	private HashSet<int> m_AcceptedQuests = new HashSet<int>();

	// 可以结束的任务
	private HashSet<int> m_FinishableQuests = new HashSet<int>();

	// 已经完成的任务
	private HashSet<int> m_FinishedQuests = new HashSet<int>();

	// 还不能接的任务
	private HashSet<int> m_CannotAcceptQuests = new HashSet<int>();

	// 任务列表
	private Dictionary<int, Quest> m_Quests = new Dictionary<int, Quest>();

	/// <summary>
	/// Scratch buffer for ids leaving m_CannotAcceptQuests. The CheckAcceptable overloads fill it
	/// while enumerating that set and apply the moves afterwards, because changing a HashSet inside
	/// its own foreach throws InvalidOperationException. It is cleared after each use, so it is
	/// empty between calls.
	/// </summary>
	private List<int> m_Temp = new List<int>();

	/// <summary>
	/// Public and written from outside. Inside this class it is only reset to -1, by
	/// OnQuestFinished after each finished quest.
	/// </summary>
	public int BattleMapGuid = -1;

	// 击杀怪物数量
	private Dictionary<int, int> m_KilledMonsters = new Dictionary<int, int>();

	// 已通关关卡
	private Dictionary<int, int> m_PassedScenes = new Dictionary<int, int>();

	// 对话
	private Dictionary<int, Dictionary<int, int>> m_Talk = new Dictionary<int, Dictionary<int, int>>();

	// 强化
	private int m_StrengthenCount = -1;

	// 契约仙姬培养
	private int m_FairyDevelopCount = -1;

	// 神器强化
	private int m_DivineCount = -1;

	// 穿戴装备
	private int m_EquipCount = -1;

	// 穿戴契约仙姬装备
	private int m_FairyEquipCount = -1;

	// 技能升级
	private int m_SkillUpCount = -1;

	// 被动技能升级
	private int m_PassiveSkillUpCount = -1;

	// 仙姬技能升级
	private int m_FairySkillUpCount = -1;

	// 仙姬被动技能升级
	private int m_FairyPassiveSkillUpCount = -1;

	// 在线切磋
	private int m_PvPAsyncCount = -1;

	// 竞技场
	private int m_PvPCount = -1;

	// 升星
	private int m_StarCount = -1;

	// 神使之力
	private int m_GodPowerCount = -1;

	// 爬塔
	private int m_TowerCount = -1;

	// 已通关的大关卡数量
	private int m_PassedSceneCount = -1;

	//任意竞技
	private int m_PvPOrPvPAsync = -1;

	//符文
	private int m_RuneCount = -1;

	//消耗钻石
	private int m_ConsumeDiamond = -1;

	//成功喂养
	private int m_FeedFariyCount = -1;

	//宝石合成
	private int m_CompleteGemCount = -1;

	//宝石镶嵌
	private int m_InlayGemCount = -1;

	//连续推图
	private int m_PveMoreCount = -1;

	// 消费
	private int m_RevenueCount = -1;

	/// <summary>
	/// The state collections are returned by reference, so callers see live contents, and anything
	/// they change alters the manager's own bookkeeping.
	/// </summary>
	public List<int> DailyQuests
	{
		get { return m_DailyQuests; }
	}

	public HashSet<int> AcceptableQuests
	{
		get { return m_AcceptableQuests; }
	}

	public HashSet<int> AcceptedQuests
	{
		get { return m_AcceptedQuests; }
	}

	public HashSet<int> FinishableQuests
	{
		get { return m_FinishableQuests; }
	}

	public HashSet<int> FinishedQuests
	{
		get { return m_FinishedQuests; }
	}

	public HashSet<int> CannotAcceptQuests
	{
		get { return m_CannotAcceptQuests; }
	}

	/// <summary>
	/// 0 means no guide quest. UpdateGuideQuest overwrites any value set here on its next run,
	/// which happens after Init, after accepting a main quest, after finishing the guide quest, and
	/// on level up.
	/// </summary>
	public int GuideQuestId
	{
		set { m_GuideQuestId = value; }
		get { return m_GuideQuestId; }
	}

	/// <summary>
	/// Empties every set and map, puts every counter back to -1 and detaches the level handler that
	/// Init attached, so a later Init leaves a single subscription. GuideQuestId and BattleMapGuid
	/// keep their values.
	/// </summary>
	public void Clear()
	{
		m_DailyQuests.Clear();
		m_AcceptableQuests.Clear();
		m_AcceptedQuests.Clear();
		m_FinishableQuests.Clear();
		m_FinishedQuests.Clear();
		m_CannotAcceptQuests.Clear();
		m_Quests.Clear();
		m_KilledMonsters.Clear();
		m_PassedScenes.Clear();
		m_Talk.Clear();
		m_StrengthenCount = -1;
		m_FairyDevelopCount = -1;
		m_DivineCount = -1;
		m_EquipCount = -1;
		m_FairyEquipCount = -1;
		m_SkillUpCount = -1;
		m_PassiveSkillUpCount = -1;
		m_FairySkillUpCount = -1;
		m_FairyPassiveSkillUpCount = -1;
		m_PvPAsyncCount = -1;
		m_PvPCount = -1;
		m_StarCount = -1;
		m_GodPowerCount = -1;
		m_PassedSceneCount = -1;
		m_PvPOrPvPAsync = -1;
		m_ConsumeDiamond = -1;
		m_TowerCount = -1;
		m_RuneCount = -1;
		m_FeedFariyCount = -1;
		m_CompleteGemCount = -1;
		m_InlayGemCount = -1;
		m_PveMoreCount = -1;
		m_RevenueCount = -1;
		Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
	}

	/// <summary>
	/// Appends rather than replaces, which is why OnGetDailyQuest clears the list first. Ids with
	/// no registered Quest are skipped. State and level are stored on the Quest, and this path adds
	/// the id only to the list, never to the state sets.
	/// </summary>
	public void InitDailyQuest(List<PBQuestState> quests)
	{
		foreach (PBQuestState questState in quests)
		{
			Quest quest = GetQuest(questState.quest_id);
			if (quest != null)
			{
				quest.State = (QuestState)questState.state;
				quest.Level = questState.level;
				m_DailyQuests.Add(questState.quest_id);
			}
		}
	}

	/// <summary>
	/// 接受任务结果
	/// </summary>
	public void Init(List<PBCondition> questData, List<PBQuestState> quests)
	{
		// Counters are applied before the quest loops below. In a fresh or cleared manager the
		// refresh at the end of OnQuestCondition therefore finds no accepted quests, but the
		// counters are in place for later target refreshes.
		OnQuestCondition(questData);

		// 初始化所有任务
		for (int i = 0; i < CDataMgr.Quest.GetRecordCount(); ++i)
		{
			// Column 0 of each table row is read as the quest id. Every quest gets a Quest object,
			// and all but daily quests start as cannot-accept until the server list below says
			// otherwise.
			int questId = CDataMgr.Quest.GetDataByNumber<int>(i, 0);
			InitAllQuest(questId);
			Quest quest = GetQuest(questId);
			if (quest.Type != QuestType.QT_Everyday)
			{
				m_CannotAcceptQuests.Add(questId);
			}
		}

		// 初始化服务器传过来的任务
		foreach (PBQuestState questState in quests)
		{
			// Ids unknown to the local quest table are ignored, which keeps the sets limited to
			// quests that have a Quest object.
			if (!CDataMgr.Quest.HasIndex(questState.quest_id))
			{
				continue;
			}
			// Each accepted server entry first leaves the cannot-accept set and then joins the one
			// set matching its state. An unknown state value leaves it in no set and only writes a
			// log line.
			m_CannotAcceptQuests.Remove(questState.quest_id);
			switch ((QuestState)questState.state)
			{
				case QuestState.QS_Acceptable:
				{
					Quest quest = GetQuest(questState.quest_id);
					m_AcceptableQuests.Add(questState.quest_id);
					quest.State = QuestState.QS_Acceptable;
				}
					break;
				case QuestState.QS_Accepted:
				{
					Quest quest = GetQuest(questState.quest_id);
					m_AcceptedQuests.Add(questState.quest_id);
					quest.State = QuestState.QS_Accepted;
				}
					break;
				case QuestState.QS_Finishable:
				{
					Quest quest = GetQuest(questState.quest_id);
					m_FinishableQuests.Add(questState.quest_id);
					quest.State = QuestState.QS_Finishable;
				}
					break;
				// A finished quest's State is set to match its set membership.
				case QuestState.QS_Finished:
					m_FinishedQuests.Add(questState.quest_id);
					GetQuest(questState.quest_id).State = QuestState.QS_Finished;
					break;
				default:
					Debug.Log("QuestState Error");
					break;
			}
		}

		// The guide is chosen only once all sets are filled. The level handler is attached last
		// because OnExpLevelChanged reads every set.
		UpdateGuideQuest();
		Client.Instance.ExpLevelChanged += OnExpLevelChanged;
	}

	public void InitAllQuest(int id)
	{
		// A second call for the same id keeps the existing Quest along with its state.
		if (!m_Quests.ContainsKey(id))
		{
			Quest quest = new Quest(id);
			m_Quests.Add(id, quest);
		}
	}

	/// <summary>
	/// Writes the message through Debug.Log and then calls Application.Quit; nothing is stored
	/// anywhere else.
	/// </summary>
	public void WriteErrorLogToLocal(string error)
	{
		Debug.Log(error);
		Application.Quit();
	}

	/// <summary>
	/// Returns null silently for ids of 0 or below. For a positive id that was never registered it
	/// logs and returns null.
	/// </summary>
	public Quest GetQuest(int id)
	{
		if (id > 0)
		{
			if (m_Quests.ContainsKey(id))
			{
				return m_Quests[id];
			}
			Debug.Log("invalidate quest id=" + id);
		}
		return null;
	}

	/// <summary>
	/// Level-up pass over every locked quest. Column 3 of the quest table is read as the
	/// prerequisite id, with -1 meaning none. A quest unlocks when its prerequisite is met and
	/// Quest.CheckAcceptable agrees; for example, quest 12 with prerequisite 11 moves only once 11
	/// is in m_FinishedQuests and its own check passes.
	/// </summary>
	private void CheckAcceptable()
	{
		foreach (int id in m_CannotAcceptQuests)
		{
			int previousQuest = (int)CDataMgr.Quest.GetData(id, 3);
			if (previousQuest == -1 || m_FinishedQuests.Contains(previousQuest))
			{
				Quest quest = GetQuest(id);
				if (quest.CheckAcceptable())
				{
					quest.State = QuestState.QS_Acceptable;
					m_Temp.Add(id);
				}
			}
		}

		// Moves are applied after enumeration ends, and each moved id also raises
		// Client.DoQuestAccpetable.
		foreach (int id in m_Temp)
		{
			m_CannotAcceptQuests.Remove(id);
			m_AcceptableQuests.Add(id);
			Client.DoQuestAccpetable(id);
		}

		m_Temp.Clear();
	}

	/// <summary>
	/// Narrower pass run when curId finishes. Only quests whose prerequisite column equals curId
	/// are tested, so quests with no prerequisite or a different one wait for the level-up pass.
	/// </summary>
	private void CheckAcceptable(int curId)
	{
		foreach (int id in m_CannotAcceptQuests)
		{
			int previousQuest = (int)CDataMgr.Quest.GetData(id, 3);
			if (previousQuest == curId)
			{
				Quest quest = GetQuest(id);
				if (quest.CheckAcceptable())
				{
					quest.State = QuestState.QS_Acceptable;
					m_Temp.Add(id);
				}
			}
		}

		foreach (int id in m_Temp)
		{
			m_CannotAcceptQuests.Remove(id);
			m_AcceptableQuests.Add(id);
			Client.DoQuestAccpetable(id);
		}

		m_Temp.Clear();
	}

	/// <summary>
	/// Requests the daily list only when the role's level equals the configured level exactly and
	/// no daily quests are held locally.
	/// </summary>
	private void CheckDailyQuest()
	{
		if (Client.ClientRole.level == CPlayerConfig.CanDoDailyQuestLV && Client.QuestMgr.DailyQuests.Count <= 0)
		{
			Client.QuestMgr.GetDailyQuestData();
		}
	}

	/// <summary>
	/// Applies server progress. Kill and pass-scene entries store param2 under the id in param1;
	/// removing before adding makes a repeated id overwrite. Talk entries store param3 under outer
	/// key param1 and inner key param2. Scalar kinds overwrite their counter with param1, except
	/// PveMore, which takes param2. Types not listed are ignored.
	/// </summary>
	public void OnQuestCondition(List<PBCondition> questData)
	{
		foreach (PBCondition questCode in questData)
		{
			switch ((QuestConditionType)questCode.type)
			{
				case QuestConditionType.QCT_KillMonster:
					int monsterId = (int)questCode.param1;
					if (m_KilledMonsters.ContainsKey(monsterId))
					{
						m_KilledMonsters.Remove((int)questCode.param1);
					}
					m_KilledMonsters.Add((int)questCode.param1, questCode.param2);
					break;
				case QuestConditionType.QCT_PassScene:
					int sceneId = (int)questCode.param1;
					if (m_PassedScenes.ContainsKey(sceneId))
					{
						m_PassedScenes.Remove((int)questCode.param1);
					}
					m_PassedScenes.Add((int)questCode.param1, questCode.param2);
					break;
				case QuestConditionType.QCT_PassSceneCount:
					m_PassedSceneCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Talk:
					int key = (int)questCode.param1;
					if (!m_Talk.ContainsKey(key))
					{
						m_Talk.Add(key, new Dictionary<int, int>());
					}
					m_Talk[key][questCode.param2] = questCode.param3;
					break;
				case QuestConditionType.QCT_Strengthen:
					m_StrengthenCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_FairyDevelop:
					m_FairyDevelopCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Divine:
					m_DivineCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Equip:
					m_EquipCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_FairyEquip:
					m_FairyEquipCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_SkillUp:
					m_SkillUpCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_PassiveSkillUp:
					m_PassiveSkillUpCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_FairySkillUp:
					m_FairySkillUpCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_FairyPassiveSkillUp:
					m_FairyPassiveSkillUpCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_PVP:
					m_PvPCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_PVPOrPVPAsync:
					m_PvPOrPvPAsync = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_PVPAsync:
					m_PvPAsyncCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Star:
					m_StarCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_GodPower:
					m_GodPowerCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_ConsumeDiamond:
					m_ConsumeDiamond = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Tower:
					m_TowerCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_Rune:
					m_RuneCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_FeedFariy:
					m_FeedFariyCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_CompleteGem:
					m_CompleteGemCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_InlayGem:
					m_InlayGemCount = (int)questCode.param1;
					break;
				case QuestConditionType.QCT_PveMore:
					m_PveMoreCount = questCode.param2;
					break;
				case QuestConditionType.QCT_Revenue:
					m_RevenueCount = (int)questCode.param1;
					break;
			}
		}

		// After the counters change, every accepted quest recomputes its targets, as does each
		// daily quest whose State is accepted. Quests in other states are not refreshed.
		foreach (int id in m_AcceptedQuests)
		{
			Quest quest = GetQuest(id);
			quest.RefreshTarget();
		}
		foreach (int id in DailyQuests)
		{
			Quest dailyQuest = GetQuest(id);
			if (dailyQuest.State == QuestState.QS_Accepted)
			{
				dailyQuest.RefreshDailyQuestTarget();
			}
		}
	}

	/// <summary>
	/// 更新任务状态
	/// </summary>
	public void OnUpdateQuestState(List<PBQuestState> quests)
	{
		// Daily quests only take the new State, with a notification when they become finishable,
		// and never touch the sets. For the rest, the id leaves the set of its old State and joins
		// the set of its new one. For example, Accepted to Finishable removes it from
		// m_AcceptedQuests, adds it to m_FinishableQuests and raises DoQuestFinishable.
		foreach (PBQuestState questState in quests)
		{
			Quest quest = GetQuest(questState.quest_id);
			if (quest.Type == QuestType.QT_Everyday)
			{
				quest.State = (QuestState)questState.state;
				if (quest.State == QuestState.QS_Finishable)
				{
					Client.DoDailyQuestFinishable(questState.quest_id);
				}
			}
			else
			{
				// The old State has to be read before it is overwritten below; otherwise the id
				// would also stay in its previous set.
				switch (quest.State)
				{
					case QuestState.QS_CanotAccept:
						m_CannotAcceptQuests.Remove(questState.quest_id);
						break;
					case QuestState.QS_Acceptable:
						m_AcceptableQuests.Remove(questState.quest_id);
						break;
					case QuestState.QS_Accepted:
						m_AcceptedQuests.Remove(questState.quest_id);
						break;
					case QuestState.QS_Finishable:
						m_FinishableQuests.Remove(questState.quest_id);
						break;
					case QuestState.QS_Finished:
						m_FinishedQuests.Remove(questState.quest_id);
						break;
					default:
						Debug.Log("QuestState Error");
						break;
				}
				quest.State = (QuestState)questState.state;
				switch (quest.State)
				{
					case QuestState.QS_CanotAccept:
						m_CannotAcceptQuests.Add(questState.quest_id);
						break;
					case QuestState.QS_Acceptable:
						m_AcceptableQuests.Add(questState.quest_id);
						break;
					case QuestState.QS_Accepted:
						m_AcceptedQuests.Add(questState.quest_id);
						break;
					case QuestState.QS_Finishable:
						m_FinishableQuests.Add(questState.quest_id);
						Client.DoQuestFinishable(questState.quest_id);
						break;
					case QuestState.QS_Finished:
						m_FinishedQuests.Add(questState.quest_id);
						break;
					default:
						Debug.Log("QuestState Error");
						break;
				}
			}
		}
	}

	/// <summary>
	/// 领取任务
	/// </summary>
	public void AcceptQuest(int id)
	{
		// Only sends the request; nothing local changes here.
		CClientSendMessage.SendAcceptQuest(id);
	}

	public void OnQuestAccepted(int id)
	{
		// Moves the id from acceptable to accepted before Quest.OnAccepted runs. The guide is
		// recomputed only when a main quest is accepted.
		m_AcceptableQuests.Remove(id);
		m_AcceptedQuests.Add(id);
		Quest quest = GetQuest(id);
		quest.OnAccepted();
		if (quest.Type == QuestType.QT_Main)
		{
			UpdateGuideQuest();
		}
		Client.DoQuestAccpeted(id);
	}

	/// <summary>
	/// 完成任务
	/// </summary>
	public void FinishQuest(int id)
	{
		CClientSendMessage.SendFinishQuest(id);
	}

	public void OnQuestFinished(int id)
	{
		// Moves the id from finishable to finished and unlocks quests that name it as their
		// prerequisite. It recomputes the guide only if this quest was the guide, then clears
		// BattleMapGuid before notifying listeners.
		Quest quest = GetQuest(id);
		m_FinishableQuests.Remove(id);
		m_FinishedQuests.Add(id);
		quest.OnFinished();
		CheckAcceptable(id);
		if (m_GuideQuestId == id)
		{
			UpdateGuideQuest();
		}

		BattleMapGuid = -1;
		Client.DoQuestFinished(id);
	}

	/// <summary>
	/// 放弃日常任务
	/// </summary>
	public void AbandonDailyQuest(int id)
	{
		// Only sends the request; nothing local changes here.
		CClientSendMessage.SendDailyQuestAbandon(id);
	}

	/// <summary>
	/// 放弃日常任务的返回
	/// </summary>
	/// <param name="id"></param>
	public void OnAbandonDailyQuest(int id)
	{
		// The quest goes back to the cannot-accept State but is placed in no set. Each of its
		// finish conditions is ended, which keeps a counter at 0 only if some quest in the
		// accepted or finishable sets still uses that condition.
		Quest q = GetQuest(id);
		q.State = QuestState.QS_CanotAccept;
		foreach (QuestCondition questCondition in q.FininshConditions)
		{
			Client.QuestMgr.EndConditionCount(questCondition);
		}
		m_DailyQuests.Remove(id);
		Client.DoDailyQuestAbandon(id);
	}


	/// <summary>
	/// 刷新日常任务
	/// </summary>
	public void RefreshDailyQuest(int id)
	{
		CClientSendMessage.SendDailyQuestUpdateLv(id);
	}

	/// <summary>
	/// 刷新日常任务
	/// </summary>
	public void RefreshFullStarDailyQuest(int id)
	{
		CClientSendMessage.SendDailyQuestFullStar(id);
	}

	/// <summary>
	/// 刷新日常任务
	/// </summary>
	public void OnRefreshDailyQuest(int id, int state, int level)
	{
		// Only the level is stored. The state argument is passed to listeners without changing
		// Quest.State.
		Quest q = GetQuest(id);
		q.Level = level;
		Client.DoDailyQuestRefresh(id, state, level);
	}

	/// <summary>
	/// 完成日常任务
	/// </summary>
	public void FinishedDailyQuest(int id)
	{
		CClientSendMessage.SendDailyQuestFinished(id);
	}
	/// <summary>
	/// 钻石完成日常任务
	/// </summary>
	public void DiamondFinishedDailyQuest(int id)
	{
		CClientSendMessage.SendDailyQuestDiamondFinished(id);
	}
	/// <summary>
	/// 完成日常任务
	/// </summary>
	public void OnFinishedDailyQuest(int id)
	{
		// Same steps as abandoning, but the quest is marked finished, and the id leaves the daily
		// list before its counters are ended.
		Quest quest = GetQuest(id);
		quest.State = QuestState.QS_Finished;
		m_DailyQuests.Remove(id);
		foreach (QuestCondition questCondition in quest.FininshConditions)
		{
			Client.QuestMgr.EndConditionCount(questCondition);
		}
		Client.DoDailyQuestFinished(id);
	}

	/// <summary>
	/// 接受日常任务
	/// </summary>
	public void AcceptedDailyQuest(int id)
	{
		// Only sends the request; nothing local changes here.
		CClientSendMessage.SendAcceptedDailyQuest(id);
	}

	/// <summary>
	/// 接受日常任务
	/// </summary>
	public void OnAcceptedDailyQuest(int id, int state, int level)
	{
		// Starting the counters turns each -1 into 0 and leaves already-tracked counters
		// untouched, so a counter shared with another quest keeps its progress.
		Quest quest = GetQuest(id);
		quest.State = QuestState.QS_Accepted;
		quest.Level = level;
		foreach (QuestCondition questCondition in quest.FininshConditions)
		{
			Client.QuestMgr.BeginConditionCount(questCondition);
		}
		Client.DoDailyQuestAccepted(id);
	}

	/// <summary>
	/// 获取日常任务
	/// </summary>
	public void GetDailyQuestData()
	{
		CClientSendMessage.SendGetDailyQuest();
	}

	/// <summary>
	/// 获取日常任务结果
	/// </summary>
	public void OnGetDailyQuest(List<PBQuestState> quests)
	{
		// InitDailyQuest appends, so without this Clear a second reply would duplicate every id.
		m_DailyQuests.Clear();
		InitDailyQuest(quests);
		Client.DoGetDailyQuest();
	}

	/// <summary>
	/// 刷新引导任务
	/// </summary>
	private void UpdateGuideQuest()
	{
		// Main quests take priority, and branch quests are tried only when no main quest is
		// acceptable, finishable or accepted. If neither type matches, the guide id ends up as 0.
		if (!UpdateGuideQuest(QuestType.QT_Main))
		{
			UpdateGuideQuest(QuestType.QT_Branch);
		}
	}

	/// <summary>
	/// Searches the acceptable set, then the finishable set, then the accepted set for the first id
	/// of the given type in enumeration order. On a match it stores the id as the guide and returns
	/// true; otherwise it sets the guide to 0 and returns false.
	/// </summary>
	private bool UpdateGuideQuest(QuestType type)
	{
		bool updated = false;
		foreach (int id in m_AcceptableQuests)
		{
			Quest quest = GetQuest(id);
			if (quest.Type == type)
			{
				m_GuideQuestId = id;
				updated = true;
				break;
			}
		}

		if (!updated)
		{
			foreach (int id in m_FinishableQuests)
			{
				Quest quest = GetQuest(id);
				if (quest.Type == type)
				{
					m_GuideQuestId = id;
					updated = true;
					break;
				}
			}
		}

		if (!updated)
		{
			foreach (int id in m_AcceptedQuests)
			{
				Quest quest = GetQuest(id);
				if (quest.Type == type)
				{
					m_GuideQuestId = id;
					updated = true;
					break;
				}
			}
		}

		if (!updated)
		{
			m_GuideQuestId = 0;
		}
		return updated;
	}

	/// <summary>
	/// Acts only on level gain. Every locked quest gets another Quest.CheckAcceptable test, the
	/// daily list may be requested, the guide is recomputed, and listeners are notified when a
	/// guide quest exists.
	/// </summary>
	public void OnExpLevelChanged(bool levelup)
	{
		if (levelup)
		{
			CheckAcceptable();
			CheckDailyQuest();
			UpdateGuideQuest();
			if (m_GuideQuestId != 0)
			{
				Client.DoGuideUpdate();
			}
		}
	}

	/// <summary>
	/// Returns true at the first acceptable quest whose Start column equals npcId.
	/// FinishableQuestInNPC does the same over finishable quests using the End column.
	/// </summary>
	public bool AcceptableQuestInNPC(int npcId)
	{
		foreach (int id in m_AcceptableQuests)
		{
			if (npcId == (int)CDataMgr.Quest.GetData(id, "Start"))
			{
				return true;
			}
		}
		return false;
	}

	public bool FinishableQuestInNPC(int npcId)
	{
		foreach (int id in m_FinishableQuests)
		{
			if (npcId == (int)CDataMgr.Quest.GetData(id, "End"))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts tracking a condition: a -1 counter becomes 0, and a missing map key is added with 0,
	/// while an existing count is left as it is. Talk needs both levels, creating the outer entry
	/// for m_Param1 and then the inner one for m_Param2.
	/// </summary>
	public void BeginConditionCount(QuestCondition condition)
	{
		switch (condition.m_ConditionType)
		{
			case QuestConditionType.QCT_PassScene:
				if (!m_PassedScenes.ContainsKey(condition.m_Param1))
				{
					m_PassedScenes[condition.m_Param1] = 0;
				}
				break;
			case QuestConditionType.QCT_PassSceneCount:
				if (m_PassedSceneCount == -1)
				{
					m_PassedSceneCount = 0;
				}
				break;
			case QuestConditionType.QCT_KillMonster:
				if (!m_KilledMonsters.ContainsKey(condition.m_Param1))
				{
					m_KilledMonsters[condition.m_Param1] = 0;
				}
				break;
			case QuestConditionType.QCT_Strengthen:
				if (m_StrengthenCount == -1)
				{
					m_StrengthenCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyDevelop:
				if (m_FairyDevelopCount == -1)
				{
					m_FairyDevelopCount = 0;
				}
				break;
			case QuestConditionType.QCT_Divine:
				if (m_DivineCount == -1)
				{
					m_DivineCount = 0;
				}
				break;
			case QuestConditionType.QCT_Talk:
				if (!m_Talk.ContainsKey(condition.m_Param1))
				{
					m_Talk[condition.m_Param1] = new Dictionary<int, int>();
				}
				if (!m_Talk[condition.m_Param1].ContainsKey(condition.m_Param2))
				{
					m_Talk[condition.m_Param1][condition.m_Param2] = 0;
				}
				break;
			case QuestConditionType.QCT_Equip:
				if (m_EquipCount == -1)
				{
					m_EquipCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyEquip:
				if (m_FairyEquipCount == -1)
				{
					m_FairyEquipCount = 0;
				}
				break;
			case QuestConditionType.QCT_SkillUp:
				if (m_SkillUpCount == -1)
				{
					m_SkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_PassiveSkillUp:
				if (m_PassiveSkillUpCount == -1)
				{
					m_PassiveSkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairySkillUp:
				if (m_FairySkillUpCount == -1)
				{
					m_FairySkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyPassiveSkillUp:
				if (m_FairyPassiveSkillUpCount == -1)
				{
					m_FairyPassiveSkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVPAsync:
				if (m_PvPAsyncCount == -1)
				{
					m_PvPAsyncCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVP:
				if (m_PvPCount == -1)
				{
					m_PvPCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVPOrPVPAsync:
				if (m_PvPOrPvPAsync == -1)
				{
					m_PvPOrPvPAsync = 0;
				}
				break;
			case QuestConditionType.QCT_Star:
				if (m_StarCount == -1)
				{
					m_StarCount = 0;
				}
				break;
			case QuestConditionType.QCT_GodPower:
				if (m_GodPowerCount == -1)
				{
					m_GodPowerCount = 0;
				}
				break;
			case QuestConditionType.QCT_ConsumeDiamond:
				if (m_ConsumeDiamond == -1)
				{
					m_ConsumeDiamond = 0;
				}
				break;
			case QuestConditionType.QCT_Tower:
				if (m_TowerCount == -1)
				{
					m_TowerCount = 0;
				}
				break;
			case QuestConditionType.QCT_Rune:
				if (m_RuneCount == -1)
				{
					m_RuneCount = 0;
				}
				break;
			case QuestConditionType.QCT_FeedFariy:
				if (m_FeedFariyCount == -1)
				{
					m_FeedFariyCount = 0;
				}
				break;
			case QuestConditionType.QCT_CompleteGem:
				if (m_CompleteGemCount == -1)
				{
					m_CompleteGemCount = 0;
				}
				break;
			case QuestConditionType.QCT_InlayGem:
				if (m_InlayGemCount == -1)
				{
					m_InlayGemCount = 0;
				}
				break;
			case QuestConditionType.QCT_PveMore:
				if (m_PveMoreCount == -1)
				{
					m_PveMoreCount = 0;
				}
				break;
			case QuestConditionType.QCT_Revenue:
				if (m_RevenueCount == -1)
				{
					m_RevenueCount = 0;
				}
				break;
		}
	}

	public void EndConditionCount(QuestCondition condition)
	{
		// mustOff stays true only when no quest in the accepted or finishable sets still has this
		// finish condition. In that case the counter returns to -1 or its map key is removed;
		// otherwise the count restarts from 0. For example, with another accepted quest still
		// needing QCT_Strengthen, m_StrengthenCount becomes 0, not -1.
		bool mustOff = true;
		foreach (int id in m_AcceptedQuests)
		{
			Quest q = GetQuest(id);
			if (q.ContainsFinishCondition(condition))
			{
				mustOff = false;
				break;
			}
		}
		foreach (int id in m_FinishableQuests)
		{
			Quest q = GetQuest(id);
			if (q.ContainsFinishCondition(condition))
			{
				mustOff = false;
				break;
			}
		}
		switch (condition.m_ConditionType)
		{
			case QuestConditionType.QCT_PassScene:
				// Map-based kinds act only on keys that already exist, so ending a condition never
				// creates an entry.
				if (m_PassedScenes.ContainsKey(condition.m_Param1))
				{
					if (mustOff)
					{
						m_PassedScenes.Remove(condition.m_Param1);
					}
					else
					{
						m_PassedScenes[condition.m_Param1] = 0;
					}
				}
				break;
			case QuestConditionType.QCT_PassSceneCount:
				// Scalar kinds are assigned unconditionally, so a counter that was -1 becomes 0
				// when another quest still uses the condition.
				if (mustOff)
				{
					m_PassedSceneCount = -1;
				}
				else
				{
					m_PassedSceneCount = 0;
				}
				break;
			case QuestConditionType.QCT_KillMonster:
				if (m_KilledMonsters.ContainsKey(condition.m_Param1))
				{
					if (mustOff)
					{
						m_KilledMonsters.Remove(condition.m_Param1);
					}
					else
					{
						m_KilledMonsters[condition.m_Param1] = 0;
					}
				}

				break;
			case QuestConditionType.QCT_Strengthen:
				if (mustOff)
				{
					m_StrengthenCount = -1;
				}
				else
				{
					m_StrengthenCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyDevelop:
				if (mustOff)
				{
					m_FairyDevelopCount = -1;
				}
				else
				{
					m_FairyDevelopCount = 0;
				}
				break;
			case QuestConditionType.QCT_Divine:
				if (mustOff)
				{
					m_DivineCount = -1;
				}
				else
				{
					m_DivineCount = 0;
				}
				break;
			case QuestConditionType.QCT_Talk:
				if (m_Talk.ContainsKey(condition.m_Param1) && m_Talk[condition.m_Param1].ContainsKey(condition.m_Param2))
				{
					if (mustOff)
					{
						m_Talk[condition.m_Param1].Remove(condition.m_Param2);
					}
					else
					{
						m_Talk[condition.m_Param1][condition.m_Param2] = 0;
					}
				}
				break;
			case QuestConditionType.QCT_Equip:
				if (mustOff)
				{
					m_EquipCount = -1;
				}
				else
				{
					m_EquipCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyEquip:
				if (mustOff)
				{
					m_FairyEquipCount = -1;
				}
				else
				{
					m_FairyEquipCount = 0;
				}
				break;
			case QuestConditionType.QCT_SkillUp:
				if (mustOff)
				{
					m_SkillUpCount = -1;
				}
				else
				{
					m_SkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_PassiveSkillUp:
				if (mustOff)
				{
					m_PassiveSkillUpCount = -1;
				}
				else
				{
					m_PassiveSkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairySkillUp:
				if (mustOff)
				{
					m_FairySkillUpCount = -1;
				}
				else
				{
					m_FairySkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_FairyPassiveSkillUp:
				if (mustOff)
				{
					m_FairyPassiveSkillUpCount = -1;
				}
				else
				{
					m_FairyPassiveSkillUpCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVP:
				if (mustOff)
				{
					m_PvPCount = -1;
				}
				else
				{
					m_PvPCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVPAsync:
				if (mustOff)
				{
					m_PvPAsyncCount = -1;
				}
				else
				{
					m_PvPAsyncCount = 0;
				}
				break;
			case QuestConditionType.QCT_PVPOrPVPAsync:
				if (mustOff)
				{
					m_PvPOrPvPAsync = -1;
				}
				else
				{
					m_PvPOrPvPAsync = 0;
				}
				break;
			case QuestConditionType.QCT_Star:
				if (mustOff)
				{
					m_StarCount = -1;
				}
				else
				{
					m_StarCount = 0;
				}
				break;
			case QuestConditionType.QCT_GodPower:
				if (mustOff)
				{
					m_GodPowerCount = -1;
				}
				else
				{
					m_GodPowerCount = 0;
				}
				break;
			case QuestConditionType.QCT_ConsumeDiamond:
				if (mustOff)
				{
					m_ConsumeDiamond = -1;
				}
				else
				{
					m_ConsumeDiamond = 0;
				}
				break;
			case QuestConditionType.QCT_Tower:
				if (mustOff)
				{
					m_TowerCount = -1;
				}
				else
				{
					m_TowerCount = 0;
				}
				break;
			case QuestConditionType.QCT_Rune:
				if (mustOff)
				{
					m_RuneCount = -1;
				}
				else
				{
					m_RuneCount = 0;
				}
				break;
			case QuestConditionType.QCT_FeedFariy:
				if (mustOff)
				{
					m_FeedFariyCount = -1;
				}
				else
				{
					m_FeedFariyCount = 0;
				}
				break;
			case QuestConditionType.QCT_CompleteGem:
				if (mustOff)
				{
					m_CompleteGemCount = -1;
				}
				else
				{
					m_CompleteGemCount = 0;
				}
				break;
			case QuestConditionType.QCT_InlayGem:
				if (mustOff)
				{
					m_InlayGemCount = -1;
				}
				else
				{
					m_InlayGemCount = 0;
				}
				break;
			case QuestConditionType.QCT_PveMore:
				if (mustOff)
				{
					m_PveMoreCount = -1;
				}
				else
				{
					m_PveMoreCount = 0;
				}
				break;
			case QuestConditionType.QCT_Revenue:
				if (mustOff)
				{
					m_RevenueCount = -1;
				}
				else
				{
					m_RevenueCount = 0;
				}
				break;
		}
	}

	/// <summary>
	/// A scene counts as passed only when its stored value is above 0. A missing key, or the 0
	/// written by Begin or EndConditionCount, gives false.
	/// </summary>
	public bool PassedScene(int sceneId)
	{
		if (m_PassedScenes.ContainsKey(sceneId))
		{
			return m_PassedScenes[sceneId] > 0;
		}
		return false;
	}

	/// <summary>
	/// Scalar getters return -1 while a condition is untracked, and callers have to tell that apart
	/// from a real count of 0.
	/// </summary>
	public int PassedSceneCount
	{
		get { return m_PassedSceneCount; }
	}

	/// <summary>
	/// Returns 0 both for an untracked monster and for one tracked with no kills; unlike the scalar
	/// counters, -1 never comes out here.
	/// </summary>
	public int KilledMonsterCount(int monsterId)
	{
		if (m_KilledMonsters.ContainsKey(monsterId))
		{
			return m_KilledMonsters[monsterId];
		}
		return 0;
	}

	public int StrengthenCount
	{
		get { return m_StrengthenCount; }
	}

	public int FairyDevelopCount
	{
		get { return m_FairyDevelopCount; }
	}

	public int DivineCount
	{
		get { return m_DivineCount; }
	}

	/// <summary>
	/// Requires both the outer and inner entries and a stored value above 0; anything else gives
	/// false.
	/// </summary>
	public bool Talked(int npcId, int dialogId)
	{
		if (m_Talk.ContainsKey(npcId) && m_Talk[npcId].ContainsKey(dialogId))
		{
			return m_Talk[npcId][dialogId] > 0;
		}
		return false;
	}

	public int EquipCount
	{
		get { return m_EquipCount; }
	}

	public int FairyEquipCount
	{
		get { return m_FairyEquipCount; }
	}

	public int SkillUpCount
	{
		get { return m_SkillUpCount; }
	}

	public int PassiveSkillUpCount
	{
		get { return m_PassiveSkillUpCount; }
	}

	public int FairySkillUpCount
	{
		get { return m_FairySkillUpCount; }
	}

	public int FairyPassiveSkillUpCount
	{
		get { return m_FairyPassiveSkillUpCount; }
	}

	public int PVPCount
	{
		get { return m_PvPCount; }
	}

	public int PVPAsyncCount
	{
		get { return m_PvPAsyncCount; }
	}
	public int PVPOrPVPAsyncCount
	{
		get { return m_PvPOrPvPAsync; }
	}

	public int StarCount
	{
		get { return m_StarCount; }
	}

	/// <summary>
	/// The only counter with a public setter. OnQuestCondition, BeginConditionCount and
	/// EndConditionCount can still overwrite a value set from outside.
	/// </summary>
	public int GodPowerCount
	{
		set { m_GodPowerCount = value; }
		get { return m_GodPowerCount; }
	}

	public int ConsumeDiamondCount
	{
		get { return m_ConsumeDiamond; }
	}

	public int TowerCount
	{
		get { return m_TowerCount; }
	}

	public int RuneCount
	{
		get { return m_RuneCount; }
	}
	public int FeedFariyCount
	{
		get { return m_FeedFariyCount; }
	}
	public int CompleteGemCount
	{
		get { return m_CompleteGemCount; }
	}
	public int InlayGemCount
	{
		get { return m_InlayGemCount; }
	}
	public int PveMoreCount
	{
		get { return m_PveMoreCount; }
	}
	public int RevenueCount
	{
		get { return m_RevenueCount; }
	}
	/// <summary>
	/// Covers only quests in progress, meaning the accepted and finishable sets. Acceptable and
	/// finished ids return false, and so do daily ids that are held only in the daily list.
	/// </summary>
	public bool ContainsQuest(int questId)
	{
		if (m_AcceptedQuests.Contains(questId))
		{
			return true;
		}

		if (m_FinishableQuests.Contains(questId))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Asks each accepted quest in turn and returns the first match together with its dialog id.
	/// With no match, dialogId is -1; finishable quests are never asked.
	/// </summary>
	public bool ContainsTalk(int npcId, out int dialogId)
	{
		foreach (int id in m_AcceptedQuests)
		{
			Quest quest = GetQuest(id);
			if (quest.ContainsTalk(npcId, out dialogId))
			{
				return true;
			}
		}

		dialogId = -1;
		return false;
	}
}
