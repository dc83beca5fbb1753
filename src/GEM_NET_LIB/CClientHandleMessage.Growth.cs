/*
 * Binds each growth opcode to a handler that writes the decoded message into Client's managers and
 * then raises the matching Client event. The managers cover the inventory and item collector, role
 * attributes, stars, angels, companion and ghost. State is always written before the event, so
 * screens that read the managers on the event see the new values. On entering, OnEnterGrowth takes
 * the same kinds of data in one pass; later messages change single items or values. Items are kept
 * twice, by id in the item collector and by slot in the inventory, and every item handler keeps
 * both in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using UnityEngine;

namespace GEM_NET_LIB
{
    /// <summary>
    /// The character growth messages: the inventory and its items, the role's attributes and money,
    /// battle attributes, cooldowns, gems, skills, runes, stars, the companion, the angel realm,
    /// ghost and soul.
    /// </summary>
    public partial class CClientHandleMessage
    {
        // The angel list is built from the table once for each angel manager (Client.Init makes a
        // new one); later power lists only set the flags.
        private AngelSystemManger m_AngelsLoaded = null;

        /// <summary>
        /// Each On binds an opcode to its message type and handler; OnEmpty binds a handler that
        /// takes no message.
        /// </summary>
        partial void RegisterGrowth()
        {
            On<S2CInventory>(NetOpcodes_S2CEnum.S2C_INVENTORY, LoadInventory);
            On<PBItem>(NetOpcodes_S2CEnum.S2C_ITEM_CREATED, OnItemCreated);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_ITEM_DELETED, OnItemDeleted);
            On<PBItem>(NetOpcodes_S2CEnum.S2C_ITEM_MOVED, OnItemMoved);
            On<S2CItemQuantity>(NetOpcodes_S2CEnum.S2C_ITEM_QUANTITY, OnItemQuantity);
            On<S2CItemData>(NetOpcodes_S2CEnum.S2C_ITEM_DATA, OnItemData);
            On<PBItem>(NetOpcodes_S2CEnum.S2C_ITEM_CHANGE, OnItemChange);
            On<S2CBagSize>(NetOpcodes_S2CEnum.S2C_BAG_SIZE, OnBagSize);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_USE_ITEM, OnUseItem);

            On<RoleAttr>(NetOpcodes_S2CEnum.S2C_ROLE_ATTR, OnRoleAttr);
            On<S2CDiamond>(NetOpcodes_S2CEnum.S2C_DIAMOND, OnDiamond);
            On<S2CPlayerBattleAttr>(NetOpcodes_S2CEnum.S2C_PLAYER_BATTLE_ATTR, OnPlayerBattleAttr);
            On<PBString>(NetOpcodes_S2CEnum.S2C_SYSTEM_CD, OnSystemCD);

            // The gem merge reply has no body; the event alone tells the screens to refresh.
            OnEmpty(NetOpcodes_S2CEnum.S2C_GEM_MERGE, Client.DoGemMerge);
            // These replies are decoded with the request message types, whose fields name the
            // equipment, gem and slot.
            On<C2SGemMakeSlot>(NetOpcodes_S2CEnum.S2C_GEM_MAKE_SLOT, OnGemMakeSlot);
            On<C2SGemEmbed>(NetOpcodes_S2CEnum.S2C_GEM_EMBED, OnGemEmbed);
            On<C2SGemUnload>(NetOpcodes_S2CEnum.S2C_GEM_UNLOAD, OnGemUnload);

            On<S2CSkills>(NetOpcodes_S2CEnum.S2C_SKILL_GET, OnSkillGet);
            On<Skill>(NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, OnSkillUpdate);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SKILL_UNLOAD, OnSkillUnload);
            On<Skill>(NetOpcodes_S2CEnum.S2C_SPRITE_SKILL_EQUIP, OnSpriteSkillEquip);

            On<PBInt>(NetOpcodes_S2CEnum.S2C_RUNE_UPDATE, OnRuneUpdate);
            OnEmpty(NetOpcodes_S2CEnum.S2C_RUNE_OPEN_ATTR, Client.DoRuneOpenSizeChange);

            On<S2CConstellation>(NetOpcodes_S2CEnum.S2C_CONSTELLATION_GET, OnConstellationGet);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_CONSTELLATION_OPEN_STAR, OnConstellationOpenStar);
            On<S2CStarOpenPro>(NetOpcodes_S2CEnum.S2C_STAR_OPEN_PRO, OnStarOpenPro);
            On<PBStar>(NetOpcodes_S2CEnum.S2C_CONSTELLATION_STAR_LEVELUP, Client.DoStarUpgrade);

            On<S2CSprites>(NetOpcodes_S2CEnum.S2C_SPRITE_GET, OnSpriteGet);
            On<PBSprite>(NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, OnSpriteUpdate);
            On<S2CSpriteTrainingResp>(NetOpcodes_S2CEnum.S2C_SPRITE_TRAINING, OnSpriteTraining);
            On<S2CSpriteTrainingResp>(NetOpcodes_S2CEnum.S2C_SPRITE_SAVE_TRAINING, OnSpriteSaveTraining);
            On<PBSprite>(NetOpcodes_S2CEnum.S2C_SPRITE_STIRPS, OnSpriteStirps);
            On<PBSprite>(NetOpcodes_S2CEnum.S2C_SPRITE_FEED, OnSpriteFeed);
            On<PBSprite>(NetOpcodes_S2CEnum.S2C_SPRITE_ADVANCE, OnSpriteAdvance);
            On<PBSprite>(NetOpcodes_S2CEnum.S2C_SPRITE_ADVANCE_PRO, OnSpriteAdvancePro);

            // The three power replies share one body and one handler; only the operation passed on
            // to the angel screen differs.
            On<S2CGodPowerResp>(NetOpcodes_S2CEnum.S2C_POWER_GENERATE, delegate(S2CGodPowerResp msg) { OnGodPower(msg, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE); });
            On<S2CGodPowerResp>(NetOpcodes_S2CEnum.S2C_POWER_SELL, delegate(S2CGodPowerResp msg) { OnGodPower(msg, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_SELL); });
            On<S2CGodPowerResp>(NetOpcodes_S2CEnum.S2C_POWER_COLLECT, delegate(S2CGodPowerResp msg) { OnGodPower(msg, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_PICKUP); });
            On<S2CPowerGenerateBatchResp>(NetOpcodes_S2CEnum.S2C_POWER_GENERATE_BATCH, OnPowerGenerateBatch);
            On<S2CGodPowerEquip>(NetOpcodes_S2CEnum.S2C_POWER_EQUIP, OnGodPowerEquip);
            On<S2CGodPowerEquipOpenSize>(NetOpcodes_S2CEnum.S2C_POWER_EQUIP_OPEN_SIZE, OnGodPowerEquipOpenSize);
            On<S2CGodPowerMergeMessage>(NetOpcodes_S2CEnum.S2C_POWER_MERGE, Client.DoGodPowerMerge);

            On<S2CSoulContract>(NetOpcodes_S2CEnum.S2C_SOUL_GET_CONTRACT, OnSoulContract);
            On<S2CSoulContract>(NetOpcodes_S2CEnum.S2C_SOUL_REFRESH, OnSoulRefresh);
            // Each of these soul replies carries one int that goes straight into its Client event.
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SOUL_SELECT, delegate(PBInt msg) { Client.DoSoulSelect(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SOUL_EJECT, delegate(PBInt msg) { Client.DoSoulDelete(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SOUL_CHALLENGE_BEGIN, delegate(PBInt msg) { Client.DoSoulChallenge(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SOUL_DRAW, delegate(PBInt msg) { Client.DoSoulDirectGet(msg.int_value); });
            On<S2CSoulChallengeEnd>(NetOpcodes_S2CEnum.S2C_SOUL_CHALLENGE_END, delegate(S2CSoulChallengeEnd msg) { Client.DoSoulChallengeWin(msg.success, msg.monster_id); });
            OnEmpty(NetOpcodes_S2CEnum.S2C_SOUL_MERGE, Client.DoGhostMerge);
            OnEmpty(NetOpcodes_S2CEnum.S2C_GHOST_FAST_TAME_STOP, Client.DoGhostFastTameStop);
            On<S2CSoulPossess>(NetOpcodes_S2CEnum.S2C_SOUL_POSSESS, Client.DoGhostAccretaAward);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_SOUL_EQUIP, OnSoulEquip);
        }

        #region enter
        /// <summary>
        /// The entered role's inventory, cooldowns, god powers and stars from the enter reply; the
        /// account part's enter handler takes them over before it raises EnterResp.
        /// </summary>
        private void OnEnterGrowth(S2CEnterData data)
        {
            if (data.item_attrs != null)
            {
                LoadInventory(data.item_attrs);
            }
            if (data.role_attr != null)
            {
                // The rune and angel bag sizes come from the role attributes, not from the bag
                // list, so they are set here apart from LoadInventory.
                Client.Inventory.SetRuneBagMagSize(data.role_attr.rune_bag_size);
                Client.Inventory.SetAngleMagSize(data.role_attr.godpower_bag_size);
            }
            if (data.systemcd != null)
            {
                Client.SysCDGroup.Init(data.systemcd.str_value);
            }
            if (data.powers != null)
            {
                LoadPowers(data.powers);
            }
            // This runs on every enter, whatever the reply carries.
            Client.AngelMgr.InitPowerEqip(data.godpower_equip);
            // The parameterless Init runs only while the star list is empty, so a second enter
            // skips it. The reply's constellation and star lists below are applied either way.
            if (Client.StarMgr.GetStarList().Count == 0)
            {
                Client.StarMgr.Init();
            }
            if (data.constellation != null)
            {
                Client.StarMgr.Init(data.constellation.constellation);
            }
            if (data.star_open_pro != null)
            {
                Client.StarMgr.InitStarProList(data.star_open_pro.stars);
            }
            if (data.stars != null)
            {
                Client.StarMgr.InitStarUpgradeList(data.stars.stars);
            }
            if (data.role_attr != null)
            {
                Client.StarMgr.SetStone(data.role_attr.star_stone);
            }
            // The same Init that OnSoulEquip calls with the equipment id.
            Client.GhostMar.Init(data.equip_soul);
        }
        #endregion

        #region inventory
        /// <summary>
        /// Replaces the whole inventory: the bags take their sizes, then every item is placed at its
        /// slot and kept by id.
        /// </summary>
        private void LoadInventory(S2CInventory msg)
        {
            // All 24 bags are emptied first, and each old item is also dropped from the collector
            // by id. Items missing from the new list therefore linger neither by slot nor by id.
            for (int bag = 0; bag < 24; bag++)
            {
                CContainer container = Client.Inventory.GetContainerEx(bag);
                for (int i = 0; i < container.GetCapability(); i++)
                {
                    CItem old = container.LookItem(i);
                    if (old != null)
                    {
                        // The collector entry goes before the slot is cleared; the item object is
                        // left to the collector.
                        Client.ItemCollector.DeleteItem(old.m_lItemID);
                        Client.Inventory.SetItem(InventoryFormula.MakeSlot(bag, i), null);
                    }
                }
            }
            foreach (S2CBagSize size in msg.bags)
            {
                // Bag sizes are applied before any item is placed.
                Client.Inventory.GetContainerEx(size.bag).IncreaseCapability(size.size);
            }
            foreach (PBItem pb in msg.items)
            {
                AddItem(pb);
            }
        }

        private CItem AddItem(PBItem pb)
        {
            CItem item = new CItem();
            item.Init(pb.data, pb.item_id);
            // Any entry already kept under this id is dropped first, so a second create or a
            // reload for the same id replaces it.
            Client.ItemCollector.DeleteItem(pb.item_id);
            Client.ItemCollector.AddItem(pb.item_id, item);
            // The slot in the message decides the bag and cell the item goes to.
            Client.Inventory.SetItem(pb.slot, item);
            return item;
        }

        /// <summary>
        /// Returns null and logs a warning for an id the collector doesn't hold; every caller then
        /// drops the message.
        /// </summary>
        private static CItem FindItem(long itemID)
        {
            CItem item;
            if (Client.ItemCollector.FindItem(itemID, out item))
            {
                return item;
            }
            Debug.LogWarning("unknown item " + itemID);
            return null;
        }

        private void OnItemCreated(PBItem msg)
        {
            // The new item reaches the event after it is in both the collector and its slot.
            Client.DoItemCreated(AddItem(msg));
        }

        private void OnItemDeleted(PBLong msg)
        {
            CItem item = FindItem(msg.long_value);
            if (item == null)
            {
                return;
            }
            // The slot is read before the item leaves the bag and is passed with the event, so
            // screens know which cell to empty.
            int slot = item.m_nSlot;
            Client.Inventory.SetItem(slot, null);
            // The item leaves both stores before the deleted event, so a screen that looks it up
            // by id on the event no longer finds it.
            Client.ItemCollector.DeleteItem(item.m_lItemID);
            Client.DoItemDeleted(item, slot);
        }

        private void OnItemMoved(PBItem msg)
        {
            CItem item = FindItem(msg.item_id);
            if (item == null)
            {
                return;
            }
            // The old slot is saved before SetItem places the item at msg.slot, so the event can
            // name the cell it left.
            int src_slot = item.m_nSlot;
            Client.Inventory.SetItem(msg.slot, item);
            Client.DoItemSet(item, src_slot);
        }

        private void OnItemQuantity(S2CItemQuantity msg)
        {
            CItem item = FindItem(msg.item_id);
            if (item == null)
            {
                return;
            }
            // The event gets the difference, not the new total: 5 held and 8 sent gives +3, and 8
            // held and 2 sent gives -6.
            int change = msg.quantity - item.m_nQuantity;
            item.m_nQuantity = msg.quantity;
            Client.DoItemQuantityChange(item, change);
        }

        /// <summary>
        /// The item's data string changed (strengthen level, god power level, ghost exp ...).
        /// </summary>
        private void OnItemData(S2CItemData msg)
        {
            CItem item = FindItem(msg.item_id);
            if (item == null)
            {
                return;
            }
            // Only the data string is updated; the item keeps its slot and quantity fields as they
            // were.
            item.UpdateData(msg.data);
            Client.DoItemDataChange(item);
        }

        /// <summary>
        /// The whole item was replaced (e.g. its rune slots after inlay or refining); it keeps its
        /// slot, which Init clears.
        /// </summary>
        private void OnItemChange(PBItem msg)
        {
            CItem item = FindItem(msg.item_id);
            if (item == null)
            {
                return;
            }
            int slot = item.m_nSlot;
            item.Init(msg.data, msg.item_id);
            item.m_nSlot = slot;
            Client.DoItemChange(item);
        }

        private void OnBagSize(S2CBagSize msg)
        {
            Client.Inventory.GetContainerEx(msg.bag).IncreaseCapability(msg.size);
            // Only bags 0, 2, 3 and 4 raise an event. Bags 3 and 4 also store the size on the role
            // object, which OnRoleAttr compares against, so a later role attribute with the same
            // size raises no second event.
            switch (msg.bag)
            {
                case 0:
                    Client.DoBagSizeChanged();
                    break;
                case 2:
                    Client.DoGemBagSizeChanged();
                    break;
                case 3:
                    Client.ClientRole.rune_bag_size = msg.size;
                    Client.DoRuneBagSizeChanged();
                    break;
                case 4:
                    Client.ClientRole.godpower_bag_size = msg.size;
                    Client.DoAngelBagSizeChanged();
                    break;
            }
        }

        /// <summary>
        /// The item action was answered: the tooltip buttons it disabled are usable again; a
        /// failure shows its error text.
        /// </summary>
        private void OnUseItem(PBInt msg)
        {
            // 0 is success; any other value is an error code that ShowError displays. The buttons
            // are enabled again in both cases.
            if (msg.int_value != 0)
            {
                ShowError(msg.int_value);
            }
            Client.DoBtnEnable();
        }
        #endregion

        #region role attributes
        /// <summary>
        /// The role's attributes after a change: the new values are taken over and each value that
        /// differs from the old one raises its event.
        /// </summary>
        private void OnRoleAttr(RoleAttr role)
        {
            // The new object replaces the old one whole; the old one is kept only to compare
            // fields.
            RoleAttr old = Client.ClientRole;
            Client.ClientRole = role;
            // The first attributes ever received have nothing to compare with, so they raise no
            // change event.
            if (old == null)
            {
                return;
            }
            if (role.level != old.level || role.exp != old.exp)
            {
                // Any level or exp change raises the event, and the flag is true only for a level
                // up. Exp gained within the same level passes false.
                Client.DoExpLevelChanged(role.level > old.level);
            }
            if (role.money != old.money)
            {
                Client.DoMoneyChanged();
            }
            if (role.coin != old.coin)
            {
                // A coin change is reported as the blue diamond type, the same type OnDiamond
                // passes for blue.
                Client.DoDiamondChanged((int)EDiamondTypes.E_DIAMOND_BLUE);
            }
            if (role.honor != old.honor)
            {
                Client.DoHonorChanged();
            }
            if (role.prestige != old.prestige)
            {
                // The prestige event gets the new value itself.
                Client.DoPrestigeChanged(role.prestige);
            }
            if (role.godpower_piece != old.godpower_piece)
            {
                Client.DoGodPowerChanged();
            }
            if (role.stamina != old.stamina)
            {
                // The stamina event gets the new value itself.
                Client.DoStamina(role.stamina);
            }
            if (role.rune_stone != old.rune_stone)
            {
                Client.DoRuneStoneChange();
            }
            if (role.star_stone != old.star_stone)
            {
                // The star manager takes the new stone count before the event, so the star page
                // reads the new amount.
                Client.StarMgr.SetStone(role.star_stone);
                Client.DoUpdateStarPro();
            }
            if (role.rune_bag_size != old.rune_bag_size)
            {
                // The inventory takes the new size before the event, as on entering.
                Client.Inventory.SetRuneBagMagSize(role.rune_bag_size);
                Client.DoRuneBagSizeChanged();
            }
            if (role.godpower_bag_size != old.godpower_bag_size)
            {
                Client.Inventory.SetAngleMagSize(role.godpower_bag_size);
                Client.DoAngelBagSizeChanged();
            }
        }

        private void OnDiamond(S2CDiamond msg)
        {
            // Types other than red and blue store nothing, but still raise the event with their
            // type.
            if (msg.type == (int)EDiamondTypes.E_DIAMOND_RED)
            {
                Client.RedDiamond = msg.count;
            }
            else if (msg.type == (int)EDiamondTypes.E_DIAMOND_BLUE)
            {
                Client.BlueDiamond = msg.count;
            }
            Client.DoDiamondChanged(msg.type);
        }

        private void OnPlayerBattleAttr(S2CPlayerBattleAttr msg)
        {
            // The whole battle attribute set is replaced before the event.
            Client.RoleBattle.Battle = msg.player_attr;
            Client.DoBattleAttrChanged();
        }

        /// <summary>
        /// The cooldowns as they run now. SystemCD2.Init, the entry's, makes new cups; an update fills
        /// each cup in place, so a screen that shows a cup (the cooldown tip) sees its new time.
        /// </summary>
        private void OnSystemCD(PBString msg)
        {
            // A throwaway SystemCD2 parses the string only so that each cup's values can be read.
            SystemCD2 now = new SystemCD2();
            now.Init(msg.str_value);
            for (int type = 0; type < SystemCD2.type_max; type++)
            {
                TimeWaterCup cup = now.GetWaterCup(type);
                // Forbid is passed as 1 or 0, and both amounts are passed as long.
                Client.SysCDGroup.GetWaterCup(type).InitWater((long)cup.NowML, cup.Forbid ? 1 : 0, (long)cup.GetFullML());
            }
        }
        #endregion

        #region gems
        private void OnGemMakeSlot(C2SGemMakeSlot msg)
        {
            // The gem events get the ids and slot straight from the reply.
            Client.DoGemMakeSlot(msg.item_id, msg.gem_slot);
        }

        private void OnGemEmbed(C2SGemEmbed msg)
        {
            Client.DoGemEmbed(msg.equip_item_id, msg.gem_item_id, msg.gem_slot);
        }

        private void OnGemUnload(C2SGemUnload msg)
        {
            Client.DoGemUnLoad(msg.equip_item_id, msg.gem_slot);
        }
        #endregion

        #region skills and runes
        /// <summary>
        /// The role's whole skill list: the skill tables of its profession and of the companion are
        /// rebuilt, then each learnt skill takes its level and position.
        /// </summary>
        private void OnSkillGet(S2CSkills msg)
        {
            // A list that arrives after the role has left is dropped.
            if (Client.ClientRole == null)
            {
                return;
            }
            // Init builds the profession's table from the role's occupation and InitFiarySkill the
            // companion's. Both run before the learnt skills, so those land on freshly built
            // entries.
            Client.RoleSkills.Init(Client.ClientRole.occupation);
            Client.RoleSkills.InitFiarySkill();
            foreach (Skill skill in msg.skills)
            {
                SetSkill(skill);
            }
            // -1 is passed for the whole list, where OnSkillUpdate passes the single skill's id.
            Client.DoSkillDataUpdate(-1);
        }

        private void OnSkillUpdate(Skill skill)
        {
            SetSkill(skill);
            Client.DoSkillDataUpdate(skill.skill_id);
        }

        private static void SetSkill(Skill skill)
        {
            // Every skill message is applied to all three tables by id alike.
            Client.RoleSkills.SetSkillInfo(skill.skill_id, skill.level, skill.pos);
            Client.RoleSkills.SetFairyPassiveSkillInfo(skill.skill_id, skill.level);
            Client.RoleSkills.SetFairyActiveSkillInfo(skill.skill_id, skill.level, skill.pos);
        }

        private void OnSkillUnload(PBInt msg)
        {
            // Only the event is raised; no skill table is changed here.
            Client.DoSkillUnload(msg.int_value);
        }

        private void OnSpriteSkillEquip(Skill skill)
        {
            // Only the companion's active table is set here, unlike SetSkill.
            Client.RoleSkills.SetFairyActiveSkillInfo(skill.skill_id, skill.level, skill.pos);
            Client.DoSpriteEquipUPdate(skill.skill_id);
        }

        private void OnRuneUpdate(PBInt msg)
        {
            Client.DoRuneUpdate(msg.int_value);
        }
        #endregion

        #region stars
        private void OnConstellationGet(S2CConstellation msg)
        {
            // The constellation from the reply replaces the star manager's before the event.
            Client.StarMgr.Init(msg.constellation);
            Client.DoConstellationGet();
        }

        private void OnConstellationOpenStar(PBInt msg)
        {
            // The opened star's value both goes to the star manager and goes with the event.
            Client.StarMgr.Init(msg.int_value);
            Client.DoConstellationOpenStar(msg.int_value);
        }

        private void OnStarOpenPro(S2CStarOpenPro msg)
        {
            // The star list is taken over before the star page is told to update.
            Client.StarMgr.InitStarProList(msg.stars);
            Client.DoUpdateStarPro();
        }
        #endregion

        #region companion
        private void OnSpriteGet(S2CSprites msg)
        {
            // The whole companion list is replaced; OnSpriteUpdate below changes just one.
            Client.FairyMgr.SetSprites(msg.sprites);
            Client.DoSpriteUPdate();
        }

        private void OnSpriteUpdate(PBSprite msg)
        {
            Client.FairyMgr.UpdateSprite(msg);
            Client.DoSpriteUPdate();
        }

        /// <summary>
        /// The companion takes the offered (false) or saved (true) training values, which the
        /// training page shows when the event is raised.
        /// </summary>
        private void OnSpriteTraining(S2CSpriteTrainingResp msg)
        {
            // false marks the offered values, true the saved ones; both go through SetTraining.
            SetTraining(msg.trainingValue, false);
        }

        private void OnSpriteSaveTraining(S2CSpriteTrainingResp msg)
        {
            SetTraining(msg.trainingValue, true);
        }

        private static void SetTraining(PBSpriteTrainingValue value, bool saved)
        {
            // Without a companion the values are not kept, but the event still goes out.
            CFairy fairy = Client.FairyMgr.GetFairy();
            if (fairy != null)
            {
                fairy.SetTrainingValue(value, saved);
            }
            Client.DoFairyDataUpdate(value, saved);
        }

        private void OnSpriteStirps(PBSprite msg)
        {
            // The stirps, feed and advance replies only raise events with the reply's fields; no
            // companion state is changed here.
            Client.DoSpriteStirpsResp(msg.bag, msg.sprite_id);
        }

        private void OnSpriteFeed(PBSprite msg)
        {
            Client.DoSpriteFeed(msg.bag, msg.experience);
        }

        private void OnSpriteAdvance(PBSprite msg)
        {
            Client.DoSpriteAdvance(msg.bag, msg.sprite_id, msg.experience, msg.advance_probability);
        }

        private void OnSpriteAdvancePro(PBSprite msg)
        {
            Client.DoSpriteAdvancePro(msg.bag, msg.advance_probability);
        }
        #endregion

        #region angel realm
        private void LoadPowers(S2CPowers powers)
        {
            if (m_AngelsLoaded != Client.AngelMgr)
            {
                Client.AngelMgr.Init(powers.npc, powers.power);
                // The manager is remembered after its Init, so the next power list for it only
                // updates flags.
                m_AngelsLoaded = Client.AngelMgr;
            }
            else
            {
                Client.AngelMgr.InitFlag(powers.npc, powers.power);
            }
        }

        /// <summary>
        /// The angels and collected powers after a summon, a sale or a pick-up; change lists the
        /// positions that changed.
        /// </summary>
        private void OnGodPower(S2CGodPowerResp msg, ENUM_ANGEL_OPERATE op)
        {
            // The powers are loaded before the event, so the angel screen reads the new positions.
            LoadPowers(msg.godPower);
            Client.DoGodPowerUpdate(msg.change, op);
        }

        private void OnPowerGenerateBatch(S2CPowerGenerateBatchResp msg)
        {
            // A non-zero result is an error code; it is shown and the angel state stays as it was.
            if (msg.result != 0)
            {
                ShowError(msg.result);
                return;
            }
            LoadPowers(msg.powers);
            // A batch reports no changed positions, so an empty list goes with the event.
            Client.DoGodPowerUpdate(new List<int>(), ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE);
        }

        private void OnGodPowerEquip(S2CGodPowerEquip msg)
        {
            // The equipped powers are replaced before the equip event.
            Client.AngelMgr.InitPowerEqip(msg.godPowerEquips);
            Client.DoGodPowerEquipUpdate();
        }

        private void OnGodPowerEquipOpenSize(S2CGodPowerEquipOpenSize msg)
        {
            // The open equip size and a new equip list raise the same event.
            Client.AngelMgr.ChangeOpenSize(msg.equipOpenSize);
            Client.DoGodPowerEquipUpdate();
        }
        #endregion

        #region ghost and soul
        private void OnSoulContract(S2CSoulContract msg)
        {
            // The contract is stored whole. OnSoulRefresh stores it the same way; only the raised
            // event differs.
            Client.SoulManager.SoulContract = msg;
            Client.DoSoulGetContract();
        }

        private void OnSoulRefresh(S2CSoulContract msg)
        {
            Client.SoulManager.SoulContract = msg;
            Client.DoSoulRefresh();
        }

        /// <summary>
        /// The equipment that now carries the ghost (0: none).
        /// </summary>
        private void OnSoulEquip(PBLong msg)
        {
            // The ghost's equipment is stored before the success event.
            Client.GhostMar.Init(msg.long_value);
            Client.DoGhostOperateSuccess();
        }
        #endregion
    }
}
