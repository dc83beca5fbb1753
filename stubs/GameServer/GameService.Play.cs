// Stand-in for the game server's play requests: town maps, quests, activities, stages, sweep and hang, boss rooms, tower rooms, PvP rooms and matching, arena and leaderboards.
using System;
using System.Collections.Generic;
using net_protocol;

namespace GameServer
{
    /// <summary>The play state the server keeps of a role.</summary>
    public partial class Role
    {
        public readonly Dictionary<int, PBQuestState> Quests = new Dictionary<int, PBQuestState>();
        public readonly Dictionary<int, PBQuestState> DailyQuests = new Dictionary<int, PBQuestState>();
        public readonly List<PBPassSceneInfo> PassedScenes = new List<PBPassSceneInfo>();
        public readonly List<PBArenaRecord> ArenaRecords = new List<PBArenaRecord>();
        public readonly Dictionary<int, int> RankStates = new Dictionary<int, int>();
        public int PvpCount = 5;
        public int PvpWins;
        public int PvpLosses;
        public int ArenaCount = 5;
        public int ArenaOrder;
        public int Relives;
        public int HideOthers;
        public S2CHang Hang;
        /// <summary>When the sweep's last run was done (or it began): its runs go on at its interval while the role is away.</summary>
        public DateTime HangAt;
        public long ArenaOpponent;
        /// <summary>The town map the role stands in (a new role in the first) and where it went there last.</summary>
        public int MapId = 1;
        public PBVector3 CityPosition = new PBVector3();
        /// <summary>The NPC talks counted for quests: npc id, then dialog id, then the count.</summary>
        public readonly Dictionary<int, Dictionary<int, int>> Talks = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>The stage wins counted for quests (scene id, then the count), from the acceptance of a quest that names the stage.</summary>
        public readonly Dictionary<int, int> StagePasses = new Dictionary<int, int>();
        /// <summary>The reward card a PvP fight earned, not yet drawn (null: none).</summary>
        public PBAward PvpCard;
        /// <summary>The role's last ping time (ms) as its client measured it.</summary>
        public int Ping;

        public PlayerAttr ToPlayerAttr()
        {
            PlayerAttr attr = new PlayerAttr();
            attr.role_id = Attr.role_id;
            attr.name = Attr.name;
            attr.level = Attr.level;
            attr.occupation = Attr.occupation;
            attr.prestige = Attr.prestige;
            attr.pvp_win = PvpWins;
            attr.pvp_lose = PvpLosses;
            attr.battleAttr = Battle;
            attr.cityPosition = CityPosition;
            return attr;
        }
    }

    public partial class GameService
    {
        public const int ERR_NO_SUCH_ROOM = -100101;
        public const int ERR_ROOM_FULL = -100102;
        public const int ERR_STARS_MISSING = -100103;
        public const int ERR_STAGE_NOT_PASSED = -100104;
        public const int ERR_NO_SWEEP = -100105;
        public const int ERR_QUEST_STATE = -100401;

        /// <summary>A new role's first quest (the first row of the quest table) is acceptable; the prologue before it is done.</summary>
        public const int FirstQuest = 1;
        public const int Prologue = 100;
        /// <summary>The daily quests offered to every role: the quests of type 3 in the quest table.</summary>
        private static List<int> DailyQuestIds()
        {
            return TableRows("Quest.txt", "ID", "Type").FindAll(delegate(string[] r) { return r[1] == "3"; }).ConvertAll(delegate(string[] r) { return int.Parse(r[0]); });
        }
        /// <summary>The server's clock, which decides the running activities (a test may set another).</summary>
        public static Func<DateTime> Clock = delegate { return DateTime.Now; };

        private class Room
        {
            public int Id;
            public string Name;
            public int Size;
            public int Level;
            public int Scene;
            public int Kind;
            /// <summary>The battlefield (scene) of a gang duel's room, where its duelists stay; null for any other room.</summary>
            public string Field;
            public Session Master;
            public readonly Session[] Seats;
            public readonly bool[] Ready;
            public readonly bool[] Dead;
            public readonly bool[] Loaded;
            /// <summary>The wave (order) each member has walked up to in a boss or tower fight.</summary>
            public readonly int[] Order;
            public bool Started;
            /// <summary>When a boss or tower fight's monsters came (every member had loaded it).</summary>
            public DateTime Began;

            public Room(int size)
            {
                Size = size;
                Seats = new Session[size];
                Ready = new bool[size];
                Dead = new bool[size];
                Loaded = new bool[size];
                Order = new int[size];
            }

            public int Count
            {
                get
                {
                    int n = 0;
                    foreach (Session s in Seats) { if (s != null) ++n; }
                    return n;
                }
            }

            public int SeatOf(Session session)
            {
                return Array.IndexOf(Seats, session);
            }

            public int FreeSeat()
            {
                return Array.IndexOf(Seats, null);
            }

            public List<Session> Members()
            {
                List<Session> list = new List<Session>();
                foreach (Session s in Seats) { if (s != null) list.Add(s); }
                return list;
            }
        }

        private const int KindPvp = 1, KindPve = 2, KindTower = 3;
        private readonly List<Room> m_Rooms = new List<Room>();
        private readonly List<Session> m_MatchQueue = new List<Session>();
        private int m_NextRoomId = 1;
        private int m_NextArenaOrder = 1;
        /// <summary>The running activities at the activity timer's last look, and the timer.</summary>
        private List<int> m_Running;
        private System.Threading.Timer m_ActivityTimer;

