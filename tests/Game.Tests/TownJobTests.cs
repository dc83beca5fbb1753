using System;
using System.Linq;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>The town's jobs from the town's HUD and scene as the start builds them: other players, travel, NPCs, quests, guide, activities, siege.</summary>
public class TownJobTests
{
    static Client Game { get { return Singleton<Client>.Instance; } }

    /// <summary>Runs body in the town once it has started (its players, NPCs and triggers are in).</summary>
    static void InTown(Action body)
    {
        SceneJobTests.InTown(delegate
        {
            Assert.True(Harness.Pump(() => CityControl.mSelf != null && CityControl.mSelf.IsAwake));
            Harness.Pump(() => false, 0.3f);
            body();
        });
    }

    static void Tap(string path)
    {
        SceneJobTests.Tap(path);
    }

    /// <summary>The NPC dialog that a tapped NPC opens (under NpcDlg), once it is open.</summary>
    static NpcDialog OpenedDialog(string under = "NpcDlg")
    {
        NpcDialog dialog = null;
        Assert.True(Harness.Pump(delegate
        {
            GameObject holder = GameObject.Find("GameHallUI/Camera/" + under);
            dialog = holder != null ? holder.GetComponentInChildren<NpcDialog>() : null;
            return dialog != null && dialog.gameObject.activeInHierarchy;
        }, 20f), "no dialog under " + under);
        return dialog;
    }

    [Fact]
    public void J14_TappingAnNpcOpensItsDialogWithItsQuest()
    {
        InTown(delegate
        {
            // The elder's Forest Road (it follows the first quest) accepted, the elder lists it.
            SceneJobTests.ForestRoadQuest();
            // The smith's dialog (its first line his shop), closed without a tap on the shop.
            Array.Find(UnityEngine.Object.FindObjectsOfType<Npc>(), n => n.ID == 2).gameObject.SendMessage("OnClick");
            Assert.Equal("Smith", OpenedDialog().npcNameLabel.text);
            Tap("NpcDlg/NpcDialog(Clone)/Close");
            // A touch on the elder, where the town's camera shows it, walks the hero there and opens its dialog.
            Vector3 at = CityControl.mSelf.mCamera2D.WorldToScreenPoint(PlayerStart.Commands.Find("GameHall/NPC/NPC(Clone)").transform.position);
            SceneJobTests.Touch((int)at.x + "," + ((int)at.y + 20));
            NpcDialog dialog = OpenedDialog();
            Assert.Equal("Elder", dialog.npcNameLabel.text);
            Assert.Contains("Forest Road", dialog.dialogBoxes[0].label.text);
            // Its box talks in its own dialog: the lines of a quest not yet done.
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Assert.Equal("The Forest Road is not clear yet.", dialog.npcDialogLabel.text);
            Assert.Null(GameObject.Find("GameHallUI/Camera/ShopUI"));
        });
    }

    [Fact]
    public void J17_ALostStageBringsTheGuidesHintToTheTownWhoseButtonOpensTheHeroPage()
    {
        InTown(delegate
        {
            SceneJobTests.EnterForestRoad().CUnderAttack.Life = 1;
            Assert.True(Harness.Pump(() => SceneControl.mSelf.CenterObj.GetComponentInChildren<UIRelive>() != null, 30f));
            Tap("Relive(Clone)/Exit");
            // Back in the town the guide's hint advises growing stronger; its button opens the hero page and closes the hint.
            Assert.True(Harness.Pump(() => PlayerStart.Commands.Find("GameHallUI/GuideHintBox(Clone)") != null, 20f));
            Assert.Equal("Grow stronger", SceneJobTests.Text("GuideHintBox(Clone)/m_labelTitle"));
            Tap("GameHallUI/GuideHintBox(Clone)/Go");
            Assert.True(Harness.Pump(() => UnityEngine.Object.FindObjectOfType<RoleUIMainController>() != null && PlayerStart.Commands.Find("GuideHintBox(Clone)") == null));
        });
    }

