// Stand-in for the game server's character growth requests: bag and items, equipment strengthening and crafting, gems, skills, cooldowns, runes, stars, the companion, the angel realm, ghosts and soul monsters.
using System;
using System.Collections.Generic;
using System.Linq;
using net_protocol;

namespace GameServer
{
    /// <summary>The growth state of a role, made on its first enter.</summary>
    public partial class Role
    {
        public List<PBItem> BagItems;
        public Dictionary<int, int> BagSizes;
        public List<Skill> Skills;
        public List<PBSprite> Sprites;
        public PBSpriteTrainingValue Training;
        public S2CPowers Powers;
        public List<PBGodPowerEquip> PowerEquips;
        public List<PBConstellation> Constellation;
        public List<PBStar> Stars;
        public S2CSoulContract Soul;
        public long EquipSoul;
        // When the strengthen and skill level-up cooldowns run out, and whether each forbids its action until then.
        public DateTime[] CooldownEnd;
        public bool[] CooldownForbid;
    }

    public partial class GameService
    {
        // Item indexes of the stand-in's items (rows of the item table and of the table of their kind).
        public const int ITEM_SWORD = 10004;
        public const int ITEM_GEM = 30001;
        public const int ITEM_GREAT_GEM = 30002;
        public const int ITEM_RUNE = 40001;
        public const int ITEM_POWER = 60001;
        public const int ITEM_BRIGHT_POWER = 60002;
        public const int ITEM_GHOST = 80001;
        public const int ITEM_TAME = 50501;

        // Gold and diamonds short: the social part's ERR_NOT_ENOUGH_GOLD / ERR_NOT_ENOUGH_DIAMOND.
        public const int ERR_NO_ITEM = -100301;
        // A purchase, collect or take-off finds no free slot in the role's own bag; ERR_OTHER_BAG_FULL: a present finds none in the friend's bag.
        public const int ERR_BAG_FULL = (int)EClientText.E_CT_2104;
        public const int ERR_OTHER_BAG_FULL = (int)EClientText.E_CT_2105;
        // The equipment is strengthened up to the role's level.
        public const int ERR_STR_LEVEL = -100302;
        // The action waits for its cooldown.
        public const int ERR_COOLDOWN = -100303;
        // The role's level or honour is too low.
        public const int ERR_LEVEL = -100304;
        public const int ERR_NO_HONOR = -100305;
        public const int ERR_NO_STONES = -100306;
        // The companion has not eaten the food its next form needs.
        public const int ERR_HUNGRY = -100307;
        public const int ERR_NO_CHIPS = -100308;
        // A locked god power is not eaten by a merge; a group wears no more than its open positions.
        public const int ERR_POWER_LOCKED = -100309;
        public const int ERR_NO_POWER_SLOT = -100310;
        // No cooldown runs to be cleared.
        public const int ERR_NO_COOLDOWN = -100311;
        // The companion's form has no next form (Numen's Next 0); an egg's is the race it chooses: the client's own text for that (ItemOperator).
        public const int ERR_LAST_FORM = -100312;
        public const int TEXT_EGG = 6307;
        // A tame goes no higher than the tame page's table (Soul_Quality) has a row for.
        public const int ERR_TOP_QUALITY = -100313;
        // The star page opens star upgrades from this role level (StarSystemManager.OpenUpgradeLv).
        public const int STAR_UPGRADE_LEVEL = 40;

        // A strengthen or skill level adds to its cooldown; past the limit the action waits for it to run out.
        public const int STR_CD = 50;
        public const int CD_LIMIT = 120;

        private const int BAG_MAIN = 0, BAG_GEM = 2, BAG_RUNE = 3, BAG_POWER = 4, BAG_GHOST = 5, BAG_EQUIP = 8;
        public const int ITEM_CRAFTED_SWORD = 10005;
        public const int ITEM_PLAN = 70001;
        public const int ITEM_INGOT = 20003;
        public const int ITEM_SKILL_BOOK = 50301;

        private long m_NextItemId = 5000001;

        partial void RegisterGrowth()
        {
            OnEmpty(NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR, OnBattleAttr);
            On<C2SUseItem>(NetOpcodes_C2SEnum.C2S_USE_ITEM, OnUseItem);
            On<C2SItemMove>(NetOpcodes_C2SEnum.C2S_EQUIP_OFF_ITEM, OnEquipOff);
            On<C2SItemSell>(NetOpcodes_C2SEnum.C2S_SOLD_ITEM, OnSellItem);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ITEM, delegate(Session s, PBLong m) { DropItem(s, FindBagItem(s, m.long_value)); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_BAG, delegate(Session s, PBInt m) { BuyBagSlot(s, BAG_MAIN, DataCountEnum.OPEN_INVENTORY_BAG); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_GEM_BAG, delegate(Session s, PBInt m) { GrowBag(s, BAG_GEM, m.int_value); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_RUNE_BAG, delegate(Session s, PBInt m) { BuyBagSlot(s, BAG_RUNE, DataCountEnum.OPEN_RUNE_BAG); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_GODPOWER_BAG, delegate(Session s, PBInt m) { BuyBagSlot(s, BAG_POWER, DataCountEnum.OPEN_GODPOWER_BAG); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_INVENTORY_REARRANGE, OnRearrange);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_STR_EQUIP, OnStrEquip);
            On<C2SEquipCraftDirect>(NetOpcodes_C2SEnum.C2S_EQUIP_CRAFT_DIRECT, OnCraft);
            On<C2SUnfreezeSysCD>(NetOpcodes_C2SEnum.C2S_UNFREEZE_SYSCD, OnUnfreeze);

            On<C2SGemMakeSlot>(NetOpcodes_C2SEnum.C2S_GEM_MAKE_SLOT, OnGemMakeSlot);
            On<C2SGemEmbed>(NetOpcodes_C2SEnum.C2S_GEM_EMBED, OnGemEmbed);
            On<C2SGemUnload>(NetOpcodes_C2SEnum.C2S_GEM_UNLOAD, OnGemUnload);
            On<C2SGemMerge>(NetOpcodes_C2SEnum.C2S_GEM_MERGE, OnGemMerge);

            OnEmpty(NetOpcodes_C2SEnum.C2S_SKILL_GET, SendSkills);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UPDATE, OnSkillUpdate);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_EQUIP, OnSkillEquip);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UNLOAD, OnSkillUnload);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SKILL_GEN, OnSpriteSkillGen);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SKILL_EQUIP, OnSpriteSkillEquip);

            On<C2SRuneEmbed>(NetOpcodes_C2SEnum.C2S_RUNE_EMBED, OnRuneEmbed);
            On<C2SRuneUnload>(NetOpcodes_C2SEnum.C2S_RUNE_UNLOAD, OnRuneUnload);
            On<C2SRuneLockAttr>(NetOpcodes_C2SEnum.C2S_RUNE_LOCK_ATTR, OnRuneLock);
            On<C2SRuneInherit>(NetOpcodes_C2SEnum.C2S_RUNE_INHERIT, OnRuneInherit);

            OnEmpty(NetOpcodes_C2SEnum.C2S_CONSTELLATION_GET, delegate(Session s) { Send(s, NetOpcodes_S2CEnum.S2C_CONSTELLATION_GET, Constellation(s.Role)); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_OPEN_STAR, OnOpenStar);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_STAR_LEVELUP, OnStarLevelUp);

