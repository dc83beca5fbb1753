/*
 * Binds the play opcodes in six groups and sends each decoded message to the manager or screen it
 * concerns. Protobuf bodies go through On, and raw room broadcasts are copied into Us structs
 * through OnStruct. Two opcodes take the raw bytes and choose the format themselves. Most handlers
 * look up a live scene object (SceneControl.mSelf, CityControl.mSelf, GangBattleControl.mGangSelf,
 * or a controller found in the scene) and drop the message when none exists, so broadcasts that
 * arrive after leaving a stage do nothing. Fight starts set Client.PlayerList and CurrentScene
 * before the level load begins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using net_protocol;
using UnityEngine;

namespace GEM_NET_LIB
{
    /// <summary>
    /// The play messages: the town and its other players, quests, activities, stages, sweep and
    /// hang, boss and tower rooms, PvP rooms, duel, arena, leaderboards, and the room broadcasts
    /// that other clients send (a raw Us* struct, or the body of a C2SBroadcast).
    /// </summary>
    public partial class CClientHandleMessage
    {
        partial void RegisterPlay()
        {
            RegisterTown();
            RegisterQuest();
            RegisterStage();
            RegisterRooms();
            RegisterPvp();
            RegisterBroadcasts();
        }

        /// <summary>A raw room broadcast: the body is the struct's bytes.</summary>
        private void OnStruct<T>(int opcode, Action<T> handle) where T : struct
        {
            // This replaces any handler already set for the opcode. The body is read as T's memory
            // layout, so sender and receiver must share the struct's field order and sizes.
            m_Handlers[opcode] = delegate(byte[] body) { handle(UsStructTo.BytesToStruct<T>(body)); };
        }

        private static Vector3 ToVector(UsVector v)
        {
            return new Vector3(v.x, v.y, v.z);
        }

        private static Vector3 ToVector(PBVector3 v)
        {
            // A missing protobuf vector becomes the origin rather than failing.
            return v == null ? Vector3.zero : new Vector3(v.x, v.y, v.z);
        }

        private static Vector3 ToDir(int dir)
        {
            // An int direction becomes a vector on x only: -1 gives (-1, 0, 0).
            return new Vector3(dir, 0, 0);
        }

        #region town

        private void RegisterTown()
        {
            On<S2CCityEnter>(NetOpcodes_S2CEnum.S2C_CITY_ENTER, OnCityEnter);
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_CITY_ENTER_NOTIFY, OnCityEnterNotify);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_CITY_QUIT, OnCityQuit);
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_CITY_EQUIP, OnCityEquip);
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_CITY_SPRITE, OnCitySprite);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_CITY_HIDDEN, OnCityHidden);
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_CITY_PLAYER_UPDATE, OnCityPlayerUpdate);
            On<S2CRankData>(NetOpcodes_S2CEnum.S2C_CITY_RANK, OnCityRank);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_OFFLINE_EXP, delegate(PBLong msg) { Client.DoOffLineExp(msg.long_value); });
        }

        /// <summary>
        /// The town the role stands in and the other players there, answered to C2S_CITY_ENTER and
        /// to the town's start. Another map than the one shown loads the town again on that map.
        /// </summary>
        private void OnCityEnter(S2CCityEnter msg)
        {
            // Compared before CurrentMapID is overwritten, so a change of map is still seen.
            bool moved = msg.map_id != Client.CurrentMapID;
            Client.CurrentMapID = msg.map_id;
            Client.NetCityPlayerList.Clear();
            foreach (PlayerAttr attr in msg.player_attrs)
            {
                // ClientRole must be set, since its role_id is read without a check. The role
                // itself is left out, so the list holds other players only.
                if (attr.role_id != Client.ClientRole.role_id)
                {
                    Client.NetCityPlayerList.Add(attr);
                }
            }
            // The town is reloaded only while the hall state is current and its CityControl
            // exists. The early return means DoCityEnterNotify is not raised for the town being
            // left.
            if (moved && CityControl.mSelf != null && Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Hall)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                return;
            }
            Client.DoCityEnterNotify();
        }

        private void OnCityEnterNotify(PlayerAttr attr)
        {
            // Any entry for the same role is removed first, so a player who enters again is listed
            // once, at the end.
            PlayerAttr old = FindCityPlayer(attr.role_id);
            if (old != null)
            {
                Client.NetCityPlayerList.Remove(old);
            }
            Client.NetCityPlayerList.Add(attr);
            Client.DoCityEnterNotify();
        }

        private void OnCityQuit(PBLong msg)
        {
            Client.DoCityQuit(msg.long_value);
        }

        private void OnCityEquip(PlayerAttr attr)
        {
            PlayerAttr known = FindCityPlayer(attr.role_id);
            if (known != null)
            {
                // Only body and weapon are copied into the kept entry; the event goes out even for
                // a player not in the list.
                known.body = attr.body;
                known.weapon = attr.weapon;
            }
            Client.DoCityEqip(attr.role_id, attr.body, attr.weapon);
        }

        /// <summary>The first of sprites is the companion shown; none means -1 (put away).</summary>
        private void OnCitySprite(PlayerAttr attr)
        {
            // For example, sprites {12, 7} shows 12, and an empty list passes -1.
            int sprite = attr.sprites.Count > 0 ? attr.sprites[0] : -1;
            PlayerAttr known = FindCityPlayer(attr.role_id);
            if (known != null)
            {
                // Cleared and refilled in place, so the kept entry keeps its list object.
                known.sprites.Clear();
                known.sprites.AddRange(attr.sprites);
            }
            Client.DoCitySprite(attr.role_id, sprite);
        }

        private void OnCityHidden(PBInt msg)
        {
            // The hide setting is stored on Client before the event is raised.
            Client.HideNetPlayer = msg.int_value;
            Client.DoCityHideNetPlayer(msg.int_value);
        }

        /// <summary>A town player's level, vip, prestige, titles or activity state changed.</summary>
        private void OnCityPlayerUpdate(PlayerAttr attr)
        {
            PlayerAttr known = FindCityPlayer(attr.role_id);
            if (known != null)
            {
                // Replaced at its index, so the list keeps its order. A player not in the list is
                // not added, yet all the update events still go out.
                Client.NetCityPlayerList[Client.NetCityPlayerList.IndexOf(known)] = attr;
            }
            Client.ActivityMgr.SetState(attr);
            Client.DoUpdateCityLevel(attr.role_id, attr.level);
            Client.DoUpdateCityVip(attr.role_id, attr.vip);
            Client.DoUpdateCityPrestige(attr.role_id, attr.prestige);
            Client.DoUpdateCityRankStatus(attr.role_id, attr.rank_list, attr.rank_state);
            Client.DoActivityChangeState(attr);
        }

        private void OnCityRank(S2CRankData msg)
        {
            // A missing rank list is passed on as an empty one.
            List<S2CRankRowData> rows = msg.rank_list != null ? msg.rank_list.rank_rows : new List<S2CRankRowData>();
            Client.DoUpdateCityRank(msg.rank_type, rows);
        }

        private static PlayerAttr FindCityPlayer(long roleId)
        {
            // A linear search in which the first entry with the id wins.
            foreach (PlayerAttr attr in Client.NetCityPlayerList)
            {
                if (attr.role_id == roleId)
                {
                    return attr;
                }
            }
            return null;
        }

        #endregion

        #region quests and activities

        private void RegisterQuest()
        {
            On<S2CQuestData>(NetOpcodes_S2CEnum.S2C_QUEST_DATA, OnQuestData);
            On<S2CQuests>(NetOpcodes_S2CEnum.S2C_QUEST_LIST, delegate(S2CQuests msg) { Client.QuestMgr.OnUpdateQuestState(msg.quests); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_QUEST_TAKE_QUEST, delegate(PBInt msg) { Client.QuestMgr.OnQuestAccepted(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_QUEST_COMPLETE_QUEST, delegate(PBInt msg) { Client.QuestMgr.OnQuestFinished(msg.int_value); });
            On<S2CDailyQuest>(NetOpcodes_S2CEnum.S2C_QUEST_DAILY_QUEST, delegate(S2CDailyQuest msg) { Client.QuestMgr.OnGetDailyQuest(msg.quests); });
            On<PBQuestState>(NetOpcodes_S2CEnum.S2C_QUEST_TAKE_DAILY_QUEST, delegate(PBQuestState msg) { Client.QuestMgr.OnAcceptedDailyQuest(msg.quest_id, msg.state, msg.level); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_QUEST_ABANDON, delegate(PBInt msg) { Client.QuestMgr.OnAbandonDailyQuest(msg.int_value); });
            // Level updates and full-star refreshes share one handler, which passes id, state and
            // level to the quest manager.
            On<PBQuestState>(NetOpcodes_S2CEnum.S2C_QUEST_UPDATE_LEVEL, OnDailyQuestRefresh);
            On<PBQuestState>(NetOpcodes_S2CEnum.S2C_QUEST_DAILY_QUEST_FULLSTAR, OnDailyQuestRefresh);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_QUEST_FINISH_DAILY_QUEST, delegate(PBInt msg) { Client.QuestMgr.OnFinishedDailyQuest(msg.int_value); });
            // A direct finish ends the daily quest the same way as a normal finish.
            On<PBInt>(NetOpcodes_S2CEnum.S2C_QUEST_FINISH_DAILY_QUEST_DIRECT, delegate(PBInt msg) { Client.QuestMgr.OnFinishedDailyQuest(msg.int_value); });

            On<S2CActivity>(NetOpcodes_S2CEnum.S2C_ACTIVITY_LIST, delegate(S2CActivity msg) { Client.ActivityMgr.SetActivityList(msg); });
            On<PBActivity>(NetOpcodes_S2CEnum.S2C_ACTIVITY_START, delegate(PBActivity msg) { Client.DoAcitivityStart(msg.activity_id); });
            On<PBActivity>(NetOpcodes_S2CEnum.S2C_ACTIVITY_END, OnActivityEnd);
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_ACTIVITY_STATE, OnActivityState);
            On<C2SActivityEnterScene>(NetOpcodes_S2CEnum.S2C_ACTIVITY_ENTER_SCENE, OnActivityEnterScene);
            On<S2CActivityOutScene>(NetOpcodes_S2CEnum.S2C_ACTIVITY_OUT_SCENE, OnActivityOutScene);
        }

        /// <summary>The counted conditions of the quests (kills, talks, passed stages).</summary>
        private void OnQuestData(S2CQuestData msg)
        {
            Client.QuestMgr.OnQuestCondition(msg.questData);
            Client.DoConditionUpdate();
        }

        private void OnDailyQuestRefresh(PBQuestState msg)
        {
            Client.QuestMgr.OnRefreshDailyQuest(msg.quest_id, msg.state, msg.level);
        }

        private void OnActivityEnd(PBActivity msg)
        {
            // The activity leaves the running list before its end event is raised.
            Client.ActivityMgr.RemoveRunActivity(msg);
            Client.DoActivityEnd(msg.activity_id);
        }

        private void OnActivityState(PlayerAttr attr)
        {
            Client.ActivityMgr.SetState(attr);
            Client.DoActivityChangeState(attr);
        }

        /// <summary>The server lets the role into the activity's stage (the monster siege).</summary>
        private void OnActivityEnterScene(C2SActivityEnterScene msg)
        {
            // Only the scene id is read from the reply.
            Client.CurrentScene.EnterMonsterAttack(msg.scene_id);
        }

        /// <summary>A won siege stage's rewards: the award window (TowerAward, whose exit goes back to the town), opened in the stage as the tower's (a lost one goes to the town by itself).</summary>
        private void OnActivityOutScene(S2CActivityOutScene msg)
        {
            // An award window already open takes the rewards. With no window and no rewards,
            // nothing is shown.
            TowerAward award = UnityEngine.Object.FindObjectOfType<TowerAward>();
            if (award != null)
            {
                award.SetAward(msg);
            }
            else if (msg.awards.Count > 0)
            {
                // ShowDialog's callback fills the window once it exists.
                WithScene(delegate(SceneControl s) { s.ShowDialog("Prefab/UI/Tower/TowerAward", delegate(GameObject window) { window.GetComponent<TowerAward>().SetAward(msg); }); });
            }
        }

        #endregion

        #region stages, stars, sweep and hang

        private void RegisterStage()
        {
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SCENE_ENTER_SCENE, OnSceneEnter);
            On<S2CScenePassed>(NetOpcodes_S2CEnum.S2C_SCENE_PASSED, OnScenePassed);
            OnEmpty(NetOpcodes_S2CEnum.S2C_SCENE_ADD_DAY_COUNT, OnSceneAddDayCount);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SCENE_RELIVE, OnSceneRelive);
            On<S2CBattleStarAward>(NetOpcodes_S2CEnum.S2C_SCENE_BATTLE_AWARD, delegate(S2CBattleStarAward msg) { Singleton<Client>.Instance.DoBattleStarAward(msg.battle_id, msg.awards); });
            // All five hang replies carry the same fields; only the raised event differs.
            On<S2CHang>(NetOpcodes_S2CEnum.S2C_HANG_BEGIN, delegate(S2CHang m) { Client.DoHangBegin(m.scene_id, m.total_count, m.action_count, m.interval, m.left_time, m.awards, m.monsters); });
            On<S2CHang>(NetOpcodes_S2CEnum.S2C_HANG_CANCEL, delegate(S2CHang m) { Client.DoHangCancel(m.scene_id, m.total_count, m.action_count, m.interval, m.left_time, m.awards, m.monsters); });
            On<S2CHang>(NetOpcodes_S2CEnum.S2C_HANG_ACTION, delegate(S2CHang m) { Client.DoHangAction(m.scene_id, m.total_count, m.action_count, m.interval, m.left_time, m.awards, m.monsters); });
            On<S2CHang>(NetOpcodes_S2CEnum.S2C_HANG_ACCELERATE, delegate(S2CHang m) { Client.DoHangAccelerate(m.scene_id, m.total_count, m.action_count, m.interval, m.left_time, m.awards, m.monsters); });
            On<S2CHang>(NetOpcodes_S2CEnum.S2C_HANG_OFFLINE_ACTION, delegate(S2CHang m) { Client.DoHangOfflineAction(m.scene_id, m.total_count, m.action_count, m.interval, m.left_time, m.awards, m.monsters); });
        }

        /// <summary>Result 0: the stage chosen (Client.CurrentScene) is entered; else an error code.</summary>
        private void OnSceneEnter(PBInt msg)
        {
            // A non-zero value is a refusal code; nothing is entered.
            if (msg.int_value != 0)
            {
                ShowError(msg.int_value);
                return;
            }
            // The guide is told before the stage is entered.
            Client.GuideMgr.OnEnterPVPScene();
            Client.CurrentScene.Enter();
        }

        /// <summary>A stage passed: stored with its stars (the next stages open), its rewards and the companion's share for the summary, and the guide's tip of a hero mode it opened.</summary>
        private void OnScenePassed(S2CScenePassed msg)
        {
            Client.BattleMgr.OnScenePassed(msg.info);
            Client.CurrentScene.Award = msg.awards;
            // The companion's share of the experience, which the summary quotes (the stage table's SpriteExp).
            Client.CurrentScene.SpriteExp = CDataMgr.GameScene.GetData<float>(msg.info.scene_id, "SpriteExp");
            Client.GuideMgr.OnScenePassed(msg.info.scene_id, msg.awards);
        }

        private void OnSceneAddDayCount()
        {
            // A bought stage count has no body; it raises both the count event and the tip button
            // event.
            Client.DoBuySceneCount();
            Client.DoTipsBtnBuySuccess();
        }

        /// <summary>The revive was paid: the value is the number of revives used so far.</summary>
        private void OnSceneRelive(PBInt msg)
        {
            // With no stage loaded the count is dropped.
            if (SceneControl.mSelf != null)
            {
                SceneControl.mSelf.ReliveMsg(msg.int_value);
            }
        }

        #endregion

        #region boss rooms and tower rooms

        private void RegisterRooms()
        {
            // Each boss room reply goes to the PVEMoreControl in the scene and is dropped when
            // none exists. The tower room replies below do the same with RoomSceneController.
            On<S2CPveRoomList>(NetOpcodes_S2CEnum.S2C_PVE_GET_ROOM_LIST, delegate(S2CPveRoomList m) { WithPveMore(delegate(PVEMoreControl c) { c.AddRoomList(m); }); });
            On<S2CPveCreateRoom>(NetOpcodes_S2CEnum.S2C_PVE_CREATE_ROOM, delegate(S2CPveCreateRoom m) { WithPveMore(delegate(PVEMoreControl c) { c.CreateRoom(m); }); });
            On<S2CPveEnterRoom>(NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM, delegate(S2CPveEnterRoom m) { WithPveMore(delegate(PVEMoreControl c) { c.EnterRoom(m); }); });
            On<S2CPveEnterRoomSeat>(NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM_SEAT, delegate(S2CPveEnterRoomSeat m) { WithPveMore(delegate(PVEMoreControl c) { c.EnterRoomSeat(m); }); });
            On<S2CPveOperateRoomSeat>(NetOpcodes_S2CEnum.S2C_PVE_OPERATE_ROOM_SEAT, delegate(S2CPveOperateRoomSeat m) { WithPveMore(delegate(PVEMoreControl c) { c.OperateRoomSeat(m); }); });
            On<S2CPveRoomStart>(NetOpcodes_S2CEnum.S2C_PVE_ROOM_START, delegate(S2CPveRoomStart m) { WithPveMore(delegate(PVEMoreControl c) { c.RoomStart(m); }); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_PVE_GAME_START, OnPveGameStart);
            On<S2CActivityOutScene>(NetOpcodes_S2CEnum.S2C_PVE_GAME_END, OnPveGameEnd);

            On<S2CRoooms>(NetOpcodes_S2CEnum.S2C_ROOOM_LIST, delegate(S2CRoooms m) { WithTowerRoom(delegate(RoomSceneController c) { c.AddRoomList(m); }); });
            On<PBRooom>(NetOpcodes_S2CEnum.S2C_ROOOM_CREATE, delegate(PBRooom m) { WithTowerRoom(delegate(RoomSceneController c) { c.CreateRoom(m); }); });
            On<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_ENTER, delegate(S2CRooomPlayers m) { WithTowerRoom(delegate(RoomSceneController c) { c.EnterRoom(m); }); });
            On<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS, delegate(S2CRooomPlayers m) { WithTowerRoom(delegate(RoomSceneController c) { c.RefreshState(m); }); });
            On<PBLong>(NetOpcodes_S2CEnum.S2C_ROOOM_KICK_PLAYER, delegate(PBLong m) { WithTowerRoom(delegate(RoomSceneController c) { c.KickPlayer(m.long_value); }); });
            // The tower start is decoded with the boss room's start message type.
            On<S2CPveRoomStart>(NetOpcodes_S2CEnum.S2C_ROOOM_START_GAME, OnTowerStart);
            On<S2CRooomSceneAward>(NetOpcodes_S2CEnum.S2C_ROOOM_SCENE_AWARD, OnTowerAward);
        }

        /// <summary>A boss room's fight ended: its rewards and, from the room's stage, the companion's share for the summary.</summary>
        private void OnPveGameEnd(S2CActivityOutScene msg)
        {
            Client.CurrentScene.Award = msg.awards;
            // This reply names no stage, unlike OnScenePassed, so the stage id comes from
            // CurrentScene.ID.
            Client.CurrentScene.SpriteExp = CDataMgr.GameScene.GetData<float>(Client.CurrentScene.ID, "SpriteExp");
        }

        private static void WithPveMore(Action<PVEMoreControl> handle)
        {
            // FindObjectOfType searches the loaded scene on every call and returns an active
            // instance or null.
            PVEMoreControl control = UnityEngine.Object.FindObjectOfType<PVEMoreControl>();
            if (control != null)
            {
                handle(control);
            }
        }

        private static void WithTowerRoom(Action<RoomSceneController> handle)
        {
            RoomSceneController control = UnityEngine.Object.FindObjectOfType<RoomSceneController>();
            if (control != null)
            {
                handle(control);
            }
        }

        /// <summary>The tower team goes into its floor with the players' attributes; every member (one that never tapped Begin too) comes back to the room's screen after it (TowerAward).</summary>
        private void OnTowerStart(S2CPveRoomStart msg)
        {
            Client.PlayerList = msg.player_attrs;
            // IsTower is set before the floor is entered.
            Client.CurrentScene.IsTower = true;
            Client.CurrentScene.EnterPveTower(msg.scene_id);
        }

        /// <summary>
        /// Every member of the room has loaded the fight: the value says whether this client brings the
        /// monsters (the room's master), and the fight starts as its start flash allows. Told so in a fight
        /// that runs (its master left or fell, or it revived while the master lay dead), this client takes the monsters over.
        /// </summary>
        private void OnPveGameStart(PBInt msg)
        {
            if (SceneControl.mSelf != null && SceneControl.mSelf.m_bCanBegined)
            {
                SceneControl.mSelf.PveMoreMainAi(msg.int_value, SceneControl.mSelf.CurrAttackOrder);
                return;
            }
            // Only 1 sets IsPveMoreServer; any other value clears it.
            Client.CurrentScene.IsPveMoreServer = msg.int_value == 1;
            WithScene(delegate(SceneControl s) { s.StartPveMore(); });
        }

        /// <summary>The tower floor's rewards of the team, in the fight's award window (opened for them).</summary>
        private void OnTowerAward(S2CRooomSceneAward msg)
        {
            // Unlike OnActivityOutScene, the window is opened here even when the award list is
            // empty.
            TowerAward award = UnityEngine.Object.FindObjectOfType<TowerAward>();
            if (award != null)
            {
                award.SetAward(msg);
            }
            else
            {
                WithScene(delegate(SceneControl s) { s.ShowDialog("Prefab/UI/Tower/TowerAward", delegate(GameObject window) { window.GetComponent<TowerAward>().SetAward(msg); }); });
            }
        }

        #endregion

        #region PvP rooms, duel, arena, rewards, leaderboards

        private void RegisterPvp()
        {
            On<S2CPvpRoomList>(NetOpcodes_S2CEnum.S2C_ROOM_LIST, delegate(S2CPvpRoomList m) { Client.Pvp.DoRoomList(m.index, m.rooms); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_OPEN_ROOM, delegate(PBInt m) { Client.Pvp.DoRoomCreated(m.int_value); });
            // A normal enter and a fast enter reach the same Pvp handler.
            On<S2CPvpRoomEnter>(NetOpcodes_S2CEnum.S2C_ROOM_ENTER_ROOM, delegate(S2CPvpRoomEnter m) { Client.Pvp.DoRoomFastEntered(m.room, m.players); });
            On<S2CPvpRoomEnter>(NetOpcodes_S2CEnum.S2C_ROOM_FAST_ENTER_ROOM, delegate(S2CPvpRoomEnter m) { Client.Pvp.DoRoomFastEntered(m.room, m.players); });
            On<S2CRoomPlayers>(NetOpcodes_S2CEnum.S2C_ROOM_PLAYERS, delegate(S2CRoomPlayers m) { Client.Pvp.DoRoomPlayers(m.players); });
            On<S2CRoomOut>(NetOpcodes_S2CEnum.S2C_ROOM_OUT_ROOM, OnRoomOut);
            On<PBRoomPlayer>(NetOpcodes_S2CEnum.S2C_ROOM_MOVE_SEAT, delegate(PBRoomPlayer m) { Client.Pvp.DoSeatMoved(m.player.role_id, m.seat); });
            // isReday becomes a bool: any non-zero value is ready.
            On<PBRoomPlayer>(NetOpcodes_S2CEnum.S2C_ROOM_PLAYER_READY, delegate(PBRoomPlayer m) { Client.Pvp.DoPlayerReadyed(m.isReday != 0, m.player.role_id); });
            On<PBLong>(NetOpcodes_S2CEnum.S2C_ROOM_KICK_ROLE, OnRoomKick);
            // While the role waits for a duel it takes part in the duel (the duel's button stays on for it).
            OnEmpty(NetOpcodes_S2CEnum.S2C_ROOM_PVP_ENTER_MATCH, delegate() { Client.ActivityMgr.PvpZSZZBeDoing = true; Client.Pvp.DoPvpEnterZSZZ(); });
            // Quitting the wait clears the flag that entering set, before the quit event.
            OnEmpty(NetOpcodes_S2CEnum.S2C_ROOM_PVP_QUIT_MATCH, delegate() { Client.ActivityMgr.PvpZSZZBeDoing = false; Client.Pvp.DoPvpQuitZSZZ(); });
            On<S2CRoomPvpMatchSuccess>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_MATCH_SUCCESS, delegate(S2CRoomPvpMatchSuccess m) { Client.Pvp.DoPvpSuccessZSZZ(m); });
            On<S2CRoomPlayers>(NetOpcodes_S2CEnum.S2C_ROOM_START_GAME, OnPvpStart);
            // The load value goes to the stage's PlayPvp and is dropped when no stage is loaded.
            On<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_GAME_LOAD, delegate(PBInt m) { WithScene(delegate(SceneControl s) { s.PlayPvp(m.int_value); }); });
            On<S2CRoomPvpEnd>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_END, OnPvpEnd);
            On<PBAward>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_AWARD, delegate(PBAward m) { Client.Pvp.DoPvpAward(m.type, m.param1, m.param2); });
            // A bought PvP count raises both its own event and the tip button event, as the
            // arena's does below.
            On<PBInt>(NetOpcodes_S2CEnum.S2C_PVP_ADD_DAYCOUNT, OnPvpAddCount);

            On<S2CArenaPlayers>(NetOpcodes_S2CEnum.S2C_ARENA_OPEN, delegate(S2CArenaPlayers m) { Client.Pvp.DoArenaOpened(m.players); });
            On<S2CArenaRecords>(NetOpcodes_S2CEnum.S2C_ARENA_RECORD, delegate(S2CArenaRecords m) { Client.Pvp.DoArenaRecord(m.records); });
            On<S2CPlayerAttrs>(NetOpcodes_S2CEnum.S2C_ARENA_START, OnArenaStart);
            On<S2CArenaEnded>(NetOpcodes_S2CEnum.S2C_ARENA_END, delegate(S2CArenaEnded m) { Client.Pvp.DoArenaEnded(m); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_ARENA_ADD_DAYCOUNT, OnArenaAddCount);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_ARENA_GET_RANK, delegate(PBInt m) { Client.DoPvPRank(m.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_DAILY_AWARD_DRAW, delegate(PBInt m) { Client.DoDailyAwardDraw(m.int_value); });

            On<S2CRankListWithRoleData>(NetOpcodes_S2CEnum.S2C_RANK_LIST, delegate(S2CRankListWithRoleData m) { Singleton<Client>.Instance.DoPveRankingList(m); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_RANK_SET_STATE, delegate(PBInt m) { Singleton<Client>.Instance.DoPveRankState(m); });
        }

        /// <summary>A player left the room; when it is this client, the room is left here too.</summary>
        private void OnRoomOut(S2CRoomOut msg)
        {
            // ClientRole must be set. Local room state is cleared only when the leaver is this
            // role, and the event goes out for every leaver with the room's master id.
            if (msg.role_id == Client.ClientRole.role_id)
            {
                Client.Pvp.Clear();
            }
            Client.Pvp.DoRoomOuted(msg.role_id, msg.master_id);
        }

        private void OnRoomKick(PBLong msg)
        {
            // Kicking this role clears its local room state before the kick event.
            if (msg.long_value == Client.ClientRole.role_id)
            {
                Client.Pvp.Clear();
            }
            Client.Pvp.DoKickRole(msg.long_value);
        }

        /// <summary>The room's fight begins: the fighters in seat order (in a gang battle also with their field lives), then the fight scene (a PvP scene on the room's stage).</summary>
        private void OnPvpStart(S2CRoomPlayers msg)
        {
            // Only each seat's PlayerAttr is kept for the fight, in the order the message lists
            // them.
            List<PlayerAttr> players = new List<PlayerAttr>();
            foreach (PBRoomPlayer player in msg.players)
            {
                players.Add(player.player);
            }
            Client.PlayerList = players;
            // Outside a gang battle the seat list itself is not kept.
            if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
            {
                Client.GangMgr.RoomPlayerList = msg.players;
            }
            // Scene id and type are set before the level load starts.
            Client.CurrentScene.ID = msg.scene;
            Client.CurrentScene.Type = (int)ESceneType.E_PVP;
            Client.DoEnterPVP();
            // The room fight and the arena load the same level, each with its own client state.
            Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVP);
        }

        /// <summary>The fight's result: its prestige for the summary, and the role's wins or losses (win_type 1 a win, 2 a loss) that the hall shows (a gang battle's duel is none of them).</summary>
        private void OnPvpEnd(S2CRoomPvpEnd msg)
        {
            // prestige is cast to int for Pvp, but is passed uncast to PvpGameEnd.
            Client.Pvp.Prestige = (int)msg.prestige;
            if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
            {
                // Only 1 is tested, so any other win_type adds to the losses.
                if (msg.win_type == 1) Client.Pvp.PvpWinCount++; else Client.Pvp.PvpLostCount++;
            }
            if (SceneControl.mSelf != null)
            {
                SceneControl.mSelf.PvpGameEnd(msg.win_type, msg.prestige, msg.honour);
            }
        }

        private void OnPvpAddCount(PBInt msg)
        {
            Client.Pvp.DoPvpCountChanged(msg.int_value);
            Client.DoTipsBtnBuySuccess();
        }

        /// <summary>The arena fight against an offline role: its attributes, then the fight scene.</summary>
        private void OnArenaStart(S2CPlayerAttrs msg)
        {
            // The arena players come straight from the message, while the room fight unwraps each
            // seat.
            Client.PlayerList = msg.player_attrs;
            Client.CurrentScene.Type = (int)ESceneType.E_PVPAsync;
            // The arena is fought on a stage of the stage table (an arena scene, SceneType 3, else 1001): the fight loads its map.
            Client.CurrentScene.ID = Singleton<Client>.Instance.GetPVPAsyncScene();
            Client.DoEnterPVPAsync();
            Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVPAsync);
        }

        private void OnArenaAddCount(PBInt msg)
        {
            Client.Pvp.DoArenaCountChanged(msg.int_value);
            Client.DoTipsBtnBuySuccess();
        }

        #endregion

        #region room broadcasts

        private void RegisterBroadcasts()
        {
            On<S2CCityMoveNotify>(NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY, OnCityMove);
            On<S2CGangBattleMoveNotify>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_MOVE_NOTIFY, OnGangBattleMove);
            // These two opcodes take the raw bytes, because their body format depends on where the
            // client is or on the body's length.
            m_Handlers[NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY] = OnWalkStop;
            m_Handlers[NetOpcodes_S2CEnum.S2C_SKILL_START_NOTIFY] = OnSkillStart;
            OnStruct<UsWalkNotify>(NetOpcodes_S2CEnum.S2C_WALK_NOTIFY, OnWalk);
            OnStruct<UsSkillWalkNotify>(NetOpcodes_S2CEnum.S2C_SKILL_WALK_NOTIFY, OnSkillWalk);
            OnStruct<UsSkillWalkStopNotify>(NetOpcodes_S2CEnum.S2C_SKILL_WALK_STOP_NOTIFY, OnSkillWalkStop);
            OnStruct<UsAttackStartNotify>(NetOpcodes_S2CEnum.S2C_ATTACK_START_NOTIFY, OnAttackStart);
            OnStruct<UsUnderAttackNotify>(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_NOTIFY, OnUnderAttack);
            OnStruct<UsUnderAttackColorNotify>(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_COLOR_NOTIFY, OnUnderAttackColor);
            OnStruct<UsUnderAttackMoveNotify>(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_MOVE_NOTIFY, OnUnderAttackMove);
            OnStruct<UsUnderAttackFlyNotify>(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_FLY_NOTIFY, OnUnderAttackFly);
            OnStruct<UsPlayEffectNotify>(NetOpcodes_S2CEnum.S2C_PLAY_EFFECT, OnPlayEffect);
            OnStruct<NewUsBuffers>(NetOpcodes_S2CEnum.S2C_BUFFERS, OnBuffers);
            OnStruct<UsCInterimNotify>(NetOpcodes_S2CEnum.S2C_INTERIM_NOTIFY, OnInterim);
            OnStruct<UsBulletClearNotify>(NetOpcodes_S2CEnum.S2C_BULLET_CLEAR_NOTIFY, OnBulletClear);
            OnStruct<UsDeathNotify>(NetOpcodes_S2CEnum.S2C_DEATH_NOTIFY, OnDeath);
            OnStruct<UsPvePlayerReliveNotify>(NetOpcodes_S2CEnum.S2C_PLAYER_RELIVE, OnRelive);
            OnStruct<UsPingNotify>(NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, delegate(UsPingNotify m) { Singleton<Client>.Instance.DoRoomPingNotify(m.role_id, m.time); });

            // Stage setup broadcasts go to the current stage's SceneControl and are dropped when
            // no stage is loaded.
            OnStruct<UsPveLoadSceneConfig>(NetOpcodes_S2CEnum.S2C_PVE_LOAD_SCENE_CONFIG, delegate(UsPveLoadSceneConfig m) { WithScene(delegate(SceneControl s) { s.LoadSceneConfig(m.scene_name); }); });
            OnStruct<UsPveGameInitScene>(NetOpcodes_S2CEnum.S2C_PVE_GAME_INIT_SCENE, delegate(UsPveGameInitScene m) { WithScene(delegate(SceneControl s) { s.StartOrderMsg(m.order_id); }); });
            OnStruct<UsPveBeforeInit>(NetOpcodes_S2CEnum.S2C_PVE_BEFORE_INIT, OnPveBeforeInit);
            OnStruct<UsPveSetRange>(NetOpcodes_S2CEnum.S2C_PVE_GAME_SET_LEFT, delegate(UsPveSetRange m) { WithScene(delegate(SceneControl s) { s.SetRangeMsg(m.session, m.scene_order); }); });
            OnStruct<UsPveCross>(NetOpcodes_S2CEnum.S2C_PVE_CROSS, delegate(UsPveCross m) { WithScene(delegate(SceneControl s) { s.AddSceneCross(m.id, m.session, m.order_id, ToVector(m.position), m.out_type, m.dir, m.zoom, m.count); }); });
            OnStruct<UsPveClearCross>(NetOpcodes_S2CEnum.S2C_PVE_CLEAR_CROSS, delegate(UsPveClearCross m) { WithScene(delegate(SceneControl s) { s.SceneClearCross(m.id, m.session, m.target_session); }); });
            OnStruct<UsPveAddMonster>(NetOpcodes_S2CEnum.S2C_PVE_ADD_MONSTER, delegate(UsPveAddMonster m) { WithScene(delegate(SceneControl s) { s.AddMonsterMsg(m.brush_monster_index, m.session, m.model_id, m.order_id, m.target_session, ToVector(m.position), m.dir); }); });
            OnStruct<UsPveGoGo>(NetOpcodes_S2CEnum.S2C_PVE_GO, delegate(UsPveGoGo m) { WithScene(delegate(SceneControl s) { s.PlayGoAndSetSceneOrder(m.scene_order); }); });
            OnStruct<UsPveEnd>(NetOpcodes_S2CEnum.S2C_PVE_END, delegate(UsPveEnd m) { WithScene(delegate(SceneControl s) { s.PveEnd(m.result, m.star, m.time, m.death_monster); }); });
            OnStruct<UsPvePosition>(NetOpcodes_S2CEnum.S2C_PVE_GAME_POSITION, delegate(UsPvePosition m) { WithScene(delegate(SceneControl s) { s.NextSceneMsg(m.session, m.scene_id, ToVector(m.position)); }); });
        }

        private static void WithScene(Action<SceneControl> handle)
        {
            if (SceneControl.mSelf != null)
            {
                handle(SceneControl.mSelf);
            }
        }

        /// <summary>The fighter of a stage (player, monster) with this session, or null.</summary>
        private static ModelGameObject SceneObject(long session)
        {
            // A missing stage and an unknown session both give null, which ends the handlers below
            // without effect.
            return SceneControl.mSelf != null ? SceneControl.mSelf.GetGameObject(session) : null;
        }

        private void OnCityMove(S2CCityMoveNotify msg)
        {
            CityControl city = CityControl.mSelf;
            // A role with no figure in the town, or a figure without a mover, ignores the walk.
            ModelGameObject obj = city != null ? city.GetGameObject(msg.role_id) : null;
            if (obj != null && obj.CMove != null)
            {
                // Only x and y of the stop are used for the walk.
                Point stop = new Point();
                stop.x = msg.position.x;
                stop.y = msg.position.y;
                obj.CMove.BeginCityMove(stop);
            }
        }

        /// <summary>A walk on the battlefield: its figure walks there, and the battle's list keeps the stop for the field's next build (back from a duel).</summary>
        private void OnGangBattleMove(S2CGangBattleMoveNotify msg)
        {
            PlayerAttr walker = Client.GangMgr.GetPlayer(msg.role_id);
            if (walker != null)
            {
                // The stop is kept even when the walker's figure is not on the field.
                walker.cityPosition = msg.position;
            }
            GangBattleControl battle = GangBattleControl.mGangSelf;
            ModelGameObject obj = battle != null ? battle.GetGameObject(msg.role_id) : null;
            if (obj != null && obj.CMove != null)
            {
                Point stop = new Point();
                stop.x = msg.position.x;
                stop.y = msg.position.y;
                obj.CMove.BeginGangBattleMove(stop);
            }
        }

        /// <summary>
        /// In a stage the stop is the raw UsWalkStopNotify of SendWalkStop; in the town it is the
        /// S2CWalkStopNotify body of SendCityWalkStop.
        /// </summary>
        private void OnWalkStop(byte[] body)
        {
            // A loaded stage decides the format: while SceneControl.mSelf is set, the body is
            // always read as the raw struct.
            if (SceneControl.mSelf != null)
            {
                UsWalkStopNotify stop = UsStructTo.BytesToStruct<UsWalkStopNotify>(body);
                ModelGameObject obj = SceneObject(stop.session);
                if (obj != null && obj.CMove != null)
                {
                    obj.CMove.StopMoveMsg(ToVector(stop.position), ToVector(stop.direction));
                }
                return;
            }
            // Outside a stage the same opcode's body is decoded as protobuf.
            S2CWalkStopNotify msg = ProtoBuf.Serializer.Deserialize<S2CWalkStopNotify>(new MemoryStream(body));
            CityControl city = CityControl.mSelf;
            ModelGameObject cityObj = city != null ? city.GetGameObject(msg.session) : null;
            if (cityObj != null && cityObj.CMove != null)
            {
                cityObj.CMove.StopMoveMsg(ToVector(msg.position), ToVector(msg.direction));
            }
        }

        /// <summary>
        /// S2C_SKILL_START_NOTIFY carries a UsSkillStartNotify (SendSkillStart) or, from
        /// SendAttackStopPoint, a UsAttackStopPointNotify; the two differ in size.
        /// </summary>
        private void OnSkillStart(byte[] body)
        {
            // The length alone picks the format. A body exactly the size of
            // UsAttackStopPointNotify is taken as a stop point, and any other length as a skill
            // start. If either struct changed so that the sizes matched, skill starts of that size
            // would be read as stop points.
            if (body.Length == Marshal.SizeOf(typeof(UsAttackStopPointNotify)))
            {
                UsAttackStopPointNotify point = UsStructTo.BytesToStruct<UsAttackStopPointNotify>(body);
                ModelGameObject attacker = SceneObject(point.session);
                if (attacker != null && attacker.CComAttack != null)
                {
                    attacker.CComAttack.AttackStopPointMsg(point.state, ToVector(point.position), ToVector(point.stop_point));
                }
                return;
            }
            UsSkillStartNotify skill = UsStructTo.BytesToStruct<UsSkillStartNotify>(body);
            ModelGameObject obj = SceneObject(skill.session);
            if (obj != null && obj.CSkill != null)
            {
                obj.CSkill.SkillBeginMsg(skill.id, ToVector(skill.position), skill.direction);
            }
        }

        private void OnWalk(UsWalkNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CMove != null)
            {
                // The begin calls take direction before position, while the stop calls take
                // position before direction.
                obj.CMove.BeginMoveMsg(ToVector(msg.direction), ToVector(msg.position), ToVector(msg.stop_point));
            }
        }

        private void OnSkillWalk(UsSkillWalkNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CMove != null)
            {
                obj.CMove.BeginSkillMoveMsg(msg.speed, ToVector(msg.direction), ToVector(msg.position));
            }
        }

        private void OnSkillWalkStop(UsSkillWalkStopNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CMove != null)
            {
                obj.CMove.SkillStopMoveMsg(ToVector(msg.position), ToVector(msg.direction));
            }
        }

        /// <summary>SendAttackStart does not send its move distance; it arrives as 0.</summary>
        private void OnAttackStart(UsAttackStartNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CComAttack != null)
            {
                obj.CComAttack.AttackBeginMsg(msg.id, ToVector(msg.position), msg.direction, 0);
            }
        }

        private void OnUnderAttack(UsUnderAttackNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                obj.CUnderAttack.UnderAttackMsg(msg.attack_session, msg.damage, msg.dir, msg.effect_id, ToVector(msg.position));
            }
        }

        private void OnUnderAttackColor(UsUnderAttackColorNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                // Only the session is read; the hit colour needs nothing else.
                obj.CUnderAttack.UnderAttackColor();
            }
        }

        /// <summary>change_dir is 1 (change) or -1 here, as SendUnderAttackMove writes it.</summary>
        private void OnUnderAttackMove(UsUnderAttackMoveNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                obj.CUnderAttack.UnderAttackMoveMsg(msg.dir, msg.change_dir == 1, msg.speed, msg.dis, ToVector(msg.position));
            }
        }

        private void OnUnderAttackFly(UsUnderAttackFlyNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                // change_dir is passed as it arrived, not turned into a bool as in the move
                // handler.
                obj.CUnderAttack.UnderAttackFlyMsg(msg.dir, msg.change_dir, msg.angle, ToVector(msg.position), ToVector(msg.stop_point));
            }
        }

        private void OnPlayEffect(UsPlayEffectNotify msg)
        {
            // The stage plays the effect at x, y, whichever fighter sent it.
            WithScene(delegate(SceneControl s) { s.PlayAttackEffect(msg.type, msg.x, msg.y); });
        }

        /// <summary>Up to three states in the slots buffer0..2, number of them filled.</summary>
        private void OnBuffers(NewUsBuffers msg)
        {
            ModelGameObject obj = SceneObject(msg.session_id);
            if (obj == null || obj.CBuffer == null)
            {
                return;
            }
            // Slots past number are skipped, and the slot count caps number: number 5 still reads
            // only buffer0 to buffer2, and 0 reads none.
            UsBuffer[] slots = new UsBuffer[] { msg.buffer0, msg.buffer1, msg.buffer2 };
            for (int i = 0; i < msg.number && i < slots.Length; ++i)
            {
                ModelBufferParams buffer = new ModelBufferParams();
                buffer.ParseBuffer(slots[i]);
                // Each filled slot becomes a buffer of its own on the target.
                obj.CBuffer.CreateBuffer(buffer);
            }
        }

        private void OnInterim(UsCInterimNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CMove != null)
            {
                Point stop = new Point();
                stop.x = msg.stop_point.x;
                stop.y = msg.stop_point.y;
                // Only x and y of the stop point are used.
                obj.CMove.InterimMsg(msg.dir, msg.speed, stop);
            }
        }

        private void OnBulletClear(UsBulletClearNotify msg)
        {
            BulletControl bullet;
            // The bullet must be in the stage's m_lCBullets and non-null; an unknown id is
            // dropped.
            if (SceneControl.mSelf != null && SceneControl.mSelf.m_lCBullets.TryGetValue(msg.bullet_id, out bullet) && bullet != null)
            {
                bullet.StopMsg();
            }
        }

        private void OnDeath(UsDeathNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                // The attacker's session and direction go with the death, so the fall can face
                // away from the hit.
                obj.CUnderAttack.DeathMsg(msg.death_id, msg.attack_dir, ToVector(msg.stop_point), msg.attack_session);
            }
        }

        private void OnRelive(UsPvePlayerReliveNotify msg)
        {
            ModelGameObject obj = SceneObject(msg.session);
            if (obj != null && obj.CUnderAttack != null)
            {
                // The relive direction is an int that ToDir turns into an x-only vector.
                obj.CUnderAttack.Relive(ToDir(msg.dir), ToVector(msg.position));
            }
        }

        /// <summary>Type 1 places a monster of a later wave, type 2 a cross (an object of the stage).</summary>
        private void OnPveBeforeInit(UsPveBeforeInit msg)
        {
            SceneControl scene = SceneControl.mSelf;
            if (scene == null)
            {
                return;
            }
            // Any type other than 1 is placed as a cross, and only the cross passes next_scene.
            if (msg.type == 1)
            {
                scene.AddBeforMonsterMsg(msg.id, msg.order_id, msg.session, ToVector(msg.position), msg.out_type, msg.dir, msg.zoom);
            }
            else
            {
                scene.AddCrossMsg(msg.id, msg.order_id, msg.session, ToVector(msg.position), msg.out_type, msg.dir, msg.zoom, msg.next_scene);
            }
        }

        #endregion
    }
}
