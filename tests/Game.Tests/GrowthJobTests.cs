/*
 * Plays the growth screens through taps on scene paths: hero, bag, strengthening, crafting, gems,
 * skills, runes, stars, companion, god powers, ghosts and souls. It then checks what the client
 * shows and holds against the table data and the stored server state. Each test runs inside
 * SceneJobTests.InTown, and every tap that needs a server reply is followed by an asserted
 * Harness.Pump whose condition must come true before values are read. Expected numbers come from
 * CDataMgr tables, ClientValueConfig or the constants on GameService (imported as S). Some setups
 * write Harness.Stored directly, and the helpers chain taps in the order the screens demand.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;
using Xunit;
using S = GameServer.GameService;

public class GrowthJobTests
{
    /// <summary>
    /// Packs bag and cell into the single slot number that CItem.m_nSlot holds, so asserts can say
    /// where an item sits.
    /// </summary>
    static int Slot(int bag, int i) { return InventoryFormula.MakeSlot(bag, i); }

    /// <summary>
    /// Follows the hero's attack from the fresh role's 40, to 50 with the sword worn, to 55 after a
    /// won stage lifts the role to level 2.
    /// </summary>
    [Fact]
    public void J35_TheHeroPageAndItsDetailsShowTheStoredRolesClassLevelAndBattleAttributes()
    {
        SceneJobTests.InTown(delegate
        {
            // The stored server record, read before any tap, is what the page's labels must
            // reproduce.
            PlayerBattleAttr battle = Harness.Stored.Battle;
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Role");
            // The page fills its labels after it opens, so the life label is polled rather than
            // read at once.
            Assert.True(Harness.Pump(() => SceneJobTests.Text("RolePage(Clone)/lifeLable") == battle.life.ToString()));
            // The occupation label's text id is E_CT_1006 offset by the role's occupation, so each
            // occupation reads its own row of the text table.
            Assert.Equal(CDataMgr.GetText(EClientText.E_CT_1006 + Client.ClientRole.occupation), SceneJobTests.Text("RolePage(Clone)/occupationLable"));
            // The level label is the E_CT_1005 pattern formatted with the level, 1 for a fresh
            // role.
            Assert.Equal(string.Format(CDataMgr.GetText(EClientText.E_CT_1005), 1), SceneJobTests.Text("RolePage(Clone)/levelLable"));
            // The companion's page follows the hero's.
            CFairy fairy = (CFairy)Client.FairyMgr.GetFairyOrdeyByBag()[0];
            Assert.Equal(fairy.Type, SceneJobTests.Text("SpritePage(Clone)/quality"));
            SceneJobTests.Tap("RolePage(Clone)/Details");
            Assert.Equal(battle.physics_attack.ToString(), SceneJobTests.Text("RoleDetail/physics_attack"));
            Assert.Equal(battle.physics_defence.ToString(), SceneJobTests.Text("RoleDetail/physics_defence"));
            // The Players row of level 1 (attack 40, life 500); the Bronze Sword worn adds its attack (Equip table: 10, 3 a
            // strengthen level); a won stage's level 2 has its own row (attack 45, life 550).
            Assert.Equal("40", SceneJobTests.Text("RoleDetail/physics_attack"));
            GrowthSteps.EquipSword();
            // Polls the client's battle mirror, not the label, because the open detail page still
            // shows the 40 read above.
            Assert.True(Harness.Pump(() => Client.RoleBattle.Battle.physics_attack == 50));
            SceneJobTests.WinForestRoad();
            // Level 2's row gives 45 and the worn sword still adds its 10, hence 55; both values
            // are polled together so a half-applied reply does not pass.
            Assert.True(Harness.Pump(() => Client.RoleBattle.Battle.physics_attack == 55 && Client.RoleBattle.Battle.level == 2));
            // Tapping the Role button again refreshes RoleDetail, so the labels can be read
            // directly after it.
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Role");
            Assert.Equal("55", SceneJobTests.Text("RoleDetail/physics_attack"));
            Assert.Equal("550", SceneJobTests.Text("RoleDetail/life"));
        });
    }

    /// <summary>
    /// Covers one round trip of the sword (equip, unequip, sale), then two bag-slot purchases whose
    /// quotes grow by 10 coins each.
    /// </summary>
    [Fact]
    public void J36_TheSwordsToolTipEquipsItTheHerosPageUnequipsItSellingPaysTheTablesPriceAndALockedCellSellsASlotForWhatItQuotes()
    {
        SceneJobTests.InTown(delegate
        {
            CItem sword = GrowthSteps.Item(S.ITEM_SWORD);
            int money = Client.ClientRole.money;
            int coin = Client.ClientRole.coin;
            // The main bag's capacity before buying; the first locked cell is slot number size,
            // and later asserts expect it to grow by one per purchase.
            int size = Client.Inventory.GetMainBag().GetCapability();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Bag");
            SceneJobTests.Tap("Bag/Pages/Page0/ItemCell00");
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_Equip);
            // Equipping moves the sword to cell 0 of bag 8. Unequipping moves it back to cell 0 of
            // bag 0, the cell that ItemCell00 taps next.
            Assert.True(Harness.Pump(() => sword.m_nSlot == Slot(8, 0)));
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Role");
            SceneJobTests.Tap("RolePage(Clone)/Equip0");
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_UnEquip);
            Assert.True(Harness.Pump(() => sword.m_nSlot == Slot(0, 0)));
            // Back in the bag's first cell, sold.
            SceneJobTests.Tap("Bag/Pages/Page0/ItemCell00");
            SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_Sale);
            // Selling pays exactly the item's GetPrice in money and leaves the first cell empty;
            // coin is left for the slot purchases below.
            Assert.True(Harness.Pump(() => Client.ClientRole.money == money + sword.GetPrice()));
            Assert.Null(Client.Inventory.GetMainBag().LookItem(0));
            // The first locked cell (slot 24, on the second page) quotes a slot, and the quote rises with each slot bought.
            for (int bought = 1; bought <= 2; bought++)
            {
                // The cell index within page 1 is slot minus one page's size. The first purchase
                // taps the cell of slot size, and since that slot is then open, the second taps
                // the cell after it.
                SceneJobTests.Tap("Bag/Pages/Page1/ItemCell" + (size - BagPageController.perPageSize + bought - 1).ToString("D2"));
                // The quote is E_CT_309 formatted with bought times 10: 10 coins for the first
                // slot and 20 for the second.
                GrowthSteps.Confirm(string.Format(CDataMgr.GetText(EClientText.E_CT_309), bought * 10));
                Assert.True(Harness.Pump(() => Client.Inventory.GetMainBag().GetCapability() == size + bought));
            }
            // Two purchases cost 10 + 20 = 30 coins in all, counted from the coin read before the
            // loop.
            Assert.Equal(coin - 30, Client.ClientRole.coin);
        });
    }

    /// <summary>
    /// Strengthening is refused at level 1 and costs the Cost table's price per level at level 5.
    /// After three levels the cooldown forbids it, and clearing that cooldown costs 9 diamonds
    /// once.
    /// </summary>
    [Fact]
    public void J37_And_J41_StrengtheningTakesTheTablesPriceUpToTheLevelAndAForbiddingCooldownIsClearedForItsQuote()
    {
        SceneJobTests.InTown(delegate
        {
            CItem sword = GrowthSteps.EquipSword();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Strengthen");
            // A level-1 role's gear is as strong as its level allows.
            SceneJobTests.Tap("StrEquipPage(Clone)/Result/Strengthen");
            // At role level 1 the strengthen is refused with E_CT_305 in the tips label.
            Assert.Equal(CDataMgr.GetText(EClientText.E_CT_305), SceneJobTests.Text("MainUIPanel/Tips/Text"));
            // SetLevel(5) gives the role room for the three strengthens below.
            GrowthSteps.SetLevel(5);
            int money = Client.ClientRole.money;
            for (int level = 1; level <= 3; level++)
            {
                SceneJobTests.Tap("StrEquipPage(Clone)/Result/Strengthen");
                Assert.True(Harness.Pump(() => sword.Mutable.StrLevel == level));
                // Each level's price is the Cost table's MoneyField(3) for the new level's row.
                // Subtracting inside the loop checks each step on its own, so a wrong price fails
                // at the level where it happens.
                money -= CDataMgr.Cost.GetData<int>(level, WDB_CostTableField.MoneyField(3));
                Assert.Equal(money, Client.ClientRole.money);
            }
            // Past its limit the cooldown forbids strengthening: the bar button opens the cooldown tip
            // instead, and the page's button offers to clear it for diamonds.
            Assert.True(Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str).Forbid);
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Strengthen");
            Assert.NotNull(Object.FindObjectOfType<SystemCDTipsUI>());
            int coin = Client.ClientRole.coin;
            SceneJobTests.Tap("StrEquipPage(Clone)/Result/Strengthen");
            // The page's Strengthen button now quotes the cooldown clear, E_CT_310 with 9
            // diamonds, instead of strengthening.
            Assert.Equal(string.Format(CDataMgr.GetText(EClientText.E_CT_310), 9), SceneJobTests.Text("Result/MessageBox(Clone)/Message"));
            // The tip's own clear, tapped at once too, finds no cooldown running: it is refused and costs nothing; the HUD's diamonds show the one payment.
            Assert.True(PlayerStart.Commands.Click("Result/MessageBox(Clone)/OK") && PlayerStart.Commands.Click("SystemCDTips/Box/Unfreeze"));
            // Exactly 9 is gone, so the tip's refused clear charged nothing, and the cooldown no
            // longer forbids.
            Assert.True(Harness.Pump(() => Client.ClientRole.coin == coin - 9 && !Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str).Forbid));
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(S.ERR_NO_COOLDOWN)));
            // BlueDiamond is the HUD's diamond figure; it must match the role's coin after the one
            // payment.
            Assert.Equal(coin - 9, Client.BlueDiamond);
            // The cleared cooldown closes the tip.
            Assert.True(Harness.Pump(() => Object.FindObjectOfType<SystemCDTipsUI>() == null));
        });
    }

    /// <summary>
    /// Crafts the worn sword into its plan's product with a rune inlaid first. The product must
    /// take the sword's equip cell and keep the rune, and the plan, one ingot and the table's gold
    /// must be consumed.
    /// </summary>
    [Fact]
    public void J38_TheHeroPagesCraftButtonMakesTheWornSwordIntoItsPlansProductForTheMaterialsAndGold()
    {
        SceneJobTests.InTown(delegate
        {
            CItem sword = GrowthSteps.EquipSword();
            // A rune inlaid in the sword goes with it into the product.
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Rune");
            // The equipment is chosen before the rune cell, because the lay-in button acts on the
            // chosen equipment (J42 shows the refusal without one).
            SceneJobTests.Tap("RuneBagUI/Equip0");
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell0");
            TipButton(ItemOperCode.E_IOC_RuneEquipLayIn);
            Assert.True(Harness.Pump(() => sword.Rune_slots.Count == 1));
            SceneJobTests.Tap("RuneBagUI/Close");
            int money = Client.ClientRole.money;
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Role");
            SceneJobTests.Tap("RolePage(Clone)/Craft0");
            SceneJobTests.Tap("EquipCraftUI/Craft");
            // Waits for the product to exist at all before checking where it landed.
            Assert.True(Harness.Pump(() => GrowthSteps.Item(S.ITEM_CRAFTED_SWORD) != null));
            // The product sits in cell 0 of the equip bag, the cell the sword was worn in.
            Assert.Same(GrowthSteps.Item(S.ITEM_CRAFTED_SWORD), Client.Inventory.GetEquipBag().LookItem(0));
            // The hero's page shows the product in the sword's place.
            Assert.True(Harness.Pump(() => PlayerStart.Commands.Find("RolePage(Clone)/Equip0").GetComponent<ItemCell>().GetItemData() == GrowthSteps.Item(S.ITEM_CRAFTED_SWORD)));
            // The sword's own id is no longer Known, so the craft consumed it rather than leaving
            // a copy.
            Assert.False(GrowthSteps.Known(sword.m_lItemID));
            // The one rune laid into the sword now sits in the product's rune slots.
            Assert.Single(GrowthSteps.Item(S.ITEM_CRAFTED_SWORD).Rune_slots);
            Assert.Null(GrowthSteps.Item(S.ITEM_PLAN));
            // One ingot stack is left with a quantity of 1 after the craft.
            Assert.Equal(1, GrowthSteps.Item(S.ITEM_INGOT).m_nQuantity);
            // The gold taken is the EquipCraft table's Money for the plan's row.
            Assert.Equal(money - CDataMgr.EquipCraft.GetData<int>(S.ITEM_PLAN, CEquipCraftTableField.Money), Client.ClientRole.money);
        });
    }

    /// <summary>
    /// Tooltip buttons are named TooltipsButton followed by the operation code's number, so the
    /// enum value picks the row.
    /// </summary>
    static void TipButton(ItemOperCode order)
    {
        SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)order);
    }

    /// <summary>
    /// Laying a gem in fails until a socket is opened for ClientValueConfig.GemMakeHole_First
    /// coins. The gem then goes in and comes out, and two rubies on the merge page become one
    /// ITEM_GREAT_GEM.
    /// </summary>
    [Fact]
    public void J39_AGemGoesIntoASocketOpenedForItsQuoteComesOutAgainAndTwoMergeIntoTheNextLevel()
    {
        SceneJobTests.InTown(delegate
        {
            CItem sword = GrowthSteps.EquipSword();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Gem");
            SceneJobTests.Tap("GemStoneUI/Pages/LayIn/Gear/Role/Equip0");
            // No socket of the chosen sword is open yet.
            SceneJobTests.Tap("GemBag/ItemCell00");
            TipButton(ItemOperCode.E_IOC_GemLayIn);
            Assert.Equal(CDataMgr.GetText(EClientText.E_CT_8004), SceneJobTests.Text("MainUIPanel/Tips/Text"));
            int coin = Client.ClientRole.coin;
            // Tapping the closed socket asks first; the message box's OK sends the opening.
            SceneJobTests.Tap("LayIn/Socket0");
            SceneJobTests.Tap("Socket0/MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => sword.Mutable.Slots[0].Open));
            Assert.Equal(coin - ClientValueConfig.GemMakeHole_First, Client.ClientRole.coin);
            SceneJobTests.Tap("GemBag/ItemCell00");
            TipButton(ItemOperCode.E_IOC_GemLayIn);
            // The socket now holds the gem's item id.
            Assert.True(Harness.Pump(() => sword.Mutable.Slots[0].ItemID == S.ITEM_GEM));
            SceneJobTests.Tap("LayIn/Socket0");
            TipButton(ItemOperCode.E_IOC_GemUnLoad);
            // An ItemID of 0 marks the socket empty again after unloading.
            Assert.True(Harness.Pump(() => sword.Mutable.Slots[0].ItemID == 0));
            // The two rubies, now two stacks, merge on the merge page into the next level's gem.
            SceneJobTests.Tap("GemBag/ItemCell00");
            TipButton(ItemOperCode.E_IOC_GemCompose);
            SceneJobTests.Tap("GemBag/ItemCell01");
            TipButton(ItemOperCode.E_IOC_GemCompose);
            SceneJobTests.Tap("Merge/OK");
            Assert.True(Harness.Pump(() => GrowthSteps.Item(S.ITEM_GREAT_GEM) != null));
            // No ruby is left anywhere, so both went into the merge.
            Assert.Null(GrowthSteps.Item(S.ITEM_GEM));
        });
    }

    /// <summary>
    /// Walks the skill page: upgrading fails at role level 1, costs Cost table money at level 5,
    /// and an equipped skill goes to position 0. A level-0 active is learnt by upgrading, a passive
    /// consumes its book, and the equipped icon's button takes the skill off.
    /// </summary>
    [Fact]
    public void J40_TheSkillPagesLevelASkillForItsPriceAtTheLevelItNeedsEquipItAndLearnAPassiveFromItsBook()
    {
        SceneJobTests.InTown(delegate
        {
            // Looks a skill up by id afresh on each call, so polls see the data from the latest
            // reply.
            System.Func<int, RoleSkillData> skill = id => Client.RoleSkills.GetSkillData(Client.RoleSkills.GetSkill(id));
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Skill");
            // The page opens on the profession's first skill, learnt; its next level needs role level 2.
            SceneJobTests.Tap("Active/Result/Upgrade");
            // E_CT_1100 is the refusal while the role is below the level the skill's next level
            // needs.
            Assert.Equal(CDataMgr.GetText(EClientText.E_CT_1100), SceneJobTests.Text("MainUIPanel/Tips/Text"));
            GrowthSteps.SetLevel(5);
            int money = Client.ClientRole.money;
            SceneJobTests.Tap("Active/Result/Upgrade");
            Assert.True(Harness.Pump(() => skill(201).skill_level == 2));
            // Skill levels price from the Cost table's MoneyField(1), read at the new level's row
            // (2), where strengthening reads MoneyField(3).
            Assert.Equal(money - CDataMgr.Cost.GetData<int>(2, WDB_CostTableField.MoneyField(1)), Client.ClientRole.money);
            SceneJobTests.Tap("Active/Result/Equip");
            // skillPos 0 is the first equipped position; -1 below means not equipped.
            Assert.True(Harness.Pump(() => skill(201).skillPos == 0));
            // A skill at level 0 is learnt by its first level; a passive one only from its book in the bag.
            SceneJobTests.Tap("Active/Skill1");
            SceneJobTests.Tap("Active/Result/Upgrade");
            Assert.True(Harness.Pump(() => skill(202).skill_level == 1));
            SceneJobTests.Tap("SkillUI/PassiveTab");
            SceneJobTests.Tap("Passive/Passive0_0");
            SceneJobTests.Tap("Passive/Result/Upgrade");
            // Polling the passive's level and the book's absence together proves the level came
            // from that book.
            Assert.True(Harness.Pump(() => Client.RoleSkills.GetSkillPassiveData(0, 0).skill_level == 1 && GrowthSteps.Item(S.ITEM_SKILL_BOOK) == null));
            SceneJobTests.Tap("SkillUI/ActiveTab");
            // The equipped position's icon chooses its skill, whose button takes it off.
            SceneJobTests.Tap("Active/Equipped0");
            SceneJobTests.Tap("Active/Result/Equip");
            // The Equip button on an equipped skill takes it off, so skillPos goes back to -1.
            Assert.True(Harness.Pump(() => skill(201).skillPos == -1));
        });
    }

    /// <summary>
    /// A rune's lay-in is refused until equipment is chosen; then it goes into the sword and comes
    /// out to the rune bag. The first locked rune-bag cell buys a slot for 10 coins.
    /// </summary>
    [Fact]
    public void J42_TheRuneBagsLockedCellBuysASlotForItsQuoteAndARuneGoesIntoTheChosenEquipmentAndComesOutAgain()
    {
        SceneJobTests.InTown(delegate
        {
            CItem rune = GrowthSteps.Item(S.ITEM_RUNE);
            CItem sword = GrowthSteps.EquipSword();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Rune");
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell0");
            TipButton(ItemOperCode.E_IOC_RuneEquipLayIn);
            // With no equipment chosen, the lay-in is refused with E_CT_8018 and the rune stays
            // Known.
            Assert.Equal(CDataMgr.GetText(EClientText.E_CT_8018), SceneJobTests.Text("MainUIPanel/Tips/Text"));
            Assert.True(GrowthSteps.Known(rune.m_lItemID));
            SceneJobTests.Tap("RuneBagUI/Equip0");
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell0");
            TipButton(ItemOperCode.E_IOC_RuneEquipLayIn);
            // Once inlaid, the rune's id is no longer Known while the sword holds one rune.
            Assert.True(Harness.Pump(() => sword.Rune_slots.Count == 1 && !GrowthSteps.Known(rune.m_lItemID)));
            SceneJobTests.Tap("RuneBagUI/Rune0");
            TipButton(ItemOperCode.E_IOC_RuneUnLoad);
            // Unloading empties the sword's rune slots and puts the rune back in the rune bag's
            // first cell.
            Assert.True(Harness.Pump(() => sword.Rune_slots.Count == 0 && Client.Inventory.GetRuneBag().LookItem(0) != null));
            int size = Client.ClientRole.rune_bag_size;
            int coin = Client.ClientRole.coin;
            // Cells 0 to size-1 are open, so the cell numbered size is the first locked one.
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell" + size);
            GrowthSteps.Confirm(string.Format(CDataMgr.GetText(EClientText.E_CT_309), 10));
            Assert.True(Harness.Pump(() => Client.ClientRole.rune_bag_size == size + 1));
            // The first extra slot costs 10 coins, as its quote said.
            Assert.Equal(coin - 10, Client.ClientRole.coin);
        });
    }

    /// <summary>
    /// Covers both ways into a rune's refining page, from the worn rune and from the bagged one,
    /// and opens one attribute on each. Then heritage passes the bagged rune into the worn one for
    /// 100 diamonds, consuming the bagged rune.
    /// </summary>
    [Fact]
    public void J43_AWornRunesAttributeOpensOnItsRefiningPageAndABaggedRuneWithAsManyOpenPassesThemOnForTheQuote()
    {
        SceneJobTests.InTown(delegate
        {
            CItem sword = GrowthSteps.EquipSword();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Rune");
            SceneJobTests.Tap("RuneBagUI/Equip0");
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell0");
            TipButton(ItemOperCode.E_IOC_RuneEquipLayIn);
            Assert.True(Harness.Pump(() => sword.Rune_slots.Count == 1));
            // The worn rune's refining page: its first closed attribute's unlock button opens it, unlocked.
            SceneJobTests.Tap("RuneBagUI/Rune0");
            // The worn-rune variant of the refining button opens the page for the sword's rune,
            // whose name the page shows.
            TipButton(ItemOperCode.E_IOC_RuneXilian_Eqip);
            Assert.Equal("Rune of Might", SceneJobTests.Text("GameHallUI/Camera/XiLianUI/Name"));
            SceneJobTests.Tap("XiLianUI/Attr0/Active");
            // The opened attribute's locked field becomes 2.
            Assert.True(Harness.Pump(() => sword.Rune_slots[0].rune_attrs[0].locked == 2));
            // The Active button is gone once the attribute is open, so a second tap cannot be
            // made.
            Assert.False(PlayerStart.Commands.Find("XiLianUI/Attr0/Active") != null);
            SceneJobTests.Tap("XiLianUI/Close");
            // The other rune, refined in the bag, opens one too; then the worn one's heritage takes it for 100 diamonds.
            CItem bagged = Client.Inventory.GetRuneBag().LookItem(1);
            SceneJobTests.Tap("RuneBagUI/Pages/Page0/Cell1");
            TipButton(ItemOperCode.E_IOC_RuneXilian_Bag);
            SceneJobTests.Tap("XiLianUI/Attr0/Active");
            Assert.True(Harness.Pump(() => bagged.Rune_slots[0].rune_attrs[0].locked == 2));
            SceneJobTests.Tap("XiLianUI/Close");
            int coin = Client.ClientRole.coin;
            SceneJobTests.Tap("RuneBagUI/Rune0");
            TipButton(ItemOperCode.E_IOC_RuneHeritage);
            // The heritage page lists the bag's runes; cell 1 picks the refined one before OK.
            SceneJobTests.Tap("HeritageUI/Pages/Page0/Cell1");
            SceneJobTests.Tap("HeritageUI/OK");
            // The confirmation quotes text 8010 with 100, and the diamonds spent must match it.
            GrowthSteps.Confirm(string.Format(Client.GetText(8010), 100));
            Assert.True(Harness.Pump(() => !GrowthSteps.Known(bagged.m_lItemID)));
            Assert.Equal(coin - 100, Client.ClientRole.coin);
        });
    }

    /// <summary>
    /// The star button opens stars for S.STAR_OPEN_STONES each until the third, which needs role
    /// level 5. A point on the lit page then rises a level for the Star table's StarCord.
    /// </summary>
    [Fact]
    public void J44_TheStarPagesButtonOpensItsStarsForStonesAtTheirLevelAndALitPagesPointRisesALevel()
    {
        SceneJobTests.InTown(delegate
        {
            // Fetches a star by its number on each call, so polls see updated state.
            System.Func<int, Star> star = n => Client.StarMgr.GetStar(n);
            long stones = Client.StarMgr.GetStone();
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Star");
            // Two taps open stars 1 and 2, each for S.STAR_OPEN_STONES stones, which the next
            // assert totals.
            SceneJobTests.Tap("StarUI/StarBtn");
            SceneJobTests.Tap("StarUI/StarBtn");
            Assert.True(Harness.Pump(() => star(2).IsActive()));
            Assert.Equal(stones - 2 * S.STAR_OPEN_STONES, Client.StarMgr.GetStone());
            // The third star opens at level 5.
            SceneJobTests.Tap("StarUI/StarBtn");
            // The third tap is refused at level 1 with E_CT_8001 naming the level it needs, 5.
            Assert.Equal(string.Format(CDataMgr.GetText(EClientText.E_CT_8001), 5), SceneJobTests.Text("MainUIPanel/Tips/Text"));
            // Raises the role to S.STAR_UPGRADE_LEVEL so the same button now opens star 3.
            GrowthSteps.SetLevel(S.STAR_UPGRADE_LEVEL);
            SceneJobTests.Tap("StarUI/StarBtn");
            Assert.True(Harness.Pump(() => star(3).IsActive()));
            // Opened again, the lit page's points take taps; the chosen point rises a level for its stones.
            SceneJobTests.Tap("StarUI/Close");
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Star");
            SceneJobTests.Tap("StarUI/Pages/Page0/BigStar(Clone)");
            SceneJobTests.Tap("StarUI/Upgrade/UpgradeBtn");
            Assert.True(Harness.Pump(() => star(3).StarLevel == 1));
            // Stones spent are three openings plus the StarCord of the Star table's row 3.
            Assert.Equal(stones - 3 * S.STAR_OPEN_STONES - CDataMgr.Star.GetData<int>(3, CStarTableField.StarCord), Client.StarMgr.GetStone());
        });
    }

    /// <summary>
    /// Read through FairyMgr on every use, so it follows the companion across evolutions, whose ID
    /// changes.
    /// </summary>
    static CFairy Fairy { get { return Client.FairyMgr.GetFairy(); } }

    /// <summary>
    /// Opens the companion screen, then the tab named after the page with Tab appended.
    /// </summary>
    static void OpenFairyPage(string page)
    {
        SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Fairy");
        SceneJobTests.Tap("FairyUI/" + page + "Tab");
    }

    [Fact]
    public void J45_TheCompanionScreenShowsTheCompanionsFormLevelAndGearAndOpensTheBag()
    {
        SceneJobTests.InTown(delegate
        {
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Fairy");
            // The quality label shows the companion's Type; a fresh companion is at level 1.
            Assert.Equal(Fairy.Type, SceneJobTests.Text("GameHallUI/Camera/FairyUI/Pages/FairyPage/quality"));
            Assert.Equal("1", SceneJobTests.Text("GameHallUI/Camera/FairyUI/Pages/FairyPage/level"));
            Assert.Equal(16, Fairy.BagID);
            // The page follows its companion: the lake race taken on the evolve page shows on it.
            SceneJobTests.Tap("FairyUI/SpriteEvolveUITab");
            SceneJobTests.Tap("SpriteEvolveUI/Evolve");
            SceneJobTests.Tap("RaceChooser/Lake");
            SceneJobTests.Tap("RaceChooser/OK");
            SceneJobTests.Tap("FairyUI/FairyPageTab");
            // Polled because the label updates only when the race reply arrives and the page is
            // shown again.
            Assert.True(Harness.Pump(() => SceneJobTests.Text("GameHallUI/Camera/FairyUI/Pages/FairyPage/quality") == "Lake"));
            SceneJobTests.Tap("FairyPage/OpenBag");
            Assert.NotNull(GameObject.Find("GameHallUI/Camera/Bag"));
        });
    }

    /// <summary>
    /// One training costs ClientValueConfig.Cultivate_GoldCost gold and yields trial values, and
    /// saving moves them into the kept ones. The VIP option cannot be clicked.
    /// </summary>
    [Fact]
    public void J46_TrainingForTheFirstTiersGoldOffersValuesThatSavingKeepsAndTheVipTiersAreHidden()
    {
        SceneJobTests.InTown(delegate
        {
            int money = Client.ClientRole.money;
            OpenFairyPage("CultivateUI");
            // Click returns false on Option2, so that tier is not available to tap.
            Assert.False(PlayerStart.Commands.Click("CultivateUI/Option2"));
            SceneJobTests.Tap("CultivateUI/Train");
            // Training fills CultivateTrainingAttr, which holds the offered values until saved.
            Assert.True(Harness.Pump(() => Fairy.CultivateTrainingAttr.Grow > 0));
            Assert.Equal(money - ClientValueConfig.Cultivate_GoldCost, Client.ClientRole.money);
            SceneJobTests.Tap("CultivateUI/Save");
            // Saving copies the offered values into TrainingAttr, the kept ones.
            Assert.True(Harness.Pump(() => Fairy.TrainingAttr.Grow > 0));
        });
    }

    /// <summary>The egg takes the lake race from the evolve page's chooser.</summary>
    static void ChooseLakeRace()
    {
        OpenFairyPage("SpriteEvolveUI");
        SceneJobTests.Tap("SpriteEvolveUI/Evolve");
        SceneJobTests.Tap("RaceChooser/Lake");
        SceneJobTests.Tap("RaceChooser/OK");
        // Waits for the companion's ID to change to the lake race's form, so callers continue with
        // the new form loaded.
        Assert.True(Harness.Pump(() => Fairy.ID == 3));
    }

    /// <summary>
    /// An egg that took the lake race refuses the sword as food, eats one tame stone from the food
    /// strip to reach hunger 10, and then evolves to ID 6.
    /// </summary>
    [Fact]
    public void J47_TheEggTakesARaceEatsOnlyWhatTheStripOffersAsFoodAndBreaksThroughOnceFed()
    {
        SceneJobTests.InTown(delegate
        {
            ChooseLakeRace();
            // A companion with some level experience (a won stage's share); its food is counted apart from it.
            Harness.Stored.Sprites.Find(p => p.sprite_id == Fairy.ID).exp = 20;
            // The food strip offers the tame stones (the feed function); the sword is no food.
            CItem stone = GrowthSteps.Item(S.ITEM_TAME);
            CItem sword = GrowthSteps.Item(S.ITEM_SWORD);
            // Sending the feed message succeeds; that the sword was refused is shown below, where
            // it is still Known.
            Assert.True(CClientSendMessage.SendSpriteFeed(Fairy.ID, sword.m_lItemID));
            SceneJobTests.Tap("SpriteEvolveUI/Food/SpriteFoodCell(Clone)");
            TipButton(ItemOperCode.E_IOC_FairyFeed);
            // One tame stone is eaten, leaving 4, and hunger reaches 10, the amount the label
            // shows as full.
            Assert.True(Harness.Pump(() => stone.m_nQuantity == 4 && Fairy.HungerDegree == 10));
            Assert.Equal("Food 10/10", SceneJobTests.Text("SpriteEvolveUI/hungerLabel"));
            Assert.True(GrowthSteps.Known(sword.m_lItemID));
            SceneJobTests.Tap("SpriteEvolveUI/Evolve");
            // Fed, the Evolve button evolves the companion to its next form, ID 6.
            Assert.True(Harness.Pump(() => Fairy.ID == 6));
        });
    }

    /// <summary>
    /// The heart page's Evolve is refused for an egg, then for hunger, and succeeds once fed. At
    /// the last form's level limit, evolving and buying the wish are both refused with
    /// ERR_LAST_FORM, and no diamonds are taken.
    /// </summary>
    [Fact]
    public void J48_TheHeartPagesButtonEvolvesTheCompanionOnlyOnceItHasEatenWhatItsNextFormNeeds()
    {
        SceneJobTests.InTown(delegate
        {
            // The egg chooses its race first.
            OpenFairyPage("FairyHeartUI");
            SceneJobTests.Tap("FairyHeartUI/Evolve");
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == "An egg cannot do this yet; choose its race first."));
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Fairy");
            ChooseLakeRace();
            SceneJobTests.Tap("FairyUI/FairyHeartUITab");
            SceneJobTests.Tap("FairyHeartUI/Evolve");
            // The race chosen but nothing eaten, the refusal is ERR_HUNGRY.
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(S.ERR_HUNGRY)));
            SceneJobTests.Tap("FairyUI/SpriteEvolveUITab");
            SceneJobTests.Tap("SpriteEvolveUI/Food/SpriteFoodCell(Clone)");
            TipButton(ItemOperCode.E_IOC_FairyFeed);
            Assert.True(Harness.Pump(() => Fairy.HungerDegree == 10));
            SceneJobTests.Tap("FairyUI/FairyHeartUITab");
            SceneJobTests.Tap("FairyHeartUI/Evolve");
            Assert.True(Harness.Pump(() => Fairy.ID == 6));
            // The Spirit is a last form: at its level limit (10, told with its next meal) its evolve is refused for that.
            Harness.Stored.Sprites.Find(p => p.sprite_id == 6).level = 10;
            SceneJobTests.Tap("FairyUI/SpriteEvolveUITab");
            SceneJobTests.Tap("SpriteEvolveUI/Food/SpriteFoodCell(Clone)");
            TipButton(ItemOperCode.E_IOC_FairyFeed);
            Assert.True(Harness.Pump(() => Fairy.Level == 10));
            SceneJobTests.Tap("FairyUI/FairyHeartUITab");
            SceneJobTests.Tap("FairyHeartUI/Evolve");
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(S.ERR_LAST_FORM)));
            // Nor may it buy the wish for a chance no evolve uses: refused for that, its diamonds kept.
            int coin = Client.ClientRole.coin;
            // Clears the tips label so the next poll cannot pass on the ERR_LAST_FORM text that is
            // still shown from above.
            PlayerStart.Commands.Find("MainUIPanel/Tips/Text").GetComponent<UILabel>().text = "";
            SceneJobTests.Tap("FairyUI/SpriteEvolveUITab");
            SceneJobTests.Tap("SpriteEvolveUI/Wish");
            SceneJobTests.Tap("SpriteEvolveUI/MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == CDataMgr.GetText(S.ERR_LAST_FORM)));
            // The coin is unchanged, so the refused wish charged nothing.
            Assert.Equal(coin, Client.ClientRole.coin);
        });
    }

    /// <summary>
    /// The first passive skill on the companion's page is learnt for the Cost table's row 1
    /// MoneyField(1). The active page's button raises its first skill to the level its label then
    /// shows.
    /// </summary>
    [Fact]
    public void J49_TheCompanionsFirstPassiveSkillIsLearntFromItsPagesButtonForItsPriceAndAnActiveOneRisesALevel()
    {
        SceneJobTests.InTown(delegate
        {
            int money = Client.ClientRole.money;
            OpenFairyPage("PassiveSkills");
            SceneJobTests.Tap("PassiveSkills/UpGradBtn");
            // Skill 20004 is the passive the page's button learns; its level goes from 0 to 1.
            Assert.True(Harness.Pump(() => Client.RoleSkills.GetFairyPassiveSkillData(20004).skill_level == 1));
            Assert.Equal(money - CDataMgr.Cost.GetData<int>(1, WDB_CostTableField.MoneyField(1)), Client.ClientRole.money);
            // The active skills page's button levels its first skill, which the page then shows.
            SceneJobTests.Tap("FairyUI/ActiveSkillsTab");
            SceneJobTests.Tap("ActiveSkills/UpGradBtn");
            Assert.True(Harness.Pump(() => SceneJobTests.Text("ActiveSkills/SkillLevelLabel") == "Lvl. 1"));
        });
    }

    /// <summary>The angel realm, as the ghost screen's button opens it (on the bless page's ghost page), back on its main page.</summary>
    static void EnterAngelRealm()
    {
        SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Ghost");
        SceneJobTests.Tap("GhostUI/ViewGod");
        // Opening from the ghost screen lands the bless window on its last page, numbered 2;
        // closing it leaves the realm's main page.
        Assert.Equal(2, SceneJobTests.Loaded<AngelBlessUI>().PageControl.GetLastPage());
        SceneJobTests.Tap("AngelBless/Close");
    }

    /// <summary>The first two angels' god powers (bright, then plain) picked up into the bag cells 0 and 1, on the bless page's ghost page.</summary>
    static void BlessWithPowers()
    {
        EnterAngelRealm();
        // The two angel buttons summon one power each into field slots 0 and 1, and the poll on
        // slot 1 waits for both.
        SceneJobTests.Tap("AngelMain/Btns0");
        SceneJobTests.Tap("AngelMain/Btns1");
        Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(1) != null));
        SceneJobTests.Tap("AngelMain/PickUp");
        Assert.True(Harness.Pump(() => GrowthSteps.Item(S.ITEM_POWER) != null));
        // Bless opens the bless window, where the picked-up powers sit in bag cells 0 and 1.
        SceneJobTests.Tap("AngelMain/Bless");
    }

    /// <summary>
    /// Returns the item list of the worn god-power group 1, or null when no such group is listed.
    /// </summary>
    static System.Collections.ArrayList GhostsPowers()
    {
        foreach (GodPowerEquip e in Client.AngelMgr.GetGodPowerList())
            if (e.Group == 1) return e.m_ItemList;
        return null;
    }

    /// <summary>
    /// A cell of the god power bag; null when the cell is empty.
    /// </summary>
    static CItem BagPower(int cell)
    {
        return Client.Inventory.GetAngleBag().LookItem(cell);
    }

    /// <summary>God powers exchanged for chips (the stored role given enough) until the god power bag has that many free cells.</summary>
    static CContainer FillPowerBag(int left)
    {
        // Writes 100 chips into stored data so every exchange below can be paid.
        Harness.Stored.Attr.godpower_piece = 100;
        CContainer bag = Client.Inventory.GetAngleBag();
        // One exchange per pass, each awaited before the next, so the free count falls by exactly
        // one per pass. With 5 free and left 1, four exchanges run; if the bag is already at or
        // below left, none run.
        for (int free = bag.GetFreeCount(); free > left; free--)
        {
            Assert.True(CClientSendMessage.SendPowerExchange(1));
            Assert.True(Harness.Pump(() => bag.GetFreeCount() == free - 1));
        }
        return bag;
    }

    /// <summary>
    /// Summoning two angels costs the Angel table's Money for rows 1 and 2. Selling the field pays
    /// each power's price and empties it, and picking up moves both powers into the bag at once.
    /// </summary>
    [Fact]
    public void J50_AngelsAreSummonedForTheirPricesAndTheFieldIsSoldAllAtOnceAndPickedUpAllAtOnce()
    {
        SceneJobTests.InTown(delegate
        {
            EnterAngelRealm();
            int money = Client.ClientRole.money;
            SceneJobTests.Tap("AngelMain/Btns0");
            SceneJobTests.Tap("AngelMain/Btns1");
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(1) != null));
            // Both summons' prices come off together, so one assert covers the pair.
            money -= CDataMgr.Angel.GetData<int>(1, CAngelTableField.Money) + CDataMgr.Angel.GetData<int>(2, CAngelTableField.Money);
            Assert.Equal(money, Client.ClientRole.money);
            // Selling the whole field pays each power's price; the sale's gold rises from its slot.
            int price = Client.AngelMgr.GetItem(0).GetPrice() + Client.AngelMgr.GetItem(1).GetPrice();
            SceneJobTests.Tap("AngelMain/Sell");
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(0) == null && Client.ClientRole.money == money + price));
            // The sale's gold label must be present after the sale.
            Assert.NotNull(Object.FindObjectOfType<AngelmainShenLiLbL>());
            SceneJobTests.Tap("AngelMain/Btns0");
            SceneJobTests.Tap("AngelMain/Btns1");
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(1) != null));
            SceneJobTests.Tap("AngelMain/PickUp");
            // Picking up empties field slot 0 and brings the bright power to the bag; the plain
            // one is checked next.
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(0) == null && GrowthSteps.Item(S.ITEM_BRIGHT_POWER) != null));
            Assert.NotNull(GrowthSteps.Item(S.ITEM_POWER));
        });
    }

    /// <summary>
    /// A bagged god power is worn after a confirmation and moves between cells by dragging. A
    /// dragged-on plain power is eaten into the worn one, raising it to level 2. Unloading is
    /// refused while the bag is full and succeeds, keeping the level, once a cell is free.
    /// </summary>
    [Fact]
    public void J51_AGodPowerIsWornFromItsToolTipMovedByDragEatsOneDroppedOnItAfterAskingAndIsUnloaded()
    {
        SceneJobTests.InTown(delegate
        {
            BlessWithPowers();
            // The bright power sits in cell 0, so the equip below wears it.
            Assert.Equal(S.ITEM_BRIGHT_POWER, BagPower(0).GetID());
            SceneJobTests.Tap("AngelBless/Bag/Cell0");
            TipButton(ItemOperCode.E_IOC_PowerEquip);
            // The confirmation is text 3107 formatted with the power's coloured name.
            GrowthSteps.Confirm(string.Format(Client.GetText(3107), BagPower(0).GetColorName()));
            Assert.True(Harness.Pump(() => GhostsPowers().Count == 1 && BagPower(0) == null));
            Assert.Equal("Bright Power", SceneJobTests.Text("AngelBless/Pages/Ghost/Cell0/mLblName"));
            PlayerStart.Commands.Drag("AngelBless/Bag/Cell1", "AngelBless/Bag/Cell5");
            // Dragging between bag cells moves the power from cell 1 to cell 5.
            Assert.True(Harness.Pump(() => BagPower(5) != null && BagPower(1) == null));
            // Dropped on the worn one, the plain power (worth its kind's Exp, 1) is eaten once asked: the level's need (1) is reached.
            PlayerStart.Commands.Drag("AngelBless/Bag/Cell5", "AngelBless/Pages/Ghost/Cell0");
            // The eat confirmation joins text 5423 with the power's worth of 1 and text 5318 with
            // the new level 2, wrapped in the colour tags shown.
            GrowthSteps.Confirm(string.Format(Client.GetText(5423), 1) + "\r\n\r\n[ffcc00]" + string.Format(Client.GetText(5318), 2) + "[-]");
            Assert.True(Harness.Pump(() => BagPower(5) == null && ((CItem)GhostsPowers()[0]).GodGold_Mutable.Level == 2));
            // Into a full bag the take-off is refused with the full-bag text and the power stays worn; one sold, it comes off.
            FillPowerBag(0);
            SceneJobTests.Tap("AngelBless/Pages/Ghost/Cell0");
            TipButton(ItemOperCode.E_IOC_PowerUnLoad);
            Assert.True(Harness.Pump(() => SceneJobTests.Text("Camera/Tips/Text") == CDataMgr.GetText(S.ERR_BAG_FULL)));
            Assert.Single(GhostsPowers());
            // Selling the power in cell 0 frees exactly the one cell the take-off needs.
            SceneJobTests.Tap("AngelBless/Bag/Cell0");
            TipButton(ItemOperCode.E_IOC_PowerSell);
            Assert.True(Harness.Pump(() => BagPower(0) == null));
            SceneJobTests.Tap("AngelBless/Pages/Ghost/Cell0");
            TipButton(ItemOperCode.E_IOC_PowerUnLoad);
            Assert.True(Harness.Pump(() => GhostsPowers().Count == 0 && BagPower(0) != null));
            // The level reached while worn stays with the power when it comes off.
            Assert.Equal(2, BagPower(0).GodGold_Mutable.Level);
        });
    }

    /// <summary>
    /// After two blessings the bag holds four powers in cells 0 to 3, and the one in cell 1 is
    /// locked. Merge lets cell 0's bright power eat the others but never the locked one, which also
    /// refuses a drag-on eat.
    /// </summary>
    [Fact]
    public void J51_TheMergeButtonLetsTheBestGodPowerEatTheOthersButALockedOneIsNeverEaten()
    {
        SceneJobTests.InTown(delegate
        {
            BlessWithPowers();
            SceneJobTests.Tap("AngelBless/Close");
            SceneJobTests.Tap("AngelMain/Btns0");
            SceneJobTests.Tap("AngelMain/Btns1");
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(1) != null));
            SceneJobTests.Tap("AngelMain/PickUp");
            SceneJobTests.Tap("AngelMain/Bless");
            // The second pick-up fills cells 2 and 3; waiting on cell 3 waits for both.
            Assert.True(Harness.Pump(() => BagPower(3) != null));
            // The lock switch, then a tap on a bagged power, locks it; the switch turns off.
            SceneJobTests.Tap("AngelBless/Lock");
            SceneJobTests.Tap("AngelBless/Bag/Cell1");
            Assert.True(Harness.Pump(() => BagPower(1).GodGold_Mutable.Lock == 1));
            Assert.True(PlayerStart.Commands.Find("AngelBless/Bag/Cell1/Locked").activeSelf);
            // The switch is a UICheckBox_Ex, turned off again by the locking tap.
            Assert.False(Object.FindObjectOfType<UICheckBox_Ex>().isChecked);
            // One bright power eats the other and the unlocked plain one (1 + 1: level 2 and 1 past it).
            SceneJobTests.Tap("AngelBless/Merge");
            // Cells 2 and 3 are eaten while the locked cell 1 stays.
            Assert.True(Harness.Pump(() => BagPower(2) == null && BagPower(3) == null));
            Assert.Equal(S.ITEM_POWER, BagPower(1).GetID());
            Assert.Equal(2, BagPower(0).GodGold_Mutable.Level);
            // Two eaten powers worth 1 each leave level 2 (reached with the first 1) and 1
            // experience past it.
            Assert.Equal(1, BagPower(0).GodGold_Mutable.Exp);
            PlayerStart.Commands.Drag("AngelBless/Bag/Cell1", "AngelBless/Bag/Cell0");
            GrowthSteps.Confirm(string.Format(Client.GetText(5423), 1));
            // Even after the confirmation, the locked power is refused with ERR_POWER_LOCKED and
            // stays in cell 1.
            Assert.True(Harness.Pump(() => SceneJobTests.Text("Camera/Tips/Text") == CDataMgr.GetText(S.ERR_POWER_LOCKED)));
            Assert.NotNull(BagPower(1));
        });
    }

    /// <summary>
    /// Chips buy a bright power after a confirmation. With one free cell, a two-power pick-up takes
    /// only the first, and the client refuses the remaining power itself. The server then refuses
    /// both the next exchange and the next pick-up with ERR_BAG_FULL, taking no chips.
    /// </summary>
    [Fact]
    public void J52_TheChipWindowExchangesChipsForItsRowsGodPowerAfterAskingAndDisablesWhatTheChipsCannotPay()
    {
        SceneJobTests.InTown(delegate
        {
            EnterAngelRealm();
            int chips = Client.ClientRole.godpower_piece;
            SceneJobTests.Tap("AngelMain/ChipCash");
            // The cost is read from the GodExChange table at row 2, column 4; the confirmation
            // below must quote the same number.
            int cost = CDataMgr.GodExChange.GetData<int>(2, 4);
            SceneJobTests.Tap("AngelChips(Clone)/Grid/ChipItem(Clone)/Cash#2");
            // Text 10012 formats the cost, the quality colour string at index 2 and the power's
            // name.
            GrowthSteps.Confirm(string.Format(CDataMgr.GetText(10012), cost, CItemProto.QuanlityColorString[2], "Bright Power"));
            Assert.True(Harness.Pump(() => GrowthSteps.Item(S.ITEM_BRIGHT_POWER) != null));
            Assert.Equal(chips - cost, Client.ClientRole.godpower_piece);
            // With one cell left, the pick-up of two powers takes the field's first; the bright one stays, and a tap on it
            // meets the client's own check of the full bag.
            CContainer bag = FillPowerBag(1);
            SceneJobTests.Tap("AngelMain/Btns0");
            SceneJobTests.Tap("AngelMain/Btns1");
            Assert.True(Harness.Pump(() => Client.AngelMgr.GetItem(1) != null));
            SceneJobTests.Tap("AngelMain/PickUp");
            // The pick-up fills the last cell and takes field slot 1, leaving the bright power in
            // slot 0.
            Assert.True(Harness.Pump(() => bag.GetFreeCount() == 0 && Client.AngelMgr.GetItem(1) == null));
            Assert.NotNull(Client.AngelMgr.GetItem(0));
            Assert.Equal(S.ITEM_BRIGHT_POWER, Client.AngelMgr.GetItem(0).GetID());
            SceneJobTests.Tap("AngelMain/ShenLiBtn0");
            // E_CT_5207 appears without a server round trip, from the client's own check of the
            // full bag.
            Assert.True(Harness.Pump(() => SceneJobTests.Text("Camera/Tips/Text") == CDataMgr.GetText(EClientText.E_CT_5207)));
            // The next exchange is refused with the full-bag text and no chip goes; so is the next pick-up, and the power stays.
            chips = Harness.Stored.Attr.godpower_piece;
            SceneJobTests.Tap("AngelChips(Clone)/Grid/ChipItem(Clone)/Cash#2");
            GrowthSteps.Confirm(string.Format(CDataMgr.GetText(10012), cost, CItemProto.QuanlityColorString[2], "Bright Power"));
            Assert.True(Harness.Pump(() => SceneJobTests.Text("Camera/Tips/Text") == CDataMgr.GetText(S.ERR_BAG_FULL)));
            Assert.Equal(chips, Harness.Stored.Attr.godpower_piece);
            // ErrorOf returns the error code the wrapped tap received; the pick-up's is
            // ERR_BAG_FULL.
            Assert.Equal(S.ERR_BAG_FULL, SocialSteps.ErrorOf(() => { SceneJobTests.Tap("AngelMain/PickUp"); return true; }));
            Assert.NotNull(Client.AngelMgr.GetItem(0));
        });
    }

    /// <summary>
    /// The worn ghost eats the ghost chosen in its merge window for GetGhostCost(1, 1) gold and
    /// gains GetGhostMergeExp(1, 1). A merge naming itself changes nothing, five taps use the tame
    /// stones raising its quality by one each, and the detail window releases it.
    /// </summary>
    [Fact]
    public void J53_TheWornGhostEatsTheGhostsChosenInItsMergeWindowForTheirGoldButNotItselfIsTamedWithAStoneAndReleased()
    {
        SceneJobTests.InTown(delegate
        {
            CItem worn = Client.GhostMar.GetEquipGhostItem();
            // The other ghost sits in cell 1 of container 5 and is chosen in the merge window
            // below.
            CItem other = Client.Inventory.GetContainerEx(5).LookItem(1);
            int money = Client.ClientRole.money;
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Ghost");
            SceneJobTests.Tap("GhostUI/GhostMerge");
            // Red opens the selection list, OK keeps the chosen cell, and Blue runs the merge.
            SceneJobTests.Tap("GhostInfo/Red");
            SceneJobTests.Tap("GhostSelectUI/List/GhostSelectCell(Clone)");
            SceneJobTests.Tap("GhostSelectUI/OK");
            SceneJobTests.Tap("GhostInfo/Blue");
            Assert.True(Harness.Pump(() => !GrowthSteps.Known(other.m_lItemID)));
            Assert.Equal(Client.GhostMar.GetGhostMergeExp(1, 1), worn.MutableGhost.Exp);
            Assert.Equal(money - Client.GhostMar.GetGhostCost(1, 1), Client.ClientRole.money);
            // A ghost does not eat itself.
            Assert.True(CClientSendMessage.SendSoulMerge(new List<long> { worn.m_lItemID }));
            // The condition is never true, so this only lets the game run for the 0.3 given,
            // enough for a reply to the self-merge.
            Harness.Pump(() => false, 0.3f);
            Assert.True(GrowthSteps.Known(worn.m_lItemID));
            SceneJobTests.Tap("GhostInfo/Close");
            CItem stone = GrowthSteps.Item(S.ITEM_TAME);
            int quality = worn.MutableGhost.QualityValue;
            SceneJobTests.Tap("GhostUI/GhostTame");
            SceneJobTests.Tap("GhostInfo/Red");
            Assert.True(Harness.Pump(() => worn.MutableGhost.QualityValue == quality + 1));
            // One taming used a stone, leaving 4 of them.
            Assert.Equal(4, stone.m_nQuantity);
            // Four more tamings raise the quality one step each, five in all, using the last
            // stone.
            for (int i = 2; i <= 5; i++)
            {
                SceneJobTests.Tap("GhostInfo/Red");
                Assert.True(Harness.Pump(() => worn.MutableGhost.QualityValue == quality + i));
            }
            // With the last stone used the page shows the tame stone at none and names it in its refusal.
            Assert.Equal(S.ITEM_TAME, Object.FindObjectOfType<GhostTameUIController>().TameCell.GetItem().GetID());
            SceneJobTests.Tap("GhostInfo/Red");
            Assert.True(Harness.Pump(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == "No tame stones of this quality : Tame Stone"));
            // The detail window releases it.
            SceneJobTests.Tap("GhostInfo/Close");
            SceneJobTests.Tap("GhostUI/GhostDetail");
            Assert.Equal(CDataMgr.GetText(7106), SceneJobTests.Text("GhostInfo/Lbl_Blue"));
            SceneJobTests.Tap("GhostInfo/Blue");
            // Releasing removes the ghost's id and leaves no ghost worn, CurEquipItemID 0.
            Assert.True(Harness.Pump(() => !GrowthSteps.Known(worn.m_lItemID) && Client.GhostMar.CurEquipItemID == 0));
        });
    }

    /// <summary>
    /// The soul area shows three soul monsters and none of the town's. Only the contract's chosen
    /// soul asks for a challenge, whose auto-fought win collects ghost 1. The area's list then
    /// shows one row for card 1, shared by ghosts 1 and 2.
    /// </summary>
    [Fact]
    public void J54_TheSoulButtonOpensTheSoulAreaWhoseChosenSoulIsChallengedInItsBattleAndListedOnceByCard()
    {
        SceneJobTests.InTown(delegate
        {
            // Ghost 2 (of card 1, as ghost 1) collected before; the client hears of it with the contract the win sends.
            Harness.Stored.Soul.collections.Add(2);
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal2/Soul");
            SoulControl area = SceneJobTests.Loaded<SoulControl>();
            // Polled because the monsters appear only after the area loads.
            Assert.True(Harness.Pump(() => Object.FindObjectsOfType<SoulMonster>().Length == 3));
            // The town's siege monsters stay on the town's map.
            Assert.False(Harness.Pump(() => Object.FindObjectsOfType<CityMonster>().Length > 0, 1f));
            SceneJobTests.Tap("Soul/NPC/SoulNpc(Clone)");
            Assert.True(area.SoulDialog.activeSelf);
            // Only the contract's chosen soul (the first offered) asks for its challenge.
            SceneJobTests.Tap("Soul/Monster/SoulMonster(Clone)#2");
            // Tapping the other soul, the one suffixed #2, opens no message box.
            Assert.Empty(Object.FindObjectsOfType<UIMessageBoxController>());
            SceneJobTests.Tap("Soul/Monster/SoulMonster(Clone)");
            GrowthSteps.Confirm(CDataMgr.GetText(EClientText.E_CT_10301));
            SceneControl battle = SceneJobTests.Loaded<SceneControl>();
            // The battle is of type TYPE_PVESOLE and has enemy key 1 in its map before the fight.
            Assert.True(Harness.Pump(() => battle.SceneType == GameType.TYPE_PVESOLE && battle.m_dEnemyAllGamObjs.ContainsKey(1)));
            Assert.Equal(1, Client.SoulManager.SoulID);
            // Won on auto-fight: the summary names the soul collected.
            battle.UIRoleInfo.AutoFightButton.SendMessage("OnClick");
            PVPSummary summary = null;
            // The poll keeps the found summary in a variable and allows a longer limit, 60, for
            // the fight to end.
            Assert.True(Harness.Pump(() => (summary = Object.FindObjectOfType<PVPSummary>()) != null && summary.m_Sole.activeSelf, 60f));
            Assert.Equal("[ffffff]Ghost 1[-] joins your soul collection.", summary.m_SoulRemind.text);
            // Back in the soul area, its list shows each collected card once.
            SceneJobTests.Tap("PVPSummarys(Clone)");
            SoulUI souls = SceneJobTests.Loaded<SoulUI>();
            Assert.True(Harness.Pump(() => souls.TranParent.childCount > 0));
            // Ghosts 1 and 2 share card 1, so the list holds exactly one row.
            Assert.Equal(1, souls.TranParent.childCount);
        });
    }
}