        partial void RegisterPlay()
        {
            // town
            On<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_ENTER, OnCityEnter);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_HIDDEN, OnCityHidden);
            // quests
            OnEmpty(NetOpcodes_C2SEnum.C2S_QUEST_DATA, delegate(Session s) { Send(s, NetOpcodes_S2CEnum.S2C_QUEST_DATA, QuestData(s.Role)); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_QUEST_LIST, OnQuestList);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_QUEST, delegate(Session s, PBInt m) { QuestReply(s, m.int_value, 2, NetOpcodes_S2CEnum.S2C_QUEST_TAKE_QUEST); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_COMPLETE_QUEST, delegate(Session s, PBInt m) { QuestReply(s, m.int_value, 4, NetOpcodes_S2CEnum.S2C_QUEST_COMPLETE_QUEST); });
            On<C2SNpcDialogMessage>(NetOpcodes_C2SEnum.C2S_QUEST_NPC_DIALOG, OnNpcDialog);
            OnEmpty(NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST, OnDailyQuests);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_DAILY_QUEST, delegate(Session s, PBInt m) { DailyReply(s, m.int_value, 2, 0, null, NetOpcodes_S2CEnum.S2C_QUEST_TAKE_DAILY_QUEST); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_UPDATE_LEVEL, delegate(Session s, PBInt m) { DailyReply(s, m.int_value, -1, 1, "RfreshDailyQuestCoin", NetOpcodes_S2CEnum.S2C_QUEST_UPDATE_LEVEL); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST_FULLSTAR, delegate(Session s, PBInt m) { DailyReply(s, m.int_value, -1, 5, "RfreshFullQuestCoin", NetOpcodes_S2CEnum.S2C_QUEST_DAILY_QUEST_FULLSTAR); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_ABANDON, delegate(Session s, PBInt m) { DailyDone(s, m.int_value, 0, null, NetOpcodes_S2CEnum.S2C_QUEST_ABANDON); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST, delegate(Session s, PBInt m) { DailyDone(s, m.int_value, 4, null, NetOpcodes_S2CEnum.S2C_QUEST_FINISH_DAILY_QUEST); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST_DIRECT, delegate(Session s, PBInt m) { DailyDone(s, m.int_value, 4, "DiamondFinishedCoin", NetOpcodes_S2CEnum.S2C_QUEST_FINISH_DAILY_QUEST_DIRECT); });
            // activities
            On<C2SActivityEnterScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_ENTER_SCENE, OnActivityEnter);
            On<C2SActivityOutScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_OUT_SCENE, OnActivityOut);
            m_Running = RunningActivities();
            m_ActivityTimer = new System.Threading.Timer(delegate { lock (m_Lock) { TellActivities(); TellFields(); TellTerritories(); EndLostFights(); } }, null, 1000, 1000);
            // stages
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_ENTER_SCENE, OnSceneEnter);
            On<C2SOutScene>(NetOpcodes_C2SEnum.C2S_SCENE_OUT_SCENE, OnSceneOut);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_ADD_DAY_COUNT, delegate(Session s, PBInt m) { SendEmpty(s, NetOpcodes_S2CEnum.S2C_SCENE_ADD_DAY_COUNT); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_RELIVE, OnSceneRelive);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_BATTLE_AWARD, OnBattleAward);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_PLAYER_DEAD, delegate(Session s, PBInt m) { });
            // sweep and hang
            On<C2SHangBegin>(NetOpcodes_C2SEnum.C2S_HANG_BEGIN, OnHangBegin);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_ACTION, delegate(Session s, PBInt m) { HangStep(s, 1, NetOpcodes_S2CEnum.S2C_HANG_ACTION); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_ACCELERATE, OnHangAccelerate);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_CANCEL, delegate(Session s, PBInt m) { HangStep(s, 0, NetOpcodes_S2CEnum.S2C_HANG_CANCEL); });
            On<C2SHangOffline>(NetOpcodes_C2SEnum.C2S_HANG_OFFLINE_ACTION, OnHangOffline);
            RegisterPlayRooms();
            RegisterPlayPvp();
        }

        partial void FillEnterPlay(Session session, S2CEnterData data)
        {
            Role role = session.Role;
            if (role.Quests.Count == 0)
            {
                role.Quests[Prologue] = QuestState(Prologue, 4, 0);
                role.Quests[FirstQuest] = QuestState(FirstQuest, 1, 0);
            }
            OpenFirstStage(role);
            // The role's PvP and arena fights are counted from the start (the client updates only counts it was sent on enter).
            foreach (DataCountEnum fights in new DataCountEnum[] { DataCountEnum.PVP_COUNT, DataCountEnum.ARENA_COUNT })
            {
                if (!role.DataCounts.Exists(delegate(PBCount c) { return c.id == (int)fights; })) SetStoredDataCount(role, fights, 0);
            }
            data.quests = new S2CQuests();
            data.quests.quests.AddRange(role.Quests.Values);
            data.questData = QuestData(role);
            data.pass_scene_info.AddRange(role.PassedScenes);
            // A sweep still running: its client asks for the runs done while it was away (C2S_HANG_OFFLINE_ACTION).
            data.hang_scene_id = role.Hang != null ? role.Hang.scene_id : 0;
            data.pvp_count = role.PvpCount;
            data.arena_count = role.ArenaCount;
            data.pvp_info.win_count = role.PvpWins;
            data.pvp_info.lose_count = role.PvpLosses;
            // The daily list's 'today: done/all' (DC_DAILY_QUEST of DC_DAILY_QUEST_COUNT), sent with the day counts.
            role.DayCounts.Find(delegate(PBDayCount c) { return c.type == (int)DayCountEnum.DC_DAILY_QUEST_COUNT; }).count = DailyQuestIds().Count;
        }

        partial void AfterEnterPlay(Session session)
        {
            SendActivityList(session);
        }

        private void SendActivityList(Session session)
        {
            S2CActivity list = new S2CActivity();
            foreach (int id in RunningActivities())
            {
                PBActivity activity = new PBActivity();
                activity.activity_id = id;
                list.activity.Add(activity);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ACTIVITY_LIST, list);
        }

        private static PBQuestState QuestState(int id, int state, int level)
        {
            PBQuestState quest = new PBQuestState();
            quest.quest_id = id;
            quest.state = state;
            quest.level = level;
            return quest;
        }

        #region town

        /// <summary>
        /// The role goes to town map id: the players of its old map see it leave, it gets the map and
        /// the players of the new one, and they see it arrive.
        /// </summary>
        private void OnCityEnter(Session session, PBInt msg)
        {
            if (session.Role == null)
            {
                SendError(session, ERR_NOT_LOGGED_IN);
                return;
            }
            LeaveScene(session);
            session.Role.MapId = msg.int_value;
            EnterTown(session);
        }

        /// <summary>The session stands in its role's town: the others there see it arrive, it gets the map and their list.</summary>
        private void EnterTown(Session session)
        {
            session.Scene = "city:" + session.Role.MapId;
            foreach (Session other in Neighbours(session))
            {
                if (other.Role.HideOthers == 0)
                {
                    Send(other, NetOpcodes_S2CEnum.S2C_CITY_ENTER_NOTIFY, session.Role.ToPlayerAttr());
                }
            }
            SendTownPlayers(session);
        }

        private void SendTownPlayers(Session session)
        {
            S2CCityEnter reply = new S2CCityEnter();
            reply.map_id = session.Role.MapId;
            foreach (Session other in Neighbours(session))
            {
                reply.player_attrs.Add(other.Role.ToPlayerAttr());
            }
            Send(session, NetOpcodes_S2CEnum.S2C_CITY_ENTER, reply);
        }

        private static bool InTown(Session session)
        {
            return session.Scene != null && session.Scene.StartsWith("city:");
        }

        /// <summary>The others of the session's present place see it leave; it then stands nowhere.</summary>
        private void LeaveScene(Session session)
        {
            if (InTown(session))
            {
                PBLong quit = new PBLong();
                quit.long_value = session.Role.Attr.role_id;
                foreach (Session other in Neighbours(session))
                {
                    Send(other, NetOpcodes_S2CEnum.S2C_CITY_QUIT, quit);
                }
            }
            session.Scene = null;
        }

        /// <summary>
        /// The town screen's show (0) or hide (1) of the other players; it sends 0 on each start in
        /// the town, so a role that stands elsewhere (a new log-in, back from a stage) comes into its
        /// town then, and a shown town gets its list again.
        /// </summary>
        private void OnCityHidden(Session session, PBInt msg)
        {
            if (session.Role == null)
            {
                SendError(session, ERR_NOT_LOGGED_IN);
                return;
            }
            session.Role.HideOthers = msg.int_value;
            if (msg.int_value == 0)
            {
                if (session.Scene != "city:" + session.Role.MapId)
                {
                    LeaveScene(session);
                    EnterTown(session);
                }
                else
                {
                    SendTownPlayers(session);
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_CITY_HIDDEN, msg);
        }

        /// <summary>A walk stop sent as a stage's raw UsWalkStopNotify, to the town as its S2CWalkStopNotify.</summary>
        private void CityWalkStop(Session session, byte[] raw)
        {
            UsWalkStopNotify stop = UsStructTo.BytesToStruct<UsWalkStopNotify>(raw);
            S2CWalkStopNotify notify = new S2CWalkStopNotify();
            notify.session = stop.session;
            notify.position = Vector(stop.position);
            notify.direction = Vector(stop.direction);
            foreach (Session other in Neighbours(session))
            {
                Send(other, NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY, notify);
            }
        }

        private static PBVector3 Vector(UsVector v)
        {
            PBVector3 p = new PBVector3();
            p.x = v.x;
            p.y = v.y;
            p.z = v.z;
            return p;
        }

        #endregion

        #region quests

        private void OnQuestList(Session session)
        {
            S2CQuests list = new S2CQuests();
            list.quests.AddRange(session.Role.Quests.Values);
            Send(session, NetOpcodes_S2CEnum.S2C_QUEST_LIST, list);
        }

        /// <summary>
        /// Accepting (state 2) needs an acceptable quest, finishing (4) a finishable one; the new state
        /// is stored and the quest id echoed. An accepted quest whose conditions already hold is
        /// finishable at once.
        /// </summary>
        private void QuestReply(Session session, int questId, int state, int s2c)
        {
            PBQuestState stored;
            if (!session.Role.Quests.TryGetValue(questId, out stored))
            {
                stored = QuestState(questId, Unlocked(session.Role, questId) ? 1 : 0, 0);
            }
            if (stored.state != state - 1)
            {
                SendError(session, ERR_QUEST_STATE);
                return;
            }
            session.Role.Quests[questId] = QuestState(questId, state, 0);
            PBInt reply = new PBInt();
            reply.int_value = questId;
            Send(session, s2c, reply);
            CountConditions(session.Role, questId, state == 2);
            if (state == 2)
            {
                UpdateFinishable(session);
            }
            else
            {
                PayQuest(session, questId);
                OpenNextQuests(session, questId);
            }
        }

        /// <summary>A finished quest pays its gold awards (type 2, money: Param1).</summary>
        private void PayQuest(Session session, int questId)
        {
            foreach (string[] row in TableRows("Quest.txt", "ID", "Award1Type", "Award1Param1", "Award2Type", "Award2Param1", "Award3Type", "Award3Param1"))
            {
                if (row[0] != questId.ToString())
                {
                    continue;
                }
                for (int c = 1; c < row.Length; c += 2)
                {
                    if (row[c] == "2")
                    {
                        session.Role.Attr.money += int.Parse(row[c + 1]);
                    }
                }
                SendRoleAttr(session);
            }
        }

        /// <summary>A main or branch quest not yet given to the role is acceptable when it follows none (UnLockQuest 0 or -1) or a finished one.</summary>
        private static bool Unlocked(Role role, int questId)
        {
            foreach (string[] row in TableRows("Quest.txt", "ID", "UnLockQuest", "Type"))
            {
                PBQuestState before;
                if (row[0] == questId.ToString() && row[2] != "3")
                {
                    int unlock = int.Parse(row[1]);
                    return unlock <= 0 || role.Quests.TryGetValue(unlock, out before) && before.state == 4;
                }
            }
            return false;
        }

        /// <summary>The quests that follow a finished one (UnLockQuest) become acceptable and are listed.</summary>
        private void OpenNextQuests(Session session, int questId)
        {
            S2CQuests changed = new S2CQuests();
            foreach (string[] row in TableRows("Quest.txt", "ID", "UnLockQuest", "Type"))
            {
                int id = int.Parse(row[0]);
                if (row[1] == questId.ToString() && row[2] != "3" && !session.Role.Quests.ContainsKey(id))
                {
                    session.Role.Quests[id] = QuestState(id, 1, 0);
                    changed.quests.Add(session.Role.Quests[id]);
                }
            }
            if (changed.quests.Count > 0)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_QUEST_LIST, changed);
            }
        }

        /// <summary>Each accepted quest (main, branch or daily) whose finish conditions all hold becomes finishable (3) and is listed.</summary>
        private void UpdateFinishable(Session session)
        {
            S2CQuests changed = new S2CQuests();
            List<PBQuestState> quests = new List<PBQuestState>(session.Role.Quests.Values);
            quests.AddRange(session.Role.DailyQuests.Values);
            foreach (PBQuestState quest in quests)
            {
                if (quest.state == 2 && FinishConditions(quest.quest_id).TrueForAll(delegate(int[] c) { return Met(session.Role, c); }))
                {
                    quest.state = 3;
                    changed.quests.Add(quest);
                }
            }
            if (changed.quests.Count > 0)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_QUEST_LIST, changed);
            }
        }

        /// <summary>A quest's finish conditions of the quest table (type, param1, param2, param3; type 0 is none).</summary>
        private static List<int[]> FinishConditions(int questId)
        {
            List<int[]> conditions = new List<int[]>();
            foreach (string[] row in TableRows("Quest.txt", "ID", "Finish1Type", "Finish1Param1", "Finish1Param2", "Finish1Param3",
                "Finish2Type", "Finish2Param1", "Finish2Param2", "Finish2Param3", "Finish3Type", "Finish3Param1", "Finish3Param2", "Finish3Param3"))
            {
                for (int c = 1; row[0] == questId.ToString() && c < row.Length; c += 4)
                {
                    int[] condition = Array.ConvertAll(new string[] { row[c], row[c + 1], row[c + 2], row[c + 3] }, delegate(string cell) { int n; int.TryParse(cell, out n); return n; });
                    if (condition[0] != 0) conditions.Add(condition);
                }
            }
            return conditions;
        }

        /// <summary>A talk condition (5: npc, dialog, count) holds with that many talks, a stage's (3: scene, count) with that many wins since it was accepted.</summary>
        private static bool Met(Role role, int[] condition)
        {
            int passes;
            switch (condition[0])
            {
                case 5: return Talked(role, condition[1], condition[2]) >= condition[3];
                case 3: return role.StagePasses.TryGetValue(condition[1], out passes) && passes >= Math.Max(1, condition[2]);
                default: return false;
            }
        }

        /// <summary>
        /// As the client's counters: an accepted quest's stage conditions start counting (a running
        /// count goes on); an ended one's count goes back to 0 while an accepted or finishable main or
        /// branch quest names the stage, else it stops.
        /// </summary>
        private static void CountConditions(Role role, int questId, bool begin)
        {
            foreach (int[] condition in FinishConditions(questId).FindAll(delegate(int[] c) { return c[0] == 3; }))
            {
                bool used = new List<PBQuestState>(role.Quests.Values).Exists(delegate(PBQuestState q) { return (q.state == 2 || q.state == 3) && FinishConditions(q.quest_id).Exists(delegate(int[] c) { return c[0] == 3 && c[1] == condition[1]; }); });
                if (begin || used)
                {
                    role.StagePasses[condition[1]] = begin && role.StagePasses.ContainsKey(condition[1]) ? role.StagePasses[condition[1]] : 0;
                }
                else
                {
                    role.StagePasses.Remove(condition[1]);
                }
            }
        }

        /// <summary>A won stage counts for the accepted quests that name it: the client hears the count and the quests it completes.</summary>
        private void CountPass(Session session, int scene)
        {
            int passes;
            if (session.Role.StagePasses.TryGetValue(scene, out passes))
            {
                session.Role.StagePasses[scene] = passes + 1;
                Send(session, NetOpcodes_S2CEnum.S2C_QUEST_DATA, QuestData(session.Role));
                UpdateFinishable(session);
            }
        }

        private static int Talked(Role role, int npc, int dialog)
        {
            Dictionary<int, int> talks;
            int count;
            return role.Talks.TryGetValue(npc, out talks) && talks.TryGetValue(dialog, out count) ? count : 0;
        }

        /// <summary>The counted conditions of a role's quests: its NPC talks (type 5: npc, dialog, count) and stage wins (type 3: scene, count).</summary>
        private static S2CQuestData QuestData(Role role)
        {
            S2CQuestData data = new S2CQuestData();
            foreach (KeyValuePair<int, Dictionary<int, int>> npc in role.Talks)
            {
                foreach (KeyValuePair<int, int> dialog in npc.Value)
                {
                    PBCondition talk = new PBCondition();
                    talk.type = 5;
                    talk.param1 = npc.Key;
                    talk.param2 = dialog.Key;
                    talk.param3 = dialog.Value;
                    data.questData.Add(talk);
                }
            }
            foreach (KeyValuePair<int, int> stage in role.StagePasses)
            {
                PBCondition pass = new PBCondition();
                pass.type = 3;
                pass.param1 = stage.Key;
                pass.param2 = stage.Value;
                data.questData.Add(pass);
            }
            return data;
        }

        /// <summary>A talk with an NPC is counted and stored; the quests it completes become finishable.</summary>
        private void OnNpcDialog(Session session, C2SNpcDialogMessage msg)
        {
            Dictionary<int, int> talks;
            if (!session.Role.Talks.TryGetValue(msg.npc_id, out talks))
            {
                talks = new Dictionary<int, int>();
                session.Role.Talks[msg.npc_id] = talks;
            }
            int count;
            talks.TryGetValue(msg.dialog_id, out count);
            talks[msg.dialog_id] = count + 1;
            Send(session, NetOpcodes_S2CEnum.S2C_QUEST_DATA, QuestData(session.Role));
            UpdateFinishable(session);
        }

        private void OnDailyQuests(Session session)
        {
            Role role = session.Role;
            foreach (int id in DailyQuestIds())
            {
                if (!role.DailyQuests.ContainsKey(id))
                {
                    role.DailyQuests[id] = QuestState(id, 1, 1);
                }
            }
            S2CDailyQuest reply = new S2CDailyQuest();
            reply.quests.AddRange(role.DailyQuests.Values);
            Send(session, NetOpcodes_S2CEnum.S2C_QUEST_DAILY_QUEST, reply);
        }

        /// <summary>
        /// A daily quest: state -1 keeps it; addLevel 1 raises its star level, 5 sets it to five; for the
        /// diamonds that the daily list quotes (price: the player setting, null for none).
        /// </summary>
        private void DailyReply(Session session, int questId, int state, int addLevel, string price, int s2c)
        {
            if (price != null)
            {
                if (!Pay(session, PlayerSetting(price), 0))
                {
                    return;
                }
                SendRoleAttr(session);
            }
            PBQuestState quest;
            if (!session.Role.DailyQuests.TryGetValue(questId, out quest))
            {
                quest = QuestState(questId, 1, 1);
                session.Role.DailyQuests[questId] = quest;
            }
            if (state >= 0)
            {
                quest.state = state;
            }
            quest.level = addLevel == 5 ? 5 : Math.Min(5, quest.level + addLevel);
            Send(session, s2c, quest);
            if (state == 2)
            {
                CountConditions(session.Role, questId, true);
                UpdateFinishable(session);
            }
        }

        /// <summary>
        /// A daily quest abandoned (0) or finished (4): a finishable one, or an accepted one for the
        /// diamonds the list quotes (price); a finished one pays its money award (DailyMoney).
        /// </summary>
        private void DailyDone(Session session, int questId, int state, string price, int s2c)
        {
            PBQuestState quest;
            session.Role.DailyQuests.TryGetValue(questId, out quest);
            if (state == 4)
            {
                if (quest == null || quest.state != (price == null ? 3 : 2))
                {
                    SendError(session, ERR_QUEST_STATE);
                    return;
                }
                if (price != null && !Pay(session, PlayerSetting(price), 0))
                {
                    return;
                }
                session.Role.Attr.money += DailyMoney(session.Role.Attr.level, questId, quest.level);
                SendRoleAttr(session);
                SetDayCount(session, DayCountEnum.DC_DAILY_QUEST, session.Role.DayCount(DayCountEnum.DC_DAILY_QUEST) + 1);
            }
            if (quest != null)
            {
                quest.state = state;
            }
            CountConditions(session.Role, questId, false);
            PBInt reply = new PBInt();
            reply.int_value = questId;
            Send(session, s2c, reply);
        }

        /// <summary>
        /// A daily's money award as the daily list quotes it: the Daily table's Daily_Money of the role's
        /// level, times the multiple of the quest's star level (dailyQuestMoneyMultiple, for stars 2 to 5).
        /// </summary>
        private static int DailyMoney(int level, int questId, int star)
        {
            string[] multiples = (PlayerSettingText("dailyQuestMoneyMultiple") ?? string.Empty).Split(',');
            int multiple = star > 1 && star <= multiples.Length ? int.Parse(multiples[star - 1]) : 1;
            string[] quest = TableRows("Quest.txt", "ID", "Award1Type", "Award2Type", "Award3Type").Find(delegate(string[] r) { return r[0] == questId.ToString(); });
            string[] daily = TableRows("Daily.txt", "Level", "Daily_Money").Find(delegate(string[] r) { return r[0] == level.ToString(); });
            int awards = 0;
            for (int c = 1; quest != null && c < quest.Length; c++)
            {
                if (quest[c] == "2") awards++;
            }
            return daily == null ? 0 : awards * int.Parse(daily[1]) * multiple;
        }

        #endregion

        #region activities and stages

        private void OnActivityEnter(Session session, C2SActivityEnterScene msg)
        {
            if (!RunningActivities().Contains(msg.activity_id))
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            LeaveScene(session);
            Send(session, NetOpcodes_S2CEnum.S2C_ACTIVITY_ENTER_SCENE, msg);
        }

        /// <summary>A won siege stage pays its stage's win awards (PayStageWin), credited to the role.</summary>
        private void OnActivityOut(Session session, C2SActivityOutScene msg)
        {
            S2CActivityOutScene reply = new S2CActivityOutScene();
            if (msg.is_pass != 0)
            {
                reply.awards.AddRange(PayStageWin(session, msg.scene_id));
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ACTIVITY_OUT_SCENE, reply);
        }

        /// <summary>
        /// Each second: when the clock opens or closes an activity's window, every role in the world is
        /// told, an opened one with the new running list (the client's start handler adds none) and its start.
        /// </summary>
        private void TellActivities()
        {
            List<int> running = RunningActivities();
            List<int> started = running.FindAll(delegate(int id) { return !m_Running.Contains(id); });
            List<int> ended = m_Running.FindAll(delegate(int id) { return !running.Contains(id); });
            m_Running = running;
            foreach (Session session in m_Sessions.FindAll(delegate(Session s) { return s.Role != null; }))
            {
                if (started.Count > 0) SendActivityList(session);
                foreach (int id in started) Send(session, NetOpcodes_S2CEnum.S2C_ACTIVITY_START, new PBActivity { activity_id = id });
                foreach (int id in ended) Send(session, NetOpcodes_S2CEnum.S2C_ACTIVITY_END, new PBActivity { activity_id = id });
            }
        }

        /// <summary>The activities of the activity table whose time ("HH:mm-HH:mm") holds the server clock.</summary>
        private static List<int> RunningActivities()
        {
            List<int> running = new List<int>();
            TimeSpan now = Clock().TimeOfDay;
            foreach (string[] row in TableRows("activity.txt", "ID", "time"))
            {
                string[] span = row[1].Split('-');
                TimeSpan from, to;
                if (span.Length == 2 && TryClock(span[0], out from) && TryClock(span[1], out to) && now >= from && now < to)
                {
                    running.Add(int.Parse(row[0]));
                }
            }
            return running;
        }

        private static bool TryClock(string text, out TimeSpan time)
        {
            string[] hm = text.Trim().Split(':');
            int h = 0, m = 0;
            bool ok = hm.Length == 2 && int.TryParse(hm[0], out h) && int.TryParse(hm[1], out m);
            time = new TimeSpan(h, m, 0);
            return ok;
        }

        private static PBAward PlayAward(int type, long param1, int param2)
        {
            PBAward award = new PBAward();
            award.type = type;
            award.param1 = param1;
            award.param2 = param2;
            return award;
        }

        /// <summary>
        /// A won stage's awards as the boss room's window quotes them (CreateControl.GetWin): of the
        /// Win slots of its GameScene row, the first of each type; paid to the role (PayAwards). The win
        /// counts for the role's quests (CountPass).
        /// </summary>
        private List<PBAward> PayStageWin(Session session, int scene)
        {
            List<PBAward> awards = new List<PBAward>();
            List<string> cells = new List<string>();
            foreach (string[] row in TableRows("GameScene.txt", "Id", "WinType_1", "Win_1_1", "Win_1_2", "WinType_2", "Win_2_1", "Win_2_2", "WinType_3", "Win_3_1", "Win_3_2"))
            {
                for (int i = 1; row[0] == scene.ToString() && i + 2 < row.Length; i += 3)
                {
                    int type, amount;
                    if (int.TryParse(row[i], out type) && int.TryParse(row[i + 1], out amount) && amount > 0 && !awards.Exists(delegate(PBAward a) { return a.type == type; }))
                    {
                        awards.Add(PlayAward(type, amount, 0));
                        cells.AddRange(new string[] { row[i], row[i + 1], row[i + 2] });
                    }
                }
            }
            PayAwards(session, cells.ToArray(), 0);
            ShareStageExp(session, scene, awards.Find(delegate(PBAward a) { return a.type == (int)AwardType.AT_EXP; }));
            CountPass(session, scene);
            return awards;
        }

        /// <summary>The selected companion gets the stage's experience times the stage's SpriteExp (as the summary quotes it).</summary>
        private void ShareStageExp(Session session, int scene, PBAward exp)
        {
            PBSprite sprite = (session.Role.Sprites ?? new List<PBSprite>()).Find(delegate(PBSprite s) { return s.selected == 1; });
            string[] row = TableRows("GameScene.txt", "Id", "SpriteExp").Find(delegate(string[] r) { return r[0] == scene.ToString(); });
            float share;
            if (sprite != null && exp != null && row != null && float.TryParse(row[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out share))
            {
                SpriteGainExp(sprite, (int)(exp.param1 * share));
                Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, sprite);
            }
        }

        private void OnSceneEnter(Session session, PBInt msg)
        {
            PBInt reply = new PBInt();
            if (session.Role == null)
            {
                reply.int_value = ERR_NOT_LOGGED_IN;
            }
            else
            {
                LeaveScene(session);
                session.Role.Relives = 0;
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SCENE_ENTER_SCENE, reply);
        }

        /// <summary>
        /// A passed stage is stored with its best star count, opens the stages of its Connect and pays
        /// its experience and the gold picked up in it (the request's money), credited; the reply carries the rewards.
        /// </summary>
        private void OnSceneOut(Session session, C2SOutScene msg)
        {
            if (msg.is_pass == 0)
            {
                return;
            }
            PBPassSceneInfo info = session.Role.PassedScenes.Find(delegate(PBPassSceneInfo p) { return p.scene_id == msg.scene_id; });
            if (info == null)
            {
                info = new PBPassSceneInfo();
                info.scene_id = msg.scene_id;
                session.Role.PassedScenes.Add(info);
            }
            info.star = Math.Max(info.star, msg.star);
            foreach (string[] row in TableRows("GameScene.txt", "Id", "Connect"))
            {
                if (row[0] == msg.scene_id.ToString())
                {
                    foreach (string next in row[1].Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        OpenStage(session.Role, next.Trim());
                    }
                }
            }
            S2CScenePassed reply = new S2CScenePassed();
            reply.info = info;
            reply.awards.AddRange(PayStageWin(session, msg.scene_id));
            if (msg.money > 0)
            {
                reply.awards.Add(PlayAward(2, msg.money, 0));
                session.Role.Attr.money += msg.money;
                SendRoleAttr(session);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SCENE_PASSED, reply);
        }

        /// <summary>A role with no battle open yet starts with the first stage of the stage table (and its battle) open.</summary>
        private static void OpenFirstStage(Role role)
        {
            if (string.IsNullOrEmpty(role.Attr.open_battles))
            {
                foreach (string[] row in TableRows("GameScene.txt", "Id"))
                {
                    OpenStage(role, row[0]);
                    return;
                }
            }
        }

        /// <summary>Opens a stage of the stage table (a Connect of a passed one; 0 is none) and its battle, as comma lists of the role.</summary>
        private static void OpenStage(Role role, string stage)
        {
            foreach (string[] row in TableRows("GameScene.txt", "Id", "BattleType"))
            {
                if (row[0] == stage && stage != "0")
                {
                    role.Attr.open_scenes = AddToList(role.Attr.open_scenes, row[0]);
                    role.Attr.open_battles = AddToList(role.Attr.open_battles, row[1]);
                }
            }
        }

        private static string AddToList(string list, string id)
        {
            list = list ?? string.Empty;
            return Array.IndexOf(list.Split(','), id) >= 0 ? list : (list.Length == 0 ? id : list + "," + id);
        }

        /// <summary>The passed stages of a battle (the stages of its world map page, BattleMap/Battle{id}) and how many stages it has.</summary>
        private static List<PBPassSceneInfo> PassedInBattle(Role role, int battle, out int stages)
        {
            stages = 0;
            List<PBPassSceneInfo> passed = new List<PBPassSceneInfo>();
            foreach (string[] row in TableRows(System.IO.Path.Combine("BattleMap", "Battle" + battle + ".txt"), "sceneId"))
            {
                stages++;
                PBPassSceneInfo info = role.PassedScenes.Find(delegate(PBPassSceneInfo p) { return p.scene_id.ToString() == row[0]; });
                if (info != null) passed.Add(info);
            }
            return passed;
        }

        /// <summary>A paid revive costs the diamonds that the client's revive window quotes (ReLiveCoin of the player settings).</summary>
        private void OnSceneRelive(Session session, PBInt msg)
        {
            if (!Pay(session, PlayerSetting("ReLiveCoin"), 0))
            {
                return;
            }
            SendRoleAttr(session);
            PBInt reply = new PBInt();
            reply.int_value = ++session.Role.Relives;
            Send(session, NetOpcodes_S2CEnum.S2C_SCENE_RELIVE, reply);
        }

        /// <summary>
        /// The star chest of a battle: only when every stage of the battle has three stars, and once
        /// (the claim is kept in battle_award, ",id" a battle, as the world map reads it). It pays the
        /// battle's row of the battle award table; gold (type 2) is credited.
        /// </summary>
        private void OnBattleAward(Session session, PBInt msg)
        {
            Role role = session.Role;
            int battle = msg.int_value;
            if (Array.IndexOf((role.Attr.battle_award ?? string.Empty).Split(','), battle.ToString()) >= 0)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            int stages;
            List<PBPassSceneInfo> passed = PassedInBattle(role, battle, out stages);
            if (stages == 0 || passed.Count < stages || passed.Exists(delegate(PBPassSceneInfo p) { return p.star < 3; }))
            {
                SendError(session, ERR_STARS_MISSING);
                return;
            }
            S2CBattleStarAward reply = new S2CBattleStarAward();
            reply.battle_id = battle;
            foreach (string[] row in TableRows("battleaward.txt", BattleAwardColumns))
            {
                if (row[0] != battle.ToString()) continue;
                for (int i = 1; i + 2 < row.Length; i += 3)
                {
                    int type, amount;
                    if (!int.TryParse(row[i], out type) || type == -1 || !int.TryParse(row[i + 1], out amount)) continue;
                    reply.awards.Add(PlayAward(type, amount, 0));
                    if (type == 2) role.Attr.money += amount;
                }
            }
            role.Attr.battle_award = (role.Attr.battle_award ?? string.Empty) + "," + battle;
            SendRoleAttr(session);
            Send(session, NetOpcodes_S2CEnum.S2C_SCENE_BATTLE_AWARD, reply);
        }

        /// <summary>The battle award table's columns: ID, then type, value and count of its eight awards.</summary>
        private static readonly string[] BattleAwardColumns =
        {
            "ID", "BType_1", "B_1_1", "B_1_2", "BType_2", "B_2_1", "B_2_2", "BType_3", "B_3_1", "B_3_2", "BType_4", "B_4_1", "B_4_2",
            "BType_5", "B_5_1", "B_5_2", "BType_6", "B_6_1", "B_6_2", "BType_7", "B_7_1", "B_7_2", "BType_8", "B_8_1", "B_8_2",
        };

        /// <summary>A number of the player settings that the client reads too (Data/Player.bytes, "key = value" lines); 0 if absent.</summary>
        private static int PlayerSetting(string key)
        {
            int value;
            return int.TryParse(PlayerSettingText(key), out value) ? value : 0;
        }

        /// <summary>A player setting's text; null if absent.</summary>
        private static string PlayerSettingText(string key)
        {
            string file = System.IO.Path.Combine(DataDir ?? FindData(), "Player.bytes");
            foreach (string line in System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0])
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2 && pair[0].Trim() == key) return pair[1].Trim();
            }
            return null;
        }

        private const int HangInterval = 10;

        /// <summary>A sweep takes only a stage the role has passed.</summary>
        private void OnHangBegin(Session session, C2SHangBegin msg)
        {
            if (!session.Role.PassedScenes.Exists(delegate(PBPassSceneInfo p) { return p.scene_id == msg.scene_id; }))
            {
                SendError(session, ERR_STAGE_NOT_PASSED);
                return;
            }
            S2CHang hang = new S2CHang();
            hang.scene_id = msg.scene_id;
            // -1 (the window's first choice) sweeps the stage as often as it may be fought a day (its Number).
            hang.total_count = msg.total_count;
            foreach (string[] row in TableRows("GameScene.txt", "Id", "Number"))
            {
                if (msg.total_count <= 0 && row[0] == msg.scene_id.ToString()) hang.total_count = Math.Max(1, int.Parse(row[1]));
            }
            hang.interval = HangInterval;
            hang.left_time = hang.total_count * HangInterval;
            foreach (PBCount count in msg.monster)
            {
                PBMonsterCount monster = new PBMonsterCount();
                monster.monster_id = count.id;
                monster.count = count.count;
                hang.monsters.Add(monster);
            }
            session.Role.Hang = hang;
            session.Role.HangAt = DateTime.UtcNow;
            Send(session, NetOpcodes_S2CEnum.S2C_HANG_BEGIN, hang);
        }

        /// <summary>
        /// Finishing a sweep at once costs what the sweep window quotes: a diamond price of the
        /// client's AutoFightCoefficient for each started minute left.
        /// </summary>
        private void OnHangAccelerate(Session session, PBInt msg)
        {
            S2CHang hang = session.Role.Hang;
            if (hang == null)
            {
                SendError(session, ERR_NO_SWEEP);
                return;
            }
            if (!Pay(session, (hang.left_time / 60 + 1) * ClientValueConfig.AutoFightCoefficient, 0))
            {
                return;
            }
            SendRoleAttr(session);
            // The sweep window's speed-up handler does nothing: the runs reach its list as runs do.
            Send(session, NetOpcodes_S2CEnum.S2C_HANG_ACCELERATE, HangStep(session, int.MaxValue, NetOpcodes_S2CEnum.S2C_HANG_ACTION));
        }

        /// <summary>
        /// Advances the sweep by steps runs (the cancel's reply ends it); each run pays its stage's win
        /// awards (PayStageWin). The reply lists only this step's runs (the window adds each run it gets);
        /// waited is how long the next run has been under way. A sweep whose last run is done is over,
        /// which its window learns from a cancel.
        /// </summary>
        private S2CHang HangStep(Session session, int steps, int s2c, int waited = 0)
        {
            S2CHang hang = session.Role.Hang;
            if (hang == null)
            {
                hang = new S2CHang();
            }
            int end = steps == int.MaxValue ? hang.total_count : Math.Min(hang.total_count, hang.action_count + steps);
            int before = hang.awards.Count;
            while (hang.action_count < end)
            {
                PBHangAward award = new PBHangAward();
                award.action_id = ++hang.action_count;
                award.awards.AddRange(PayStageWin(session, hang.scene_id));
                hang.awards.Add(award);
            }
            hang.left_time = Math.Max(0, (hang.total_count - hang.action_count) * HangInterval - waited);
            session.Role.HangAt = DateTime.UtcNow.AddSeconds(-waited);
            if (s2c == NetOpcodes_S2CEnum.S2C_HANG_CANCEL || hang.action_count >= hang.total_count)
            {
                session.Role.Hang = null;
            }
            S2CHang reply = ProtoBuf.Serializer.DeepClone(hang);
            reply.awards.RemoveRange(0, before);
            Send(session, s2c, reply);
            if (s2c == NetOpcodes_S2CEnum.S2C_HANG_ACTION && session.Role.Hang == null && hang.total_count > 0)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_HANG_CANCEL, reply);
            }
            return reply;
        }

        /// <summary>
        /// The runs of a sweep that went on while its role was away, one each interval since its last,
        /// paid as runs are; the town's sweep window shows them and goes on with the rest.
        /// </summary>
        private void OnHangOffline(Session session, C2SHangOffline msg)
        {
            S2CHang hang = session.Role.Hang;
            if (hang != null)
            {
                int away = (int)(DateTime.UtcNow - session.Role.HangAt).TotalSeconds;
                HangStep(session, away / hang.interval, NetOpcodes_S2CEnum.S2C_HANG_OFFLINE_ACTION, away % hang.interval);
            }
        }

        #endregion

        #region rooms (boss rooms, tower rooms, PvP rooms)

        private Room FindRoom(int kind, int id)
        {
            return m_Rooms.Find(delegate(Room r) { return r.Kind == kind && r.Id == id; });
        }

        private Room RoomOf(Session session, int kind)
        {
            return m_Rooms.Find(delegate(Room r) { return r.Kind == kind && r.SeatOf(session) >= 0; });
        }

        private Room OpenRoom(Session session, int kind, int size, string name, int scene, int level)
        {
            Room room = new Room(size);
            room.Id = m_NextRoomId++;
            room.Kind = kind;
            room.Name = name;
            room.Scene = scene;
            room.Level = level;
            m_Rooms.Add(room);
            Seat(room, session, 0);
            return room;
        }

        /// <summary>The session sits in the room; the room is its place for broadcasts.</summary>
        private void Seat(Room room, Session session, int seat)
        {
            LeaveScene(session);
            room.Seats[seat] = session;
            room.Ready[seat] = false;
            room.Dead[seat] = false;
            if (room.Master == null)
            {
                room.Master = session;
            }
            session.Scene = "room:" + room.Id;
        }

        /// <summary>Takes the session out of the room; the next member becomes master, an empty room closes.</summary>
        private void Unseat(Room room, Session session)
        {
            int seat = room.SeatOf(session);
            if (seat < 0)
            {
                return;
            }
            room.Seats[seat] = null;
            room.Ready[seat] = false;
            session.Scene = null;
            if (room.Master == session)
            {
                List<Session> rest = room.Members();
                room.Master = rest.Count > 0 ? rest[0] : null;
            }
            if (room.Count == 0)
            {
                m_Rooms.Remove(room);
            }
        }

        private void SendRoom<T>(Room room, int s2c, T msg)
        {
            foreach (Session member in room.Members())
            {
                Send(member, s2c, msg);
            }
        }

        private void RegisterPlayRooms()
        {
            On<C2SPveRoomList>(NetOpcodes_C2SEnum.C2S_PVE_GET_ROOM_LIST, OnPveRoomList);
            On<C2SPveCreateRoom>(NetOpcodes_C2SEnum.C2S_PVE_CREATE_ROOM, OnPveCreateRoom);
            On<C2SPveEnterRoom>(NetOpcodes_C2SEnum.C2S_PVE_ENTER_ROOM, OnPveEnterRoom);
            On<C2SPveLeaveRoom>(NetOpcodes_C2SEnum.C2S_PVE_LEAVE_ROOM, OnPveLeaveRoom);
            On<C2SPveOperateRoomSeat>(NetOpcodes_C2SEnum.C2S_PVE_OPERATE_ROOM_SEAT, OnPveOperateSeat);
            On<C2SPveRoomStart>(NetOpcodes_C2SEnum.C2S_PVE_ROOM_START, OnPveRoomStart);

            On<C2SRooomList>(NetOpcodes_C2SEnum.C2S_ROOOM_LIST, OnTowerRoomList);
            On<C2SRooomCreate>(NetOpcodes_C2SEnum.C2S_ROOOM_CREATE, OnTowerCreate);
            On<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_ENTER, delegate(Session s, C2SRooomEnter m) { TowerEnter(s, FindRoom(KindTower, m.room_id)); });
            On<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_FAST_ENTER, OnTowerFastEnter);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT, OnTowerQuit);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_ROOOM_KICK_PLAYER, OnTowerKick);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_READY, delegate(Session s) { TowerReady(s, true); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_UNREADY, delegate(Session s) { TowerReady(s, false); });
            On<C2SRooomOperateSeat>(NetOpcodes_C2SEnum.C2S_ROOOM_OPERATE_SEAT, delegate(Session s, C2SRooomOperateSeat m) { TowerPlayers(RoomOf(s, KindTower), NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME, OnTowerStart);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_PASSED, OnTowerPassed);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT_GAME, OnFightQuit);
            // the boss and tower fights
            On<C2SPveGameSceneLoaded>(NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, delegate(Session s, C2SPveGameSceneLoaded m) { OnFightLoaded(s, FindRoom(KindPve, m.room_id)); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED, delegate(Session s) { OnFightLoaded(s, RoomOf(s, KindTower)); });
            On<C2SPveNextOrder>(NetOpcodes_C2SEnum.C2S_PVE_GAME_NEXT_ORDER, OnFightNextOrder);
            On<C2SPvePlayerDeadOrRelive>(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, OnFightDeadOrRelive);
            On<C2SPveGameEnd>(NetOpcodes_C2SEnum.C2S_PVE_GAME_END, OnFightEnd);
        }

        private static PBPveRoom PveRoomInfo(Room room)
        {
            PBPveRoom info = new PBPveRoom();
            info.id = room.Id;
            info.name = room.Name;
            info.secen_id = room.Scene;
            info.size = room.Size;
            info.playerCount = room.Count;
            // The hall's row reads 5 as in game, 1 as waiting (RoomItemControl.SetStatus).
            info.state = room.Started ? 5 : 1;
            return info;
        }

        private static PBPveRoomSeat PveSeat(Room room, int seat)
        {
            PBPveRoomSeat info = new PBPveRoomSeat();
            info.order = seat;
            Session member = room.Seats[seat];
            if (member != null)
            {
                info.player = member.Role.ToPlayerAttr();
                info.isMaster = member == room.Master ? 1 : 0;
                info.status = room.Ready[seat] ? ERoomSeatStatus.E_READY : ERoomSeatStatus.E_UNREADY;
            }
            return info;
        }

        /// <summary>The game's data folder (assets/Data, found above the working or program folder unless set).</summary>
        public static string DataDir;
        static Dictionary<int, int> s_StageBattles;
        static string s_StageFile;

        /// <summary>The battle a stage belongs to (GameScene's BattleType by its Id), 0 if unknown.</summary>
        private static int BattleOfStage(int stage)
        {
            string file = System.IO.Path.Combine(DataDir ?? FindData(), "GameScene.txt");
            if (s_StageFile != file)
            {
                Dictionary<int, int> battles = new Dictionary<int, int>();
                string[] lines = System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0];
                int id = lines.Length > 0 ? Array.IndexOf(lines[0].Split('\t'), "Id") : -1;
                int battle = lines.Length > 0 ? Array.IndexOf(lines[0].Split('\t'), "BattleType") : -1;
                for (int i = 2; id >= 0 && battle >= 0 && i < lines.Length; ++i)
                {
                    string[] cells = lines[i].Split('\t');
                    int s, b;
                    if (cells.Length > Math.Max(id, battle) && int.TryParse(cells[id], out s) && int.TryParse(cells[battle], out b))
                    {
                        battles[s] = b;
                    }
                }
                s_StageBattles = battles;
                s_StageFile = file;
            }
            int found;
            return s_StageBattles.TryGetValue(stage, out found) ? found : 0;
        }

        private static string FindData()
        {
            foreach (string start in new string[] { System.IO.Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string data = System.IO.Path.Combine(d.FullName, "assets", "Data");
                    if (System.IO.Directory.Exists(data)) return data;
                }
            }
            return string.Empty;
        }

        /// <summary>The boss rooms of a battle (its stages' rooms) or of one stage (0: all).</summary>
        private void OnPveRoomList(Session session, C2SPveRoomList msg)
        {
            S2CPveRoomList list = new S2CPveRoomList();
            foreach (Room room in m_Rooms)
            {
                if (room.Kind == KindPve && (msg.id == 0 || room.Scene == msg.id || BattleOfStage(room.Scene) == msg.id))
                {
                    list.rooms.Add(PveRoomInfo(room));
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_PVE_GET_ROOM_LIST, list);
        }

        private void OnPveCreateRoom(Session session, C2SPveCreateRoom msg)
        {
            Room room = OpenRoom(session, KindPve, 4, session.Role.Attr.name, msg.scene_id, session.Role.Attr.level);
            S2CPveCreateRoom reply = new S2CPveCreateRoom();
            reply.room_id = room.Id;
            reply.room_name = room.Name;
            reply.scene_id = room.Scene;
            Send(session, NetOpcodes_S2CEnum.S2C_PVE_CREATE_ROOM, reply);
            Send(session, NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM, PveEnterReply(room));
        }

        private static S2CPveEnterRoom PveEnterReply(Room room)
        {
            S2CPveEnterRoom reply = new S2CPveEnterRoom();
            reply.room_id = room.Id;
            for (int i = 0; i < room.Size; ++i)
            {
                reply.room_seats.Add(PveSeat(room, i));
            }
            return reply;
        }

        private void OnPveEnterRoom(Session session, C2SPveEnterRoom msg)
        {
            Room room = FindRoom(KindPve, msg.room_id);
            if (room == null || room.Started)
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            int seat = room.FreeSeat();
            if (seat < 0)
            {
                SendError(session, ERR_ROOM_FULL);
                return;
            }
            Seat(room, session, seat);
            S2CPveEnterRoomSeat notify = new S2CPveEnterRoomSeat();
            notify.room_seat = PveSeat(room, seat);
            foreach (Session member in room.Members())
            {
                if (member != session)
                {
                    Send(member, NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM_SEAT, notify);
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM, PveEnterReply(room));
        }

        /// <summary>The leaver's seat is seen open (empty) by those who stay.</summary>
        private void OnPveLeaveRoom(Session session, C2SPveLeaveRoom msg)
        {
            Room room = FindRoom(KindPve, msg.room_id);
            if (room == null)
            {
                return;
            }
            S2CPveOperateRoomSeat notify = new S2CPveOperateRoomSeat();
            notify.seat_id = room.SeatOf(session);
            notify.state = (int)OperateRoomSeatEnum.P_OPERATE_ROOM_SEAT_OPEN;
            Unseat(room, session);
            SendRoom(room, NetOpcodes_S2CEnum.S2C_PVE_OPERATE_ROOM_SEAT, notify);
        }

        /// <summary>
        /// A member sets its own seat ready (1) or not (0); the master empties (4) or closes (5) another
        /// seat (ERoomSeatStatus), which puts its member out. The room sees the seat's new state.
        /// </summary>
        private void OnPveOperateSeat(Session session, C2SPveOperateRoomSeat msg)
        {
            Room room = FindRoom(KindPve, msg.room_id);
            bool own = room != null && room.Master != session && msg.seat_id == room.SeatOf(session);
            if (room == null || room.Master != session && !own || msg.seat_id < 0 || msg.seat_id >= room.Size)
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            if (own)
            {
                room.Ready[msg.seat_id] = msg.state == ERoomSeatStatus.E_READY;
            }
            S2CPveOperateRoomSeat notify = new S2CPveOperateRoomSeat();
            notify.seat_id = msg.seat_id;
            notify.state = msg.state;
            SendRoom(room, NetOpcodes_S2CEnum.S2C_PVE_OPERATE_ROOM_SEAT, notify);
            Session sitter = room.Seats[msg.seat_id];
            if (sitter != null && !own && sitter != session)
            {
                Unseat(room, sitter);
            }
        }

        private void OnPveRoomStart(Session session, C2SPveRoomStart msg)
        {
            Room room = FindRoom(KindPve, msg.room_id);
            if (room == null || room.Master != session)
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            StartRoom(room, NetOpcodes_S2CEnum.S2C_PVE_ROOM_START);
        }

        /// <summary>The room's game begins: every member goes in with the team's attributes.</summary>
        private void StartRoom(Room room, int s2c)
        {
            room.Started = true;
            S2CPveRoomStart start = new S2CPveRoomStart();
            start.room_id = room.Id;
            start.scene_id = room.Kind == KindTower ? TowerFloor(room.Scene) : room.Scene;
            foreach (Session member in room.Members())
            {
                start.player_attrs.Add(member.Role.ToPlayerAttr());
            }
            SendRoom(room, s2c, start);
        }

        private static PBRooom TowerInfo(Room room)
        {
            PBRooom info = new PBRooom();
            info.id = room.Id;
            info.name = room.Name;
            info.secen_id = room.Scene;
            info.size = room.Size;
            info.playerCount = room.Count;
            info.state = (int)(room.Started ? net_protocol.RoomStatusEnum.ROOM_STATE_BEGIN : net_protocol.RoomStatusEnum.ROOM_STATE_WAIT);
            for (int i = 0; i < room.Size; ++i)
            {
                // The room screen reads a seat_state of 1 as a closed seat; this stand-in closes none.
                info.seat_state.Add(room.Ready[i] ? (int)RoomSeatStatusEnum.ROOM_SEAT_STATE_READY : (int)RoomSeatStatusEnum.ROOM_SEAT_STATE_EMPTY);
            }
            return info;
        }

        private static S2CRooomPlayers TowerPlayersMsg(Room room)
        {
            S2CRooomPlayers msg = new S2CRooomPlayers();
            msg.room = TowerInfo(room);
            for (int i = 0; i < room.Size; ++i)
            {
                Session member = room.Seats[i];
                if (member != null)
                {
                    PBRooomPlayer player = new PBRooomPlayer();
                    player.seat = i;
                    player.player = member.Role.ToPlayerAttr();
                    player.isMaster = member == room.Master ? 1 : 0;
                    player.state = room.Ready[i] ? (int)RoomSeatStatusEnum.ROOM_SEAT_STATE_READY : 0;
                    msg.players.Add(player);
                }
            }
            return msg;
        }

        private void TowerPlayers(Room room, int s2c)
        {
            if (room != null)
            {
                SendRoom(room, s2c, TowerPlayersMsg(room));
            }
        }

        private void OnTowerRoomList(Session session, C2SRooomList msg)
        {
            S2CRoooms list = new S2CRoooms();
            foreach (Room room in m_Rooms)
            {
                if (room.Kind == KindTower && room.Scene == msg.dest_id && !room.Started)
                {
                    list.rooms.Add(TowerInfo(room));
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ROOOM_LIST, list);
        }

        private void OnTowerCreate(Session session, C2SRooomCreate msg)
        {
            Room room = OpenRoom(session, KindTower, 3, session.Role.Attr.name, msg.dest_id, session.Role.Attr.level);
            Send(session, NetOpcodes_S2CEnum.S2C_ROOOM_CREATE, TowerInfo(room));
            Send(session, NetOpcodes_S2CEnum.S2C_ROOOM_ENTER, TowerPlayersMsg(room));
        }

        private void TowerEnter(Session session, Room room)
        {
            int seat = room == null || room.Started ? -1 : room.FreeSeat();
            if (seat < 0)
            {
                SendError(session, room == null ? ERR_NO_SUCH_ROOM : ERR_ROOM_FULL);
                return;
            }
            Seat(room, session, seat);
            S2CRooomPlayers players = TowerPlayersMsg(room);
            foreach (Session member in room.Members())
            {
                Send(member, member == session ? NetOpcodes_S2CEnum.S2C_ROOOM_ENTER : NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS, players);
            }
        }

        /// <summary>Fast enter: a room of the floor with a free seat, else a new room.</summary>
        private void OnTowerFastEnter(Session session, C2SRooomEnter msg)
        {
            Room room = m_Rooms.Find(delegate(Room r) { return r.Kind == KindTower && r.Scene == msg.room_id && !r.Started && r.FreeSeat() >= 0; });
            if (room == null)
            {
                OnTowerCreate(session, new C2SRooomCreate { dest_id = msg.room_id, room_type = msg.room_type });
                return;
            }
            TowerEnter(session, room);
        }

        private void OnTowerQuit(Session session)
        {
            Room room = RoomOf(session, KindTower);
            if (room == null)
            {
                return;
            }
            HandOver(room, session);
            Unseat(room, session);
            TowerPlayers(room, NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS);
        }

        /// <summary>A member leaves its boss or tower fight (the fight's Exit): it leaves the room, so the others' waves no longer wait for it.</summary>
        private void OnFightQuit(Session session)
        {
            Room room = RoomOf(session, KindPve);
            if (room == null)
            {
                OnTowerQuit(session);
                return;
            }
            HandOver(room, session);
            Unseat(room, session);
        }

        /// <summary>
        /// The master of a started room leaves or falls: a living member becomes master and is told it brings
        /// the monsters now (its client takes over the running fight, whose win it then reports).
        /// </summary>
        private void HandOver(Room room, Session master)
        {
            Session next = room.Members().Find(delegate(Session s) { return s != master && !room.Dead[room.SeatOf(s)]; });
            if (room.Started && room.Master == master && next != null)
            {
                room.Master = next;
                SendPlayInt(next, NetOpcodes_S2CEnum.S2C_PVE_GAME_START, 1);
            }
        }

        private void OnTowerKick(Session session, PBLong msg)
        {
            Room room = Kick(session, msg, KindTower, NetOpcodes_S2CEnum.S2C_ROOOM_KICK_PLAYER);
            if (room != null)
            {
                TowerPlayers(room, NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS);
            }
        }

        /// <summary>The master sends another member of its room out; the room is told. The room, or null if nobody left.</summary>
        private Room Kick(Session session, PBLong msg, int kind, int s2c)
        {
            Room room = RoomOf(session, kind);
            if (room == null || room.Master != session)
            {
                return null;
            }
            Session kicked = room.Members().Find(delegate(Session s) { return s.Role.Attr.role_id == msg.long_value; });
            if (kicked == null || kicked == session)
            {
                return null;
            }
            SendRoom(room, s2c, msg);
            Unseat(room, kicked);
            return room;
        }

        private void TowerReady(Session session, bool ready)
        {
            Room room = RoomOf(session, KindTower);
            if (room != null)
            {
                room.Ready[room.SeatOf(session)] = ready;
                TowerPlayers(room, NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS);
            }
        }

        /// <summary>The master starts the floor: every member goes in with the team's attributes.</summary>
        private void OnTowerStart(Session session)
        {
            Room room = RoomOf(session, KindTower);
            if (room == null || room.Master != session)
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            StartRoom(room, NetOpcodes_S2CEnum.S2C_ROOOM_START_GAME);
        }

        /// <summary>A tower's first floor: the first stage of the stage table whose BattleType is the tower's id.</summary>
        private static int TowerFloor(int tower)
        {
            foreach (string[] row in TableRows("GameScene.txt", "Id", "BattleType"))
            {
                if (row[1] == tower.ToString()) return int.Parse(row[0]);
            }
            return tower;
        }

        /// <summary>
        /// A floor passed (the room's master, which runs its monsters, tells it): every member is paid the
        /// floor stage's win awards (PayStageWin) and sees the team's rewards; the fight is over.
        /// </summary>
        private void OnTowerPassed(Session session, PBInt msg)
        {
            Room room = RoomOf(session, KindTower);
            if (room == null || room.Master != session)
            {
                return;
            }
            S2CRooomSceneAward award = new S2CRooomSceneAward();
            foreach (Session member in room.Members())
            {
                S2CRooomPlayerAward one = new S2CRooomPlayerAward();
                one.player = member.Role.ToPlayerAttr();
                one.awards.AddRange(PayStageWin(member, TowerFloor(room.Scene)));
                award.room_award.Add(one);
            }
            SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOOM_SCENE_AWARD, award);
            EndFight(room);
        }

        /// <summary>The boss or tower room the session fights in.</summary>
        private Room FightRoom(Session session)
        {
            Room room = RoomOf(session, KindPve);
            return room != null ? room : RoomOf(session, KindTower);
        }

        /// <summary>
        /// When every member has loaded the fight, it starts: the room's master brings the monsters (and
        /// tells the others of them), the others follow.
        /// </summary>
        private void OnFightLoaded(Session session, Room room)
        {
            if (room == null || !room.Started || room.SeatOf(session) < 0)
            {
                return;
            }
            room.Loaded[room.SeatOf(session)] = true;
            for (int i = 0; i < room.Size; ++i)
            {
                if (room.Seats[i] != null && !room.Loaded[i]) return;
            }
            room.Began = Clock();
            foreach (Session member in room.Members())
            {
                SendPlayInt(member, NetOpcodes_S2CEnum.S2C_PVE_GAME_START, member == room.Master ? 1 : 0);
            }
        }

        /// <summary>A member walked into the next wave: when every living member has, the wave begins for all (the room broadcast that starts an order).</summary>
        private void OnFightNextOrder(Session session, C2SPveNextOrder msg)
        {
            Room room = FightRoom(session);
            if (room == null)
            {
                return;
            }
            room.Order[room.SeatOf(session)] = msg.order_id;
            for (int i = 0; i < room.Size; ++i)
            {
                if (room.Seats[i] != null && !room.Dead[i] && room.Order[i] < msg.order_id) return;
            }
            UsPveGameInitScene begin = new UsPveGameInitScene();
            begin.order_id = msg.order_id;
            byte[] raw = UsStructTo.StructToBytes(begin);
            foreach (Session member in room.Members())
            {
                member.SendFrame(NetOpcodes_S2CEnum.S2C_PVE_GAME_INIT_SCENE, raw);
            }
        }

        private void OnFightDeadOrRelive(Session session, C2SPvePlayerDeadOrRelive msg)
        {
            Room room = FightRoom(session);
            if (room != null)
            {
                room.Dead[room.SeatOf(session)] = msg.result == 0;
                if (msg.result == 0)
                {
                    HandOver(room, session);
                }
                // Back on its feet while the master lies dead (or being the master, whose client gave the monsters up when it fell
                // beside another hero's figure), it brings them.
                else if (room.Started && (room.Master == session || room.Dead[room.SeatOf(room.Master)]))
                {
                    room.Master = session;
                    SendPlayInt(session, NetOpcodes_S2CEnum.S2C_PVE_GAME_START, 1);
                }
            }
        }

        /// <summary>A member's end of a boss fight: a win pays the room stage's win awards (PayStageWin) and the gold it picked up, credited; the rewards go back for its summary.</summary>
        private void OnFightEnd(Session session, C2SPveGameEnd msg)
        {
            S2CActivityOutScene reply = new S2CActivityOutScene();
            Room room = FightRoom(session);
            if (msg.result == 1 && room != null)
            {
                reply.awards.AddRange(PayStageWin(session, room.Scene));
            }
            if (msg.result == 1 && msg.money > 0)
            {
                reply.awards.Add(PlayAward(2, msg.money, 0));
                session.Role.Attr.money += msg.money;
                SendRoleAttr(session);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_PVE_GAME_END, reply);
            if (room != null)
            {
                Unseat(room, session);
            }
        }

        /// <summary>
        /// A started boss room or tower floor where every member lies dead has no client that keeps its clock: once the
        /// scene's time since the start has passed, each member gets the loss that a master's client broadcasts at time over.
        /// </summary>
        private void EndLostFights()
        {
            foreach (Room room in m_Rooms.FindAll(delegate(Room r) { return r.Kind != KindPvp && r.Began != default(DateTime); }))
            {
                if (room.Members().Exists(delegate(Session s) { return !room.Dead[room.SeatOf(s)]; }))
                {
                    continue;
                }
                int seconds = SceneSeconds(room.Kind == KindTower ? TowerFloor(room.Scene) : room.Scene);
                if (Clock() < room.Began.AddSeconds(seconds))
                {
                    continue;
                }
                UsPveEnd end = new UsPveEnd();
                end.time = seconds;
                byte[] raw = UsStructTo.StructToBytes(end);
                foreach (Session member in room.Members())
                {
                    member.SendFrame(NetOpcodes_S2CEnum.S2C_PVE_END, raw);
                }
                EndFight(room);
            }
        }

        /// <summary>A stage's time in seconds: the "time" of its scene file (its GameScene UseSence, under Data/Scenes); 0 if none.</summary>
        private static int SceneSeconds(int stage)
        {
            string[] row = TableRows("GameScene.txt", "SceneID", "UseSence").Find(delegate(string[] r) { return r[0] == stage.ToString(); });
            string file = row == null ? string.Empty : System.IO.Path.Combine(DataDir ?? FindData(), "Scenes", row[1] + ".bytes");
            JSONObject scene = System.IO.File.Exists(file) ? JSONConvert.DeserializeObject(System.IO.File.ReadAllText(file)) : null;
            return scene == null ? 0 : Convert.ToInt32(scene["time"].ToString()) / 1000;
        }

        /// <summary>The fight is over: its members leave the room, which closes.</summary>
        private void EndFight(Room room)
        {
            foreach (Session member in room.Members())
            {
                Unseat(room, member);
            }
            m_Rooms.Remove(room);
        }

        #endregion

        #region PvP rooms, matching, arena, leaderboards

        private void RegisterPlayPvp()
        {
            On<PBInt>(NetOpcodes_C2SEnum.C2S_ROOM_LIST, OnPvpRoomList);
            On<C2SPvpOpenRoom>(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, OnPvpOpenRoom);
            On<C2SEnterRoom>(NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM, delegate(Session s, C2SEnterRoom m) { PvpEnter(s, FindRoom(KindPvp, m.room_id), NetOpcodes_S2CEnum.S2C_ROOM_ENTER_ROOM); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_FAST_ENTER_ROOM, OnPvpFastEnter);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_OUT_ROOM, OnPvpOut);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_QUIT, OnPvpOut);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_ROOM_MOVE_SEAT, OnPvpMoveSeat);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY, delegate(Session s) { PvpReady(s, true); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_UNREADY, delegate(Session s) { PvpReady(s, false); });
            On<PBLong>(NetOpcodes_C2SEnum.C2S_ROOM_KICK_ROLE, OnPvpKick);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_START_GAME, OnPvpStart);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD, OnPvpLoaded);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, delegate(Session s, PBInt m) { if (s.Role != null) s.Role.Ping = m.int_value; });
            On<PBLong>(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_DEAD, OnPvpDead);
            On<C2SBattleInfo>(NetOpcodes_C2SEnum.C2S_ROOM_PVP_TIMEUP_SUMMARY, OnPvpTimeUp);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PVP_AWARD, OnPvpAward);
            OnEmpty(NetOpcodes_C2SEnum.C2S_PVP_ADD_DAYCOUNT, OnPvpAddCount);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH, OnEnterMatch);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PVP_QUIT_MATCH, OnQuitMatch);

            OnEmpty(NetOpcodes_C2SEnum.C2S_ARENA_OPEN, OnArenaOpen);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ARENA_RECORD, OnArenaRecord);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_ARENA_START, OnArenaStart);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_ARENA_END, OnArenaEnd);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ARENA_ADD_DAYCOUNT, OnArenaAddCount);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ARENA_GET_RANK, delegate(Session s) { SendPlayInt(s, NetOpcodes_S2CEnum.S2C_ARENA_GET_RANK, ArenaOrder(s.Role)); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_ARENA_RANK_AWARDS, delegate(Session s) { SendPlayInt(s, NetOpcodes_S2CEnum.S2C_ARENA_GET_RANK, ArenaOrder(s.Role)); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_DAILY_AWARD_DRAW, OnDailyDraw);

            On<PBInt>(NetOpcodes_C2SEnum.C2S_RANK_LIST, OnRankList);
            On<C2SRankSetState>(NetOpcodes_C2SEnum.C2S_RANK_SET_STATE, OnRankSetState);
        }

        private void SendPlayInt(Session session, int s2c, int value)
        {
            PBInt msg = new PBInt();
            msg.int_value = value;
            Send(session, s2c, msg);
        }

        private static PBPvpRoom PvpInfo(Room room)
        {
            PBPvpRoom info = new PBPvpRoom();
            info.id = room.Id;
            info.size = room.Size;
            info.name = room.Name;
            info.playerCount = room.Count;
            info.level = room.Level;
            info.state = room.Started ? 2 : 1;
            return info;
        }

        private List<PBRoomPlayer> PvpPlayers(Room room)
        {
            List<PBRoomPlayer> list = new List<PBRoomPlayer>();
            for (int i = 0; i < room.Size; ++i)
            {
                Session member = room.Seats[i];
                if (member != null)
                {
                    PBRoomPlayer player = new PBRoomPlayer();
                    player.player = member.Role.ToPlayerAttr();
                    player.seat = i;
                    player.isMaster = member == room.Master ? 1 : 0;
                    // The master counts as ready (the room shows it so, and its start needs every seat ready).
                    player.isReday = room.Ready[i] || member == room.Master ? 1 : 0;
                    if (room.Field != null)
                    {
                        // A duelist fights with its life on the field (GangMgr.GetRoomPlayer).
                        player.life = BattleEntry(member.Role, room.Field).life;
                        player.maxLife = FieldLife(member.Role);
                    }
                    list.Add(player);
                }
            }
            return list;
        }

        private void SendPvpPlayers(Room room)
        {
            S2CRoomPlayers players = new S2CRoomPlayers();
            players.players.AddRange(PvpPlayers(room));
            SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_PLAYERS, players);
        }

        /// <summary>The PvP rooms, waiting or fighting (the hall shows which), eight a page.</summary>
        private void OnPvpRoomList(Session session, PBInt msg)
        {
            S2CPvpRoomList list = new S2CPvpRoomList();
            list.index = msg.int_value;
            List<Room> rooms = m_Rooms.FindAll(delegate(Room r) { return r.Kind == KindPvp && r.Master != null; });
            for (int i = msg.int_value * 8; i < rooms.Count && i < (msg.int_value + 1) * 8; ++i)
            {
                list.rooms.Add(PvpInfo(rooms[i]));
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ROOM_LIST, list);
        }

        /// <summary>Type 1 is a room of two seats, type 2 of four.</summary>
        private void OnPvpOpenRoom(Session session, C2SPvpOpenRoom msg)
        {
            Room room = OpenRoom(session, KindPvp, msg.pvp_type == 2 ? 4 : 2, msg.room_name, msg.room_scene, msg.level);
            SendPlayInt(session, NetOpcodes_S2CEnum.S2C_ROOM_PVP_OPEN_ROOM, room.Id);
            SendPvpPlayers(room);
        }

        private void PvpEnter(Session session, Room room, int s2c)
        {
            int seat = room == null || room.Started ? -1 : room.FreeSeat();
            if (seat < 0)
            {
                SendError(session, room == null ? ERR_NO_SUCH_ROOM : ERR_ROOM_FULL);
                return;
            }
            Seat(room, session, seat);
            S2CPvpRoomEnter reply = new S2CPvpRoomEnter();
            reply.room = PvpInfo(room);
            reply.players.AddRange(PvpPlayers(room));
            Send(session, s2c, reply);
            S2CRoomPlayers players = new S2CRoomPlayers();
            players.players.AddRange(reply.players);
            foreach (Session member in room.Members())
            {
                if (member != session)
                {
                    Send(member, NetOpcodes_S2CEnum.S2C_ROOM_PLAYERS, players);
                }
            }
        }

        private void OnPvpFastEnter(Session session)
        {
            Room room = m_Rooms.Find(delegate(Room r) { return r.Kind == KindPvp && !r.Started && r.FreeSeat() >= 0; });
            PvpEnter(session, room, NetOpcodes_S2CEnum.S2C_ROOM_FAST_ENTER_ROOM);
        }

        /// <summary>The leaver and those who stay hear who left and who is master now.</summary>
        private void OnPvpOut(Session session)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null)
            {
                return;
            }
            List<Session> told = room.Members();
            Unseat(room, session);
            S2CRoomOut msg = new S2CRoomOut();
            msg.role_id = session.Role.Attr.role_id;
            msg.master_id = room.Master != null ? room.Master.Role.Attr.role_id : 0;
            foreach (Session member in told)
            {
                Send(member, NetOpcodes_S2CEnum.S2C_ROOM_OUT_ROOM, msg);
            }
        }

        private void OnPvpMoveSeat(Session session, PBInt msg)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null || msg.int_value < 0 || msg.int_value >= room.Size || room.Seats[msg.int_value] != null)
            {
                return;
            }
            int old = room.SeatOf(session);
            room.Seats[old] = null;
            room.Seats[msg.int_value] = session;
            room.Ready[msg.int_value] = room.Ready[old];
            room.Ready[old] = false;
            PBRoomPlayer moved = new PBRoomPlayer();
            moved.player = session.Role.ToPlayerAttr();
            moved.seat = msg.int_value;
            SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_MOVE_SEAT, moved);
        }

        private void PvpReady(Session session, bool ready)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null)
            {
                return;
            }
            int seat = room.SeatOf(session);
            room.Ready[seat] = ready;
            PBRoomPlayer player = new PBRoomPlayer();
            player.player = session.Role.ToPlayerAttr();
            player.seat = seat;
            player.isReday = ready ? 1 : 0;
            SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_PLAYER_READY, player);
        }

        private void OnPvpKick(Session session, PBLong msg)
        {
            Kick(session, msg, KindPvp, NetOpcodes_S2CEnum.S2C_ROOM_KICK_ROLE);
        }

        /// <summary>The master starts when every other member is ready; each member spends one PvP entry.</summary>
        private void OnPvpStart(Session session)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null || room.Master != session || room.Count < 2)
            {
                SendError(session, ERR_NO_SUCH_ROOM);
                return;
            }
            for (int i = 0; i < room.Size; ++i)
            {
                if (room.Seats[i] != null && room.Seats[i] != session && !room.Ready[i])
                {
                    SendError(session, ERR_NO_SUCH_ROOM);
                    return;
                }
            }
            // Every fighter spends an entry of the day: one without entries left stops the start.
            if (room.Members().Exists(delegate(Session m) { return m.Role.PvpCount <= 0; }))
            {
                SendError(session, ERR_NO_ENTRIES_LEFT);
                return;
            }
            StartPvp(room, NetOpcodes_S2CEnum.S2C_ROOM_START_GAME);
        }

        /// <summary>The room's fight starts: each fighter spends an entry (none in a gang duel); the fighters in seat order go to the room (start_game: the room's start, else a duel's match).</summary>
        private S2CRoomPlayers StartPvp(Room room, int s2c)
        {
            room.Started = true;
            S2CRoomPlayers players = new S2CRoomPlayers();
            players.players.AddRange(PvpPlayers(room));
            players.scene = room.Scene;
            if (room.Field == null)
            {
                foreach (Session member in room.Members())
                {
                    member.Role.PvpCount = Math.Max(0, member.Role.PvpCount - 1);
                    // The client changes its entries only on the count message (Client.Pvp.DoPvpCountChanged).
                    SendPlayInt(member, NetOpcodes_S2CEnum.S2C_PVP_ADD_DAYCOUNT, member.Role.PvpCount);
                }
            }
            if (s2c != 0)
            {
                SendRoom(room, s2c, players);
            }
            return players;
        }

        /// <summary>When every fighter of the room has loaded the fight, it begins for all: its time limit in seconds.</summary>
        private void OnPvpLoaded(Session session)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null || !room.Started)
            {
                return;
            }
            room.Loaded[room.SeatOf(session)] = true;
            for (int i = 0; i < room.Size; ++i)
            {
                if (room.Seats[i] != null && !room.Loaded[i])
                {
                    return;
                }
            }
            foreach (Session member in room.Members())
            {
                SendPlayInt(member, NetOpcodes_S2CEnum.S2C_ROOM_GAME_LOAD, PvpFightSeconds);
            }
        }

        /// <summary>A PvP fight's time limit in seconds (a test may set a shorter one).</summary>
        public static int PvpFightSeconds = 180;

        /// <summary>A fight of the role counted (PVP_COUNT or ARENA_COUNT), kept and told to its client.</summary>
        private void CountFight(Session session, DataCountEnum kind)
        {
            PBCount stored = session.Role.DataCounts.Find(delegate(PBCount c) { return c.id == (int)kind; });
            SetStoredDataCount(session.Role, kind, stored == null ? 1 : stored.count + 1);
            Send(session, NetOpcodes_S2CEnum.S2C_DATA_COUNT, session.Role.DataCounts.Find(delegate(PBCount c) { return c.id == (int)kind; }));
        }

        /// <summary>Seats of the first half are one side, the rest the other.</summary>
        private static int Side(Room room, int seat)
        {
            return seat < room.Size / 2 ? 0 : 1;
        }

        private void OnPvpDead(Session session, PBLong msg)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null || !room.Started)
            {
                return;
            }
            for (int i = 0; i < room.Size; ++i)
            {
                if (room.Seats[i] != null && room.Seats[i].Role.Attr.role_id == msg.long_value)
                {
                    room.Dead[i] = true;
                }
            }
            for (int side = 0; side < 2; ++side)
            {
                bool alive = false;
                for (int i = 0; i < room.Size; ++i)
                {
                    if (room.Seats[i] != null && Side(room, i) == side && !room.Dead[i])
                    {
                        alive = true;
                    }
                }
                if (!alive)
                {
                    EndPvp(room, 1 - side);
                    return;
                }
            }
        }

        /// <summary>At time-up the side that lost less life wins (the damage field carries the life lost: UnderAttackControl.GetRemainLife).</summary>
        private void OnPvpTimeUp(Session session, C2SBattleInfo msg)
        {
            Room room = RoomOf(session, KindPvp);
            if (room == null || !room.Started || room.Master != session)
            {
                return;
            }
            long[] lost = new long[2];
            foreach (PBBattleInfo info in msg.battleInfo)
            {
                for (int i = 0; i < room.Size; ++i)
                {
                    if (room.Seats[i] != null && room.Seats[i].Role.Attr.role_id == info.role_id)
                    {
                        lost[Side(room, i)] += info.damage;
                    }
                }
            }
            EndPvp(room, lost[0] <= lost[1] ? 0 : 1, lost);
        }

        /// <summary>
        /// win_type 1 for the winners, 2 for the losers; winners gain prestige and honour. Each fighter
        /// earns a reward card of gold (more for a win), drawn once afterwards, and the fight is counted.
        /// A gang duel's end is told on its field first (EndDuel, with the life lost at time-up); it pays
        /// and counts nothing, and its duelists stay on the field.
        /// </summary>
        private void EndPvp(Room room, int winner, long[] lost = null)
        {
            if (room.Field != null)
            {
                EndDuel(room, winner, lost);
            }
            for (int i = 0; i < room.Size; ++i)
            {
                Session member = room.Seats[i];
                if (member == null)
                {
                    continue;
                }
                S2CRoomPvpEnd end = new S2CRoomPvpEnd();
                bool won = Side(room, i) == winner;
                end.win_type = won ? 1 : 2;
                if (room.Field == null)
                {
                    end.prestige = won ? 10 : 0;
                    end.honour = won ? 5 : 1;
                    member.Role.Attr.prestige += (int)end.prestige;
                    member.Role.Attr.honor += (int)end.honour;
                    if (won) member.Role.PvpWins++; else member.Role.PvpLosses++;
                    member.Role.PvpCard = PlayAward(2, won ? PvpCardWin : PvpCardLoss, 0);
                    CountFight(member, DataCountEnum.PVP_COUNT);
                    SendRoleAttr(member);
                }
                Send(member, NetOpcodes_S2CEnum.S2C_ROOM_PVP_END, end);
            }
            if (room.Field == null)
            {
                foreach (Session member in room.Members())
                {
                    Unseat(room, member);
                }
            }
            m_Rooms.Remove(room);
        }

        private const int PvpCardWin = 100, PvpCardLoss = 40;

        /// <summary>The reward card pays what the role's last fight earned (gold, credited), once.</summary>
        private void OnPvpAward(Session session)
        {
            PBAward card = session.Role.PvpCard;
            if (card == null)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            session.Role.PvpCard = null;
            session.Role.Attr.money += (int)card.param1;
            SendRoleAttr(session);
            Send(session, NetOpcodes_S2CEnum.S2C_ROOM_PVP_AWARD, card);
        }

        /// <summary>
        /// An extra entry costs what the buy dialog quotes: the client's PVP_AddArenaCount in diamonds
        /// more for every three bought today, at most 200; the day's purchases are counted, up to the
        /// VIP level's number.
        /// </summary>
        private bool BuyEntry(Session session, DayCountEnum bought)
        {
            int count = session.Role.DayCount(bought);
            // As many a day as the role's VIP level allows (the Vip table's Pvp, for both kinds of entries).
            if (!TableRows("Vip.txt", "Level", "Pvp").Exists(delegate(string[] v) { return v[0] == session.Role.VipLevel.ToString() && count < int.Parse(v[1]); }))
            {
                SendError(session, ERR_VIP_TOO_LOW);
                return false;
            }
            if (!Pay(session, Math.Min(200, (count / 3 + 1) * ClientValueConfig.PVP_AddArenaCount), 0))
            {
                return false;
            }
            SetDayCount(session, bought, count + 1);
            SendRoleAttr(session);
            return true;
        }

        private void OnPvpAddCount(Session session)
        {
            if (BuyEntry(session, DayCountEnum.DC_PVP_COUNT_BUY))
            {
                SendPlayInt(session, NetOpcodes_S2CEnum.S2C_PVP_ADD_DAYCOUNT, ++session.Role.PvpCount);
            }
        }

        /// <summary>Two roles waiting for a duel are put in a room of two and start at once (its fight begins when both have loaded it).</summary>
        private void OnEnterMatch(Session session)
        {
            if (!m_MatchQueue.Contains(session))
            {
                m_MatchQueue.Add(session);
            }
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_ROOM_PVP_ENTER_MATCH);
            m_MatchQueue.RemoveAll(delegate(Session s) { return s.Role == null || !m_Sessions.Contains(s); });
            if (m_MatchQueue.Count < 2)
            {
                return;
            }
            Session first = m_MatchQueue[0], second = m_MatchQueue[1];
            m_MatchQueue.RemoveRange(0, 2);
            Room room = OpenRoom(first, KindPvp, 2, first.Role.Attr.name, DuelScene, first.Role.Attr.level);
            Seat(room, second, 1);
            // The match's news carries both fighters; the duel's screen loads the fight with them.
            S2CRoomPvpMatchSuccess success = new S2CRoomPvpMatchSuccess();
            success.scene = room.Scene;
            success.room_players = StartPvp(room, 0);
            SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_PVP_MATCH_SUCCESS, success);
        }

        /// <summary>The scene duels are fought on (the one the client's PvP rooms open with).</summary>
        private const int DuelScene = 1001;

        private void OnQuitMatch(Session session)
        {
            m_MatchQueue.Remove(session);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_ROOM_PVP_QUIT_MATCH);
        }

        /// <summary>All roles that have been in the arena, by their arena order.</summary>
        private List<Role> ArenaRoles()
        {
            List<Role> list = new List<Role>();
            foreach (Account account in m_Accounts)
            {
                foreach (Role role in account.Roles)
                {
                    if (role.ArenaOrder > 0)
                    {
                        list.Add(role);
                    }
                }
            }
            list.Sort(delegate(Role a, Role b) { return a.ArenaOrder.CompareTo(b.ArenaOrder); });
            return list;
        }

        /// <summary>A role's place in the arena; a role comes in at the end.</summary>
        private int ArenaOrder(Role role)
        {
            if (role.ArenaOrder == 0)
            {
                role.ArenaOrder = m_NextArenaOrder++;
            }
            return role.ArenaOrder;
        }

        private Role FindPlayRole(long roleId)
        {
            foreach (Account account in m_Accounts)
            {
                foreach (Role role in account.Roles)
                {
                    if (role.Attr.role_id == roleId)
                    {
                        return role;
                    }
                }
            }
            return null;
        }

        /// <summary>The challengers offered: the (up to) five roles placed just before this one, or after when it leads; and the asker's own place.</summary>
        private void OnArenaOpen(Session session)
        {
            int order = ArenaOrder(session.Role);
            List<Role> roles = ArenaRoles();
            int mine = roles.IndexOf(session.Role);
            int from = Math.Max(0, mine - 5);
            S2CArenaPlayers reply = new S2CArenaPlayers();
            int rivals = 0;
            for (int i = from; i < roles.Count && rivals < 5; ++i)
            {
                if (roles[i] != session.Role) rivals++;
                PBArenaPlayer player = new PBArenaPlayer();
                player.order = roles[i].ArenaOrder;
                player.player = roles[i].ToPlayerAttr();
                reply.players.Add(player);
            }
            // The asker's own place comes with the list (its screen shows it and leaves it out of the challengers).
            if (!reply.players.Exists(delegate(PBArenaPlayer p) { return p.player.role_id == session.Role.Attr.role_id; }))
            {
                PBArenaPlayer me = new PBArenaPlayer();
                me.order = order;
                me.player = session.Role.ToPlayerAttr();
                reply.players.Add(me);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ARENA_OPEN, reply);
        }

        private void OnArenaRecord(Session session)
        {
            S2CArenaRecords reply = new S2CArenaRecords();
            reply.records.AddRange(session.Role.ArenaRecords);
            Send(session, NetOpcodes_S2CEnum.S2C_ARENA_RECORD, reply);
        }

        private void OnArenaStart(Session session, PBLong msg)
        {
            Role other = FindPlayRole(msg.long_value);
            if (other == null)
            {
                SendError(session, ERR_NO_SUCH_ROLE);
                return;
            }
            if (session.Role.ArenaCount <= 0)
            {
                SendError(session, ERR_NO_ENTRIES_LEFT);
                return;
            }
            session.Role.ArenaCount--;
            SendPlayInt(session, NetOpcodes_S2CEnum.S2C_ARENA_ADD_DAYCOUNT, session.Role.ArenaCount);
            session.Role.ArenaOpponent = other.Attr.role_id;
            LeaveScene(session);
            // The fight's other side: the rival (the client sets up its own hero).
            S2CPlayerAttrs reply = new S2CPlayerAttrs();
            reply.player_attrs.Add(other.ToPlayerAttr());
            Send(session, NetOpcodes_S2CEnum.S2C_ARENA_START, reply);
        }

        /// <summary>Result 1 is a win: a winner placed below its opponent takes its place. Both get a record.</summary>
        private void OnArenaEnd(Session session, PBInt msg)
        {
            Role me = session.Role;
            Role other = FindPlayRole(me.ArenaOpponent);
            S2CArenaEnded reply = new S2CArenaEnded();
            reply.result = msg.int_value;
            if (other != null)
            {
                int before = ArenaOrder(me);
                if (msg.int_value == 1 && ArenaOrder(other) < before)
                {
                    me.ArenaOrder = other.ArenaOrder;
                    other.ArenaOrder = before;
                }
                me.ArenaRecords.Add(ArenaRecord(msg.int_value == 1 ? 1 : 2, before, me.ArenaOrder, other.Attr.name));
                other.ArenaRecords.Add(ArenaRecord(msg.int_value == 1 ? 4 : 3, me.ArenaOrder == before ? other.ArenaOrder : me.ArenaOrder, other.ArenaOrder, me.Attr.name));
            }
            reply.awards.Add(PlayAward(2, msg.int_value == 1 ? 200 : 50, 0));
            me.Attr.money += (int)reply.awards[0].param1;
            me.ArenaOpponent = 0;
            CountFight(session, DataCountEnum.ARENA_COUNT);
            SendRoleAttr(session);
            Send(session, NetOpcodes_S2CEnum.S2C_ARENA_END, reply);
        }

        private static PBArenaRecord ArenaRecord(int type, int before, int order, string adversary)
        {
            PBArenaRecord record = new PBArenaRecord();
            record.type = type;
            record.before_order = before;
            record.order = order;
            record.adversary = adversary;
            return record;
        }

        private void OnArenaAddCount(Session session)
        {
            if (BuyEntry(session, DayCountEnum.DC_ARENA_COUNT_BUY))
            {
                SendPlayInt(session, NetOpcodes_S2CEnum.S2C_ARENA_ADD_DAYCOUNT, ++session.Role.ArenaCount);
            }
        }

        /// <summary>
        /// The daily draw of a role that has fought: 3 pays the peerage row of the arena award table
        /// (type 1, by the knight rank of its prestige), 4 the arena row (type 2, by its arena order);
        /// once a day each (the day count keeps it), the row's awards paid by their types.
        /// </summary>
        private void OnDailyDraw(Session session, PBInt msg)
        {
            Role role = session.Role;
            bool peerage = msg.int_value == 3;
            DayCountEnum day = peerage ? DayCountEnum.DC_PEERAGE_AWARD : DayCountEnum.DC_ARENA_RANK_AWARD;
            PBCount fought = role.DataCounts.Find(delegate(PBCount c) { return c.id == (int)(peerage ? DataCountEnum.PVP_COUNT : DataCountEnum.ARENA_COUNT); });
            if ((msg.int_value != 3 && msg.int_value != 4) || fought == null || fought.count == 0 || role.DayCount(day) > 0)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            int rank = peerage ? KnightOf(role.Attr.prestige) : ArenaOrder(role);
            foreach (string[] row in TableRows("ArenaAward.txt", "Type", "Levelup", "Leveldown", "WinType_1", "Win_1_1", "Win_1_2", "WinType_2", "Win_2_1", "Win_2_2", "WinType_3", "Win_3_1", "Win_3_2"))
            {
                if (row[0] != (peerage ? "1" : "2") || rank < int.Parse(row[1]) || rank > int.Parse(row[2])) continue;
                PayAwards(session, row, 3);
                break;
            }
            SetDayCount(session, day, 1);
            SendPlayInt(session, NetOpcodes_S2CEnum.S2C_DAILY_AWARD_DRAW, msg.int_value);
        }

        /// <summary>The knight rank of a prestige: the last row of the Knight table it reaches.</summary>
        private static int KnightOf(int prestige)
        {
            int knight = 0;
            foreach (string[] row in TableRows("Knight.txt", "ID", "Prestige"))
            {
                if (prestige >= int.Parse(row[1])) knight = int.Parse(row[0]);
            }
            return knight;
        }

        /// <summary>
        /// Leaderboard type (the board's category + 1): 1 level, 2 prestige, 3 attack, 4 recovery
        /// (defence), 5 life, 6 the shown companion's level; the first 50 rows, the asker's place and value, and
        /// the rows around it (two above, two below).
        /// </summary>
        private void OnRankList(Session session, PBInt msg)
        {
            int type = msg.int_value;
            List<Role> roles = new List<Role>();
            foreach (Account account in m_Accounts)
            {
                roles.AddRange(account.Roles);
            }
            roles.Sort(delegate(Role a, Role b) { return RankValue(b, type).CompareTo(RankValue(a, type)); });
            S2CRankListWithRoleData reply = new S2CRankListWithRoleData();
            reply.rank_data = new S2CRankData();
            reply.rank_data.rank_type = type;
            reply.rank_data.rank_list = new S2CRankRowList();
            reply.rank_data_extra = new S2CRankRowList();
            int mine = roles.IndexOf(session.Role);
            for (int i = 0; i < roles.Count; ++i)
            {
                S2CRankRowData row = new S2CRankRowData();
                row.obj_id = roles[i].Attr.role_id;
                row.rank_index = i + 1;
                row.obj_name = roles[i].Attr.name;
                row.rank_value = RankValue(roles[i], type);
                if (i < 50)
                {
                    reply.rank_data.rank_list.rank_rows.Add(row);
                }
                if (Math.Abs(i - mine) <= 2)
                {
                    reply.rank_data_extra.rank_rows.Add(row);
                }
            }
            reply.role_rank_index = mine + 1;
            reply.role_rank_value = (int)RankValue(session.Role, type);
            Send(session, NetOpcodes_S2CEnum.S2C_RANK_LIST, reply);
        }

        private static long RankValue(Role role, int type)
        {
            switch (type)
            {
                case 2: return role.Attr.prestige;
                case 3: return Math.Max(role.Battle.physics_attack, role.Battle.magic_attack);
                case 4: return role.Battle.physics_defence + role.Battle.magic_defence;
                case 5: return role.Battle.life;
                case 6:
                    PBSprite shown = role.Sprites == null ? null : role.Sprites.Find(delegate(PBSprite f) { return f.selected != 0; });
                    return shown == null ? 0 : shown.level;
                default: return role.Attr.level;
            }
        }

        /// <summary>Shows (1) or hides (0) the role's title of a board; the answer is the role's titles shown, a bit a board.</summary>
        private void OnRankSetState(Session session, C2SRankSetState msg)
        {
            session.Role.RankStates[msg.rank_type] = msg.state;
            int shown = 0;
            foreach (KeyValuePair<int, int> state in session.Role.RankStates)
            {
                if (state.Value != 0) shown |= 1 << (state.Key - 1);
            }
            SendPlayInt(session, NetOpcodes_S2CEnum.S2C_RANK_SET_STATE, shown);
        }

        #endregion
    }
}
