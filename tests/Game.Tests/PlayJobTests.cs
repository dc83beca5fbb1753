using System.Collections.Generic;
using net_protocol;
using Xunit;

/// <summary>Town, quest, PvE and PvP jobs: the game's send, the server stand-in, the dispatcher, the promised state.</summary>
public class PlayJobTests
{
    static Client Game { get { return Singleton<Client>.Instance; } }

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
    public void TheDailyPvpDrawNeedsAFightPaysItsKnightRowOnceADayAndSetsTheDayCount()
    {
        Harness.EnterWorld();
        int drawn = 0, gold = Client.ClientRole.money;
        Game.DailyAwardDraw += t => drawn = t;
        Assert.True(CClientSendMessage.SendAward(3));
        Harness.Pump(() => false, 0.3f);
        Assert.Equal(0, drawn);
        Harness.Server.Sessions.Find(x => x.Role != null && x.Role.Attr.role_id == Client.ClientRole.role_id).Role.DataCounts.Find(c => c.id == (int)DataCountEnum.PVP_COUNT).count = 1;
        for (int i = 0; i < 2; i++)
            Assert.True(CClientSendMessage.SendAward(3));
        // A commoner (knight 0) gets arena award row 1: 200 gold.
        Assert.True(Harness.Pump(() => drawn == 3 && Client.ClientRole.money == gold + 200));
        Assert.Equal(1, Client.QueryDayCountByType(DayCountEnum.DC_PEERAGE_AWARD));
        Harness.Pump(() => false, 0.3f);
        Assert.Equal(gold + 200, Client.ClientRole.money);
    }
}
