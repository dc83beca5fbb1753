using System;
using System.Collections.Generic;
using net_protocol;
using Xunit;
using static SceneJobTests;
using static SocialSteps;

public class SocialJobTests
{
    static Client C { get { return Singleton<Client>.Instance; } }

    [Fact]
    public void J55_TheGangScreenListsAnotherPlayersGangToApplyToAndCreatesOneByName()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            other.Send(NetOpcodes_C2SEnum.C2S_GANG_CREATE, new PBString { str_value = "Other" + other.RoleId + "$@concat@$ x" });
            long gang = other.Wait<PBGang>(NetOpcodes_S2CEnum.S2C_GANG_GET).gang_id;
            SceneJobTests.InTown(delegate
            {
                SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Gang");
                Until(() => PlayerStart.Commands.Find("GangEnter/BtnJoin") != null);
                SceneJobTests.Tap("GangEnter/BtnJoin");
                GangInfoController row = null;
                Until(() => System.Array.Exists(PlayerStart.Commands.Find("GangList").GetComponentsInChildren<GangInfoController>(), r => (row = r).gangID == gang));
                row.gameObject.SendMessage("OnClick");
                SceneJobTests.Tap("GangList/Join");
                Until(() => Client.gangManager.HaveApplyThisGang(gang));
                Assert.Equal("Applied", row.labelApplied.text);

                // An empty name is refused on the screen; a name creates the gang and opens its home.
                SceneJobTests.Tap("GangEnter/BtnCreate");
                SceneJobTests.Tap("CreateGang/OK");
                Told("Enter a gang name.");
                Assert.True(PlayerStart.Commands.Type("CreateGang/Name", "Wolves" + other.RoleId));
                SceneJobTests.Tap("CreateGang/OK");
                Until(() => Text("GangMain/lblName") == "Wolves" + other.RoleId);
                Assert.Equal(9, Client.gangManager.Me.gang_position);
            });
        }
    }

    [Fact]
    public void J56_TheGangHomeChangesTheNoticeAndTheLeaderDisbandsFromTheMoreMenu()
    {
        SceneJobTests.InTown(delegate
        {
            GangInTown();
            // The leader's notice, typed into its field and confirmed.
            Assert.True(PlayerStart.Commands.Type("GangMain/Notice", "we meet at dusk"));
            SceneJobTests.Tap("GameHallUI/Camera/MessageBox(Clone)/OK");
            Until(() => Client.gangManager.CurGang.intro == "we meet at dusk");
            Disband();
        });
    }

    [Fact]
    public void J57_TheLeaderApprovesAnApplicantOnTheManageScreenAndKicksHim()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            SceneJobTests.InTown(delegate
            {
                GangInTown();
                other.Send(NetOpcodes_C2SEnum.C2S_GANG_APPLY, new PBLong { long_value = Client.gangManager.CurGang.gang_id });
                // The applicants' button shows on the home screen the next time it lists its members.
                other.Wait<PBLong>(NetOpcodes_S2CEnum.S2C_GANG_APPLY);
                Assert.True(CClientSendMessage.SendGangApplyList());
                Until(() => PlayerStart.Commands.Find("GangMain/Applicants") != null);
                SceneJobTests.Tap("GangMain/Applicants");
                Until(() => PlayerStart.Commands.Find("ApplyList/Rows/ApplyListRow(Clone)/BtnOk") != null);
                Assert.Equal(other.Name, Text("ApplyListRow(Clone)/lblname"));
                SceneJobTests.Tap("ApplyListRow(Clone)/BtnOk");
                Until(() => Client.gangManager.CurGangMembers.member.Count == 2);
                SceneJobTests.Tap("Manage/GroupTab");
                Until(() => PlayerStart.Commands.Find("GroupListRow(Clone)") != null);
                SceneJobTests.Tap("GroupListRow(Clone)");
                SceneJobTests.Tap("Group/Kick");
                Until(() => Client.gangManager.CurGangMembers.member.Count == 1);
            });
        }
    }

    [Fact]
    public void J58_DonatedGoldFillsTheGangFundsThatPayItsLevelMoreThanOwnedIsRefusedAndTheNextGangListsItsOwn()
    {
        SceneJobTests.InTown(delegate
        {
            GangInTown();
            int gold = Client.ClientRole.money;
            SceneJobTests.Tap("GangMain/Contribute");
            // The field counts ten thousands of gold: 50 is more than the purse.
            Assert.True(PlayerStart.Commands.Type("GangContribute/lblMoney", "50"));
            SceneJobTests.Tap("GangContribute/BtnMoneyCon");
            Told("Not enough gold.");
            Assert.True(PlayerStart.Commands.Type("GangContribute/lblMoney", "5"));
            SceneJobTests.Tap("GangContribute/BtnMoneyCon");
            Until(() => Client.ClientRole.money == gold - 50000 && Client.gangManager.Me.gang_contribution == 50000);
            Until(() => Text("Donation0/name") == Client.ClientRole.name + " donated 50000");
            SceneJobTests.Tap("GangContribute/Back");
            // Union row 1: level 2 costs 1000 of the funds and takes 40 members.
            Until(() => Text("GangMain/lblContibutionNow") == "50000");
            SceneJobTests.Tap("GangMain/LevelUp");
            Until(() => Text("GangMain/lblLevel") == "2");
            Assert.Equal("49000", Text("GangMain/lblContibutionNow"));
            Assert.Equal("40", Text("GangMain/lblPeopleMax"));
            // Disbanded, a gang created after it lists its own donations.
            Disband();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Gang");
            GangInTown();
            SceneJobTests.Tap("GangMain/Contribute");
            Assert.True(PlayerStart.Commands.Type("GangContribute/lblMoney", "1"));
            SceneJobTests.Tap("GangContribute/BtnMoneyCon");
            Until(() => Text("Donation0/name") == Client.ClientRole.name + " donated 10000");
        });
    }

    [Fact]
    public void J59_APrayerPaysWhatThePrayScreenSaysOnceADay()
    {
        SceneJobTests.InTown(delegate
        {
            GangInTown();
            SceneJobTests.Tap("GangMain/Pray");
            SceneJobTests.Tap("GangPray/BtnPray");
            Until(() => Text("GangPray/Prayer0/lbl").EndsWith(Client.ClientRole.name + " prayed"));
            Until(() => Client.gangManager.Me.gang_contribution == 40 && Client.gangManager.CurGang.gang_exp == 10);
            SceneJobTests.Tap("GangPray/BtnPray");
            Told("You have prayed today.");
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendGangPray()));
        });
    }

    /// <summary>Donates the gold (in ten thousands) on the contribute screen and raises the gang to the level from the home screen.</summary>
    static void FundGang(int tenThousands, int level)
    {
        SceneJobTests.Tap("GangMain/Contribute");
        Assert.True(PlayerStart.Commands.Type("GangContribute/lblMoney", tenThousands.ToString()));
        SceneJobTests.Tap("GangContribute/BtnMoneyCon");
        Until(() => Client.gangManager.Me.gang_contribution == tenThousands * 10000);
        SceneJobTests.Tap("GangContribute/Back");
        while (Client.gangManager.CurGang.gang_level < level)
        {
            int next = Client.gangManager.CurGang.gang_level + 1;
            Until(() => PlayerStart.Commands.Find("GangMain/LevelUp") != null);
            SceneJobTests.Tap("GangMain/LevelUp");
            Until(() => Client.gangManager.CurGang.gang_level == next);
        }
    }

    [Fact]
    public void J60_AtGangLevel3TheHallIsBuiltFromTheGangsFunds()
    {
        SceneJobTests.InTown(delegate
        {
            GangInTown();
            FundGang(1, 3);
            // 10000 less levels 2 and 3 (1000 and 3000).
            Assert.Equal(6000, Client.gangManager.CurGang.gang_exp);
            Until(() => PlayerStart.Commands.Find("GangMain/Buildings") != null);
            SceneJobTests.Tap("GangMain/Buildings");
            Until(() => PlayerStart.Commands.Find("Building1/Result/Upgrade") != null && Client.gangManager.HaveInitCurBuildingList);
            Assert.Equal("2000", Text("Building1/Result/requestMoney"));
            SceneJobTests.Tap("Building1/Result/Upgrade");
            Until(() => Client.gangManager.GetBuildingByCategory(1) != null && Client.gangManager.GetBuildingByCategory(1).building_level == 1);
            Until(() => Client.gangManager.CurGang.gang_exp == 4000);
            // The smithy (built the same way) teaches its skill for the role's contribution (Cost row 1: 100).
            SceneJobTests.Tap("Building2/Building");
            SceneJobTests.Tap("Building2/Result/Upgrade");
            Until(() => Client.gangManager.GetBuildingByCategory(2) != null);
            SceneJobTests.Tap("Building2/Skill0");
            SceneJobTests.Tap("Building2/Result/Upgrade");
            Until(() => Client.gangManager.BuildingList.skills.Exists(k => k.skill_id == 5101 && k.level == 1));
            Until(() => Client.gangManager.Me.gang_contribution == 10000 - 100);
            // Its next level needs the role level the screen shows (UnLock 1 + Level_V 1): the refusal says so.
            Assert.Equal("2", Text("Building2/Result/requestLevel"));
            SceneJobTests.Tap("Building2/Result/Upgrade");
            Until(() => Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(GameServer.GameService.ERR_LEVEL));
        });
    }

    [Fact]
    public void J61_TheGangShopSellsItsTablesGoodsForContribution()
    {
        SceneJobTests.InTown(delegate
        {
            GangInTown();
            FundGang(1, 2);
            Until(() => PlayerStart.Commands.Find("GangMain/Shop") != null);
            SceneJobTests.Tap("GangMain/Shop");
            GangShopItemCell ruby = null;
            Until(() => (ruby = System.Array.Find(PlayerStart.Commands.Find("GangShop").GetComponentsInChildren<GangShopItemCell>(), c => c.m_Name.text == "Ruby")) != null);
            ruby.gameObject.SendMessage("OnClick");
            SceneJobTests.Tap("GangShopItem(Clone)/MessageBox(Clone)/OK");
            // Shop_HG row 3: a ruby for 500 contribution.
            Until(() => GrowthSteps.Item(30001) != null && Client.gangManager.Me.gang_contribution == 10000 - 500);
            Until(() => ruby.m_SoldOut.activeSelf);
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendGangShopChange(3)));
            // The refresh, for the diamonds its box quotes, puts the ruby on sale again.
            int coin = Client.BlueDiamond;
            SceneJobTests.Tap("GangShop/Refresh");
            GrowthSteps.Confirm(string.Format(CDataMgr.GetText(EClientText.E_CT_3052), CPlayerConfig.GemBusinessRefreshNum));
            Until(() => Client.GangShopList.TrueForAll(g => g.chargeTime == 0) && Client.BlueDiamond == coin - CPlayerConfig.GemBusinessRefreshNum);
        });
    }

    /// <summary>The territory war's screen from the HUD's activity list.</summary>
    internal static GangCityUI EnterTerritories()
    {
        EnterActivity(ENUM_ACTIVITY.ENUM_ACTIVITY_JTZ);
        return SceneJobTests.Loaded<GangCityUI>();
    }

    /// <summary>Runs body with the server's clock at the time of day (the territory war follows it).</summary>
    internal static void At(double hours, Action body)
    {
        Func<DateTime> clock = GameServer.GameService.Clock;
        GameServer.GameService.Clock = () => DateTime.Today.AddHours(hours);
        try
        {
            body();
        }
        finally
        {
            GameServer.GameService.Clock = clock;
        }
    }

    /// <summary>At noon the gang (funded on the gang screen) bids North Fort's start price from the territory screen.</summary>
    internal static void BidOnNorthFort()
    {
        GangInTown();
        FundGang(1, 2);
        At(12, delegate
        {
            EnterTerritories();
            // North Fort bids until 20:00, from its GangTower price.
            SceneJobTests.Tap("GangCityUI/GangCity_1");
            Until(() => PlayerStart.Commands.Find("Auction/inputNumber") != null);
            Assert.Equal("1000", Text("Auction/inputNumber"));
            SceneJobTests.Tap("Auction/Bid");
            SceneJobTests.Tap("Auction/MessageBox(Clone)/OK");
            Until(() => PlayerStart.Commands.Find("Auction/ParentTrans/AuctionRanking-1") != null);
            Assert.Equal("1000", Text("AuctionRanking-1/auction"));
            SceneJobTests.Tap("GangCityUI/Exit");
            SceneJobTests.Loaded<CityControl>();
        });
    }

    /// <summary>At noon the other's new gang, funded, bids more on North Fort than the hero's (1200).</summary>
    internal static void OutBidOnNorthFort(OtherPlayer other)
    {
        other.Send(NetOpcodes_C2SEnum.C2S_GANG_CREATE, new PBString { str_value = "G" + Guid.NewGuid().ToString("N").Substring(0, 8) + "$@concat@$ x" });
        long otherGang = other.Wait<PBGang>(NetOpcodes_S2CEnum.S2C_GANG_GET).gang_id;
        other.Send(NetOpcodes_C2SEnum.C2S_GANG_DONATE, new PBGangDonate { amount = 50000, type = 1 });
        At(12, delegate
        {
            other.Send(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID, new PBGangBattleTerritoryBid { territory_id = 1, bidding_price = 1200, gang_id = otherGang });
            other.Wait<PBGangBattleTerritoryBid>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_BID);
        });
    }

    [Fact]
    public void J62_TheGangAheadAtItsBattlesTimeUpHoldsTheTerritoryThoughItBidLessAndOnlyItTakesTheAward()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            SceneJobTests.InTown(delegate
            {
                BidOnNorthFort();
                Assert.Equal(9000 - 1000, Client.gangManager.CurGang.gang_exp);
                OutBidOnNorthFort(other);
                // A bid below the next price (the second bid, 1000, times 1.1) is raised to it before it is asked; the bidding's countdown runs to its close at 20:00.
                At(12, delegate
                {
                    EnterTerritories();
                    SceneJobTests.Tap("GangCityUI/GangCity_1");
                    Until(() => PlayerStart.Commands.Find("Auction/inputNumber") != null);
                    Until(() => Text("Auction/auctionTime") != "");
                    Assert.Matches(@"^(08:00:00|07:59:\d\d)$", Text("Auction/auctionTime"));
                    Assert.True(PlayerStart.Commands.Type("Auction/inputNumber", "900"));
                    SceneJobTests.Tap("Auction/Bid");
                    Assert.Equal("1100", Text("Auction/inputNumber"));
                    Until(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<UIMessageBoxController>(), b => b.m_LabelMessage.text == "Raise the bid to 1100?"));
                    SceneJobTests.Tap("Auction/MessageBox(Clone)/Cancel");
                    // At 20:00 the bids close: told so, the open screen counts down the ready time (5 minutes) instead.
                    GameServer.GameService.Clock = () => DateTime.Today.AddHours(20.02);
                    Until(() => Text("Auction/Lbl_fightTime") == "Battle in" && Text("Auction/fightTime") != "");
                    Assert.Matches(@"^00:03:[34]\d$", Text("Auction/fightTime"));
                    SceneJobTests.Tap("GangCityUI/Exit");
                    SceneJobTests.Loaded<CityControl>();
                });
                // For ReadyTime (5 minutes) after the bids close the territory is ready for its battle: a member backs a bidder there.
                At(20.05, delegate
                {
                    EnterTerritories();
                    SceneJobTests.Tap("GangCityUI/GangCity_1");
                    Until(() => Text("Auction/SupportLbl") == "Choose a gang to support.");
                    SceneJobTests.Tap("Auction/Gang1");
                    Assert.Equal("0", Text("GangSupport(Clone)/support"));
                    SceneJobTests.Tap("GangSupport(Clone)/Support");
                    Until(() => Text("Auction/SupportLbl") == "Supported: " + Client.gangManager.CurGang.gang_name + " ");
                    SceneJobTests.Tap("GangCityUI/Exit");
                    SceneJobTests.Loaded<CityControl>();
                });
                // The hero alone on the field when the battle's time is up: its side is ahead, and wins.
                At(20.1, delegate
                {
                    EnterTerritories();
                    SceneJobTests.Tap("GangCityUI/GangCity_1");
                    SceneJobTests.Tap("Auction/IntoFightBtn");
                    GangBattleControl battle = SceneJobTests.Loaded<GangBattleControl>();
                    Until(() => battle.LocalPlayer != null);
                    GameServer.GameService.Clock = () => DateTime.Today.AddHours(20.7);
                    Until(() => battle.BattleSummary.gameObject.activeSelf);
                    Assert.True(battle.BattleSummary.win.activeSelf);
                    SceneJobTests.Tap("MainUIPanel/Exit");
                    SceneJobTests.Loaded<CityControl>();
                });
                // River Keep's battle is over and no gang holds it: its award is refused.
                Assert.Equal(GameServer.GameService.ERR_NO_TERRITORY, ErrorOf(() => Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD, new PBInt { int_value = 2 })));
                At(21, delegate
                {
                    EnterTerritories();
                    int gold = Client.ClientRole.money;
                    SceneJobTests.Tap("GangCityUI/GangCity_1");
                    Until(() => PlayerStart.Commands.Find("Occupy/gangname") != null);
                    Assert.Equal(Client.gangManager.CurGang.gang_name, Text("Occupy/gangname"));
                    Assert.Equal("Gold +5000 a day", Text("Occupy/Profit"));
                    SceneJobTests.Tap("Occupy/Award");
                    // GangTower row 1's Award, once.
                    Until(() => Client.ClientRole.money == gold + 5000);
                    Until(() => Text("GangCityUI/Tips/Text") == "The award was taken.");
                    Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD, new PBInt { int_value = 1 })));
                });
            });
        }
    }

    /// <summary>The chat screen from the HUD's chat button.</summary>
    static UnityEngine.GameObject OpenChat()
    {
        SceneJobTests.Tap("MainUIPanel/BottomVertical/Chat");
        UnityEngine.GameObject chat = null;
        Until(() => (chat = PlayerStart.Commands.Find("GameHallUI/Camera/ChatRoomUI")) != null);
        return chat;
    }

    [Fact]
    public void J64_AChatLinesNameAddsAFriendWhoseDetailsTheFriendsListShows()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            SceneJobTests.InTown(delegate
            {
                UnityEngine.GameObject chat = OpenChat();
                other.Send(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, new C2SWorldChatMessage { message = "anyone for the tower?" });
                ChatCellController line = null;
                Until(() => (line = System.Array.Find(chat.GetComponentsInChildren<ChatCellController>(), c => c.labelrole.text == other.Name)) != null);
                // The line's name opens the player menu: add, confirmed.
                line.gameObject.SendMessage("OnClick");
                Assert.Equal("Add friend", Text("SmallMenu(Clone)/AddOrDel/Label"));
                SceneJobTests.Tap("SmallMenu(Clone)/AddOrDel");
                SceneJobTests.Tap("SmallMenu(Clone)/MessageBox(Clone)/OK");
                Until(() => Client.FriendList.Friends.friends.Exists(f => f.roleId == other.RoleId));

                SceneJobTests.Tap("MainUIPanel/BottomVertical/Friends");
                FriendInfoController row = null;
                Until(() => (row = PlayerStart.Commands.Find("FriendUI").GetComponentInChildren<FriendInfoController>()) != null);
                Assert.Equal(other.Name, row.labelName.text);
                row.gameObject.SendMessage("OnClick");
                SceneJobTests.Tap("FriendUI/Menu/SmallMenu/Detail");
                Until(() => PlayerStart.Commands.Find("Playerdetial") != null);
                Until(() => Text("Playerdetial/RoleName") == other.Name);
                Assert.Equal(GameServer.GameService.ERR_NO_SUCH_PLAYER, ErrorOf(() => CClientSendMessage.SendAddFriend("nobody by this name")));
            });
        }
    }

    [Fact]
    public void J65_TheChatSendsOnTheWorldChannelAndItsTickerShowsTheServersNotice()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            SceneJobTests.InTown(delegate
            {
                UnityEngine.GameObject chat = OpenChat();
                Assert.True(PlayerStart.Commands.Type("ChatRoomUI/Input", "hello world"));
                SceneJobTests.Tap("ChatRoomUI/Send");
                Until(() => System.Array.Exists(chat.GetComponentsInChildren<ChatCellController>(), c => c.labelinformation.text == "hello world" && c.labelrole.text == Client.ClientRole.name));
                Assert.Equal("", Text("ChatRoomUI/Input/Label"));
                // A gang founded anywhere: the server's system line runs in the ticker.
                other.Send(NetOpcodes_C2SEnum.C2S_GANG_CREATE, new PBString { str_value = "Owls" + other.RoleId + "$@concat@$ x" });
                Until(() => Text("GMTicker/Message") == other.Name + " founded the gang Owls" + other.RoleId + "!");
                // A player's line: its name's menu opens a private chat with him.
                other.Send(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, new C2SWorldChatMessage { message = "who wants to duel?" });
                ChatCellController line = null;
                Until(() => (line = System.Array.Find(chat.GetComponentsInChildren<ChatCellController>(), c => c.labelrole.text == other.Name)) != null);
                line.gameObject.SendMessage("OnClick");
                SceneJobTests.Tap("SmallMenu(Clone)/Chat");
                Until(() => Text("ChatRoomUI/PrivateTarget") == other.Name);
                Assert.True(PlayerStart.Commands.Type("ChatRoomUI/Input", "me"));
                SceneJobTests.Tap("ChatRoomUI/Send");
                S2CChatMessage told = null;
                Until(() => (told = other.Wait<S2CChatMessage>(NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE)).message == "me");
                Assert.Equal(S2CChatMessage.ChatMessageType.PRIVATE, told.message_type);
            });
        }
    }

    /// <summary>The reward screen from the HUD's award button, on the page of the tab.</summary>
    static UnityEngine.GameObject OpenAwards(string tab)
    {
        SceneJobTests.Tap("MainUIPanel/TopRight/Award");
        UnityEngine.GameObject award = null;
        Until(() => (award = PlayerStart.Commands.Find("GameHallUI/Camera/AwardUI")) != null);
        SceneJobTests.Tap("AwardUI/" + tab);
        return award;
    }

    [Fact]
    public void J66_APresentChosenForAFriendOnThePresentPageIsPaidFromItsTableAndReachesTheFriend()
    {
        using (OtherPlayer other = new OtherPlayer())
        {
            SceneJobTests.InTown(delegate
            {
                Assert.True(CClientSendMessage.SendAddFriend(other.RoleId));
                Until(() => Client.FriendList.Friends.friends.Exists(f => f.roleId == other.RoleId));
                int diamonds = Client.ClientRole.coin;
                OpenAwards("PresentBtn");
                FriendItemController friend = null;
                Until(() => (friend = PlayerStart.Commands.Find("PresentPage/Friends").GetComponentInChildren<FriendItemController>()) != null);
                friend.gameObject.SendMessage("OnClick");
                PresentItemController stone = System.Array.Find(PlayerStart.Commands.Find("PresentPage/Presents").GetComponentsInChildren<PresentItemController>(), c => c.GetPresentID() == 50501);
                stone.gameObject.SendMessage("OnClick");
                SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_SendPresent);
                // Shop_HG row 50501: 30 diamonds; the stone reaches the friend.
                Until(() => Client.ClientRole.coin == diamonds - 30);
                Assert.Equal(50501, other.Wait<PBItem>(NetOpcodes_S2CEnum.S2C_ITEM_CREATED).data.item_index);
                Told("Present sent!");
                // Into the friend's full bag the present is refused, unpaid, with the text of a bag not the giver's.
                GameServer.Role mate = Harness.Server.StoredRole(other.RoleId);
                mate.BagSizes[0] = mate.BagItems.FindAll(i => i.slot >> 12 == 0).Count;
                stone.gameObject.SendMessage("OnClick");
                SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_SendPresent);
                Told("The bag is full.");
                Assert.Equal(diamonds - 30, Harness.Stored.Attr.coin);
            });
        }
    }

    /// <summary>The smith's dialog box opens the equipment shop: the Shop rows of type 1.</summary>
    static ShopItemCell[] SmithsShop()
    {
        Npc smith = null;
        Until(() => (smith = System.Array.Find(UnityEngine.Object.FindObjectsOfType<Npc>(), n => n.ID == 2)) != null);
        smith.gameObject.SendMessage("OnClick");
        Until(() => PlayerStart.Commands.Find("NpcDlg/NpcDialog(Clone)/Box0") != null);
        Assert.Equal("Equipment shop", Text("NpcDlg/NpcDialog(Clone)/Box0/Label"));
        SceneJobTests.Tap("NpcDlg/NpcDialog(Clone)/Box0");
        ShopItemCell[] cells = null;
        Until(() => (cells = PlayerStart.Commands.Find("ShopUI").GetComponentsInChildren<ShopItemCell>()).Length == 3);
        return cells;
    }

    [Fact]
    public void J67_TheSmithsShopSellsFromItsTableThroughTheItemToolTip()
    {
        SceneJobTests.InTown(delegate
        {
            ShopItemCell[] cells = SmithsShop();
            ShopItemCell sword = System.Array.Find(cells, c => c.m_Name.text == "Steel Sword");
            int diamonds = Client.ClientRole.coin;
            sword.gameObject.SendMessage("OnClick");
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_EQUIPBUY);
            Until(() => GrowthSteps.Item(GameServer.GameService.ITEM_CRAFTED_SWORD) != null && Client.ClientRole.coin == diamonds - 10);
            // A bag with no free slot refuses the next purchase before it is paid: its text shows, the stored purse stays.
            CContainer bag = Client.Inventory.GetContainerEx((int)EBagSection.E_BS_INVENTORY);
            for (int free = bag.GetFreeCount(); free > 0; free--)
            {
                Assert.True(CClientSendMessage.SendShopBuyItem(10003, 1));
                Until(() => bag.GetFreeCount() == free - 1);
            }
            diamonds = Harness.Stored.Attr.coin;
            sword.gameObject.SendMessage("OnClick");
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_EQUIPBUY);
            Until(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(GameServer.GameService.ERR_BAG_FULL));
            Assert.Equal(diamonds, Harness.Stored.Attr.coin);
        });
        Enter();
        // Dearer than the purse, or not an item at all: refused, nothing taken.
        int purse = Client.ClientRole.coin;
        Assert.Equal(GameServer.GameService.ERR_NOT_ENOUGH_DIAMOND, ErrorOf(() => CClientSendMessage.SendShopBuyItem(GameServer.GameService.ITEM_CRAFTED_SWORD, 1000)));
        Assert.Equal(GameServer.GameService.ERR_NOT_IN_SHOP, ErrorOf(() => CClientSendMessage.SendShopBuyItem(1, 1)));
        Assert.Equal(purse, Client.ClientRole.coin);
    }

    [Fact]
    public void J68_TheLimitedMarketsButtonOpensItsGoodsWhoseToolTipBuysThem()
    {
        SceneJobTests.InTown(delegate
        {
            // The server opened the limited-time market (MarketBtnController's second button).
            Until(() => PlayerStart.Commands.Find("Markets/Limited") != null);
            Assert.Null(PlayerStart.Commands.Find("Markets/Lottery"));
            // The one shop screen is shown again: its pages are built again and the smith's goods do not stay on it.
            SmithsShop();
            SceneJobTests.Tap("ShopUI/Close");
            SceneJobTests.Tap("Markets/Limited");
            ShopItemCell power = null;
            ShopItemCell[] shown = null;
            Until(() => (power = System.Array.Find(shown = PlayerStart.Commands.Find("ShopUI").GetComponentsInChildren<ShopItemCell>(), c => c.m_Name.text == "God Power")) != null);
            Assert.DoesNotContain(shown, c => c.m_Name.text == "Steel Sword");
            int diamonds = Client.ClientRole.coin;
            power.gameObject.SendMessage("OnClick");
            Assert.Equal("Buy", Text("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_LimitMarket + "/Label"));
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_LimitMarket);
            // Shop row 60001 (type 5): the god power for the 10 diamonds its cell shows, into the god power bag.
            Assert.Equal("10", power.m_Price.text);
            Until(() => GrowthSteps.Item(60001) != null && Client.ClientRole.coin == diamonds - 10);
            Assert.Equal((int)EBagSection.E_BS_ANGEL_BAG, InventoryFormula.GetBag(GrowthSteps.Item(60001).GetSlot()));
            Assert.Equal(1, GrowthSteps.Item(60001).GodGold_Mutable.Level);
        });
    }

    [Fact]
    public void J69_TheBarsStaminaButtonBuysStaminaAtTheDialogsPrice()
    {
        SceneJobTests.InTown(delegate
        {
            int diamonds = Client.ClientRole.coin, stamina = Client.ClientRole.stamina;
            SceneJobTests.Tap("RoleInfo/BuyStamina");
            // The dialog names the first tier's price; OK buys.
            Assert.Contains(ClientValueConfig.BuyStamina_1to4.ToString(), Text("RoleInfo/MessageBox(Clone)/Message"));
            SceneJobTests.Tap("RoleInfo/MessageBox(Clone)/OK");
            Until(() => Client.ClientRole.stamina == stamina + GameServer.GameService.STAMINA_AMOUNT);
            Until(() => Client.ClientRole.coin == diamonds - ClientValueConfig.BuyStamina_1to4);
            Assert.Equal("50/200", Text("RoleInfo/Stamina"));
        });
    }

    [Fact]
    public void J70_AlchemyGivesTheTablesGoldForTheScreensDiamondsAsOftenAsTheVipLevelAllows()
    {
        SceneJobTests.InTown(delegate
        {
            int gold = Client.ClientRole.money, diamonds = Client.ClientRole.coin;
            SceneJobTests.Tap("RoleInfo/AddGold");
            // A level-1 role: Alchemy row 1's gold for 5 diamonds, the first of VIP 0's 3 a day.
            Assert.Equal("10000", Text("AlchemyUI/Gold/Label"));
            Assert.Equal("5", Text("AlchemyUI/Diamond/Label"));
            SceneJobTests.Tap("AlchemyUI/OK");
            Until(() => Client.ClientRole.money == gold + 10000 && Client.ClientRole.coin == diamonds - 5);
            // The next price shows once the day's count has come too.
            Until(() => Text("AlchemyUI/Diamond/Label") == "10");
            TextTip tip = null;
            Until(() => (tip = PlayerStart.Commands.Find("AlchemyUI").GetComponentInChildren<TextTip>()) != null);
            Assert.Equal("Alchemy: gold +10000", tip.GetComponent<UILabel>().text);
            Assert.Equal(3, C.MaxAlchemyCountOfDay);
            SceneJobTests.Tap("AlchemyUI/OK");
            SceneJobTests.Tap("AlchemyUI/OK");
            Until(() => Client.QueryDayCountByType(DayCountEnum.DC_ALCHEMY) == 3);
            // The fourth of the day is past VIP 0's limit: the screen says so and sends nothing.
            SceneJobTests.Tap("AlchemyUI/OK");
            Assert.NotNull(PlayerStart.Commands.Find("AlchemyUI/MessageBox(Clone)"));
            Harness.Pump(() => false, 0.3f);
            Assert.Equal(gold + 30000, Client.ClientRole.money);
        });
    }

    /// <summary>The town's VIP screen as the start builds it: opened by the panel's VIP button, its pages built.</summary>
    static UnityEngine.GameObject OpenVipScreen()
    {
        UnityEngine.Transform camera = UnityEngine.GameObject.Find("GameHallUI").transform.Find("Camera");
        SceneJobTests.Tap("MainUIPanel/TopRight/Vip");
        UnityEngine.GameObject vip = camera.Find("VipUI").gameObject;
        Assert.True(vip.activeSelf);
        // One page a VIP level above 0 (the table has levels 0 to 3).
        Until(() => vip.GetComponent<VipUI>().m_UIPageController.pages.Length == 3);
        return vip;
    }

    [Fact]
    public void J71_TheTownsRechargeButtonOpensTheRechargePageAndNothingIsCredited()
    {
        SceneJobTests.InScenes(delegate
        {
            Harness.EnterWorld();
            SceneJobTests.Loaded<CityControl>();
            // As the server list screen does when the server is chosen.
            UnityEngine.PlayerPrefs.SetInt("lastServerID", 1);
            int coin = Client.ClientRole.coin;
            UnityEngine.GameObject vip = OpenVipScreen();
            // The shipped platform (0) pays on the recharge page in a web view, not through an SDK.
            Assert.Equal(0, GameDefine.PingTaiType);
            vip.transform.Find("Cash").gameObject.SendMessage("OnClick");
            string url = WebPage(vip);
            Assert.Equal(GameDefine.m_CashURL, url);
            Assert.StartsWith("http://127.0.0.1:", url);
            Harness.Pump(() => false, 0.3f);
            Assert.Equal(0, Client.VipMgr.CurCost);
            Assert.Equal(coin, Client.ClientRole.coin);
        });
    }

    /// <summary>Listens beside the game's pay download on the SDK's message object for the SDK's payment answers.</summary>
    class PaymentAnswer : UnityEngine.MonoBehaviour
    {
        public string Failed;
        public string Finished;
        void onPaymentFailed(string msg) { Failed = msg; }
        void onPayFinish(string msg) { Finished = msg; }
    }

    [Fact]
    public void J71_AnSdkPlatformsPurchaseFromThePayPageAnswersUnpaidAndNothingIsCredited()
    {
        int platform = GameDefine.PingTaiType;
        string pidUrl = GameDefine.m_PidURL;
        SceneJobTests.InScenes(delegate
        {
            PaymentAnswer answer = null;
            try
            {
                // This test's setting: the SDK platform 15 with its product list on the settings' update site.
                GameDefine.PingTaiType = 15;
                GameDefine.m_PidURL = GameDefine.BUNDLE_SERVER_URL + "pid.txt";
                CustomPayDownload.gConfig = null;
                Harness.EnterWorld();
                SceneJobTests.Loaded<CityControl>();
                // The town fetched the product list into the pay download on the SDK's message object.
                CustomPayDownload download = PlatformSdkMessageController.SharedInstance().GetComponent<CustomPayDownload>();
                Assert.NotNull(download);
                Until(() => CustomPayDownload.gConfig != null);
                Assert.Equal("diamond_60", CustomPayDownload.gConfig.GetString("product_0", string.Empty));
                answer = download.gameObject.AddComponent<PaymentAnswer>();
                UnityEngine.PlayerPrefs.SetInt("lastServerID", 1);
                int coin = Client.ClientRole.coin;
                string order = null;
                Client.OnChargeOrder h = delegate(string o) { order = o; };
                C.ChargeOrder += h;
                try
                {
                    UnityEngine.GameObject vip = OpenVipScreen();
                    vip.transform.Find("Cash").gameObject.SendMessage("OnClick");
                    // The server's order opens the pay page.
                    UnityEngine.GameObject pay = vip.transform.parent.Find("PayUI").gameObject;
                    Until(() => order != null && pay.activeSelf);
                    Assert.StartsWith(Client.ClientRole.role_id + "-", order);
                    // The product cell's tap.
                    pay.GetComponent<miPayUI>().OnBuyBtnClick(0);
                    Until(() => answer.Failed != null);
                }
                finally
                {
                    C.ChargeOrder -= h;
                }
                Harness.Pump(() => false, 0.3f);
                Assert.Null(answer.Finished);
                Assert.Equal(0, Client.VipMgr.CurCost);
                Assert.Equal(coin, Client.ClientRole.coin);
            }
            finally
            {
                if (answer != null) UnityEngine.Object.Destroy(answer);
                GameDefine.PingTaiType = platform;
                GameDefine.m_PidURL = pidUrl;
                CustomPayDownload.gConfig = null;
            }
        });
    }

    [Fact]
    public void J72_AVipRolesGiftPaysItsTableRowOnceAndAVip0RoleHasNone()
    {
        SceneJobTests.InTown(delegate
        {
            // VIP 0: each level's gift button is off and the server refuses a claim all the same.
            UnityEngine.GameObject vip = OpenVipScreen();
            Assert.Equal("Recharge 100 diamonds in total to reach VIP 1.", vip.transform.Find("Pages").GetChild(0).Find("Cost").GetComponent<UILabel>().text);
            Assert.False(PlayerStart.Commands.Click("VipUI/Pages/VipPage(Clone)/ObtainGift"));
            Assert.Equal(GameServer.GameService.ERR_VIP_TOO_LOW, ErrorOf(() => CClientSendMessage.SendAwardVipGain(1)));

            // Only a recharge raises the level, and the stand-in credits none: the test sets the stored level.
            Harness.Stored.VipLevel = 1;
            PBRoleSummary role = new PBRoleSummary { role_id = Client.ClientRole.role_id, role_name = Client.ClientRole.name };
            LogInAgain(role);
            SceneJobTests.Loaded<CityControl>();
            Until(() => Client.VipMgr.Vip.Level == 1);
            int gold = Client.ClientRole.money, diamonds = Client.ClientRole.coin;
            vip = OpenVipScreen();
            SceneJobTests.Tap("VipUI/Pages/VipPage(Clone)/ObtainGift");
            // VipAward row 1: 10000 gold and 20 diamonds.
            Until(() => Client.ClientRole.money == gold + 10000 && Client.ClientRole.coin == diamonds + 20);
            Until(() => Client.VipMgr.VipAwardStates == 1);
            Assert.Equal("Taken", vip.transform.Find("Pages").GetChild(0).Find("ObtainGift/Label").GetComponent<UILabel>().text);
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendAwardVipGain(1)));
        });
    }

    [Fact]
    public void J73_TheLoginPageGivesTodaysAwardOfTheRunOfLoginDaysOnce()
    {
        SceneJobTests.InTown(delegate
        {
            int gold = Client.ClientRole.money;
            OpenAwards("LoginTab");
            // A new role's first day: only its button is on; VIP 0 has no daily VIP reward.
            Assert.Equal(0, C.QueryDataCountByEnum(DataCountEnum.LOGIN_ONGOING_DAY_NUM));
            Assert.False(PlayerStart.Commands.Click("LoginPage/Day2/Obtain"));
            Assert.Null(PlayerStart.Commands.Find("LoginPage/VipDay"));
            SceneJobTests.Tap("LoginPage/Day1/Obtain");
            // LoginAward row 1: 5000 gold.
            Until(() => Client.ClientRole.money == gold + 5000);
            Until(() => Text("LoginPage/Day1/Obtain/Label") == "Taken");
            Assert.False(PlayerStart.Commands.Click("LoginPage/Day1/Obtain"));
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendAwardLoginGain(1)));
            Assert.Equal(GameServer.GameService.ERR_VIP_TOO_LOW, ErrorOf(() => CClientSendMessage.SendAwardFranchiseGain()));
            // A VIP's daily reward on the login page (the stored level set, as only a recharge raises it): franchise row 1,
            // 5000 gold, once a day.
            Harness.Stored.VipLevel = 1;
            LogInAgain(new PBRoleSummary { role_id = Client.ClientRole.role_id, role_name = Client.ClientRole.name });
            SceneJobTests.Loaded<CityControl>();
            Until(() => Client.VipMgr.Vip.Level == 1);
            gold = Client.ClientRole.money;
            OpenAwards("LoginTab");
            SceneJobTests.Tap("LoginPage/VipDay/Obtain");
            Until(() => Client.ClientRole.money == gold + 5000);
            Until(() => Text("LoginPage/VipDay/Obtain/Label") == "Taken");
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendAwardFranchiseGain()));
        });
    }

    [Fact]
    public void J74_TheRechargePageListsTheTablesRewardsAndPaysOneOnce()
    {
        SceneJobTests.InTown(delegate
        {
            UnityEngine.GameObject award = OpenAwards("GiftTab");
            GiftItemCell welcome = null;
            Until(() => (welcome = PlayerStart.Commands.Find("RechargePage/Items").GetComponentInChildren<GiftItemCell>()) != null);
            // compensate row 3 (the one a role with no recharge reaches): 5 small potions.
            Until(() => welcome.m_title1.text == "Welcome reward");
            Assert.Single(PlayerStart.Commands.Find("RechargePage/Items").GetComponentsInChildren<GiftItemCell>());
            welcome.m_ObtainBtn.gameObject.SendMessage("OnClick");
            Until(() => GrowthSteps.Item(20001) != null && GrowthSteps.Item(20001).m_nQuantity == 5);
            Until(() => PlayerStart.Commands.Find("RechargePage/Items").GetComponentInChildren<GiftItemCell>() == null);
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendChargeAwardGain(10030001, "1-3-20001", 5)));
            // An award id nobody listed, and a bank with nothing in it: refused.
            Assert.Equal(GameServer.GameService.ERR_ALREADY_TAKEN, ErrorOf(() => CClientSendMessage.SendChargeAwardGain(10040001, "1-6-0", 50)));
            Assert.Equal(GameServer.GameService.ERR_NOT_ENOUGH_DIAMOND, ErrorOf(() => CClientSendMessage.SendBankDraw(1)));
        });
    }

    [Fact]
    public void J75_ACodeTakenOnTheGiftPageWaitsThereAsAnAwardThatGoesToTheBagOnceAndIsNotTakenTwice()
    {
        SceneJobTests.InTown(delegate
        {
            OpenAwards("PresentTab");
            Until(() => PlayerStart.Commands.Find("GiftPage/Items/GiftCodeItem(Clone)/Code") != null);
            // A code the site did not give out is refused with the page's text.
            Assert.True(PlayerStart.Commands.Type("GiftCodeItem(Clone)/Code", "ZZZ-NOT-A-CODE"));
            SceneJobTests.Tap("GiftCodeItem(Clone)/Obtain");
            Told(CDataMgr.GetText(EClientText.E_CT_3080));
            string code = GameServer.GameService.GiftCodes[0];
            Assert.True(PlayerStart.Commands.Type("GiftCodeItem(Clone)/Code", code));
            SceneJobTests.Tap("GiftCodeItem(Clone)/Obtain");
            // The code's award waits on the page (compensate row 1) and goes to the bag once.
            GiftItemCell waiting = null;
            Until(() => (waiting = PlayerStart.Commands.Find("GiftPage/Items").GetComponentInChildren<GiftItemCell>()) != null);
            Until(() => waiting.m_title1.text == "Gift code");
            waiting.m_ObtainBtn.gameObject.SendMessage("OnClick");
            Until(() => GrowthSteps.Item(GameServer.GameService.CODE_ITEM) != null);
            Until(() => PlayerStart.Commands.Find("GiftPage/Items").GetComponentInChildren<GiftItemCell>() == null);
            // The same code again: the page refuses it with its text.
            Assert.True(PlayerStart.Commands.Type("GiftCodeItem(Clone)/Code", code));
            SceneJobTests.Tap("GiftCodeItem(Clone)/Obtain");
            Told(CDataMgr.GetText(EClientText.E_CT_3079));
        });
    }

    [Fact]
    public void J76_AFreeSpinStopsItsFourReelsByTheHandleAndPaysTheLastReelsCellWhichTheLogLists()
    {
        SceneJobTests.InTown(delegate
        {
            EnterActivity(ENUM_ACTIVITY.ENUM_ACTIVITY_HAPPYTRIGER);
            UnityEngine.GameObject slot = PlayerStart.Commands.Find("GameHallUI/Camera/HappyTigerUI");
            Assert.Equal(GameServer.GameService.SLOT_FREE_PLAYS, Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE));
            long won = -1;
            int type = -1;
            Client.OnSlotMachineNewAward h = (t, v, n) => { type = t; won = v; };
            C.SlotMachineNewAward += h;
            RoleAttr before = Client.ClientRole;
            try
            {
                SceneJobTests.Tap("HappyTigerUI/Start");
                for (int reel = 0; reel < 4; reel++)
                {
                    // The handle takes a tap once the reel rolls at full speed.
                    Assert.True(Harness.Pump(() => slot.GetComponent<TigerMachine>().Groups[reel].RollState == GroupMoving.State.Loop && PlayerStart.Commands.Click("HappyTigerUI/Handle")), "reel " + reel + " " + slot.GetComponent<TigerMachine>().Groups[reel].RollState);
                }
                Until(() => won > 0);
            }
            finally
            {
                C.SlotMachineNewAward -= h;
            }
            Assert.Equal(GameServer.GameService.SLOT_FREE_PLAYS - 1, Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE));
            // The last reel's cell (Lucky_item row): star stones, gold, diamonds or honour, credited.
            Func<RoleAttr, long> kind = r => type == 0 ? r.star_stone : type == 1 ? r.money : type == 2 ? r.coin : r.honor;
            Until(() => kind(Client.ClientRole) == kind(before) + won);
            SceneJobTests.Tap("HappyTigerUI/ShowLog");
            Until(() => PlayerStart.Commands.Find("HappyTigerUI/Log/Lines/AwardLogCell(Clone)") != null);
            Assert.Equal(won.ToString(), Text("AwardLogCell(Clone)/m_count"));
        });
    }

    /// <summary>Enters the activity of this id from the HUD's activity list.</summary>
    internal static void EnterActivity(ENUM_ACTIVITY id)
    {
        SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Activity");
        ActivityItemCell cell = null;
        Until(() => (cell = System.Array.Find(PlayerStart.Commands.Find("ActivityUI").GetComponentsInChildren<ActivityItemCell>(), c => c.AC != null && c.AC.ID == (int)id)) != null);
        cell.gameObject.SendMessage("OnClick");
        SceneJobTests.Tap("ActivityUI/Enter");
    }

    [Fact]
    public void J77_TheBoatsDiceSailsItToARoomWhoseAwardTheTablePaysForALife()
    {
        SceneJobTests.InTown(delegate
        {
            EnterActivity(ENUM_ACTIVITY.ENUM_ACTIVITY_YSWBZ);
            StoreHouseUI house = SceneJobTests.Loaded<StoreHouseUI>();
            Until(() => house.m_HpSprite[GameServer.Role.HuntLifeFull - 1].activeSelf);
            // The ten rides wait for the VIP level that allows them.
            Assert.Null(PlayerStart.Commands.Find("StoreHouse/Ten"));
            RoleAttr before = Client.ClientRole;
            int room = -1;
            Client.OnMoveBoat h = (pos, roll, award, hp, buff, buffAward, end) => room = pos;
            C.MoveBoat += h;
            try
            {
                SceneJobTests.Tap("StoreHouse/m_boult");
                Until(() => room > 0);
            }
            finally
            {
                C.MoveBoat -= h;
            }
            // The boat sails room by room to the rolled one; its award box waits for OK.
            Until(() => PlayerStart.Commands.Find("StoreHouse/StoreHouseBox(Clone)/OK") != null, 20);
            string[] row = System.Array.Find(System.IO.File.ReadAllLines(System.IO.Path.Combine(Harness.Assets, "Data", "treasure_arthur.txt")), l => l.StartsWith(room + "\t")).Split('\t');
            Assert.Equal(string.Format(row[6], row[11]), Text("StoreHouseBox(Clone)/boxContent"));
            if (row[10] == "2") Assert.Equal(before.money + int.Parse(row[11]), Client.ClientRole.money);
            if (row[10] == "6") Assert.Equal(before.coin + int.Parse(row[11]), Client.ClientRole.coin);
            if (row[10] == "3") Assert.NotNull(GrowthSteps.Item(int.Parse(row[11])));
            SceneJobTests.Tap("StoreHouseBox(Clone)/OK");
            Assert.False(house.m_HpSprite[GameServer.Role.HuntLifeFull - 1].activeSelf);
            Assert.True(house.m_HpSprite[GameServer.Role.HuntLifeFull - 2].activeSelf);
            // The lives are bought back for the diamonds the box quotes.
            int coin = Client.BlueDiamond;
            SceneJobTests.Tap("StoreHouse/BuyHp");
            GrowthSteps.Confirm(string.Format(CDataMgr.GetText(EClientText.E_CT_3055), CPlayerConfig.DiamondForBuyBoatHp));
            Until(() => house.m_HpSprite[GameServer.Role.HuntLifeFull - 1].activeSelf && Client.BlueDiamond == coin - CPlayerConfig.DiamondForBuyBoatHp);
            // The summed log: a line an award kind with its total (this ride's and an earlier one's of its kind).
            S2CAuthurMapAward ride = Harness.Stored.HuntLog[0];
            Harness.Stored.HuntLog.Add(new S2CAuthurMapAward { item_id = ride.item_id, item_count = 1 });
            SceneJobTests.Tap("StoreHouse/SumLog");
            Until(() => PlayerStart.Commands.Find("Lines/AwardLogCell(Clone)/m_count") != null);
            Assert.Single(house.m_LogUI.GetComponentsInChildren<AwardLogCell>());
            Assert.Equal((ride.item_count + 1).ToString(), Text("Lines/AwardLogCell(Clone)/m_count"));
        });
    }

    [Fact]
    public void J78_TheAchievementsScreenListsATypesAchievementsWithThoseTheRoleReachedDone()
    {
        SceneJobTests.InTown(delegate
        {
            // Achievements 1 and 2 ask for level 1 (done on enter), achievement 3 for level 99.
            Until(() => Client.AchiMgr.CompleteCount == 2);
            Assert.Equal(3, Client.AchiMgr.TotalCount);
            SceneJobTests.Tap("MainUIPanel/TopRight/Achievements");
            // Type 1 folds out its second-level types (1-1 and 1-2); type 2 holds the level-99 one.
            SceneJobTests.Tap("AchiUI/Type2");
            Until(() => PlayerStart.Commands.Find("AchiUI/Type2/Types/AchiType2(Clone)") != null);
            SceneJobTests.Tap("AchiUI/Type2/Types/AchiType2(Clone)");
            Until(() => PlayerStart.Commands.Find("AchiUI/List/Achi(Clone)") != null);
            Assert.Equal("Hero", Text("AchiUI/List/Achi(Clone)/achi_name"));
            Assert.Equal("Not yet", Text("AchiUI/List/Achi(Clone)/achi_finished"));
            SceneJobTests.Tap("AchiUI/Type1");
            Until(() => PlayerStart.Commands.Find("AchiUI/Type1/Types/AchiType2(Clone)") != null);
            SceneJobTests.Tap("AchiUI/Type1/Types/AchiType2(Clone)");
            Until(() => Text("AchiUI/List/Achi(Clone)/achi_name") == "First steps");
            Assert.Equal("Done", Text("AchiUI/List/Achi(Clone)/achi_finished"));
        });
        // Asking again lists the same ones; nothing is counted twice.
        Assert.True(CClientSendMessage.SendLoadAchi());
        Harness.Pump(() => false, 0.3f);
        Assert.Equal(2, Client.AchiMgr.CompleteCount);
        Assert.Equal(2, Client.AchiMgr.CurrentAchiPoint);
    }

    /// <summary>The address that the web view on the object was told to show.</summary>
    static string WebPage(UnityEngine.GameObject g)
    {
        WebViewObject view = g.GetComponent<WebViewObject>();
        Assert.NotNull(view);
        return (string)typeof(WebViewObject).GetField("m_Url", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
    }

    [Fact]
    public void J80_TheOptionsGmButtonOpensTheListedPageOfTheUpdateSiteWithTheRolesParametersBesideTheNamedForum()
    {
        SceneJobTests.InTown(delegate
        {
            SceneJobTests.Tap("MainUIPanel/TopRight/Options");
            // The texts name this platform's forum (Discuss_0): its button shows with that name.
            Assert.Equal("Forum", Text("Options/Main/GmInfo/Forum/Label"));
            SceneJobTests.Tap("Options/Main/GmInfo/GM");
            // The page that the start-up's url list names, on the update site.
            string url = WebPage(PlayerStart.Commands.Find("Options/Main/GmInfo"));
            Assert.StartsWith(GameDefine.BUNDLE_SERVER_URL, url);
            Assert.Contains("?playerId=" + CClientConfig.Instance.UserId + "&playerAccount=" + CClientConfig.Instance.UserName + "&gameRole=" + Client.ClientRole.name + "&", url);
        });
    }
}
