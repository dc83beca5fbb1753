using System.Collections.Generic;
using net_protocol;
using Xunit;

/// <summary>Town, quest, PvE and PvP jobs: the game's send, the server stand-in, the dispatcher, the promised state.</summary>
public class PlayJobTests
{
    static Client Game { get { return Singleton<Client>.Instance; } }

    [Fact]
    public void J16_DailyQuestsAreListedAcceptedRaisedAndFinished()
    {
        Harness.EnterWorld();
        bool got = false;
        Game.GetDailyQuest += () => got = true;
        Client.QuestMgr.GetDailyQuestData();
        Assert.True(Harness.Pump(() => got));
        Client.QuestMgr.AcceptedDailyQuest(2);
        Assert.True(Harness.Pump(() => Client.QuestMgr.GetQuest(2).State == QuestState.QS_Accepted));
        Client.QuestMgr.RefreshFullStarDailyQuest(2);
        Assert.True(Harness.Pump(() => Client.QuestMgr.GetQuest(2).Level == 5));
        Client.QuestMgr.FinishedDailyQuest(2);
        Assert.True(Harness.Pump(() => Client.QuestMgr.GetQuest(2).State == QuestState.QS_Finished));
    }

    [Fact]
    public void J18_J27_TheRunningSiegeIsListedAndItsStageEntered()
    {
        Harness.EnterWorld();
        Assert.True(Harness.Pump(() => Client.ActivityMgr.HasRunActivity(6)));
        Assert.True(CClientSendMessage.SendActivityEnterScene(6, 1002));
        Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_Activity));
        Assert.Equal(1002, Client.CurrentScene.ID);
        Assert.Equal("PVPScene", Client.NextScene);
    }

    [Fact]
    public void TheStarChestIsRefusedUntilEveryStageOfItsBattleHasThreeStarsAndPaysOnce()
    {
        Harness.EnterWorld();
        int gold = Client.ClientRole.money;
        Assert.True(CClientSendMessage.SendScenePassed(1001, 0, 1, 30, 5, 3, null, 0, 0));
        Assert.True(CClientSendMessage.SendScenePassed(1002, 0, 1, 30, 5, 3, null, 0, 0));
        Assert.True(CClientSendMessage.SendScenePassed(1003, 0, 1, 30, 5, 2, null, 0, 0));
        Assert.True(Harness.Pump(() => Client.BattleMgr.ContainsPassedScene(1003)));
        int paid = 0;
        Game.BattleStarAward += (battle, list) => paid++;
        Assert.True(Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_BATTLE_AWARD, new PBInt { int_value = 1 }));
        Harness.Pump(() => false, 0.3f);
        Assert.Equal(0, paid);
        Assert.True(CClientSendMessage.SendScenePassed(1003, 0, 1, 30, 5, 3, null, 0, 0));
        for (int i = 0; i < 2; i++)
            Assert.True(Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_BATTLE_AWARD, new PBInt { int_value = 1 }));
        Assert.True(Harness.Pump(() => paid == 1 && Client.ClientRole.money == gold + 500));
        Harness.Pump(() => false, 0.3f);
        Assert.Equal(1, paid);
        Assert.Equal(",1", Client.ClientRole.battle_award);
    }

    [Fact]
    public void J28_ARoomOneOpensIsListedToAnotherWhoEntersIt()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            other.Send(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, new C2SPvpOpenRoom { room_name = "duel", password = "", pvp_type = 1, level = 1 });
            int roomId = other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_OPEN_ROOM).int_value;
            Harness.EnterWorld();
            List<PBPvpRoom> rooms = null;
            List<PBRoomPlayer> seated = null;
            Client.Pvp.RoomList += (index, list) => rooms = list;
            Client.Pvp.RoomFastEntered += (room, players) => seated = players;
            Assert.True(CClientSendMessage.SendPvpRoomList(0));
            Assert.True(Harness.Pump(() => rooms != null && rooms.Exists(r => r.id == roomId)));
            Assert.True(CClientSendMessage.SendPvpEnterRoom(roomId));
            Assert.True(Harness.Pump(() => seated != null));
            Assert.Equal(2, seated.Count);
            Assert.Equal(1, Client.Pvp.Type);
            Assert.False(Client.Pvp.IsMaster);
        }
    }

    [Fact]
    public void J29_J30_AMatchedDuelLoadsTheFightAndItsEndGivesPrestigeAndACard()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            other.Send(NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH, new PBInt());
            other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_ENTER_MATCH);
            Harness.EnterWorld();
            bool matched = false;
            Client.Pvp.PvpSuccessZSZZ += data => matched = true;
            Assert.True(CClientSendMessage.SendPvpEnterZSZZ());
            Assert.True(Harness.Pump(() => matched && Game.CurrentState == EClientState.E_CS_PVP));
            Assert.Equal(2, Client.PlayerList.Count);

            Client.Pvp.Prestige = -1;
            Assert.True(CClientSendMessage.SendPvpDeath(other.RoleId));
            Assert.True(Harness.Pump(() => Client.Pvp.Prestige == 10));
            long card = 0;
            Client.Pvp.PvpAward += (type, p1, p2) => card = p1;
            Assert.True(CClientSendMessage.SendPvpAward());
            Assert.True(Harness.Pump(() => card == 100));
        }
    }

    [Fact]
    public void J31_BuyingAPvpEntryAddsOne()
    {
        Harness.EnterWorld();
        Client.Pvp.PvpCount = 0;
        Assert.True(CClientSendMessage.SendPvpAddCount());
        Assert.True(Harness.Pump(() => Client.Pvp.PvpCount == 6));
    }

    [Fact]
    public void J32_AWonArenaFightTakesTheOpponentsPlaceAndIsRecorded()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            other.Send(NetOpcodes_C2SEnum.C2S_ARENA_OPEN, new PBInt());
            other.Wait<S2CArenaPlayers>(NetOpcodes_S2CEnum.S2C_ARENA_OPEN);
            Harness.EnterWorld();
            List<PBArenaPlayer> offered = null;
            Client.Pvp.ArenaOpened += list => offered = list;
            Assert.True(CClientSendMessage.SendArenaOpen());
            Assert.True(Harness.Pump(() => offered != null));
            PBArenaPlayer rival = offered.Find(p => p.player.role_id == other.RoleId);
            Assert.NotNull(rival);

            Assert.True(CClientSendMessage.SendArenaStart(other.RoleId));
            Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_PVPAsync));
            Client.Pvp.AsyncAwards = null;
            Assert.True(CClientSendMessage.SendArenaEnd(1));
            Assert.True(Harness.Pump(() => Client.Pvp.AsyncAwards != null));
            Client.Pvp.Records = null;
            Assert.True(CClientSendMessage.SendArenaRecord());
            Assert.True(Harness.Pump(() => Client.Pvp.Records != null));
            Assert.Equal(rival.order, Client.Pvp.Records[0].order);
        }
    }

    [Fact]
    public void J33_TheArenaRankAndADailyRewardDrawAreAnswered()
    {
        Harness.EnterWorld();
        int rank = 0, drawn = 0;
        Game.PvPRank += r => rank = r;
        Game.DailyAwardDraw += t => drawn = t;
        Assert.True(CClientSendMessage.SendGetRank());
        Assert.True(CClientSendMessage.SendAward(2));
        Assert.True(Harness.Pump(() => rank > 0 && drawn == 2));
    }

    [Fact]
    public void J34_ALeaderboardHoldsTheAskerAndATitleIsToggled()
    {
        PBRoleSummary me = Harness.EnterWorld();
        S2CRankListWithRoleData board = null;
        PBInt state = null;
        Game.PveRankList += data => board = data;
        Game.PveRankState += s => state = s;
        Assert.True(Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RANK_LIST, new PBInt { int_value = 1 }));
        Assert.True(Harness.Pump(() => board != null));
        // The board holds the first 50; the asker's own place comes with it, wherever it stands.
        Assert.InRange(board.rank_data.rank_list.rank_rows.Count, 1, 50);
        Assert.True(board.role_rank_index > 0);
        Assert.Equal(me.level, board.role_rank_value);
        Assert.True(Client.NetWork.SendNetMessage<C2SRankSetState>(NetOpcodes_C2SEnum.C2S_RANK_SET_STATE, new C2SRankSetState { rank_type = 1, state = 1 }));
        Assert.True(Harness.Pump(() => state != null && state.int_value == 1));
    }
}