    [Fact]
    public void J15_TheGuidedFirstQuestIsAcceptedTalkedAndFinishedAndOpensItsButton()
    {
        InTown(delegate
        {
            GameObject button = GameObject.Find("GameHallUI").transform.Find("Camera/MainUIPanel/TopRight/ButtonOpen 4").gameObject;
            Assert.False(button.activeSelf);
            // The guide walks to the elder, whose dialog offers the quest.
            Tap("MainUIPanel/QuestGuide");
            OpenedDialog();
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.GetQuest(1).State == QuestState.QS_Accepted));
            // Finishing before the talk is refused by the server.
            Client.QuestMgr.FinishQuest(1);
            Assert.False(Harness.Pump(() => Client.QuestMgr.GetQuest(1).State == QuestState.QS_Finished, 0.5f));
            // The guide's dialog, then its pointer on the quest panel, which opens the herbalist's talk; heard to its
            // end, the talk makes the quest finishable.
            Assert.Equal("Elder", SceneJobTests.Text("GuideDialog/m_LabelName"));
            Tap("GuideDialog");
            Tap("GuideDialog");
            Assert.Equal("Tap here", SceneJobTests.Text("GuideIcon/Down/Label"));
            Tap("GuideClick");
            OpenedDialog("DiscussCentre");
            Tap("DiscussCentre/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishableQuests.Contains(1)));
            // Back at the elder the quest is finished: it pays its gold and opens the guide's button.
            int gold = Client.ClientRole.money;
            Tap("MainUIPanel/QuestGuide");
            OpenedDialog();
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishedQuests.Contains(1)));
            Assert.True(Harness.Pump(() => button.activeSelf && Client.ClientRole.money == gold + 100));
            Assert.Equal(QuestState.QS_Acceptable, Client.QuestMgr.GetQuest(4).State);
        });
    }

    [Fact]
    public void J15_AStageQuestIsFinishedAtItsNpcOnceItsStageIsWon()
    {
        InTown(delegate
        {
            SceneJobTests.ForestRoadQuest();
            // Another stage won leaves the Forest Road in progress; its own stage (1003) won, as the fight's end sends it, makes it finishable.
            SceneJobTests.WinForestRoad();
            Assert.False(Harness.Pump(() => Client.QuestMgr.FinishableQuests.Contains(5), 0.5f));
            Assert.True(CClientSendMessage.SendScenePassed(1003, 0, 1, 30, 5, 1, null, 0, 0));
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishableQuests.Contains(5)));
            // The elder's dialog finishes it.
            Tap("GameHall/NPC/NPC(Clone)");
            Assert.Equal("[FFEA00][Main] Forest Road[-] [6FFF20] (can finish)[-]", OpenedDialog().dialogBoxes[0].label.text);
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Tap("NpcDlg/NpcDialog(Clone)/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishedQuests.Contains(5)));
        });
    }

    [Fact]
    public void J12_TwoPlayersInOneTownSeeEachOtherComeMoveAndGo()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            InTown(delegate
            {
                // The other's town starts (its show of the others): it gets the list with this role and this one sees it come.
                other.Send(NetOpcodes_C2SEnum.C2S_CITY_HIDDEN, new PBInt { int_value = 0 });
                S2CCityEnter town = other.Wait<S2CCityEnter>(NetOpcodes_S2CEnum.S2C_CITY_ENTER);
                Assert.Equal(1, town.map_id);
                Assert.Contains(town.player_attrs, p => p.role_id == Client.ClientRole.role_id);
                ModelGameObject seen = null;
                Assert.True(Harness.Pump(() => (seen = CityControl.mSelf.GetGameObject(other.RoleId)) != null));
                // The other walks: its figure here walks to the point.
                other.Send(NetOpcodes_C2SEnum.C2S_BROADCAST, new C2SBroadcast { broadcast_type = 5, message_id = NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY,
                    data = CClientSendMessage.ToArray(new S2CCityMoveNotify { role_id = other.RoleId, position = new PBVector3 { x = 700, y = 200 } }) });
                Assert.True(Harness.Pump(() => Mathf.Approximately(seen.GObject.transform.localPosition.x, 700)));
                // This one walks to a touched point of the ground: the other sees the move; a stage's walk stop sent in the
                // town reaches it as the town's stop.
                Transform hero = CityControl.mSelf.LocalPlayer.GObject.transform;
                Vector3 to = CityControl.mSelf.mCamera2D.ScreenToWorldPoint(new Vector3(300, 200, 0));
                SceneJobTests.Touch("300,200");
                Assert.Equal(Client.ClientRole.role_id, other.Wait<S2CCityMoveNotify>(NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY).role_id);
                Assert.True(Harness.Pump(() => Vector3.Distance(new Vector3(hero.position.x, hero.position.y, 0), new Vector3(to.x, to.y, 0)) < 1, 10f));
                CityControl.mSelf.LocalPlayer.CMove.StopMove();
                Assert.Equal(Client.ClientRole.role_id, other.Wait<S2CWalkStopNotify>(NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY).session);
                // The other quits (its connection ends): it leaves this town.
                other.Dispose();
                Assert.True(Harness.Pump(() => CityControl.mSelf.GetGameObject(other.RoleId) == null));
                // One who comes and quits before this town's next frame is never built here.
                OtherPlayer passer = new OtherPlayer();
                passer.Send(NetOpcodes_C2SEnum.C2S_CITY_HIDDEN, new PBInt { int_value = 0 });
                System.Threading.Thread.Sleep(300);
                passer.Dispose();
                System.Threading.Thread.Sleep(300);
                Assert.False(Harness.Pump(() => CityControl.mSelf.GetGameObject(passer.RoleId) != null, 1f));
            });
        }
    }

    [Fact]
    public void J13_TheQuestGuideToAnNpcOnAnotherMapWalksThroughTheTriggerThereAndOpensItsDialog()
    {
        try
        {
            InTown(delegate
            {
                // The first quest done and the Forest Road taken, the guide leads to To Hill Camp's giver, the guard on map 2.
                SceneJobTests.ForestRoadQuest();
                Tap("MainUIPanel/QuestGuide");
                Assert.True(Harness.Pump(() => Client.CurrentMapID == 2, 20f));
                Assert.True(Harness.Pump(() => CityControl.mSelf != null && CityControl.mSelf.IsAwake, 20f));
                NpcDialog dialog = OpenedDialog();
                Assert.Equal("Guard", dialog.npcNameLabel.text);
                Assert.Contains("To Hill Camp", dialog.dialogBoxes[0].label.text);
                // The guard offers it in its own words.
                Tap("NpcDlg/NpcDialog(Clone)/Box0");
                Assert.StartsWith("Hill Camp needs every blade", dialog.npcDialogLabel.text);
            });
        }
        finally
        {
            // The next test's new role starts on map 1, as this one did.
            Client.CurrentMapID = 1;
        }
    }

    [Fact]
    public void J16_TheQuestScreensDailyTabListsDailiesAndTakesOneAtATime()
    {
        InTown(delegate
        {
            Tap("MainUIPanel/BottomHorizontal/Quest");
            Tap("QuestUI/Tabs/Daily");
            Assert.True(Harness.Pump(() => Client.QuestMgr.DailyQuests.Count == 2 && Array.Exists(UnityEngine.Object.FindObjectsOfType<QuestDailyItem>(), d => d.m_AcceptBtn.activeInHierarchy)));
            // The quest table's two dailies (type 3), each saying what it asks, none done today.
            Assert.Equal("Daily quests today: 0/2", Array.Find(UnityEngine.Object.FindObjectsOfType<QuestDailyItem>(), d => d.m_TodayCount.gameObject.activeInHierarchy).m_TodayCount.text);
            Assert.Equal(new[] { "Win the Forest Road once.", "Win the Forest Road twice." }, UnityEngine.Object.FindObjectsOfType<QuestDailyItem>().Where(d => d.m_AcceptBtn.activeInHierarchy).Select(d => d.m_QuestDesc.text).OrderBy(t => t.Length));
            Tap("DailyItem(Clone)/Accept");
            Assert.True(Harness.Pump(() => Client.QuestMgr.DailyQuests.Exists(id => Client.QuestMgr.GetQuest(id).State == QuestState.QS_Accepted)));
            // Another daily while one is in progress is refused.
            Tap("DailyItem(Clone)/Accept");
            Assert.Equal("Finish the daily quest in progress first.", SceneJobTests.Text("MainUIPanel/Tips/Text"));
            Assert.Single(Client.QuestMgr.DailyQuests.FindAll(id => Client.QuestMgr.GetQuest(id).State == QuestState.QS_Accepted));
            // The accepted Daily hunt (win stage 1001) refreshed for the quoted diamonds has two stars.
            Quest hunt = Client.QuestMgr.GetQuest(2);
            Assert.Equal(QuestState.QS_Accepted, hunt.State);
            int diamonds = Client.ClientRole.coin;
            Assert.True(Harness.Pump(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<QuestDailyItem>(), d => d.m_RefreshBtn.activeInHierarchy)));
            Tap("DailyItem(Clone)/Refresh");
            Tap("MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => hunt.Level == 2 && Client.ClientRole.coin == diamonds - CPlayerConfig.RefreshDailyCoin));
            Assert.Equal(15, CPlayerConfig.RefreshDailyCoin);
            // Its stage won (as the fight's end sends it, raising the role to level 2), it is finishable; its button finishes
            // it for the gold the cell quotes: the Daily table's 100 of level 2, times 2 for two stars.
            SceneJobTests.WinForestRoad();
            Assert.True(Harness.Pump(() => hunt.State == QuestState.QS_Finishable && Client.ClientRole.level == 2));
            Tap("QuestUI/Tabs/Daily");
            Assert.True(Harness.Pump(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<QuestDailyItem>(), d => d.m_RefreshBtn.activeInHierarchy)));
            Assert.Contains("Gold[6fff20]100[-]  [ffd200]x2", Array.Find(UnityEngine.Object.FindObjectsOfType<QuestDailyItem>(), d => d.m_RefreshBtn.activeInHierarchy).m_Award.text);
            int gold = Client.ClientRole.money;
            Tap("DailyItem(Clone)/Refresh");
            Assert.True(Harness.Pump(() => hunt.State == QuestState.QS_Finished && Client.ClientRole.money == gold + 200));
            // The other daily, Daily patrol (win stage 1001 twice), turns finishable with its second win.
            Tap("DailyItem(Clone)/Accept");
            Quest patrol = Client.QuestMgr.GetQuest(3);
            Assert.True(Harness.Pump(() => patrol.State == QuestState.QS_Accepted));
            SceneJobTests.WinForestRoad(2);
            Assert.True(Harness.Pump(() => patrol.State == QuestState.QS_Finishable));
        });
    }

    [Fact]
    public void J18_TheActivityListShowsTheTableAndTheClockOpensAndClosesTheDuelForTheRolesInTheWorld()
    {
        SocialJobTests.At(19.5, delegate
        {
            // The server's activity timer (each second) sees the clock moved back before the duel's hour.
            Harness.Pump(() => false, 1.1f);
            InTown(delegate
            {
                // The entry rolls the notice of the running activities.
                Assert.True(Harness.Pump(() => SceneJobTests.Text("PrettyTips/LabelA") == "PvP rooms has begun!"));
                Assert.False(Client.ActivityMgr.HasRunActivity((int)ActivityType.PvpZSZZ));
                Assert.True(PlayerStart.Commands.Find("BottomHorizontal/Activity/Running").activeSelf);
                Tap("MainUIPanel/BottomHorizontal/Activity");
                Tap("ActivityUI/Pages/Page0/Item1");
                Assert.Equal("Duel", SceneJobTests.Text("ActivityUI/Pages/Page0/Item1/Name"));
                Assert.Equal("20:00-21:00", SceneJobTests.Text("ActivityUI/lbl_time"));
                // The server's clock opens the duel's hour and closes it: the roles in the world are told.
                GameServer.GameService.Clock = () => DateTime.Today.AddHours(20.5);
                Assert.True(Harness.Pump(() => Client.ActivityMgr.HasRunActivity((int)ActivityType.PvpZSZZ)));
                GameServer.GameService.Clock = () => DateTime.Today.AddHours(21.5);
                Assert.True(Harness.Pump(() => !Client.ActivityMgr.HasRunActivity((int)ActivityType.PvpZSZZ)));
            });
        });
    }

    [Fact]
    public void J27_ASiegeMonsterTakesTheRoleToItsStageWhoseWavesWonShowItsWinAndAStrongOneAsksForLevel()
    {
        InTown(delegate
        {
            CityMonster ogre = null, goblin = null;
            Assert.True(Harness.Pump(delegate
            {
                foreach (CityMonster m in UnityEngine.Object.FindObjectsOfType<CityMonster>())
                {
                    if (m.mMonsterInfo == null) continue;
                    if (m.mMonsterInfo.Name == "Ogre chief") ogre = m;
                    else goblin = m;
                }
                return ogre != null && goblin != null;
            }));
            // Each walks in its row's area: Walk_X wide, Walk_Y high.
            Assert.Equal(100, ogre.mMonsterInfo.Walk_Y);
            ogre.gameObject.SendMessage("OnClick");
            Tap("MainUIPanel/MessageBox(Clone)/OK");
            Assert.Equal("Your level is too low.", SceneJobTests.Text("MainUIPanel/Tips/Text"));
            goblin.gameObject.SendMessage("OnClick");
            Tap("MainUIPanel/MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => Game.CurrentState == EClientState.E_CS_Activity));
            Assert.Equal(1002, Client.CurrentScene.ID);
            // A hero that kills with a hit, on auto-fight, clears the stage's waves: its win (stage 1002's, experience 100) shows.
            SceneControl scene = SceneJobTests.Loaded<SceneControl>();
            ModelGameObject hero = null;
            Assert.True(Harness.Pump(() => (hero = scene.GetGameObject(Client.ClientRole.role_id)) != null && hero.GObject != null && scene.m_bBegin, 10f));
            hero.GObject.GetComponent<AttackControl>().Data.Physics_Attack = 100000;
            hero.CUnderAttack.Life = 1000000;
            scene.UIRoleInfo.AutoFightButton.SendMessage("OnClick");
            TowerAward award = null;
            Assert.True(Harness.Pump(() => (award = UnityEngine.Object.FindObjectOfType<TowerAward>()) != null, 90f));
            Assert.Equal(6, scene.m_iDeathMonster);
            Assert.StartsWith("Exp[FF0000]+100[-]", award.Player1Name.GetComponent<UILabel>().text);
            // A new role's 100 experience: level 1's 50 (the Exp table) makes it level 2 with 50 left.
            Assert.True(Harness.Pump(() => Client.ClientRole.level == 2 && Client.ClientRole.exp == 50));
        });
    }
}