            OnEmpty(NetOpcodes_C2SEnum.C2S_SPRITE_GET, SendSprites);
            On<C2SSpriteTraining>(NetOpcodes_C2SEnum.C2S_SPRITE_TRAINING, OnSpriteTraining);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SAVE_TRAINING, OnSpriteSave);
            On<C2SSpriteStirps>(NetOpcodes_C2SEnum.C2S_SPRITE_STIRPS, OnSpriteStirps);
            On<C2SSpriteFeed>(NetOpcodes_C2SEnum.C2S_SPRITE_FEED, OnSpriteFeed);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_ADVANCE, OnSpriteAdvance);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_ADVANCE_PROBABILITY, OnSpriteAdvancePro);

            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_GENERATE, OnPowerGenerate);
            OnEmpty(NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC, OnPowerEnableNpc);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_SELL, OnPowerSell);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_COLLECT, OnPowerCollect);
            OnEmpty(NetOpcodes_C2SEnum.C2S_POWER_GENERATE_BATCH, OnPowerBatch);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_SELL_IN_BAG, OnPowerSellInBag);
            On<C2SGodPowerEquip>(NetOpcodes_C2SEnum.C2S_POWER_EQUIP, OnPowerEquip);
            On<C2SGodPowerOffload>(NetOpcodes_C2SEnum.C2S_POWER_OFFLOAD, OnPowerOffload);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_LOCK, delegate(Session s, PBInt m) { LockPower(s, m.int_value, 1); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_UNLOCK, delegate(Session s, PBInt m) { LockPower(s, m.int_value, 0); });
            On<PBGodPowerMove>(NetOpcodes_C2SEnum.C2S_POWER_MOVE, OnPowerMove);
            On<C2SMerge>(NetOpcodes_C2SEnum.C2S_POWER_MERGE, OnPowerMerge);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_EXCHANGE, OnPowerExchange);

            On<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_EQUIP, OnSoulEquip);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_DELETE, OnSoulDelete);
            On<C2SSoulMerge>(NetOpcodes_C2SEnum.C2S_SOUL_MERGE, OnSoulMerge);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_TAME, OnSoulTame);
            OnEmpty(NetOpcodes_C2SEnum.C2S_SOUL_GET_CONTRACT, delegate(Session s) { Send(s, NetOpcodes_S2CEnum.S2C_SOUL_GET_CONTRACT, s.Role.Soul); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_SOUL_REFRESH, OnSoulRefresh);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_EJECT, OnSoulEject);
            OnEmpty(NetOpcodes_C2SEnum.C2S_SOUL_DRAW, OnSoulDraw);
            OnEmpty(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_BEGIN, OnSoulChallenge);
            On<C2SSoulChallengeEnd>(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_END, OnSoulChallengeEnd);
        }

        #region enter
        /// <summary>
        /// A role's first enter gives it god power chips, star stones, a sword with the plan and steel of its craft, a skill book, a gem, a rune, two ghosts
        /// and a tame stone, its profession's first skill, a companion, the angels and the stars.
        /// </summary>
        private void InitGrowth(Role role)
        {
            // Gold and diamonds come with the social part's starting purse.
            role.Attr.godpower_piece += 100;
            role.Attr.rune_bag_size = 8;
            role.Attr.star_stone = 160;
            role.Attr.godpower_bag_size = 8;
            role.BagItems = new List<PBItem>();
            role.BagSizes = new Dictionary<int, int>();
            role.BagSizes[BAG_MAIN] = 24;
            role.BagSizes[BAG_GEM] = 24;
            role.BagSizes[BAG_RUNE] = 8;
            role.BagSizes[BAG_POWER] = 8;
            role.BagSizes[BAG_GHOST] = 24;
            NewItem(role, BAG_MAIN, ITEM_SWORD, 1, "sl=0");
            NewItem(role, BAG_MAIN, ITEM_TAME, 5, string.Empty);
            NewItem(role, BAG_MAIN, ITEM_PLAN, 1, string.Empty);
            NewItem(role, BAG_MAIN, ITEM_INGOT, 2, string.Empty);
            NewItem(role, BAG_GEM, ITEM_GEM, 2, string.Empty);
            NewItem(role, BAG_RUNE, ITEM_RUNE, 1, string.Empty);
            NewItem(role, BAG_RUNE, ITEM_RUNE, 1, string.Empty);
            // The first ghost is worn (nothing in the game equips one: the ghost window's equip button is not there).
            role.EquipSoul = NewItem(role, BAG_GHOST, ITEM_GHOST, 1, "exp=0#lvl=1#q=10").item_id;
            NewItem(role, BAG_GHOST, ITEM_GHOST, 1, "exp=0#lvl=1#q=10");
            role.Skills = new List<Skill>();
            // The profession's first active skill (the Skills table's first Skill_Type 1 row of its profession), learnt.
            string[] first = TableRows("Skills.txt", "Id", "Skill_Type", "UseProfession").Find(delegate(string[] r) { int p; return r[1] == "1" && int.TryParse(r[2], out p) && (p & (1 << role.Attr.occupation)) != 0; });
            if (first != null)
            {
                FindSkill(role, int.Parse(first[0])).level = 1;
            }
            NewItem(role, BAG_MAIN, ITEM_SKILL_BOOK, 1, string.Empty);
            role.Sprites = new List<PBSprite>();
            PBSprite sprite = new PBSprite();
            sprite.sprite_id = CFairy.MinLevelID;
            // A companion's gear is its sprite bag (16 for the first).
            sprite.bag = 16;
            sprite.level = 1;
            sprite.selected = 1;
            sprite.trainingValue = new PBSpriteTrainingValue();
            role.Sprites.Add(sprite);
            role.Powers = new S2CPowers();
            // An angel a row of the Angel table; the first is awake.
            foreach (int[] angel in AngelRows())
            {
                role.Powers.npc.Add(role.Powers.npc.Count == 0 ? 1 : 0);
            }
            // The god powers worn by the hero (group 0), the ghost (1) and the companion (its bag).
            role.PowerEquips = new List<PBGodPowerEquip>();
            foreach (int group in new int[] { 0, 1, sprite.bag })
            {
                PBGodPowerEquip equip = new PBGodPowerEquip();
                equip.group = group;
                equip.open_size = 4;
                role.PowerEquips.Add(equip);
            }
            role.Constellation = new List<PBConstellation>();
            role.Stars = new List<PBStar>();
            role.Soul = new S2CSoulContract();
            role.Soul.optional_souls.Add(1);
            role.Soul.optional_souls.Add(2);
            role.Soul.optional_souls.Add(3);
            role.Soul.challenge_soul = 1;
            role.CooldownEnd = new DateTime[] { DateTime.UtcNow, DateTime.UtcNow };
            role.CooldownForbid = new bool[2];
            foreach (DataCountEnum bought in new DataCountEnum[] { DataCountEnum.OPEN_INVENTORY_BAG, DataCountEnum.OPEN_GODPOWER_BAG, DataCountEnum.OPEN_RUNE_BAG })
            {
                PBCount count = new PBCount();
                count.id = (int)bought;
                role.DataCounts.Add(count);
            }
        }

        partial void FillEnterGrowth(Session session, S2CEnterData data)
        {
            Role role = session.Role;
            if (role.BagItems == null)
            {
                InitGrowth(role);
            }
            data.item_attrs = Inventory(role);
            data.systemcd = SystemCD(role);
            data.powers = role.Powers;
            data.godpower_equip.AddRange(role.PowerEquips);
            data.constellation = Constellation(role);
            S2CStars stars = new S2CStars();
            stars.stars.AddRange(role.Stars);
            data.stars = stars;
            data.equip_soul = role.EquipSoul;
        }

        /// <summary>The client never asks for its skills, companions or soul contract: they follow the enter reply.</summary>
        partial void AfterEnterGrowth(Session session)
        {
            SendSkills(session);
            SendSprites(session);
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_GET_CONTRACT, session.Role.Soul);
        }
        #endregion

        #region items
        private PBItem NewItem(Role role, int bag, int index, int quantity, string data)
        {
            PBItem item = new PBItem();
            item.item_id = m_NextItemId++;
            item.slot = FreeSlot(role, bag);
            item.data = new ItemData();
            item.data.item_index = index;
            item.data.quantity = quantity;
            item.data.data = data;
            if (bag == BAG_RUNE)
            {
                item.data.rune_slots.Add(NewRuneSlot(index));
            }
            else if (bag == BAG_POWER && string.IsNullOrEmpty(data))
            {
                item.data.data = "exp=0#lvl=1#lck=0";
            }
            role.BagItems.Add(item);
            return item;
        }

        private void GiveItem(Session session, int bag, int index, int quantity, string data)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_CREATED, NewItem(session.Role, bag, index, quantity, data));
        }

        /// <summary>A bag with no free slot refuses another item with the game's full-bag text (the sender's own, or another's).</summary>
        private bool BagFull(Session session, Role role, int bag)
        {
            if (FreeSlots(role, bag) > 0)
            {
                return false;
            }
            SendError(session, role == session.Role ? ERR_BAG_FULL : ERR_OTHER_BAG_FULL);
            return true;
        }

        /// <summary>The free slots of a bag.</summary>
        private static int FreeSlots(Role role, int bag)
        {
            return role.BagSizes[bag] - role.BagItems.FindAll(delegate(PBItem it) { return it.slot >> 12 == bag; }).Count;
        }

        private static int FreeSlot(Role role, int bag)
        {
            for (int i = 0; ; i++)
            {
                int slot = (bag << 12) | i;
                if (role.BagItems.Find(delegate(PBItem it) { return it.slot == slot; }) == null)
                {
                    return slot;
                }
            }
        }

        private static PBItem FindBagItem(Session session, long itemId)
        {
            return session.Role.BagItems.Find(delegate(PBItem it) { return it.item_id == itemId; });
        }

        private static PBItem ItemAt(Session session, int slot)
        {
            return session.Role.BagItems.Find(delegate(PBItem it) { return it.slot == slot; });
        }

        private static S2CInventory Inventory(Role role)
        {
            S2CInventory inv = new S2CInventory();
            foreach (KeyValuePair<int, int> size in role.BagSizes)
            {
                S2CBagSize bag = new S2CBagSize();
                bag.bag = size.Key;
                bag.size = size.Value;
                inv.bags.Add(bag);
            }
            inv.items.AddRange(role.BagItems);
            return inv;
        }

        private void DropItem(Session session, PBItem item)
        {
            if (item == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            session.Role.BagItems.Remove(item);
            PBLong id = new PBLong();
            id.long_value = item.item_id;
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_DELETED, id);
        }

        /// <summary>Takes count off a stack; the last one removes the item.</summary>
        private void TakeFromItem(Session session, PBItem item, int count)
        {
            if (item.data.quantity <= count)
            {
                DropItem(session, item);
                return;
            }
            item.data.quantity -= count;
            S2CItemQuantity q = new S2CItemQuantity();
            q.item_id = item.item_id;
            q.quantity = item.data.quantity;
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_QUANTITY, q);
        }

        /// <summary>An item moves; gear put on or taken off changes the battle attributes.</summary>
        private void PutItem(Session session, PBItem item, int slot)
        {
            bool worn = item.slot >> 12 == BAG_EQUIP || slot >> 12 == BAG_EQUIP;
            item.slot = slot;
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_MOVED, item);
            if (worn) OnBattleAttr(session);
        }

        /// <summary>An item's data changes; worn gear's (strengthened, gems) changes the battle attributes.</summary>
        private void SetItemData(Session session, PBItem item, string data)
        {
            item.data.data = data;
            S2CItemData msg = new S2CItemData();
            msg.item_id = item.item_id;
            msg.data = data;
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_DATA, msg);
            if (item.slot >> 12 == BAG_EQUIP) OnBattleAttr(session);
        }

        private void SendUseResult(Session session, int result)
        {
            PBInt msg = new PBInt();
            msg.int_value = result;
            Send(session, NetOpcodes_S2CEnum.S2C_USE_ITEM, msg);
        }

        private void SendGrowthAttr(Session session)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_ROLE_ATTR, session.Role.Attr);
        }

        /// <summary>The role's battle attributes, made anew (BattleAttr), stored and sent (also when its level or worn gear changes).</summary>
        private void OnBattleAttr(Session session)
        {
            S2CPlayerBattleAttr msg = new S2CPlayerBattleAttr();
            msg.player_attr = session.Role.Battle = BattleAttr(session.Role);
            Send(session, NetOpcodes_S2CEnum.S2C_PLAYER_BATTLE_ATTR, msg);
        }

        // The Players table's attribute columns and the battle attributes they give.
        private static readonly string[] BattleColumns = { "Life", "Str", "Int", "Stunt", "Physics_Attack", "Magic_Attack", "Stunt_Attack", "Physics_Defence", "Magic_Defence", "Stunt_Defence", "Hit", "Duck", "Crt", "Tenacity", "BrokenArmour", "Ward" };
        private static readonly string[] BattleFields = { "life", "strength", "intelligence", "stunt", "physics_attack", "magic_attack", "stunt_attack", "physics_defence", "magic_defence", "stunt_defence", "hit", "duck", "crit", "tenacity", "brokenarmour", "ward" };

        /// <summary>
        /// A role's battle attributes: its profession's Players row of the highest level up to its own, plus
        /// the effects of what it wears: the Equip table's, grown by its strengthen level, and its socketed
        /// gems' (gem table, level 1), each on the battle attribute of the PublicEffect table's Attr column.
        /// </summary>
        public static PlayerBattleAttr BattleAttr(Role role)
        {
            PlayerBattleAttr battle = new PlayerBattleAttr();
            battle.level = role.Attr.level;
            string[] columns = new string[] { "Profession", "Level" }.Concat(BattleColumns).ToArray();
            string[] best = null;
            foreach (string[] row in TableRows("Players.txt", columns))
            {
                int level;
                if (row[0] == role.Attr.occupation.ToString() && int.TryParse(row[1], out level) && level <= role.Attr.level && (best == null || level > int.Parse(best[1])))
                {
                    best = row;
                }
            }
            for (int i = 0; best != null && i < BattleFields.Length; i++)
            {
                long value;
                long.TryParse(best[i + 2], out value);
                AddBattle(battle, BattleFields[i], value);
            }
            foreach (PBItem worn in (role.BagItems ?? new List<PBItem>()).FindAll(delegate(PBItem it) { return it.slot >> 12 == BAG_EQUIP; }))
            {
                AddEffects(battle, "Equip.txt", worn.data.item_index, IntValue(worn.data.data, "sl", 0));
                foreach (string socket in Sockets(worn))
                {
                    string[] cells = socket.Split(',');
                    if (cells[1] == "1" && cells[2] != "0") AddEffects(battle, "gem.txt", int.Parse(cells[2]), 1);
                }
            }
            return battle;
        }

        /// <summary>An equipment's or gem's effects (Effect_n, -1 for none): the value Eff_n_1 and Eff_n_2 a level.</summary>
        private static void AddEffects(PlayerBattleAttr battle, string table, int id, int level)
        {
            string[] row = TableRows(table, "ID", "Effect_1", "Eff_1_1", "Eff_1_2", "Effect_2", "Eff_2_1", "Eff_2_2", "Effect_3", "Eff_3_1", "Eff_3_2").Find(delegate(string[] r) { return r[0] == id.ToString(); });
            for (int i = 1; row != null && i + 2 < row.Length; i += 3)
            {
                string[] effect = TableRows("PublicEffect.txt", "Id", "Attr").Find(delegate(string[] r) { return r[0] == row[i]; });
                if (effect != null) AddBattle(battle, effect[1], int.Parse(row[i + 1]) + int.Parse(row[i + 2]) * level);
            }
        }

        private static void AddBattle(PlayerBattleAttr battle, string field, long value)
        {
            System.Reflection.PropertyInfo attr = typeof(PlayerBattleAttr).GetProperty(field);
            if (attr != null) attr.SetValue(battle, (long)attr.GetValue(battle) + value);
        }

        /// <summary>The part (its place in the equipment bag) of an equipment item: the Equip table's PartID, -1 for any other item.</summary>
        private static int EquipPart(int index)
        {
            string[] row = TableRows("Equip.txt", "ID", "PartID").Find(delegate(string[] r) { return r[0] == index.ToString(); });
            int part;
            return row != null && int.TryParse(row[1], out part) ? part : -1;
        }

        /// <summary>
        /// Equipment goes to its part's place in the equipment bag (what was there goes to the freed
        /// slot); a craft plan makes its craft of the target equipment; a skill book teaches its skill;
        /// anything else is used up by one.
        /// </summary>
        private void OnUseItem(Session session, C2SUseItem msg)
        {
            PBItem item = FindBagItem(session, msg.item_id);
            if (item == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            int part = EquipPart(item.data.item_index);
            if (part >= 0)
            {
                int from = item.slot;
                PBItem worn = ItemAt(session, (BAG_EQUIP << 12) | part);
                PutItem(session, item, (BAG_EQUIP << 12) | part);
                if (worn != null)
                {
                    PutItem(session, worn, from);
                }
            }
            else if (CraftRow(item.data.item_index) != null)
            {
                Craft(session, item, msg.target_id, true);
                return;
            }
            else if (ItemInt(item.data.item_index, "Function") == (int)Games.ItemPart.ItemFunction.LearnSkill)
            {
                LearnFromBook(session, item);
            }
            else
            {
                TakeFromItem(session, item, 1);
            }
            SendUseResult(session, 0);
        }

        private void OnEquipOff(Session session, C2SItemMove msg)
        {
            PBItem item = FindBagItem(session, msg.item_id);
            if (item == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            int target = msg.target_slot;
            if (target < 0 || ItemAt(session, target) != null)
            {
                target = FreeSlot(session.Role, BAG_MAIN);
            }
            PutItem(session, item, target);
            SendUseResult(session, 0);
        }

        /// <summary>The item's row of the item table, by its index: the named columns.</summary>
        private static string[] ItemRow(int index, params string[] columns)
        {
            string[] names = new string[columns.Length + 1];
            names[0] = "ID";
            columns.CopyTo(names, 1);
            string[] row = TableRows("item.txt", names).Find(delegate(string[] r) { return r[0] == index.ToString(); });
            return row == null ? null : row.Skip(1).ToArray();
        }

        private static int ItemInt(int index, string column)
        {
            string[] row = ItemRow(index, column);
            int value;
            return row != null && int.TryParse(row[0], out value) ? value : 0;
        }

        /// <summary>A sold stack pays the price its tool tip shows a unit (the item table's Price; a rune's Price_1).</summary>
        private void OnSellItem(Session session, C2SItemSell msg)
        {
            PBItem item = FindBagItem(session, msg.item_id);
            DropItem(session, item);
            if (item != null)
            {
                bool rune = ItemInt(item.data.item_index, "Function") == (int)Games.ItemPart.ItemFunction.ITEM_USE_RUNE;
                session.Role.Attr.money += ItemInt(item.data.item_index, rune ? "Price_1" : "Price") * item.data.quantity;
                SendGrowthAttr(session);
            }
        }

        /// <summary>
        /// A bought slot costs what the bag's locked cell quotes: diamonds, one step more for each slot
        /// bought before (the main and rune bags: BagCost a step; the god power bag: 5 a step, 50 from
        /// the tenth on); the count of slots bought grows.
        /// </summary>
        private void BuyBagSlot(Session session, int bag, DataCountEnum kind)
        {
            Role role = session.Role;
            PBCount bought = role.DataCounts.Find(delegate(PBCount c) { return c.id == (int)kind; });
            int price;
            if (bag == BAG_POWER)
            {
                price = bought.count < 10 ? ClientValueConfig.Bag_EachCostAdd * (bought.count + 1) : ClientValueConfig.Bag_MaxCost;
            }
            else
            {
                price = (bought.count + 1) * PlayerSetting("BagCost");
            }
            if (!PayDiamonds(session, price))
            {
                return;
            }
            bought.count++;
            Send(session, NetOpcodes_S2CEnum.S2C_DATA_COUNT, bought);
            GrowBag(session, bag, 1);
        }

        private void GrowBag(Session session, int bag, int count)
        {
            Role role = session.Role;
            role.BagSizes[bag] += count;
            if (bag == BAG_RUNE)
            {
                role.Attr.rune_bag_size = role.BagSizes[bag];
            }
            else if (bag == BAG_POWER)
            {
                role.Attr.godpower_bag_size = role.BagSizes[bag];
            }
            S2CBagSize msg = new S2CBagSize();
            msg.bag = bag;
            msg.size = role.BagSizes[bag];
            Send(session, NetOpcodes_S2CEnum.S2C_BAG_SIZE, msg);
        }

        /// <summary>The bag's items close up to its first slots, in the order of their item indexes (as CInventory.NeedRearrange expects); each move is told.</summary>
        private void OnRearrange(Session session, PBInt msg)
        {
            List<PBItem> items = session.Role.BagItems.FindAll(delegate(PBItem it) { return it.slot >> 12 == msg.int_value; });
            items.Sort(delegate(PBItem a, PBItem b) { return a.data.item_index != b.data.item_index ? a.data.item_index.CompareTo(b.data.item_index) : a.slot.CompareTo(b.slot); });
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].slot != ((msg.int_value << 12) | i))
                {
                    PutItem(session, items[i], (msg.int_value << 12) | i);
                }
            }
        }
        #endregion

        #region strengthen, craft, cooldown
        /// <summary>Whole seconds left of a cooldown (0: run out, which lifts its forbid).</summary>
        private static int CooldownLeft(Role role, int type)
        {
            int left = (int)Math.Ceiling((role.CooldownEnd[type] - DateTime.UtcNow).TotalSeconds);
            if (left <= 0)
            {
                role.CooldownForbid[type] = false;
            }
            return Math.Max(0, left);
        }

        /// <summary>Both cooldowns as the client reads them: "left,forbid,left" each, strengthen first.</summary>
        private static PBString SystemCD(Role role)
        {
            PBString cd = new PBString();
            cd.str_value = string.Empty;
            for (int type = 0; type < role.CooldownEnd.Length; type++)
            {
                int left = CooldownLeft(role, type);
                cd.str_value += left + "," + (role.CooldownForbid[type] ? 1 : 0) + "," + left + ";";
            }
            return cd;
        }

        /// <summary>False (and an error) while the cooldown forbids its action.</summary>
        private bool CooldownFree(Session session, int type)
        {
            CooldownLeft(session.Role, type);
            if (session.Role.CooldownForbid[type])
            {
                SendUseResult(session, ERR_COOLDOWN);
                return false;
            }
            return true;
        }

        /// <summary>The action adds its time to the cooldown; past the limit the cooldown forbids it until it runs out.</summary>
        private void AddCooldown(Session session, int type)
        {
            Role role = session.Role;
            role.CooldownEnd[type] = DateTime.UtcNow.AddSeconds(CooldownLeft(role, type) + STR_CD);
            role.CooldownForbid[type] = CooldownLeft(role, type) > CD_LIMIT;
            Send(session, NetOpcodes_S2CEnum.S2C_SYSTEM_CD, SystemCD(role));
        }

        private static string DataValue(string data, string key)
        {
            foreach (string part in data.Split('#'))
            {
                if (part.StartsWith(key + "="))
                {
                    return part.Substring(key.Length + 1);
                }
            }
            return string.Empty;
        }

        private static string SetDataValue(string data, string key, string value)
        {
            List<string> parts = new List<string>(data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
            parts.RemoveAll(delegate(string p) { return p.StartsWith(key + "="); });
            parts.Add(key + "=" + value);
            return string.Join("#", parts.ToArray());
        }

        private static int IntValue(string data, string key, int none)
        {
            int value;
            return int.TryParse(DataValue(data, key), out value) ? value : none;
        }

        private bool PayGold(Session session, int money)
        {
            if (session.Role.Attr.money < money)
            {
                SendUseResult(session, ERR_NOT_ENOUGH_GOLD);
                return false;
            }
            session.Role.Attr.money -= money;
            SendGrowthAttr(session);
            return true;
        }

        private bool PayDiamonds(Session session, int coin)
        {
            if (!Pay(session, coin, 0))
            {
                return false;
            }
            SendRoleAttr(session);
            return true;
        }

        /// <summary>The value of a column of the Cost table in the row of the level, 0 if absent.</summary>
        private static int CostOf(int level, string column)
        {
            string[] row = TableRows("Cost.txt", "Level", column).Find(delegate(string[] r) { return r[0] == level.ToString(); });
            int value;
            return row != null && int.TryParse(row[1], out value) ? value : 0;
        }

        /// <summary>
        /// One strengthen level for the price the screen shows (the Cost table's Money_3 of the next
        /// level times the part's StrEquipMoney setting), while the level stays below the role's level
        /// minus one; the strengthen cooldown grows.
        /// </summary>
        private void OnStrEquip(Session session, PBLong msg)
        {
            PBItem item = FindBagItem(session, msg.long_value);
            string[] equip = item == null ? null : TableRows("Equip.txt", "ID", "PartID").Find(delegate(string[] r) { return r[0] == item.data.item_index.ToString(); });
            if (equip == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            int level = IntValue(item.data.data, "sl", 0);
            if (level >= session.Role.Attr.level - 1)
            {
                SendUseResult(session, ERR_STR_LEVEL);
                return;
            }
            if (!CooldownFree(session, 0) || !PayGold(session, CostOf(level + 1, "Money_3") * PlayerSetting("StrEquipMoney_" + equip[1])))
            {
                return;
            }
            SetItemData(session, item, SetDataValue(item.data.data, "sl", (level + 1).ToString()));
            AddCooldown(session, 0);
        }

        // The EquipCraft table's columns: the plan item, the equipment it takes, its gold, the product and four materials with their counts.
        private static readonly string[] CraftColumns = { "ID", "EquipItem", "Money", "Success", "Material1", "Count1", "Material2", "Count2", "Material3", "Count3", "Material4", "Count4" };

        private static int[] CraftRow(int plan)
        {
            string[] row = TableRows("EquipCraft.txt", CraftColumns).Find(delegate(string[] r) { return r[0] == plan.ToString(); });
            return row == null ? null : Array.ConvertAll(row, delegate(string c) { int v; int.TryParse(c, out v); return v; });
        }

        /// <summary>How many of the item the bags hold.</summary>
        private static int CountInBags(Role role, int index)
        {
            int count = 0;
            foreach (PBItem it in role.BagItems)
            {
                if (it.data.item_index == index)
                {
                    count += it.data.quantity;
                }
            }
            return count;
        }

        /// <summary>
        /// The craft of a plan (the EquipCraft row of the plan item): the plan, the equipment it takes,
        /// its gold and (unless direct) its materials go, and the product takes the equipment's place
        /// with its data, its strengthen level lowered by the EquipCraftStrDown setting as the craft page shows.
        /// </summary>
        private void Craft(Session session, PBItem plan, long equipId, bool materials)
        {
            int[] row = CraftRow(plan.data.item_index);
            PBItem equip = FindBagItem(session, equipId);
            if (equip == null || equip.data.item_index != row[1])
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            for (int m = 4; materials && m < row.Length; m += 2)
            {
                if (row[m] > 0 && CountInBags(session.Role, row[m]) < row[m + 1])
                {
                    SendUseResult(session, ERR_NO_ITEM);
                    return;
                }
            }
            if (!PayGold(session, row[2]))
            {
                return;
            }
            for (int m = 4; materials && m < row.Length; m += 2)
            {
                for (int left = row[m + 1]; row[m] > 0 && left > 0; )
                {
                    PBItem stack = session.Role.BagItems.Find(delegate(PBItem it) { return it.data.item_index == row[m]; });
                    int take = Math.Min(left, stack.data.quantity);
                    TakeFromItem(session, stack, take);
                    left -= take;
                }
            }
            TakeFromItem(session, plan, 1);
            int slot = equip.slot;
            DropItem(session, equip);
            string data = SetDataValue(equip.data.data, "sl", Math.Max(0, IntValue(equip.data.data, "sl", 0) - PlayerSetting("EquipCraftStrDown")).ToString());
            // The product is made in the main bag (the craft page asks for a free slot there) and takes the crafted item's place.
            PBItem product = NewItem(session.Role, BAG_MAIN, row[3], 1, data);
            product.data.rune_slots.AddRange(equip.data.rune_slots);
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_CREATED, product);
            PutItem(session, product, slot);
            SendUseResult(session, 0);
        }

        /// <summary>A VIP's direct craft: the craft without its materials.</summary>
        private void OnCraft(Session session, C2SEquipCraftDirect msg)
        {
            PBItem plan = FindBagItem(session, msg.craft_id);
            if (plan == null || CraftRow(plan.data.item_index) == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            Craft(session, plan, msg.equip_id, false);
        }

        /// <summary>
        /// Clearing a running cooldown costs what the strengthen and skill pages quote: the started minutes
        /// plus one, times the reset coefficient of its kind, in diamonds.
        /// </summary>
        private void OnUnfreeze(Session session, C2SUnfreezeSysCD msg)
        {
            Role role = session.Role;
            if (msg.type < 0 || msg.type >= role.CooldownEnd.Length)
            {
                return;
            }
            if (CooldownLeft(role, msg.type) == 0)
            {
                SendUseResult(session, ERR_NO_COOLDOWN);
                return;
            }
            int coefficient = msg.type == 0 ? ClientValueConfig.ResetEquipmentCDCoefficient : ClientValueConfig.ResetSkillCDCoefficient;
            if (!PayDiamonds(session, (CooldownLeft(role, msg.type) / 60 + 1) * coefficient))
            {
                return;
            }
            role.CooldownEnd[msg.type] = DateTime.UtcNow;
            role.CooldownForbid[msg.type] = false;
            Send(session, NetOpcodes_S2CEnum.S2C_SYSTEM_CD, SystemCD(role));
        }
        #endregion

        #region gems
        // An equipment's sockets in its data: stn=slot,open,gem;slot,open,gem;slot,open,gem
        private static string[] Sockets(PBItem equip)
        {
            string stn = DataValue(equip.data.data, "stn");
            string[] sockets = stn.Split(';');
            if (sockets.Length != 3)
            {
                sockets = new string[] { "0,0,0", "1,0,0", "2,0,0" };
            }
            return sockets;
        }

        private static void SetSockets(PBItem equip, string[] sockets)
        {
            equip.data.data = SetDataValue(equip.data.data, "stn", string.Join(";", sockets));
        }

        /// <summary>A socket opens for what the socket's cell quotes: diamonds, more for the third.</summary>
        private void OnGemMakeSlot(Session session, C2SGemMakeSlot msg)
        {
            PBItem equip = FindBagItem(session, msg.item_id);
            if (equip == null || msg.gem_slot < 0 || msg.gem_slot > 2)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            string[] sockets = Sockets(equip);
            int open = Array.FindAll(sockets, delegate(string x) { return x.Split(',')[1] == "1"; }).Length;
            if (!PayDiamonds(session, open == 2 ? ClientValueConfig.GemMakeHole_Second : ClientValueConfig.GemMakeHole_First))
            {
                return;
            }
            sockets[msg.gem_slot] = msg.gem_slot + ",1,0";
            SetSockets(equip, sockets);
            SetItemData(session, equip, equip.data.data);
            Send(session, NetOpcodes_S2CEnum.S2C_GEM_MAKE_SLOT, msg);
        }

        /// <summary>A gem goes into an open socket of the equipment; one gem leaves the gem bag.</summary>
        private void OnGemEmbed(Session session, C2SGemEmbed msg)
        {
            PBItem equip = FindBagItem(session, msg.equip_item_id);
            PBItem gem = FindBagItem(session, msg.gem_item_id);
            if (equip == null || gem == null || msg.gem_slot < 0 || msg.gem_slot > 2 || Sockets(equip)[msg.gem_slot].Split(',')[1] != "1")
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            string[] sockets = Sockets(equip);
            sockets[msg.gem_slot] = msg.gem_slot + ",1," + gem.data.item_index;
            SetSockets(equip, sockets);
            TakeFromItem(session, gem, 1);
            SetItemData(session, equip, equip.data.data);
            Send(session, NetOpcodes_S2CEnum.S2C_GEM_EMBED, msg);
        }

        private void OnGemUnload(Session session, C2SGemUnload msg)
        {
            PBItem equip = FindBagItem(session, msg.equip_item_id);
            if (equip == null || msg.gem_slot < 0 || msg.gem_slot > 2)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            string[] sockets = Sockets(equip);
            int gem = int.Parse(sockets[msg.gem_slot].Split(',')[2]);
            if (gem == 0)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            sockets[msg.gem_slot] = msg.gem_slot + ",1,0";
            SetSockets(equip, sockets);
            GiveItem(session, BAG_GEM, gem, 1, string.Empty);
            SetItemData(session, equip, equip.data.data);
            Send(session, NetOpcodes_S2CEnum.S2C_GEM_UNLOAD, msg);
        }

        /// <summary>
        /// Two gems of one kind (the two named items, or two of one stack) become one of the next
        /// level: the gem whose LvID is their kind.
        /// </summary>
        private void OnGemMerge(Session session, C2SGemMerge msg)
        {
            List<PBItem> gems = new List<PBItem>();
            foreach (long id in msg.items)
            {
                PBItem gem = FindBagItem(session, id);
                if (gem == null)
                {
                    SendUseResult(session, ERR_NO_ITEM);
                    return;
                }
                gems.Add(gem);
            }
            int index = gems.Count == 2 ? gems[0].data.item_index : 0;
            string[] next = TableRows("gem.txt", "ID", "LvID").Find(delegate(string[] r) { return r[1] == index.ToString(); });
            if (next == null || gems[1].data.item_index != index || gems[0] == gems[1] && gems[0].data.quantity < 2)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            foreach (PBItem gem in gems)
            {
                TakeFromItem(session, gem, 1);
            }
            GiveItem(session, BAG_GEM, int.Parse(next[0]), 1, string.Empty);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_GEM_MERGE);
        }
        #endregion

        #region skills
        /// <summary>The role's skill, made (not learnt: level 0, no position) on first ask.</summary>
        private Skill FindSkill(Role role, int id)
        {
            Skill skill = role.Skills.Find(delegate(Skill s) { return s.skill_id == id; });
            if (skill == null)
            {
                skill = new Skill();
                skill.skill_id = id;
                skill.pos = -1;
                role.Skills.Add(skill);
            }
            return skill;
        }

        private void SendSkills(Session session)
        {
            S2CSkills msg = new S2CSkills();
            msg.skills.AddRange(session.Role.Skills);
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_GET, msg);
        }

        // The Skills table's columns that the skill page reads for the next level, and the skill's type.
        private static readonly string[] SkillColumns = { "Id", "Money", "Honor", "Skill_V", "Level_V", "UnLock", "Skill_Type" };

        /// <summary>
        /// One level of a skill (from 0 an active skill is learnt), as the skill page allows it: below its cap (Skill_V), with the
        /// role at the level it needs (Level_V 1: the next level; else UnLock plus Level_V a level),
        /// for the Cost table's Money_&lt;Money&gt; and Honor_&lt;Honor&gt; of the next level; the
        /// level-up cooldown grows.
        /// </summary>
        private void OnSkillUpdate(Session session, PBInt msg)
        {
            string[] row = TableRows("Skills.txt", SkillColumns).Find(delegate(string[] r) { return r[0] == msg.int_value.ToString(); });
            Skill skill = FindSkill(session.Role, msg.int_value);
            int[] v = row == null ? null : Array.ConvertAll(row, delegate(string c) { int n; int.TryParse(c, out n); return n; });
            if (v == null || skill.level >= v[3])
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (session.Role.Attr.level < (v[4] == 1 ? skill.level + 1 : v[5] + v[4] * skill.level))
            {
                SendUseResult(session, ERR_LEVEL);
                return;
            }
            int honor = CostOf(skill.level + 1, "Honor_" + v[2]);
            if (session.Role.Attr.honor < honor)
            {
                SendUseResult(session, ERR_NO_HONOR);
                return;
            }
            if (!CooldownFree(session, 1) || !PayGold(session, CostOf(skill.level + 1, "Money_" + v[1])))
            {
                return;
            }
            session.Role.Attr.honor -= honor;
            skill.level++;
            // A companion's active skill (type 4) learnt takes the first place free among the companion's (the client keeps none without one).
            List<string> actives = TableRows("Skills.txt", "Id", "Skill_Type").FindAll(delegate(string[] r) { return r[1] == "4"; }).ConvertAll(delegate(string[] r) { return r[0]; });
            for (int pos = 0; v[6] == 4 && skill.pos == -1; pos++)
            {
                if (!session.Role.Skills.Exists(delegate(Skill s) { return s.pos == pos && actives.Contains(s.skill_id.ToString()); }))
                {
                    skill.pos = pos;
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, skill);
            SendGrowthAttr(session);
            AddCooldown(session, 1);
        }

        /// <summary>A skill book (LearnSkill items: Para1 names the skill) teaches its skill at level 1.</summary>
        private void LearnFromBook(Session session, PBItem book)
        {
            Skill skill = FindSkill(session.Role, ItemInt(book.data.item_index, "Para1"));
            if (skill.level == 0)
            {
                skill.level = 1;
            }
            TakeFromItem(session, book, 1);
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, skill);
        }

        /// <summary>A learnt skill takes the first free of the four positions (0 to 3; -1 is none).</summary>
        private void OnSkillEquip(Session session, PBInt msg)
        {
            Skill skill = FindSkill(session.Role, msg.int_value);
            for (int pos = 0; skill.level > 0 && skill.pos == -1 && pos < 4; pos++)
            {
                if (session.Role.Skills.Find(delegate(Skill s) { return s.pos == pos; }) == null)
                {
                    skill.pos = pos;
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, skill);
        }

        /// <summary>The skill at the position leaves it: its update, then the unload with its id.</summary>
        private void OnSkillUnload(Session session, PBInt msg)
        {
            Skill skill = session.Role.Skills.Find(delegate(Skill s) { return s.pos == msg.int_value; });
            if (skill == null)
            {
                return;
            }
            skill.pos = -1;
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, skill);
            PBInt id = new PBInt();
            id.int_value = skill.skill_id;
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UNLOAD, id);
        }

        /// <summary>A companion skill is learnt at level 1.</summary>
        private void OnSpriteSkillGen(Session session, PBInt msg)
        {
            Skill skill = FindSkill(session.Role, msg.int_value);
            if (skill.level == 0)
            {
                skill.level = 1;
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SKILL_UPDATE, skill);
        }

        private void OnSpriteSkillEquip(Session session, PBInt msg)
        {
            Skill skill = FindSkill(session.Role, msg.int_value);
            skill.pos = 1;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_SKILL_EQUIP, skill);
        }
        #endregion

        #region runes
        private void SendItemChange(Session session, PBItem item)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_CHANGE, item);
        }

        private static PBRuneSlot RuneSlot(PBItem equip, int slot)
        {
            return equip.data.rune_slots.Find(delegate(PBRuneSlot r) { return r.slot == slot; });
        }

        /// <summary>A rune's own slot (a bagged rune's first): six attributes, the first refining opens (locked 0: closed).</summary>
        private static PBRuneSlot NewRuneSlot(int index)
        {
            PBRuneSlot slot = new PBRuneSlot();
            slot.rune_id = index;
            for (int i = 0; i < 6; i++)
            {
                PBRuneAttr attr = new PBRuneAttr();
                attr.attrId = i;
                attr.effect = 1;
                attr.value = 1;
                slot.rune_attrs.Add(attr);
            }
            return slot;
        }

        /// <summary>The rune leaves the rune bag with its attributes for the first free (or the named) rune slot of the equipment.</summary>
        private void OnRuneEmbed(Session session, C2SRuneEmbed msg)
        {
            PBItem equip = FindBagItem(session, msg.equip_item_id);
            PBItem rune = FindBagItem(session, msg.rune_item_id);
            if (equip == null || rune == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            PBRuneSlot slot = rune.data.rune_slots[0];
            slot.slot = msg.rune_slot;
            while (slot.slot < 0 || RuneSlot(equip, slot.slot) != null)
            {
                slot.slot = slot.slot < 0 ? 0 : slot.slot + 1;
            }
            equip.data.rune_slots.Add(slot);
            TakeFromItem(session, rune, 1);
            SendItemChange(session, equip);
            SendRuneUpdate(session, slot.slot);
        }

        private void SendRuneUpdate(Session session, int slot)
        {
            PBInt msg = new PBInt();
            msg.int_value = slot;
            Send(session, NetOpcodes_S2CEnum.S2C_RUNE_UPDATE, msg);
        }

        private void OnRuneUnload(Session session, C2SRuneUnload msg)
        {
            PBItem equip = FindBagItem(session, msg.equip_item_id);
            PBRuneSlot slot = equip == null ? null : RuneSlot(equip, msg.rune_slot);
            if (slot == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            equip.data.rune_slots.Remove(slot);
            PBItem back = NewItem(session.Role, BAG_RUNE, slot.rune_id, 1, string.Empty);
            slot.slot = 0;
            back.data.rune_slots[0] = slot;
            Send(session, NetOpcodes_S2CEnum.S2C_ITEM_CREATED, back);
            SendItemChange(session, equip);
            SendRuneUpdate(session, msg.rune_slot);
        }

        private void OnRuneLock(Session session, C2SRuneLockAttr msg)
        {
            PBItem item = FindBagItem(session, msg.item_id);
            PBRuneSlot slot = item == null ? null : RuneSlot(item, msg.rune_slot);
            PBRuneAttr attr = slot == null ? null : slot.rune_attrs.Find(delegate(PBRuneAttr a) { return a.attrId == msg.attr_id; });
            if (attr == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            // The refining page's unlock button (XiLianUnLockBtn) sends 1: the attribute opens unlocked (2; 1 is locked, 0 closed, as XiLianUI counts them).
            attr.locked = msg.lock_flag == 1 ? 2 : msg.lock_flag;
            SendItemChange(session, item);
            SendRuneUpdate(session, msg.rune_slot);
        }

        /// <summary>The named item's rune slot (its first) passes its attributes to the equipment's slot for the 100 diamonds that the heritage button quotes; the item is used up.</summary>
        private void OnRuneInherit(Session session, C2SRuneInherit msg)
        {
            PBItem equip = FindBagItem(session, msg.equip_item_id);
            PBItem from = FindBagItem(session, msg.item_id);
            PBRuneSlot slot = equip == null ? null : RuneSlot(equip, msg.rune_slot);
            if (slot == null || from == null || from.data.rune_slots.Count == 0)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (!PayDiamonds(session, 100))
            {
                return;
            }
            slot.rune_attrs.Clear();
            slot.rune_attrs.AddRange(from.data.rune_slots[0].rune_attrs);
            DropItem(session, from);
            SendItemChange(session, equip);
            SendRuneUpdate(session, msg.rune_slot);
        }
        #endregion

        #region stars
        private static S2CConstellation Constellation(Role role)
        {
            S2CConstellation msg = new S2CConstellation();
            msg.constellation.AddRange(role.Constellation);
            return msg;
        }

        // What the star page's open button asks for: star stones, and the star's Unlock level.
        public const int STAR_OPEN_STONES = 50;
        // The Stars table's columns the server reads: number, its constellation, its level to open, its upgrade level cap and upgrade stones.
        private static readonly string[] StarColumns = { "Number", "Type", "Unlock", "StarLevel", "StarCord" };

        private static List<int[]> StarRows()
        {
            return TableRows("Stars.txt", StarColumns).ConvertAll(delegate(string[] r) { return Array.ConvertAll(r, delegate(string c) { int v; int.TryParse(c, out v); return v; }); });
        }

        /// <summary>
        /// The next star of the constellation (the request names the constellation, the reply the star)
        /// opens for the stones the open button asks, when the role has the star's level.
        /// </summary>
        private void OnOpenStar(Session session, PBInt msg)
        {
            Role role = session.Role;
            PBConstellation c = role.Constellation.Find(delegate(PBConstellation x) { return x.type == msg.int_value; });
            int[] next = StarRows().Find(delegate(int[] r) { return r[1] == msg.int_value && (c == null || !c.open_star.Contains(r[0])); });
            if (next == null || role.Attr.level < next[2])
            {
                SendUseResult(session, next == null ? ERR_NO_ITEM : ERR_LEVEL);
                return;
            }
            if (role.Attr.star_stone < STAR_OPEN_STONES)
            {
                SendUseResult(session, ERR_NO_STONES);
                return;
            }
            if (c == null)
            {
                c = new PBConstellation();
                c.type = msg.int_value;
                role.Constellation.Add(c);
            }
            role.Attr.star_stone -= STAR_OPEN_STONES;
            c.open_star.Add(next[0]);
            SendGrowthAttr(session);
            PBInt reply = new PBInt();
            reply.int_value = next[0];
            Send(session, NetOpcodes_S2CEnum.S2C_CONSTELLATION_OPEN_STAR, reply);
        }

        /// <summary>
        /// An open star rises a level for its StarCord stones, from the level the star page opens its
        /// upgrades (40) up to its StarLevel; a full star answers with its level unchanged.
        /// </summary>
        private void OnStarLevelUp(Session session, PBInt msg)
        {
            Role role = session.Role;
            int[] row = StarRows().Find(delegate(int[] r) { return r[0] == msg.int_value; });
            // The level gate comes first, as the star page's.
            if (role.Attr.level < STAR_UPGRADE_LEVEL || row == null || !role.Constellation.Exists(delegate(PBConstellation c) { return c.open_star.Contains(row[0]); }))
            {
                SendUseResult(session, row == null && role.Attr.level >= STAR_UPGRADE_LEVEL ? ERR_NO_ITEM : ERR_LEVEL);
                return;
            }
            PBStar star = role.Stars.Find(delegate(PBStar s) { return s.star_id == msg.int_value; });
            if (star == null)
            {
                star = new PBStar();
                star.star_id = msg.int_value;
                role.Stars.Add(star);
            }
            if (star.level < row[3])
            {
                if (role.Attr.star_stone < row[4])
                {
                    SendUseResult(session, ERR_NO_STONES);
                    return;
                }
                role.Attr.star_stone -= row[4];
                star.level++;
                SendGrowthAttr(session);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_CONSTELLATION_STAR_LEVELUP, star);
        }
        #endregion

        #region companion
        private void SendSprites(Session session)
        {
            S2CSprites msg = new S2CSprites();
            msg.sprites.AddRange(session.Role.Sprites);
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_GET, msg);
        }

        private PBSprite FindSprite(Session session, int id)
        {
            return session.Role.Sprites.Find(delegate(PBSprite s) { return s.sprite_id == id; });
        }

        /// <summary>
        /// Training, for the price of its tier that the training page quotes (1: gold, 2 to 4:
        /// diamonds), offers one more point of growth and each attribute; saving keeps the offer.
        /// </summary>
        private void OnSpriteTraining(Session session, C2SSpriteTraining msg)
        {
            PBSprite sprite = FindSprite(session, msg.sprite_id);
            int[] diamonds = { 0, 0, ClientValueConfig.Cultivate_Enhance, ClientValueConfig.Cultivate_Platinum, ClientValueConfig.Cultivate_Extreme };
            if (sprite == null || msg.type < 1 || msg.type > 4)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (msg.type == 1 ? !PayGold(session, ClientValueConfig.Cultivate_GoldCost) : !PayDiamonds(session, diamonds[msg.type]))
            {
                return;
            }
            PBSpriteTrainingValue now = sprite.trainingValue ?? new PBSpriteTrainingValue();
            PBSpriteTrainingValue offer = new PBSpriteTrainingValue();
            offer.grow = now.grow + 1;
            offer.attr0 = now.attr0 + 1;
            offer.attr1 = now.attr1 + 1;
            offer.attr2 = now.attr2 + 1;
            session.Role.Training = offer;
            S2CSpriteTrainingResp resp = new S2CSpriteTrainingResp();
            resp.trainingValue = offer;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_TRAINING, resp);
        }

        private void OnSpriteSave(Session session, PBInt msg)
        {
            PBSprite sprite = FindSprite(session, msg.int_value);
            if (sprite == null || session.Role.Training == null)
            {
                return;
            }
            sprite.trainingValue = session.Role.Training;
            session.Role.Training = null;
            S2CSpriteTrainingResp resp = new S2CSpriteTrainingResp();
            resp.trainingValue = sprite.trainingValue;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_SAVE_TRAINING, resp);
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, sprite);
        }

        // The Numen table's columns the server reads: the form, its race, the next form, the food it needs for that and its level for it.
        private static readonly string[] NumenColumns = { "ID", "stirps", "Next", "experience", "Level" };

        private static int[] NumenRow(int id)
        {
            string[] row = TableRows("Numen.txt", NumenColumns).Find(delegate(string[] r) { return r[0] == id.ToString(); });
            return row == null ? null : Array.ConvertAll(row, delegate(string c) { int v; int.TryParse(c, out v); return v; });
        }

        /// <summary>
        /// Whether the companion may leave its form as the evolve page allows it: at the form's Level
        /// (the Numen table's) with the food it needs (experience) eaten.
        /// </summary>
        private bool MayEvolve(Session session, PBSprite sprite, int[] form)
        {
            if (form == null || sprite.level < form[4])
            {
                SendUseResult(session, ERR_LEVEL);
                return false;
            }
            if (sprite.experience < form[3])
            {
                SendUseResult(session, ERR_HUNGRY);
                return false;
            }
            return true;
        }

        /// <summary>The first form (CFairy.MinLevelID) takes a race: it becomes that race's first form (the lowest Numen row of its stirps).</summary>
        private void OnSpriteStirps(Session session, C2SSpriteStirps msg)
        {
            PBSprite sprite = FindSprite(session, msg.sprite_id);
            if (sprite == null || !MayEvolve(session, sprite, NumenRow(sprite.sprite_id)))
            {
                return;
            }
            string[] race = TableRows("Numen.txt", "ID", "stirps").Find(delegate(string[] r) { return r[1] == msg.stirps.ToString(); });
            if (sprite.sprite_id != CFairy.MinLevelID || race == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            sprite.sprite_id = int.Parse(race[0]);
            sprite.experience = 0;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_STIRPS, sprite);
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, sprite);
        }

        /// <summary>
        /// Food (what the evolve page offers: items of the SPRITE_FEED function) is eaten one at a time
        /// for its worth (its item row's Para1) in food and experience; the experience raises the level by the Exp table. The
        /// first form eats nothing (the feed order refuses it too).
        /// </summary>
        private void OnSpriteFeed(Session session, C2SSpriteFeed msg)
        {
            PBSprite sprite = FindSprite(session, msg.sprite_id);
            PBItem item = FindBagItem(session, msg.item_id);
            if (sprite == null || item == null || sprite.sprite_id == CFairy.MinLevelID || ItemInt(item.data.item_index, "Function") != (int)ItemTableConst.Function.SPRITE_FEED)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            TakeFromItem(session, item, 1);
            sprite.experience += ItemInt(item.data.item_index, "Para1");
            SpriteGainExp(sprite, ItemInt(item.data.item_index, "Para1"));
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_FEED, sprite);
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, sprite);
        }

        /// <summary>Experience raises the companion's level by the Exp table.</summary>
        private static void SpriteGainExp(PBSprite sprite, int exp)
        {
            sprite.exp += exp;
            for (int need = ExpOfLevel(sprite.level); need > 0 && sprite.exp >= need; need = ExpOfLevel(sprite.level))
            {
                sprite.exp -= need;
                sprite.level++;
            }
        }

        private static int ExpOfLevel(int level)
        {
            string[] row = TableRows("Exp.txt", "Grade", "Experience").Find(delegate(string[] r) { return r[0] == level.ToString(); });
            int value;
            return row != null && int.TryParse(row[1], out value) ? value : 0;
        }

        /// <summary>Experience raises the role's level (its battle attributes' too) by the Exp table as the companion's (the highest level's row needs -1).</summary>
        private static void GainExp(Role role, int exp)
        {
            role.Attr.exp += exp;
            for (int need = ExpOfLevel(role.Attr.level); need > 0 && role.Attr.exp >= need; need = ExpOfLevel(role.Attr.level))
            {
                role.Attr.exp -= need;
                role.Battle.level = ++role.Attr.level;
            }
        }

        /// <summary>The companion evolves into its next form (the Numen row's Next) when it may; its food starts again.</summary>
        private void OnSpriteAdvance(Session session, PBInt msg)
        {
            PBSprite sprite = FindSprite(session, msg.int_value);
            int[] form = sprite == null ? null : NumenRow(sprite.sprite_id);
            if (sprite == null || RefuseLastForm(session, sprite, form) || !MayEvolve(session, sprite, form))
            {
                return;
            }
            sprite.sprite_id = form[2];
            sprite.experience = 0;
            sprite.advance_probability = 0;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_ADVANCE, sprite);
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_UPDATE, sprite);
        }

        /// <summary>Refuses a form that evolves no further (an egg is told to choose its race first); true when refused.</summary>
        private bool RefuseLastForm(Session session, PBSprite sprite, int[] form)
        {
            if (form == null || form[2] > 0)
            {
                return false;
            }
            SendUseResult(session, sprite.sprite_id == CFairy.MinLevelID ? TEXT_EGG : ERR_LAST_FORM);
            return true;
        }

        /// <summary>The wish (the evolve page's button) raises the success chance by a tenth for the SpriteAdvanceProCost diamonds it quotes; a form that evolves no further is refused it.</summary>
        private void OnSpriteAdvancePro(Session session, PBInt msg)
        {
            PBSprite sprite = FindSprite(session, msg.int_value);
            if (sprite == null || RefuseLastForm(session, sprite, NumenRow(sprite.sprite_id)) || !PayDiamonds(session, PlayerSetting("SpriteAdvanceProCost")))
            {
                return;
            }
            sprite.advance_probability += 1000;
            Send(session, NetOpcodes_S2CEnum.S2C_SPRITE_ADVANCE_PRO, sprite);
        }
        #endregion

        #region angel realm
        private void SendPowers(Session session, int s2c, List<int> change)
        {
            S2CGodPowerResp resp = new S2CGodPowerResp();
            resp.godPower = session.Role.Powers;
            resp.change.AddRange(change);
            Send(session, s2c, resp);
        }

        /// <summary>The Angel table's rows (their order is the angels' places): the price an angel's button shows and the god power it leaves.</summary>
        private static List<int[]> AngelRows()
        {
            return TableRows("Angel.txt", "Money", "Power").ConvertAll(delegate(string[] r) { return Array.ConvertAll(r, delegate(string c) { int v; int.TryParse(c, out v); return v; }); });
        }

        /// <summary>An awake angel leaves its god power on the field; the next angel wakes.</summary>
        private void Summon(S2CPowers powers, int npc)
        {
            powers.power.Add(AngelRows()[npc][1]);
            if (npc + 1 < powers.npc.Count)
            {
                powers.npc[npc + 1] = 1;
            }
        }

        /// <summary>An awake angel (its place in the angel list) is summoned for the price its button shows.</summary>
        private void OnPowerGenerate(Session session, PBInt msg)
        {
            S2CPowers powers = session.Role.Powers;
            int npc = msg.int_value;
            if (npc < 0 || npc >= powers.npc.Count || powers.npc[npc] == 0 || !PayGold(session, AngelRows()[npc][0]))
            {
                return;
            }
            Summon(powers, npc);
            SendPowers(session, NetOpcodes_S2CEnum.S2C_POWER_GENERATE, new List<int> { powers.power.Count - 1 });
        }

        /// <summary>The call-up wakes every angel for the diamonds its button asks (ClientValueConfig.Angel_Cost).</summary>
        private void OnPowerEnableNpc(Session session)
        {
            if (!PayDiamonds(session, ClientValueConfig.Angel_Cost))
            {
                return;
            }
            S2CPowers powers = session.Role.Powers;
            for (int i = 0; i < powers.npc.Count; i++)
            {
                powers.npc[i] = 1;
            }
            SendPowers(session, NetOpcodes_S2CEnum.S2C_POWER_GENERATE, new List<int>());
        }

        /// <summary>Summon all: each awake angel, in order, for the sum of their prices.</summary>
        private void OnPowerBatch(Session session)
        {
            S2CPowers powers = session.Role.Powers;
            S2CPowerGenerateBatchResp resp = new S2CPowerGenerateBatchResp();
            List<int> awake = new List<int>();
            int price = 0;
            for (int i = 0; i < powers.npc.Count; i++)
            {
                if (powers.npc[i] != 0)
                {
                    awake.Add(i);
                    price += AngelRows()[i][0];
                }
            }
            if (session.Role.Attr.money < price)
            {
                resp.result = ERR_NOT_ENOUGH_GOLD;
            }
            else
            {
                PayGold(session, price);
                foreach (int npc in awake)
                {
                    Summon(powers, npc);
                }
            }
            resp.powers = powers;
            Send(session, NetOpcodes_S2CEnum.S2C_POWER_GENERATE_BATCH, resp);
        }

        private bool TakePower(Session session, int pos)
        {
            List<int> power = session.Role.Powers.power;
            if (pos < 0 || pos >= power.Count)
            {
                return false;
            }
            power.RemoveAt(pos);
            return true;
        }

        /// <summary>The field's positions a request names: one, or all of them for -1 (the sell-all and pick-up-all buttons), last first.</summary>
        private static List<int> FieldPositions(S2CPowers powers, int pos)
        {
            List<int> list = new List<int>();
            for (int i = powers.power.Count - 1; i >= 0; i--)
            {
                if (pos == -1 || pos == i)
                {
                    list.Add(i);
                }
            }
            return list;
        }

        /// <summary>A god power on the field (or all, -1) is sold for its item price.</summary>
        private void OnPowerSell(Session session, PBInt msg)
        {
            List<int> power = session.Role.Powers.power;
            List<int> sold = FieldPositions(session.Role.Powers, msg.int_value);
            if (sold.Count == 0)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            foreach (int pos in sold)
            {
                session.Role.Attr.money += ItemInt(power[pos], "Price");
                TakePower(session, pos);
            }
            SendGrowthAttr(session);
            SendPowers(session, NetOpcodes_S2CEnum.S2C_POWER_SELL, sold);
        }

        /// <summary>A god power on the field (or all, -1) goes into the god power bag.</summary>
        private void OnPowerCollect(Session session, PBInt msg)
        {
            List<int> power = session.Role.Powers.power;
            List<int> taken = FieldPositions(session.Role.Powers, msg.int_value);
            if (taken.Count == 0)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (BagFull(session, session.Role, BAG_POWER))
            {
                return;
            }
            // Only as many as the bag has free slots for: the field's first are taken, the last stay.
            taken.RemoveRange(0, Math.Max(0, taken.Count - FreeSlots(session.Role, BAG_POWER)));
            foreach (int pos in taken)
            {
                GiveItem(session, BAG_POWER, power[pos], 1, string.Empty);
                TakePower(session, pos);
            }
            SendPowers(session, NetOpcodes_S2CEnum.S2C_POWER_COLLECT, taken);
        }

        private void OnPowerSellInBag(Session session, PBInt msg)
        {
            PBItem item = ItemAt(session, msg.int_value);
            DropItem(session, item);
            if (item != null)
            {
                session.Role.Attr.money += ItemInt(item.data.item_index, "Price");
                SendGrowthAttr(session);
            }
        }

        private PBGodPowerEquip PowerGroup(Session session, int group)
        {
            return session.Role.PowerEquips.Find(delegate(PBGodPowerEquip e) { return e.group == group; });
        }

        private void SendPowerEquips(Session session)
        {
            S2CGodPowerEquip msg = new S2CGodPowerEquip();
            msg.godPowerEquips.AddRange(session.Role.PowerEquips);
            Send(session, NetOpcodes_S2CEnum.S2C_POWER_EQUIP, msg);
        }

        /// <summary>The god power of the bag slot is worn at the group's first free position.</summary>
        private void OnPowerEquip(Session session, C2SGodPowerEquip msg)
        {
            PBItem item = ItemAt(session, msg.slot);
            PBGodPowerEquip group = PowerGroup(session, msg.group);
            if (item == null || group == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (group.godPowerAttr.Count >= group.open_size)
            {
                SendUseResult(session, ERR_NO_POWER_SLOT);
                return;
            }
            PBGodPowerAttribute attr = new PBGodPowerAttribute();
            attr.powerId = item.data.item_index;
            attr.exp = IntValue(item.data.data, "exp", 0);
            attr.level = IntValue(item.data.data, "lvl", 1);
            attr.group = msg.group;
            for (attr.pos = 0; group.godPowerAttr.Exists(delegate(PBGodPowerAttribute a) { return a.pos == attr.pos; }); attr.pos++)
            {
            }
            group.godPowerAttr.Add(attr);
            DropItem(session, item);
            SendPowerEquips(session);
        }

        private void OnPowerOffload(Session session, C2SGodPowerOffload msg)
        {
            PBGodPowerEquip group = PowerGroup(session, msg.group);
            PBGodPowerAttribute attr = group == null ? null : group.godPowerAttr.Find(delegate(PBGodPowerAttribute a) { return a.pos == msg.pos; });
            if (attr == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (BagFull(session, session.Role, BAG_POWER))
            {
                return;
            }
            group.godPowerAttr.Remove(attr);
            GiveItem(session, BAG_POWER, attr.powerId, 1, "exp=" + attr.exp + "#lvl=" + attr.level + "#lck=0");
            SendPowerEquips(session);
        }

        private void LockPower(Session session, int slot, int locked)
        {
            PBItem item = ItemAt(session, slot);
            if (item == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            SetItemData(session, item, SetDataValue(item.data.data, "lck", locked.ToString()));
        }

        /// <summary>A god power's place that a move names: worn (side 1: the group's position id) or in the bag (side 0: its bag slot id), and what is there.</summary>
        private class PowerPlace
        {
            public PBGodPowerEquip Group;
            public int Id;
            public PBGodPowerAttribute Worn;
            public PBItem Item;

            public bool Empty { get { return Worn == null && Item == null; } }
            public int Kind { get { return Worn != null ? Worn.powerId : Item.data.item_index; } }
            public int Exp { get { return Worn != null ? Worn.exp : IntValue(Item.data.data, "exp", 0); } }
            public int Level { get { return Worn != null ? Worn.level : IntValue(Item.data.data, "lvl", 1); } }
        }

        /// <summary>The place, or null for a position the group has not opened or a slot outside the god power bag.</summary>
        private PowerPlace Place(Session session, int side, int id, int group)
        {
            PowerPlace place = new PowerPlace();
            place.Id = id;
            if (side == 1)
            {
                place.Group = PowerGroup(session, group);
                if (place.Group == null || id < 0 || id >= place.Group.open_size)
                {
                    return null;
                }
                place.Worn = place.Group.godPowerAttr.Find(delegate(PBGodPowerAttribute a) { return a.pos == id; });
                return place;
            }
            if (id >> 12 != BAG_POWER || (id & 0xFFF) >= session.Role.BagSizes[BAG_POWER])
            {
                return null;
            }
            place.Item = ItemAt(session, id);
            return place;
        }

        /// <summary>A god power of the kind goes to the empty place.</summary>
        private void PutPower(Session session, PowerPlace place, int kind, int exp, int level)
        {
            if (place.Group == null)
            {
                PBItem item = NewItem(session.Role, BAG_POWER, kind, 1, "exp=" + exp + "#lvl=" + level + "#lck=0");
                item.slot = place.Id;
                Send(session, NetOpcodes_S2CEnum.S2C_ITEM_CREATED, item);
                return;
            }
            PBGodPowerAttribute attr = new PBGodPowerAttribute();
            attr.powerId = kind;
            attr.exp = exp;
            attr.level = level;
            attr.group = place.Group.group;
            attr.pos = place.Id;
            place.Group.godPowerAttr.Add(attr);
        }

        private void RemovePower(Session session, PowerPlace place)
        {
            if (place.Worn != null)
            {
                place.Group.godPowerAttr.Remove(place.Worn);
            }
            else
            {
                DropItem(session, place.Item);
            }
        }

        /// <summary>
        /// A god power's experience raises its level (up to 10) each time it reaches what the level
        /// needs: its kind's Exp (GodPower table), doubled a level past the first, as its tool tip shows.
        /// </summary>
        private static void GrowPower(int kind, ref int exp, ref int level)
        {
            string[] row = TableRows("GodPower.txt", "ID", "Exp").Find(delegate(string[] r) { return r[0] == kind.ToString(); });
            long need = row == null ? 0 : long.Parse(row[1]) << (level - 1);
            while (need > 0 && level < 10 && exp >= need)
            {
                exp -= (int)need;
                level++;
                need *= 2;
            }
        }

        /// <summary>What the eaten god power gives: its experience and its kind's Exp.</summary>
        private static int PowerWorth(PowerPlace eaten)
        {
            string[] row = TableRows("GodPower.txt", "ID", "Exp").Find(delegate(string[] r) { return r[0] == eaten.Kind.ToString(); });
            return eaten.Exp + (row == null ? 0 : int.Parse(row[1]));
        }

        /// <summary>The god power at big eats the one at small (not a locked one); big gets its worth and the levels that brings.</summary>
        private bool EatPower(Session session, PowerPlace big, PowerPlace small)
        {
            if (small.Item != null && IntValue(small.Item.data.data, "lck", 0) == 1)
            {
                SendUseResult(session, ERR_POWER_LOCKED);
                return false;
            }
            int exp = big.Exp + PowerWorth(small), level = big.Level;
            GrowPower(big.Kind, ref exp, ref level);
            RemovePower(session, small);
            if (big.Worn != null)
            {
                big.Worn.exp = exp;
                big.Worn.level = level;
            }
            else
            {
                SetItemData(session, big.Item, SetDataValue(SetDataValue(big.Item.data.data, "exp", exp.ToString()), "lvl", level.ToString()));
            }
            return true;
        }

        /// <summary>
        /// A dragged god power (from, to: 1 worn in the group, 0 in the bag; src_id, dest_id: the
        /// position or bag slot) goes to an empty place; dropped on another god power, the answer asks
        /// whether that one should eat it (what it would gain and the level it would reach).
        /// </summary>
        private void OnPowerMove(Session session, PBGodPowerMove msg)
        {
            PowerPlace src = Place(session, msg.from, msg.src_id, msg.group);
            PowerPlace dest = Place(session, msg.to, msg.dest_id, msg.group);
            if (src == null || dest == null || src.Empty)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (src.Worn == dest.Worn && src.Item == dest.Item)
            {
                return;
            }
            if (!dest.Empty)
            {
                int exp = dest.Exp + PowerWorth(src), level = dest.Level;
                GrowPower(dest.Kind, ref exp, ref level);
                S2CGodPowerMergeMessage ask = new S2CGodPowerMergeMessage();
                ask.move_param = msg;
                ask.big_godpower = dest.Kind;
                ask.small_godpower = src.Kind;
                ask.exp = PowerWorth(src);
                ask.level = level > dest.Level ? level : 0;
                Send(session, NetOpcodes_S2CEnum.S2C_POWER_MERGE, ask);
                return;
            }
            if (src.Item != null && dest.Group == null)
            {
                PutItem(session, src.Item, dest.Id);
                return;
            }
            RemovePower(session, src);
            PutPower(session, dest, src.Kind, src.Exp, src.Level);
            SendPowerEquips(session);
        }

        /// <summary>
        /// The merge a move asked about (the god power at dest eats the one at src); with -1 for all
        /// (the merge button), the bag's best unlocked god power (quality, level, experience) eats the
        /// other unlocked ones.
        /// </summary>
        private void OnPowerMerge(Session session, C2SMerge msg)
        {
            if (msg.from == -1)
            {
                List<PowerPlace> bag = session.Role.BagItems.FindAll(delegate(PBItem it) { return it.slot >> 12 == BAG_POWER && IntValue(it.data.data, "lck", 0) == 0; })
                    .ConvertAll(delegate(PBItem it) { return Place(session, 0, it.slot, -1); });
                Func<PowerPlace, long> rank = delegate(PowerPlace p) { return ((long)ItemInt(p.Kind, "Quality") * 100 + p.Level) * int.MaxValue + p.Exp; };
                bag.Sort(delegate(PowerPlace a, PowerPlace b) { return rank(b).CompareTo(rank(a)); });
                if (bag.Count < 2)
                {
                    SendUseResult(session, ERR_NO_ITEM);
                    return;
                }
                for (int i = 1; i < bag.Count; i++)
                {
                    EatPower(session, bag[0], bag[i]);
                }
                return;
            }
            PowerPlace src = Place(session, msg.from, msg.src_id, msg.group);
            PowerPlace dest = Place(session, msg.to, msg.dest_id, msg.group);
            if (src == null || dest == null || src.Empty || dest.Empty || src.Worn == dest.Worn && src.Item == dest.Item)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            if (EatPower(session, dest, src) && (src.Group != null || dest.Group != null))
            {
                SendPowerEquips(session);
            }
        }

        /// <summary>An exchange of the GogExchange table (the row the chip window's button names) buys its god power for its chips.</summary>
        private void OnPowerExchange(Session session, PBInt msg)
        {
            Role role = session.Role;
            string[] row = TableRows("GogExchange.txt", "ID", "Cost", "Power").Find(delegate(string[] r) { return r[0] == msg.int_value.ToString(); });
            if (row == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            int cost = int.Parse(row[1]);
            if (role.Attr.godpower_piece < cost)
            {
                SendUseResult(session, ERR_NO_CHIPS);
                return;
            }
            if (BagFull(session, role, BAG_POWER))
            {
                return;
            }
            role.Attr.godpower_piece -= cost;
            GiveItem(session, BAG_POWER, int.Parse(row[2]), 1, string.Empty);
            SendGrowthAttr(session);
        }
        #endregion

        #region ghost and soul
        private void OnSoulEquip(Session session, PBLong msg)
        {
            PBItem item = FindBagItem(session, msg.long_value);
            session.Role.EquipSoul = item == null ? 0 : item.item_id;
            PBLong reply = new PBLong();
            reply.long_value = session.Role.EquipSoul;
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_EQUIP, reply);
        }

        /// <summary>A deleted ghost that was worn leaves no worn ghost (its client is told).</summary>
        private void OnSoulDelete(Session session, PBLong msg)
        {
            DropItem(session, FindBagItem(session, msg.long_value));
            if (session.Role.EquipSoul == msg.long_value)
            {
                session.Role.EquipSoul = 0;
                PBLong none = new PBLong();
                Send(session, NetOpcodes_S2CEnum.S2C_SOUL_EQUIP, none);
            }
        }

        /// <summary>A column of the Soul_Level row of a ghost kind (its Soul row's AbilityID) at a level, 0 if absent.</summary>
        private static int GhostLevelValue(PBItem ghost, int level, string column)
        {
            string[] soul = TableRows("Soul.txt", "ID", "AbilityID").Find(delegate(string[] r) { return r[0] == ghost.data.item_index.ToString(); });
            string[] row = soul == null ? null : TableRows("Soul_Level.txt", "GroupID", "Level", column).Find(delegate(string[] r) { return r[0] == soul[1] && r[1] == level.ToString(); });
            int value;
            return row != null && int.TryParse(row[2], out value) ? value : 0;
        }

        /// <summary>
        /// The worn ghost eats the chosen ghosts (the merge window's list: other ghosts of the ghost bag,
        /// each once) for their merge experience (Expfusion of their level) and the gold the window
        /// shows (GodCord of the worn ghost's level a ghost); the experience raises its level (Explvlup).
        /// </summary>
        private void OnSoulMerge(Session session, C2SSoulMerge msg)
        {
            PBItem worn = FindBagItem(session, session.Role.EquipSoul);
            List<PBItem> ghosts = new List<PBItem>();
            foreach (long id in msg.merge_souls)
            {
                PBItem ghost = FindBagItem(session, id);
                if (ghost == null || ghost == worn || ghosts.Contains(ghost) || ghost.slot >> 12 != BAG_GHOST)
                {
                    SendUseResult(session, ERR_NO_ITEM);
                    return;
                }
                ghosts.Add(ghost);
            }
            int level = IntValue(worn == null ? string.Empty : worn.data.data, "lvl", 1);
            if (worn == null || ghosts.Count == 0 || !PayGold(session, GhostLevelValue(worn, level, "GodCord") * ghosts.Count))
            {
                if (worn == null || ghosts.Count == 0)
                {
                    SendUseResult(session, ERR_NO_ITEM);
                }
                return;
            }
            long exp = IntValue(worn.data.data, "exp", 0);
            foreach (PBItem ghost in ghosts)
            {
                exp += GhostLevelValue(ghost, IntValue(ghost.data.data, "lvl", 1), "Expfusion");
                DropItem(session, ghost);
            }
            for (int need = GhostLevelValue(worn, level, "Explvlup"); need > 0 && exp >= need; need = GhostLevelValue(worn, level, "Explvlup"))
            {
                exp -= need;
                level++;
            }
            SetItemData(session, worn, SetDataValue(SetDataValue(worn.data.data, "exp", exp.ToString()), "lvl", level.ToString()));
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_SOUL_MERGE);
        }

        /// <summary>A tame stone raises the worn ghost's quality value by one, up to the highest of the tame page's table; type 3 tames until the stones run out.</summary>
        private void OnSoulTame(Session session, PBInt msg)
        {
            PBItem ghost = FindBagItem(session, session.Role.EquipSoul);
            PBItem stone = session.Role.BagItems.Find(delegate(PBItem it) { return it.data.item_index == ITEM_TAME; });
            if (ghost == null || stone == null)
            {
                SendUseResult(session, ERR_NO_ITEM);
                return;
            }
            int quality = IntValue(ghost.data.data, "q", 10);
            int times = Math.Min(msg.int_value == 3 ? stone.data.quantity : 1, TableRows("Soul_Quality.txt", "QualityID").ConvertAll(delegate(string[] r) { return int.Parse(r[0]); }).Max() - quality);
            if (times <= 0)
            {
                SendUseResult(session, ERR_TOP_QUALITY);
                return;
            }
            TakeFromItem(session, stone, times);
            SetItemData(session, ghost, SetDataValue(ghost.data.data, "q", (quality + times).ToString()));
            if (msg.int_value == 3)
            {
                SendEmpty(session, NetOpcodes_S2CEnum.S2C_GHOST_FAST_TAME_STOP);
            }
        }

        /// <summary>A new choice of soul monsters, the next three after the last one offered.</summary>
        private void OnSoulRefresh(Session session)
        {
            S2CSoulContract soul = session.Role.Soul;
            int last = soul.optional_souls.Count == 0 ? 0 : soul.optional_souls[soul.optional_souls.Count - 1];
            soul.optional_souls.Clear();
            for (int i = 1; i <= 3; i++)
            {
                soul.optional_souls.Add(last % 3 + i > 3 ? last % 3 + i - 3 : last % 3 + i);
            }
            ChooseSoul(soul);
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_REFRESH, soul);
        }

        /// <summary>The soul chosen for the next challenge: the first offered.</summary>
        private static void ChooseSoul(S2CSoulContract soul)
        {
            soul.challenge_soul = soul.optional_souls.Count > 0 ? soul.optional_souls[0] : 0;
        }

        private void OnSoulEject(Session session, PBInt msg)
        {
            S2CSoulContract soul = session.Role.Soul;
            if (msg.int_value < 0 || msg.int_value >= soul.optional_souls.Count)
            {
                return;
            }
            soul.optional_souls.RemoveAt(msg.int_value);
            ChooseSoul(soul);
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_EJECT, msg);
        }

        /// <summary>The contract's chosen soul is challenged.</summary>
        private void OnSoulChallenge(Session session)
        {
            S2CSoulContract soul = session.Role.Soul;
            if (!soul.optional_souls.Contains(soul.challenge_soul))
            {
                return;
            }
            PBInt reply = new PBInt();
            reply.int_value = soul.challenge_soul;
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_CHALLENGE_BEGIN, reply);
        }

        /// <summary>A won challenge adds the monster to the collection and its ghost to the ghost bag.</summary>
        private void OnSoulChallengeEnd(Session session, C2SSoulChallengeEnd msg)
        {
            S2CSoulContract soul = session.Role.Soul;
            S2CSoulChallengeEnd end = new S2CSoulChallengeEnd();
            end.success = msg.success;
            end.monster_id = soul.challenge_soul;
            if (msg.success != 0 && soul.challenge_soul > 0)
            {
                soul.collections.Add(soul.challenge_soul);
                soul.optional_souls.Remove(soul.challenge_soul);
                GiveItem(session, BAG_GHOST, ITEM_GHOST, 1, "exp=0#lvl=1#q=10");
            }
            ChooseSoul(soul);
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_CHALLENGE_END, end);
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_GET_CONTRACT, soul);
        }

        /// <summary>The first monster offered is taken directly (no fight) into the collection.</summary>
        private void OnSoulDraw(Session session)
        {
            S2CSoulContract soul = session.Role.Soul;
            if (soul.optional_souls.Count == 0)
            {
                return;
            }
            int monster = soul.optional_souls[0];
            soul.optional_souls.RemoveAt(0);
            soul.collections.Add(monster);
            PBInt reply = new PBInt();
            reply.int_value = monster;
            Send(session, NetOpcodes_S2CEnum.S2C_SOUL_DRAW, reply);
        }
        #endregion
    }
}
