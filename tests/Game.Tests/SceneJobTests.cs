using System;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that run in a scene: the start's scene builder makes the scene that the game loads, the
/// server stand-in answers and the dispatcher reaches the scene's controller.
/// </summary>
public class SceneJobTests
{
    static Client Game { get { return Singleton<Client>.Instance; } }
    static string s_Cache;

    /// <summary>Runs body with the start's scenes and prefabs, then clears the scene away for the other tests.</summary>
    internal static void InScenes(Action body, bool started = true)
    {
        PlayerLoop.BuildScene = PlayerStart.Scenes.Build;
        PlayerLoop.ResourceProvider = PlayerStart.Prefabs.Load;
        try
        {
            // Unless the test runs the start-up itself: the start's bundle manager (made by the start-up screen, kept
            // across scenes), after the start-up's version check: the loading screens keep the listed bundles (maps, art).
            if (started)
            {
                Harness.Connect();
                GameServer.GameService.DataDir = System.IO.Path.Combine(Harness.Assets, "Data");
                s_Cache = s_Cache ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "scenes-cache-" + Guid.NewGuid().ToString("N")) + "/";
                new GameDefine(Harness.Settings.Replace("android_cache_path = cache/", "android_cache_path = " + s_Cache));
                GameObject obj = new GameObject("BundleManagerObj");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                BundleManager bundles = Game.BundleManager = obj.AddComponent<BundleManager>();
                Assert.True(Harness.Pump(() => bundles.Inited));
                bool checkedVersion = false;
                bundles.VerSionCheckAndUpdate(null, delegate() { checkedVersion = true; });
                Assert.True(Harness.Pump(() => checkedVersion));
                // The settings name the site (the town asks it for the product list, not port 8080).
                new GameDefine(Harness.Settings);
            }
            body();
        }
        finally
        {
            PlayerLoop.Reset();
            PlayerLoop.BuildScene = null;
            PlayerLoop.ResourceProvider = null;
        }
    }

    /// <summary>Runs body in the town that a fresh role has entered, with the start's scenes and prefabs.</summary>
    internal static void InTown(Action body)
    {
        InScenes(delegate
        {
            Harness.EnterWorld();
            Loaded<CityControl>();
            body();
        });
    }

    /// <summary>A tap as the start's typed "click" makes it; the object must be there and take it.</summary>
    internal static void Tap(string path)
    {
        Assert.True(PlayerStart.Commands.Click(path), "no tap on " + path);
        Harness.Pump(() => false, 0.05f);
    }

    /// <summary>The text of the label at the path (the start's typed "show" prints it), null while there is none.</summary>
    internal static string Text(string path)
    {
        GameObject g = PlayerStart.Commands.Find(path);
        return g != null ? g.GetComponent<UILabel>().text : null;
    }

    internal static T Loaded<T>() where T : UnityEngine.Object
    {
        T found = null;
        Assert.True(Harness.Pump(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null), typeof(T).Name + " not loaded");
        return found;
    }

    /// <summary>Stage 1001 won the times given, as the fight's end sends it (the fight itself is J20's).</summary>
    internal static void WinForestRoad(int times = 1)
    {
        for (int i = 0; i < times; i++) Assert.True(CClientSendMessage.SendScenePassed(1001, 0, 1, 30, 5, 1, null, 0, 0));
    }

    /// <summary>The town's portal (the city trigger) opens the world map with the battle's page.</summary>
    internal static BattleUI WorldMap()
    {
        Tap("Trigger/Trigger(Clone)");
        BattleUI page = null;
        Assert.True(Harness.Pump(() => (page = UnityEngine.Object.FindObjectOfType<BattleUI>()) != null && page.m_BattleID == 1));
        return page;
    }

    /// <summary>The first quest done (accepted, the herbalist's talk, finished), main quest 5 to the Forest Road is accepted.</summary>
    internal static void ForestRoadQuest()
    {
        FirstQuestAccepted();
        Assert.True(CClientSendMessage.SendQuestNpcDialog(4, 5));
        Assert.True(Harness.Pump(() => Client.QuestMgr.FinishableQuests.Contains(1)));
        Client.QuestMgr.FinishQuest(1);
        Assert.True(Harness.Pump(() => Client.QuestMgr.AcceptableQuests.Contains(5)));
        Client.QuestMgr.AcceptQuest(5);
        Assert.True(Harness.Pump(() => Client.QuestMgr.AcceptedQuests.Contains(5)));
    }

    [Fact]
    public void J19_TheWorldMapsFlagOpensAStageWhoseEnterLoadsItAndALockedStageIsRefusedByItsLevel()
    {
        InTown(delegate
        {
            // Main quest 5 leads to the Forest Road's stages: the map shows its first open one.
            ForestRoadQuest();
            // Stage 1001 passed opens 1002 (its Connect), which needs level 3.
            WinForestRoad();
            Assert.True(Harness.Pump(() => Client.BattleMgr.ContainsOpenedScene(1002)));
            WorldMap();
            Tap("Flags/Flag1002");
            Assert.True(PlayerStart.Commands.Find("SceneUI").activeSelf);
            Assert.Equal("Old Mine", Text("SceneUI/m_Title"));
            Tap("SceneUI/Enter");
            Assert.Equal("Level 3 is needed to enter.", Text("MainUIPanel/Tips/Text"));
            Harness.Pump(() => false, 0.5f);
            Assert.Equal(EClientState.E_CS_Hall, Game.CurrentState);

            Tap("Flags/Flag1001");
            Tap("SceneUI/Enter");
            Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_PVEOne));
            Assert.Equal(1001, Client.CurrentScene.ID);
            Loaded<SceneControl>();
        });
    }

    /// <summary>With main quest 5 (to the Forest Road) accepted, enters stage 1001 from its flag on the world map; the stage's hero.</summary>
    internal static ModelGameObject EnterForestRoad()
    {
        ForestRoadQuest();
        WorldMap();
        return EnterStage(1001);
    }

    /// <summary>Enters the stage from its flag on the open world map; the stage's hero once its fight begins.</summary>
    static ModelGameObject EnterStage(int stage)
    {
        Tap("Flags/Flag" + stage);
        Tap("SceneUI/Enter");
        SceneControl scene = Loaded<SceneControl>();
        // The stage's flash and ready text come first, then its fight begins.
        Assert.False(scene.m_bBegin);
        ModelGameObject hero = null;
        Assert.True(Harness.Pump(() => (hero = scene.GetGameObject(Client.ClientRole.role_id)) != null && hero.GObject != null && scene.m_bBegin, 10f));
        return hero;
    }

    /// <summary>Fingers on the screen as the start's typed "touch" puts them, held for their time.</summary>
    internal static void Touch(string points)
    {
        double hold;
        Assert.True(PlayerStart.Commands.Touch(points, out hold));
        Harness.Pump(() => false, (float)hold + 0.1f);
    }

    [Fact]
    public void J20_J22_TheSticksWalkAndStrikeAndAutoPlayFightsTheThreeWavesToThePassSummaryWhichIsStored()
    {
        InTown(delegate
        {
            ModelGameObject hero = EnterForestRoad();
            SceneControl scene = SceneControl.mSelf;
            hero.CUnderAttack.Life = 1000000;
            // The stick (lower left, centre 132,122) held to its right walks the hero right.
            float x = hero.GObject.transform.position.x;
            Touch("200,122 1");
            Assert.True(hero.GObject.transform.position.x > x + 50);
            // The stick held toward the wave's monster and the attack button (lower right, 884,77) held with it:
            // the hero's blows lower the monster's life.
            Assert.True(Harness.Pump(() => scene.EnemyGamObjs.Count > 0, 10f));
            ModelGameObject monster = null;
            foreach (ModelGameObject m in scene.EnemyGamObjs.Values) monster = m;
            int life = monster.CUnderAttack.Life;
            for (int i = 0; i < 20 && monster.CUnderAttack.Life == life; i++)
            {
                Vector3 to = monster.GObject.transform.position - hero.GObject.transform.position;
                Touch((int)(132 + Mathf.Clamp(to.x, -60, 60)) + "," + (int)(122 + Mathf.Clamp(to.y, -60, 60)) + " 884,77 0.5");
            }
            Assert.True(monster.CUnderAttack.Life < life);
            // Then a hero that kills with a hit (the stand-in's new role is weak), on its auto-fight button.
            hero.GObject.GetComponent<AttackControl>().Data.Physics_Attack = 100000;
            hero.GObject.GetComponent<AttackControl>().Data.Str = 100000;
            Tap("RoleInfo/AutoFightButton");
            // It takes a monster of the wave and runs into its common attack's reach (100 to 200 in front, less 10 at each end).
            PlayerAutoAIControl auto = hero.GObject.GetComponent<PlayerAutoAIControl>();
            System.Reflection.FieldInfo target = typeof(PlayerAutoAIControl).GetField("m_mAttackObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.True(Harness.Pump(delegate
            {
                ModelGameObject m = (ModelGameObject)target.GetValue(auto);
                return m != null && scene.EnemyGamObjs.ContainsValue(m) && Mathf.Abs(m.GObject.transform.position.x - hero.GObject.transform.position.x) <= 190f + m.CUnderAttack.Data.Collider_Width / 2;
            }, 15f));
            // Six monsters in three waves, each fallen and cleared; the third enters beside the screen; then the hero's win, the summary.
            Assert.True(Harness.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.m_WinBack.activeSelf, 90f));
            Assert.Equal(6, scene.m_iDeathMonster);
            Assert.Empty(scene.EnemyGamObjs);
            Assert.True(Client.BattleMgr.ContainsPassedScene(1001));
            // The rewards follow the grade: the stage's experience (its table's win award of type 1), which raises the
            // new role a level by the Exp table; then the exit back to the town, which shows the world map again.
            Assert.True(Harness.Pump(() => scene.SummaryResultUI.m_BootyButton.activeSelf, 10f));
            Assert.Equal("Experience +100", scene.SummaryResultUI.m_RoleExp.text);
            Assert.Equal(2, Client.ClientRole.level);
            // The companion shares it (the stage table's SpriteExp 1), which raises it a level too.
            Assert.Equal("Experience +100", scene.SummaryResultUI.m_SpiritExp.text);
            Assert.True(Harness.Pump(() => Client.FairyMgr.GetFairy().Level == 2));
            Tap("SummaryUI(Clone)/Exit");
            Loaded<CityControl>();
            Assert.True(Harness.Pump(() => UnityEngine.Object.FindObjectOfType<GameBattleMap>() != null));
            // Closed, the map opens again from the town's portal.
            Tap("BattleMap/BattleMapExit");
            Assert.True(Harness.Pump(() => UnityEngine.Object.FindObjectOfType<GameBattleMap>() == null));
            WorldMap();
        });
    }

    /// <summary>The hero stands among the stage's monsters until they fell it: the revive window.</summary>
    static UIRelive Killed()
    {
        UIRelive window = null;
        Assert.True(Harness.Pump(() => (window = SceneControl.mSelf.CenterObj.GetComponentInChildren<UIRelive>()) != null, 60f));
        return window;
    }

    [Fact]
    public void J21_AHeroFelledByTheWolvesRevivesForTheQuotedDiamondsAndLeavingTheReviveWindowLosesTheStage()
    {
        InTown(delegate
        {
            // Two wins of 1001 reach level 3 for the Old Mine (1002), whose wolves fell a hero who stands still.
            ForestRoadQuest();
            WinForestRoad(2);
            Assert.True(Harness.Pump(() => Client.ClientRole.level == 3));
            WorldMap();
            ModelGameObject hero = EnterStage(1002);
            SceneControl scene = SceneControl.mSelf;
            int diamonds = Client.ClientRole.coin;
            UIRelive window = Killed();
            UIReliveAddUIContro bars = null;
            Assert.True(Harness.Pump(() => (bars = UnityEngine.Object.FindObjectOfType<UIReliveAddUIContro>()) != null && bars.ShowWarmLable.text != ""));
            // Its bars weigh the hero against the Old Mine's (the Players row of its level 3): a match is 85 %.
            Assert.Equal("85% Good", bars.ReliveBar[0].ValueLable.text + " " + bars.ReliveBar[0].AutoLable.text);
            Assert.Equal("You are strong enough for this stage.", bars.ShowWarmLable.text);
            Tap("Relive(Clone)/OK");
            Assert.True(Harness.Pump(() => window == null && Client.ClientRole.coin == diamonds - 10));
            Assert.Equal(200, scene.GetReliveAward());
            Assert.True(hero.CUnderAttack.Life > 1);
            // Felled again with fewer diamonds than the revive costs: refused, the window stays; the hero leaves:
            // the stage is lost, back to the town, not passed.
            Killed();
            Harness.Stored.Attr.coin = 5;
            Tap("Relive(Clone)/OK");
            Assert.True(Harness.Pump(() => Text("Camera/Tips/Text") == "Not enough diamonds."));
            Tap("Relive(Clone)/Exit");
            Loaded<CityControl>();
            Assert.False(Client.BattleMgr.ContainsPassedScene(1002));
        });
    }

    [Fact]
    public void J23_TheStarChestOfAWorldMapPageWithAllStarsPaysItsGoldOnceAndThenSaysItWasClaimed()
    {
        InTown(delegate
        {
            foreach (int stage in new int[] { 1001, 1002, 1003 })
                Assert.True(CClientSendMessage.SendScenePassed(stage, 0, 1, 30, 5, 3, null, 0, 0));
            Assert.True(Harness.Pump(() => Client.BattleMgr.ContainsPassedScene(1003)));
            int gold = Client.ClientRole.money;
            BattleUI page = WorldMap();
            Assert.Equal("9/9", page.m_BattleAwardCtr.StarNumLable.text);
            Tap("BattlePage(Clone)/StarBox");
            Tap("BattleStarAward(Clone)/Get");
            // The chest's gold (battle award row 1), credited and told to the client; the box shows it taken.
            Assert.True(Harness.Pump(() => Client.ClientRole.money == gold + 500 && Client.ClientRole.battle_award == ",1"));
            Assert.True(Harness.Pump(() => page.StarAwardBox.spriteName == "goodbox_no"));
            Tap("BattlePage(Clone)/StarBox");
            Assert.Equal("This chest was already claimed.", Text("MainUIPanel/Tips/Text"));
            Assert.Null(UnityEngine.Object.FindObjectOfType<BattleStarAwardContorller>());
        });
    }

    [Fact]
    public void J24_APassedStageIsSweptFromItsWindowAndSpedUpForDiamondsAnUnpassedOneCannotBe()
    {
        InTown(delegate
        {
            WinForestRoad();
            Assert.True(Harness.Pump(() => Client.BattleMgr.ContainsOpenedScene(1002)));
            ForestRoadQuest();
            WorldMap();
            // Stage 1002 is open but not passed: its sweep button is off.
            Tap("Flags/Flag1002");
            Tap("SceneUI/Normal");
            Assert.False(PlayerStart.Commands.Click("SceneUI/AutoPlay"));
            Tap("Flags/Flag1001");
            Tap("SceneUI/Normal");
            Tap("SceneUI/AutoPlay");
            AutoFightControl sweep = Loaded<AutoFightControl>();
            int begun = -1, done = -1, diamonds = Client.ClientRole.coin;
            Client.OnHangBegin began = (sc, total, count, i, left, a, m) => begun = total;
            Client.OnHangAccelerate sped = (sc, total, count, i, left, a, m) => done = count;
            Game.HangBegin += began;
            Game.HangAccelerate += sped;
            try
            {
                // The first choice sweeps the stage as often as it may be fought a day (once).
                Tap("AutoFight/Start");
                Assert.True(Harness.Pump(() => begun == 1));
                Tap("AutoFight/Start");
                Tap("AutoFight/MessageBox(Clone)/OK");
                // The run reaches the list once, with its stage's win (1001: experience 100).
                Assert.True(Harness.Pump(() => done == 1 && sweep.GetComponentsInChildren<FightInfoCellController>().Length == 1));
                Assert.Equal("Exp +100", sweep.GetComponentsInChildren<FightInfoCellController>()[0].m_LabelExp.text);
                Assert.Equal(diamonds - 3, Client.ClientRole.coin);
                // The sweep is over: Start begins a new one.
                begun = -1;
                Tap("AutoFight/Start");
                Assert.True(Harness.Pump(() => begun == 1));
                // It goes on while the role is away (its run due after the sweep's interval, 10 s): back from the role
                // list, the town's sweep window shows the run done meanwhile, paid.
                Tap("MainUIPanel/TopRight/Options");
                Tap("Options/Main/ChangeRole");
                Loaded<LoginUIController>();
                Harness.Stored.HangAt = DateTime.UtcNow.AddSeconds(-11);
                Assert.True(Harness.Pump(() => GameObject.Find("EnterGame") != null));
                Tap("EnterGame");
                Assert.True(Harness.Pump(() => (sweep = UnityEngine.Object.FindObjectOfType<AutoFightControl>()) != null && sweep.GetComponentsInChildren<FightInfoCellController>().Length == 1, 20f));
                Assert.Equal("Exp +100", sweep.GetComponentsInChildren<FightInfoCellController>()[0].m_LabelExp.text);
                Assert.Null(Harness.Stored.Hang);
            }
            finally
            {
                Game.HangBegin -= began;
                Game.HangAccelerate -= sped;
            }
        });
    }

    /// <summary>
    /// Waits for the room's fight to start with this client bringing the monsters (both members have
    /// loaded it; or, with quit, once the other, the master, has left the running fight by that message and the hero
    /// has fallen and revived), then kills its one monster with the hit a blow of the hero makes (fighting by touch is J20's).
    /// </summary>
    static SceneControl FightTheRoomsMonster(OtherPlayer other, int loaded, object loadedBody, int quit = 0)
    {
        SceneControl scene = Loaded<SceneControl>();
        if (loadedBody == null) other.SendEmpty(loaded); else other.Send(loaded, (C2SPveGameSceneLoaded)loadedBody);
        if (quit != 0)
        {
            Assert.True(Harness.Pump(() => scene.m_bCanBegined, 15f));
            Assert.False(Client.CurrentScene.IsPveMoreServer);
            // The master's client brings the wave's monster (13, by the stage's config) to the room, then leaves.
            other.Broadcast(NetOpcodes_S2CEnum.S2C_PVE_ADD_MONSTER, new UsPveAddMonster { brush_monster_index = 1, session = 1, model_id = 13, order_id = 1, target_session = Client.ClientRole.role_id, position = new UsVector { x = Client.ClientPos.x + 100, y = Client.ClientPos.y } }.StructToBytes());
            Assert.True(Harness.Pump(() => scene.EnemyGamObjs.Count > 0));
            other.SendEmpty(quit);
            // Told it brings the monsters, the hero falls to one of them beside the leaver's figure, and gives them up;
            // back on its feet (its small revive) it brings them again.
            Assert.True(Harness.Pump(() => Client.CurrentScene.IsPveMoreServer));
            scene.MainObject.CUnderAttack.UnderAttack(1, 1, false, 100000, 1, 100000, 1, 0, 0, 801, false, null);
            Assert.True(Harness.Pump(() => !Client.CurrentScene.IsPveMoreServer && PlayerStart.Commands.Find("ReliveSmall(Clone)") != null));
            Tap("ReliveSmall(Clone)");
        }
        Assert.True(Harness.Pump(() => Client.CurrentScene.IsPveMoreServer && scene.m_bBegin && scene.EnemyGamObjs.Count > 0, 15f));
        Assert.Equal(GameType.TYPE_PVEMORE, scene.SceneType);
        // This client runs the monsters.
        Assert.All(scene.EnemyGamObjs.Values, m => Assert.True(m.GObject.GetComponent<MonsterAIControl>().MainAi));
        foreach (ModelGameObject monster in new System.Collections.Generic.List<ModelGameObject>(scene.EnemyGamObjs.Values))
            monster.CUnderAttack.UnderAttack(Client.ClientRole.role_id, 1, false, 100000, 1, 100000, 1, 0, 0, 801, false, null);
        return scene;
    }

    [Fact]
    public void J25_ABossRoomFromTheHudIsOpenedJoinedAndFoughtToItsPaidSummary()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                Tap("MainUIPanel/BottomVertical/BossRooms");
                PVEMoreControl pve = Loaded<PVEMoreControl>();
                Tap("PVEMove/CreateRoom");
                Tap("Create/OK");
                Assert.True(Harness.Pump(() => pve.roomControl.CurrRoomId > 0));
                int roomId = pve.roomControl.CurrRoomId;
                other.Send(NetOpcodes_C2SEnum.C2S_PVE_ENTER_ROOM, new C2SPveEnterRoom { room_id = roomId });
                other.Wait<S2CPveEnterRoom>(NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM);
                Assert.True(Harness.Pump(() => pve.roomControl.CRoomSeats[1].RoleId == other.RoleId));
                Tap("Room/Begin");
                // Clears the companion's share an earlier test's stage left (the room's end sets its own).
                Client.CurrentScene.SpriteExp = 0;
                SceneControl scene = FightTheRoomsMonster(other, NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, new C2SPveGameSceneLoaded { room_id = roomId });
                // The master's win tells the room (the others' summary) and the server, which pays the stage's win (5001: experience 100),
                // the companion its share (all of it).
                Assert.True(Harness.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.m_BootyButton.activeSelf, 20f));
                Assert.Equal("Experience +100", scene.SummaryResultUI.m_RoleExp.text);
                Assert.Equal("Experience +100", scene.SummaryResultUI.m_SpiritExp.text);
                Tap("SummaryUI(Clone)/Exit");
                Loaded<PVEMoreControl>();
            });
        }
    }

    [Fact]
    public void J25_AMemberOfABossRoomTapsBeginToBeReadyAndWinsTheFightItsMasterLeft()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                other.Send(NetOpcodes_C2SEnum.C2S_PVE_CREATE_ROOM, new C2SPveCreateRoom { scene_id = 5001 });
                int roomId = other.Wait<S2CPveCreateRoom>(NetOpcodes_S2CEnum.S2C_PVE_CREATE_ROOM).room_id;
                Tap("MainUIPanel/BottomVertical/BossRooms");
                PVEMoreControl pve = Loaded<PVEMoreControl>();
                RoomItemControl item = null;
                Assert.True(Harness.Pump(() => (item = Array.Find(pve.hallControl.GetComponentsInChildren<RoomItemControl>(), r => r.UIID.text == roomId.ToString())) != null));
                Assert.Equal("Waiting", item.UIStatus.text);
                item.gameObject.name = "Room" + roomId;
                Tap("Room" + roomId);
                Assert.True(Harness.Pump(() => pve.roomControl.CurrRoomId == roomId));
                Tap("Room/Begin");
                S2CPveOperateRoomSeat ready = other.Wait<S2CPveOperateRoomSeat>(NetOpcodes_S2CEnum.S2C_PVE_OPERATE_ROOM_SEAT);
                Assert.Equal(1, ready.seat_id);
                Assert.Equal(ERoomSeatStatus.E_READY, ready.state);
                // The master starts the fight and leaves it by its Exit: the hero, told it is master now, brings the monster and wins.
                other.Send(NetOpcodes_C2SEnum.C2S_PVE_ROOM_START, new C2SPveRoomStart { room_id = roomId });
                SceneControl scene = FightTheRoomsMonster(other, NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, new C2SPveGameSceneLoaded { room_id = roomId }, NetOpcodes_C2SEnum.C2S_ROOOM_QUIT_GAME);
                Assert.True(Harness.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.m_BootyButton.activeSelf, 20f));
                Assert.Equal("Experience +100", scene.SummaryResultUI.m_RoleExp.text);
            });
        }
    }

    [Fact]
    public void J26_ATowerTeamRoomFromTheTowerScreenFightsItsFloorAndShowsTheTeamsAward()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                Tap("MainUIPanel/BottomVertical/Tower");
                Loaded<TowerUI>();
                Tap("tower_101");
                Tap("tower_101/MessageBox(Clone)/OK");
                RoomSceneController rooms = Loaded<RoomSceneController>();
                Tap("Room/CreateRoom");
                Assert.True(Harness.Pump(() => rooms.roomControl.CurrRoomId > 0));
                int roomId = rooms.roomControl.CurrRoomId;
                other.Send(NetOpcodes_C2SEnum.C2S_ROOOM_ENTER, new C2SRooomEnter { room_id = roomId });
                Assert.Equal(roomId, other.Wait<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_ENTER).room.id);
                other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_READY);
                Assert.True(Harness.Pump(() => rooms.roomControl.CRoomSeats[1].UIReadyImg.gameObject.activeSelf));
                Assert.False(rooms.roomControl.CRoomSeats[0].UIClose.gameObject.activeSelf);
                Tap("Seats/Begin");
                // Tower 101's first floor (stage 6001).
                Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_Tower && Client.CurrentScene.ID == 6001));
                Assert.True(Harness.Pump(() => PlayerStart.Commands.Find("TowerNumberFlag(Clone)/Number") != null));
                Assert.Equal("1", Text("TowerNumberFlag(Clone)/Number"));
                FightTheRoomsMonster(other, NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED, null);
                // The floor passed: both members see the team's award; its exit leads back to the rooms.
                Assert.Equal(2, other.Wait<S2CRooomSceneAward>(NetOpcodes_S2CEnum.S2C_ROOOM_SCENE_AWARD).room_award.Count);
                TowerAward award = Loaded<TowerAward>();
                Assert.Contains("+100", award.Player1AwardExp.GetComponent<UILabel>().text);
                Tap("TowerAward(Clone)/Exit");
                Loaded<RoomSceneController>();
            });
        }
    }

    /// <summary>Another opens a room of Tower 2, the hero comes in by the fast enter of Tower 2's rooms, and the master starts its first floor (stage 6101).</summary>
    static SceneControl Tower2Floor(OtherPlayer other)
    {
        other.Send(NetOpcodes_C2SEnum.C2S_ROOOM_CREATE, new C2SRooomCreate { dest_id = 102 });
        other.Wait<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_ENTER);
        Tap("MainUIPanel/BottomVertical/Tower");
        Loaded<TowerUI>();
        Tap("tower_102");
        Tap("tower_102/MessageBox(Clone)/OK");
        Loaded<RoomSceneController>();
        Tap("Room/FastEnter");
        Assert.Equal(2, other.Wait<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS).players.Count);
        other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME);
        Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_Tower && Client.CurrentScene.ID == 6101));
        SceneControl scene = Loaded<SceneControl>();
        other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED);
        Assert.True(Harness.Pump(() => scene.m_bBegin, 15f));
        return scene;
    }

    [Fact]
    public void J26_AMemberThatNeverTappedBeginLeavesTower2sFloorByItsExitForTheRooms()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                // The fight's Exit takes the hero back to the rooms.
                Tower2Floor(other);
                Tap("Camera/Exit");
                Assert.True(Harness.Pump(() => UnityEngine.Object.FindObjectOfType<RoomSceneController>() != null && SceneControl.mSelf == null, 10f));
                Assert.Single(other.Wait<S2CRooomPlayers>(NetOpcodes_S2CEnum.S2C_ROOOM_PLAYERS).players);
            });
        }
    }

    [Fact]
    public void J26_ATowerFloorWhereEveryMemberLiesDeadIsLostForAllAtTheScenesTime()
    {
        Func<DateTime> clock = GameServer.GameService.Clock;
        using (OtherPlayer other = new OtherPlayer())
        {
            try
            {
                InTown(delegate
                {
                    SceneControl scene = Tower2Floor(other);
                    // The master falls: the hero brings the monsters, then falls beside its figure and gives them up.
                    other.Send(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, new C2SPvePlayerDeadOrRelive { result = 0 });
                    Assert.True(Harness.Pump(() => Client.CurrentScene.IsPveMoreServer));
                    scene.MainObject.CUnderAttack.UnderAttack(1, 1, false, 100000, 1, 100000, 1, 0, 0, 801, false, null);
                    Assert.True(Harness.Pump(() => !Client.CurrentScene.IsPveMoreServer && PlayerStart.Commands.Find("ReliveSmall(Clone)") != null));
                    // Nobody's clock runs: the server ends the floor as lost once the scene's 60 s have passed, unless one revives first.
                    Assert.False(Harness.Pump(() => scene.SummaryResultUI != null, 1f));
                    // The master's start is read first; its revive brings the monsters back to it.
                    other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_PVE_GAME_START);
                    other.Send(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, new C2SPvePlayerDeadOrRelive { result = 1 });
                    Assert.Equal(1, other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_PVE_GAME_START).int_value);
                    GameServer.GameService.Clock = () => DateTime.Now.AddSeconds(60);
                    Assert.False(Harness.Pump(() => scene.SummaryResultUI != null, 1.5f));
                    other.Send(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, new C2SPvePlayerDeadOrRelive { result = 0 });
                    Assert.True(Harness.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.m_Lost.activeSelf, 5f));
                });
            }
            finally
            {
                GameServer.GameService.Clock = clock;
            }
        }
    }

    /// <summary>The PvP scene from the town's HUD, and its picker's lower-right half: the hall of rooms.</summary>
    internal static PVPHall PvpHall()
    {
        FirstQuestAccepted();
        Tap("MainUIPanel/BottomVertical/PvP");
        Loaded<PVPController>();
        Tap("PVP/PVPMain @720,160");
        PVPHall hall = null;
        Assert.True(Harness.Pump(() => (hall = UnityEngine.Object.FindObjectOfType<PVPHall>()) != null && hall.gameObject.activeInHierarchy));
        return hall;
    }

    [Fact]
    public void J28_APvpRoomOpenedByAnotherIsListedInTheHallAndEnteredWithBothSeatsTheirPingAndReady()
    {
        using (OtherPlayer other = new OtherPlayer(), rival = new OtherPlayer(), mate = new OtherPlayer())
        {
            InTown(delegate
            {
                // A room of two others, whose fight has begun.
                rival.Send(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, new C2SPvpOpenRoom { room_name = rival.Name, password = "", pvp_type = 1, level = 0 });
                int fighting = rival.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_OPEN_ROOM).int_value;
                mate.Send(NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM, new C2SEnterRoom { room_id = fighting });
                mate.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY);
                rival.Wait<PBRoomPlayer>(NetOpcodes_S2CEnum.S2C_ROOM_PLAYER_READY);
                rival.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOM_START_GAME);
                rival.Wait<S2CRoomPlayers>(NetOpcodes_S2CEnum.S2C_ROOM_START_GAME);
                other.Send(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, new C2SPvpOpenRoom { room_name = other.Name, password = "", pvp_type = 1, level = 0 });
                int roomId = other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_OPEN_ROOM).int_value;
                PVPHall hall = PvpHall();
                Assert.Equal("Rank: Commoner (0)", hall.m_RoleNobility.text);
                PVPRoomItem item = null;
                Assert.True(Harness.Pump(() => (item = Array.Find(hall.m_UIGrid.GetComponentsInChildren<PVPRoomItem>(), r => r.m_ID == roomId)) != null));
                Assert.Equal("Any level", item.m_LimitLabel.text);
                Assert.Equal("Waiting", item.m_StateLabel.text);
                PVPRoomItem started = Array.Find(hall.m_UIGrid.GetComponentsInChildren<PVPRoomItem>(), r => r.m_ID == fighting);
                Assert.NotNull(started);
                Assert.Equal("Fighting", started.m_StateLabel.text);
                item.gameObject.name = "Room" + roomId;
                Tap("Grid/Room" + roomId);
                Assert.True(Harness.Pump(() => Client.Pvp.Players.Count == 2 && Client.Pvp.Players[1].m_Attr != null));
                Assert.Equal(other.Name, Client.Pvp.Players[0].m_LabelName.text);
                Assert.Equal(Client.ClientRole.name, Client.Pvp.Players[1].m_LabelName.text);
                // Every three seconds the room shows this player's ping (and sends it to the server).
                Assert.True(Harness.Pump(() => Client.Pvp.Players[1].m_LabelPing.text.StartsWith("Ping ")));
                Tap("PVPRoom/Ready");
                Assert.True(Harness.Pump(() => Client.Pvp.Players[1].m_SpriteReady.gameObject.activeSelf));
                Assert.Equal(1, other.Wait<PBRoomPlayer>(NetOpcodes_S2CEnum.S2C_ROOM_PLAYER_READY).isReday);
            });
        }
    }

    /// <summary>The PvP fight scene that the hero's client loads begins once the other has loaded it too.</summary>
    static SceneControl PvpFight(OtherPlayer other)
    {
        SceneControl scene = Loaded<SceneControl>();
        other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD);
        Assert.True(Harness.Pump(() => scene.m_bBegin, 15f));
        Assert.Equal(GameType.TYPE_PVP, scene.SceneType);
        return scene;
    }

    [Fact]
    public void J29_InItsHourTheDuelsButtonFindsTheWaitingRivalAndTheMatchedFightBegins()
    {
        // The duel (activity 9) runs from 20:00 to 21:00.
        SocialJobTests.At(20.5, delegate
        {
            using (OtherPlayer other = new OtherPlayer())
            {
                InTown(delegate
                {
                    PVPHall hall = PvpHall();
                    Assert.True(hall.transform.Find("Duel/Normal").gameObject.activeSelf);
                    other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH);
                    other.Wait<PBInt>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_ENTER_MATCH);
                    Tap("PVPHall/Duel");
                    Assert.NotNull(PvpFight(other).GetGameObject(other.RoleId));
                });
            }
        });
    }

    [Fact]
    public void J30_APvpRoomFoughtToItsTimeEndsInTheWinnersSummaryWhoseCardPaysTheFightsGoldOnce()
    {
        // A fight of three seconds (the server's is three minutes).
        int seconds = GameServer.GameService.PvpFightSeconds;
        GameServer.GameService.PvpFightSeconds = 3;
        try
        {
            using (OtherPlayer other = new OtherPlayer())
            {
                InTown(delegate
                {
                    PvpHall();
                    int entries = Client.Pvp.PvpCount, wins = Client.Pvp.PvpWinCount;
                    Tap("PVPHall/Create");
                    Tap("PVPCreate/PVP1V1");
                    Tap("PVPCreate/OK");
                    Assert.True(Harness.Pump(() => Client.Pvp.IsMaster && Client.Pvp.Players.Count == 2));
                    // The other finds the room by its name (the master's) and comes in ready; the master starts.
                    other.Send(NetOpcodes_C2SEnum.C2S_ROOM_LIST, new PBInt());
                    PBPvpRoom room = other.Wait<S2CPvpRoomList>(NetOpcodes_S2CEnum.S2C_ROOM_LIST).rooms.Find(r => r.name == Client.ClientRole.name);
                    other.Send(NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM, new C2SEnterRoom { room_id = room.id });
                    other.SendEmpty(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY);
                    Assert.True(Harness.Pump(() => Client.Pvp.Players[1].m_bReady));
                    Tap("PVPRoom/Ready");
                    SceneControl scene = PvpFight(other);
                    int gold = Client.ClientRole.money;
                    // The master's hit takes life from the rival (in the master's scene, which reports the fight at its end).
                    scene.GetGameObject(other.RoleId).CUnderAttack.UnderAttack(Client.ClientRole.role_id, 1, false, 50, 1, 5, 1, 0, 0, 0, false, null);
                    // At the time's end the master's side, which lost less life, wins: the summary; a tap shows the cards, one is drawn.
                    Assert.True(Harness.Pump(() => scene.PVPSummaryUI != null && scene.PVPSummaryUI.m_Victory.activeSelf, 15f));
                    Assert.Equal(2, other.Wait<S2CRoomPvpEnd>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_END).win_type);
                    // The fight spent an entry and counts as a win (the hall shows both).
                    Assert.Equal(entries - 1, Client.Pvp.PvpCount);
                    Assert.Equal(wins + 1, Client.Pvp.PvpWinCount);
                    Tap("PVPSummarys(Clone)");
                    Tap("Cards/Card1");
                    Assert.True(Harness.Pump(() => Client.ClientRole.money == gold + 100));
                    Assert.Equal(1, Client.Instance.QueryDataCountByEnum(DataCountEnum.PVP_COUNT));
                    // A second draw pays nothing.
                    Assert.True(CClientSendMessage.SendPvpAward());
                    Harness.Pump(() => false, 0.3f);
                    Assert.Equal(gold + 100, Client.ClientRole.money);
                });
            }
        }
        finally
        {
            GameServer.GameService.PvpFightSeconds = seconds;
        }
    }

    [Fact]
    public void J31_AnExtraPvpEntryFromTheHallCostsTheQuotedDiamondsAndAVipZeroRoleGetsOneADay()
    {
        InTown(delegate
        {
            PVPHall hall = PvpHall();
            int entries = Client.Pvp.PvpCount, diamonds = Client.ClientRole.coin;
            Tap("PVPHall/AddCount");
            Tap("PVPHall/MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => Client.Pvp.PvpCount == entries + 1 && Client.ClientRole.coin == diamonds - 15));
            Assert.Equal("Entries left today: " + (entries + 1), hall.m_RolePKCount.text);
            // VIP 0 buys one a day: the hall offers no second.
            Tap("PVPHall/AddCount");
            Assert.Null(PlayerStart.Commands.Find("PVPHall/MessageBox(Clone)/OK"));
        });
    }

    /// <summary>The first quest accepted, which opens the PvP picker's modes (ButtonOpen rows 31 and 32).</summary>
    internal static void FirstQuestAccepted()
    {
        Client.QuestMgr.AcceptQuest(1);
        Assert.True(Harness.Pump(() => Client.QuestMgr.AcceptedQuests.Contains(1)));
    }

    [Fact]
    public void J32_TheArenaFromThePickersUpperHalfFightsAnOfflineRivalAndRecordsTheResult()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            other.Send(NetOpcodes_C2SEnum.C2S_ARENA_OPEN, new PBInt());
            other.Wait<S2CArenaPlayers>(NetOpcodes_S2CEnum.S2C_ARENA_OPEN);
            InTown(delegate
            {
                // Before the first quest is taken the picker opens no mode; its Town button leads back.
                Tap("MainUIPanel/BottomVertical/PvP");
                Loaded<PVPController>();
                Tap("PVP/PVPMain @240,480");
                Assert.False(Harness.Pump(() => UnityEngine.Object.FindObjectOfType<PVPAsync>() != null, 1f));
                Tap("PVPMain/Town");
                Loaded<CityControl>();
                FirstQuestAccepted();
                Tap("MainUIPanel/BottomVertical/PvP");
                Loaded<PVPController>();
                Tap("PVP/PVPMain @240,480");
                PVPAsync arena = Loaded<PVPAsync>();
                int entries = Client.Pvp.ArenaCount;
                PVPAsyncRoleInfo rival = null;
                Assert.True(Harness.Pump(() => (rival = Array.Find(arena.roles, r => r.gameObject.activeInHierarchy && r.m_NameLabel.text == other.Name)) != null));
                rival.gameObject.name = "Rival";
                Tap("Rival/Fight");
                SceneControl scene = Loaded<SceneControl>();
                ModelGameObject hero = null;
                Assert.True(Harness.Pump(() => (hero = scene.GetGameObject(Client.ClientRole.role_id)) != null && scene.m_bBegin, 15f));
                Assert.Equal(GameType.TYPE_PVPASYNC, scene.SceneType);
                Assert.Equal(entries - 1, Client.Pvp.ArenaCount);
                // On its stage's map, whose layers the camera scrolls.
                Assert.NotNull(UnityEngine.GameObject.Find("Scene/Middle"));
                // The rival fights by itself; the hero, left with one life, falls: the arena's lost summary and a record.
                hero.CUnderAttack.Life = 1;
                Assert.True(Harness.Pump(() => scene.PVPSummaryUI != null && scene.PVPSummaryUI.m_Failed.activeSelf, 30f));
                Assert.True(Harness.Pump(() => Client.Instance.QueryDataCountByEnum(DataCountEnum.ARENA_COUNT) == 1));
                Client.Pvp.Records = null;
                Assert.True(CClientSendMessage.SendArenaRecord());
                Assert.True(Harness.Pump(() => Client.Pvp.Records != null && Client.Pvp.Records.Count == 1));
                Assert.Equal(2, Client.Pvp.Records[0].type);
            });
        }
    }

    [Fact]
    public void J33_TheRewardScreensPvpPageDrawsTheKnightsAndTheArenasDailyRewardsOnceAfterAFight()
    {
        InTown(delegate
        {
            // A role that has fought once (as the server counts PvP fights), logged in again: its count comes with the entry.
            Harness.Stored.DataCounts.Find(c => c.id == (int)DataCountEnum.PVP_COUNT).count = 1;
            // And in the arena, where it stands 20th.
            Harness.Stored.DataCounts.Find(c => c.id == (int)DataCountEnum.ARENA_COUNT).count = 1;
            Harness.Stored.ArenaOrder = 20;
            SocialSteps.LogInAgain(new PBRoleSummary { role_id = Client.ClientRole.role_id, role_name = Client.ClientRole.name });
            Loaded<CityControl>();
            Assert.True(Harness.Pump(() => Client.Instance.QueryDataCountByEnum(DataCountEnum.PVP_COUNT) == 1));
            int gold = Client.ClientRole.money, honour = Client.ClientRole.honor, stones = Client.ClientRole.star_stone;
            Tap("TopRight/Award");
            Tap("AwardUI/PvPTab");
            Tap("Peerage/Obtain");
            // A commoner's row (knight 0): 200 gold and 10 honour; the day's draw is kept and the button stays off.
            Assert.True(Harness.Pump(() => Client.ClientRole.money == gold + 200 && Client.QueryDayCountByType(DayCountEnum.DC_PEERAGE_AWARD) == 1));
            Assert.Equal(honour + 10, Client.ClientRole.honor);
            Assert.Equal("Taken", Text("Peerage/Obtain/Label"));
            Assert.False(PlayerStart.Commands.Click("Peerage/Obtain"));
            // The arena's draw pays its order's row (11th and after: 300 gold, 5 points of star stones), which the claim's tip names.
            Tap("Arena/Obtain");
            Assert.True(Harness.Pump(() => Client.ClientRole.money == gold + 500 && PlayerStart.Commands.Find("Arena/Obtain/TextTip(Clone)") != null));
            Assert.Equal("You got 300Gold5Points", Text("Arena/Obtain/TextTip(Clone)"));
            Assert.Equal(stones + 5, Client.ClientRole.star_stone);
        });
    }

    [Fact]
    public void J34_TheLeaderboardsFromTheHudListTheRoleAndItsTitleIsShownAndHidden()
    {
        InTown(delegate
        {
            // The role leads the prestige board (other tests' roles share the server).
            Harness.Stored.Attr.prestige = 1000000;
            Tap("MainUIPanel/TopRight/Rank");
            PveRankController boards = Loaded<PveRankController>();
            Assert.True(Harness.Pump(() => boards.ItemParent.GetComponentsInChildren<PveRankItemInfo>().Length > 0));
            Assert.StartsWith("My place: ", boards.RankBottomRoleIdxLabel.text);
            Tap("Boards/Credit");
            Assert.True(Harness.Pump(() => boards.RankTopNUmLabel.text == "Prestige" && boards.RankBottomRoleIdxLabel.text == "My place: 1"));
            Tap("PveRank/CheckBtnOn");
            Assert.True(Harness.Pump(() => Client.Instance.m_PveRankState == 2 && PlayerStart.Commands.Find("CheckBtnOn/Check") != null));
            Tap("PveRank/CheckBtnOff");
            Assert.True(Harness.Pump(() => Client.Instance.m_PveRankState == 0));
        });
    }

    [Fact]
    public void J63_TheFieldOpensAfterItsReadyTimeItsDuelIsFoughtInThePvpSceneAndItsWinnerHoldsTheFort()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                SocialJobTests.BidOnNorthFort();
                // The other side: another gang that bid more.
                SocialJobTests.OutBidOnNorthFort(other);
                SocialJobTests.At(20.1, delegate
                {
                    // The territory's ready time (5 minutes after the bids close) is over and the field is ready: the hero comes
                    // first; its side has it, the other bidder's none yet.
                    SocialJobTests.EnterTerritories();
                    Tap("GangCityUI/GangCity_1");
                    Assert.Equal("Battle under way", Text("Auction/Lbl_fightTime"));
                    Tap("Auction/IntoFightBtn");
                    GangBattleControl battle = Loaded<GangBattleControl>();
                    Assert.True(Harness.Pump(() => battle.LocalPlayer != null && battle.LeaveEnemys.lbl_num.text != ""));
                    Assert.Equal("Allies left: 1/1", battle.LeaveFriends.lbl_num.text);
                    Assert.Equal("Enemies left: 0/0", battle.LeaveEnemys.lbl_num.text);
                    // Before the fight the reminder shows its start time (BattleTimeS), without its title; the leader lists its members.
                    Assert.True(Harness.Pump(() => battle.RemindLbl.text == "20:10"));
                    Assert.False(battle.RemindLblTitle.gameObject.activeSelf);
                    Tap("MainUIPanel/Members");
                    Assert.True(Harness.Pump(() => Text("MemberUI/Lines0/lbl_name") == Client.ClientRole.name));
                    // The other side's player comes (at its side's start, the hero at its own) and is counted; it reports a life of 100.
                    other.Send(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_ENTER, new PBInt { int_value = 1 });
                    Assert.Equal(2, other.Wait<S2CGangBattle>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER).participants.FindAll(p => p.totalCount == 1).Count);
                    other.Send(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_STATE, new PBInt { int_value = (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML });
                    other.Send(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIFE, new PBLong { long_value = 100 });
                    Assert.True(Harness.Pump(() => battle.LeaveEnemys.lbl_num.text == "Enemies left: 1/1"));
                    Assert.Equal(1000f, battle.GetGameObject(other.RoleId).GObject.transform.position.x - battle.LocalPlayer.GObject.transform.position.x);
                    // EnterSeconds (60) before the fight its countdown begins, and the member list's button goes.
                    GameServer.GameService.Clock = () => DateTime.Today.AddHours(20 + 9.5 / 60);
                    Assert.True(Harness.Pump(() => battle.RemindLblTitle.text == "The fight begins in" && !battle.MemeberBtn.activeSelf));
                    // The fight: touches walk the hero to the other, and the first gang's side (the hero's) challenges it in the PvP scene.
                    GameServer.GameService.Clock = () => DateTime.Today.AddHours(20.25);
                    Assert.True(Harness.Pump(() => battle.RemindLblTitle.text == "The battle ends in"));
                    for (int i = 0; i < 10 && Game.CurrentState == EClientState.E_CS_GangScene; i++)
                    {
                        Vector3 at = battle.mCamera2D.WorldToScreenPoint(battle.GetGameObject(other.RoleId).GObject.transform.position);
                        Touch(Mathf.Clamp((int)at.x, 0, 959) + "," + (int)at.y + " 0");
                        Harness.Pump(() => Game.CurrentState != EClientState.E_CS_GangScene, 1f);
                    }
                    SceneControl scene = PvpFight(other);
                    // Each fights with its life on the field (the other's as reported) and its full life (five times the battle life).
                    ModelGameObject hero = scene.GetGameObject(Client.ClientRole.role_id), rival = scene.GetGameObject(other.RoleId);
                    Assert.Equal(100, rival.CUnderAttack.Life);
                    Assert.Equal(Client.RoleBattle.Battle.life * 5, hero.CUnderAttack.Life);
                    // The stick walks the hero to a blow's reach of the rival (back off when too near), where the attack button held with
                    // it fells the rival: the hero's summary, without prestige and honour.
                    for (int i = 0; i < 60 && (scene.PVPSummaryUI == null || !scene.PVPSummaryUI.m_Victory.activeSelf); i++)
                    {
                        float to = rival.GObject.transform.position.x - hero.GObject.transform.position.x;
                        Touch((132 + (to > 0 ? 1 : -1) * (Mathf.Abs(to) < 60 ? -60 : 60)) + ",122" + (Mathf.Abs(to) < 60 || Mathf.Abs(to) > 200 ? " 0.2" : " 884,77 0.5"));
                    }
                    Assert.True(scene.PVPSummaryUI.m_Victory.activeSelf);
                    Assert.False(scene.PVPSummaryUI.m_PrestigeLabel.gameObject.activeSelf);
                    // The field hears it: the other has a life less, and goes back to its start as a soul.
                    S2CGangBattlePvpEnd end = other.Wait<S2CGangBattlePvpEnd>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_END);
                    Assert.Equal(2, end.lose_player[0].left_count);
                    Assert.Equal((int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL, end.lose_player[0].player.state);
                    Assert.Equal(2, other.Wait<S2CRoomPvpEnd>(NetOpcodes_S2CEnum.S2C_ROOM_PVP_END).win_type);
                    // The summary's OK goes back to the field, the winner where it fought, with its kill and its three lives.
                    float x = Client.ClientPos.x;
                    Tap("PVPSummarys(Clone)");
                    Assert.True(Harness.Pump(() => GangBattleControl.mGangSelf != null && GangBattleControl.mGangSelf != battle && GangBattleControl.mGangSelf.LocalPlayer != null, 20f));
                    battle = GangBattleControl.mGangSelf;
                    Assert.Equal(x, battle.LocalPlayer.GObject.transform.position.x);
                    Assert.Equal("1", battle.KillNum.text);
                    Assert.Equal(3, battle.BallControl.GetComponentsInChildren<LifeBall>().Length);
                    Assert.Equal("Enemies left: 1/1", battle.LeaveEnemys.lbl_num.text);
                    // A soul challenges nobody.
                    other.Send(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PVP_START, new C2SGangBattlePvpStart { roles = { Client.ClientRole.role_id } });
                    Assert.False(Harness.Pump(() => Game.CurrentState != EClientState.E_CS_GangScene, 1f));
                    // The other leaves the field: its side has nobody, and the hero's side wins.
                    other.SendEmpty(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_QUIT);
                    Assert.True(Harness.Pump(() => battle.BattleSummary.gameObject.activeSelf));
                    Assert.True(battle.BattleSummary.win.activeSelf);
                    Assert.Equal("Enemies left: 0/0", battle.LeaveEnemys.lbl_num.text);
                    // The hero's exit takes it back to the town.
                    Tap("MainUIPanel/Exit");
                    Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_Hall && CityControl.mSelf != null && CityControl.mSelf != battle, 20f));
                    // After the battle the winner holds the fort, though the other bid more.
                    GameServer.GameService.Clock = () => DateTime.Today.AddHours(21);
                    SocialJobTests.EnterTerritories();
                    Tap("GangCityUI/GangCity_1");
                    Assert.True(Harness.Pump(() => PlayerStart.Commands.Find("Occupy/gangname") != null));
                    Assert.Equal(Client.gangManager.CurGang.gang_name, Text("Occupy/gangname"));
                });
            });
        }
    }
}
