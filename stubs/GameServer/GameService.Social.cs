// Stand-in for the game server's gang, territory war, gang battlefield, friends, chat, presents, NPC shop, markets, stamina, alchemy, recharge, VIP, reward panels and gift codes, slot machine, storehouse hunt, achievement and day count requests.
using System;
using System.Collections.Generic;
using net_protocol;

namespace GameServer
{
    /// <summary>The role's state of the social and economy screens.</summary>
    public partial class Role
    {
        public long GangId;
        public int GangContribution;
        public int GangContributionTotal;
        public bool SocialPurse;
        public readonly List<long> Friends = new List<long>();
        public readonly List<PBAchievement> Achievements = new List<PBAchievement>();
        public int VipLevel;
        public int TotalCharge;
        public int VipAwardStates;
        /// <summary>The role's run of login days before today, and the day (days since 1970) it last entered.</summary>
        public int LoginDays;
        public long LastLoginDay = -1;
        private List<PBDayCount> m_DayCounts;
        public readonly List<PBCount> DataCounts = new List<PBCount>();
        public int Bank;
        public readonly List<string> CodesUsed = new List<string>();
        public readonly List<S2CSlotAward> SlotLog = new List<S2CSlotAward>();
        public readonly List<S2CAuthurMapAward> HuntLog = new List<S2CAuthurMapAward>();
        public int HuntPos;
        public int HuntLife = HuntLifeFull;
        public int TreasureBought;
        public bool SlotRunning;
        public readonly List<int> SlotReels = new List<int>();
        public int SlotAdds;
        public readonly List<int> GangShopBought = new List<int>();
        public readonly List<int> TerritoryAwards = new List<int>();
        public readonly List<long> ChargeAwardsTaken = new List<long>();
        public readonly List<int> SupportAwards = new List<int>();

        public const int HuntLifeFull = 5;

        /// <summary>
        /// The role's day counts, one of each kind (the client updates only kinds it was sent on
        /// enter): the one place every part reads and changes them (GameService.SetDayCount).
        /// </summary>
        public List<PBDayCount> DayCounts
        {
            get
            {
                if (m_DayCounts == null)
                {
                    m_DayCounts = new List<PBDayCount>();
                    foreach (DayCountEnum kind in Enum.GetValues(typeof(DayCountEnum)))
                    {
                        PBDayCount count = new PBDayCount();
                        count.type = (int)kind;
                        m_DayCounts.Add(count);
                    }
                }
                return m_DayCounts;
            }
        }

        public int DayCount(DayCountEnum kind)
        {
            return DayCounts.Find(delegate(PBDayCount c) { return c.type == (int)kind; }).count;
        }
    }

    /// <summary>A gang as the server stores it; the list of gangs shows the newest first.</summary>
    public class Gang
    {
        public PBGang Info;
        public readonly List<PBGangMember> Members = new List<PBGangMember>();
        public readonly List<PBGangMember> Applicants = new List<PBGangMember>();
        public readonly List<S2CDonateData> Donations = new List<S2CDonateData>();
        public readonly List<S2CPrayData> Prays = new List<S2CPrayData>();
        public readonly List<S2CGangBuilding> Buildings = new List<S2CGangBuilding>();
        public readonly List<Skill> Skills = new List<Skill>();
    }

    public partial class GameService
    {
        public const int ERR_NOT_ENOUGH_DIAMOND = -101201;
        public const int ERR_NOT_ENOUGH_GOLD = -101202;
        public const int ERR_NO_SUCH_GANG = -101203;
        public const int ERR_GANG_NAME_TAKEN = -101204;
        public const int ERR_NO_SUCH_PLAYER = -101205;
        public const int ERR_NOT_GANG_LEADER = -101206;
        public const int ERR_ALREADY_TAKEN = -101207;
        public const int ERR_NO_ENTRIES_LEFT = -101208;
        public const int ERR_VIP_TOO_LOW = -101209;
        public const int ERR_NOT_IN_SHOP = -101210;
        public const int ERR_NOT_ENOUGH_CONTRIBUTION = -101211;
        public const int ERR_NO_TERRITORY = -101212;
        // A territory bid not above the gang's own, or after its bidding closed.
        public const int ERR_BID_TOO_LOW = -101213;
        public const int ERR_BIDDING_CLOSED = -101214;

        // Gang positions as the client reads them: 9 the leader, 8 a vice leader, 0 a member.
        public const int POS_LEADER = 9;
        public const int POS_VICE = 8;
        public const int POS_MEMBER = 0;

        // Fixed prices and amounts of the stand-in (no game rules): a new role's purse, stamina,
        // alchemy, a gang and the slot machine.
        public const int PURSE_DIAMOND = 1000;
        public const int PURSE_GOLD = 100000;
        public const int STAMINA_AMOUNT = 50;
        public const int SLOT_FREE_PLAYS = 3;
        public const int PRAY_CONTRIBUTION = 40;
        public const int PRAY_FUNDS = 10;
        public const int GANG_NOTICE_TEXT = 10520;
        // The one achievement condition the stand-in knows: the role's level.
        private const int ACHI_LEVEL = 1;
        public const int CODE_ITEM = 10001;

        // Gangs, and the territories of the territory war, shared by all roles.
        private readonly List<Gang> m_Gangs = new List<Gang>();
        private long m_NextGangId = 1;
        private readonly Dictionary<int, S2CGangBattleTerritory> m_Territories = new Dictionary<int, S2CGangBattleTerritory>();
        /// <summary>The day's battlefields: each role's entry (lives, kills, state) by its scene and id, each field's last told state, its winner.</summary>
        private readonly Dictionary<string, PBGangBattlePlayer> m_FieldPlayers = new Dictionary<string, PBGangBattlePlayer>();
        private readonly Dictionary<int, int> m_FieldStates = new Dictionary<int, int>();
        private readonly Dictionary<int, PBGang> m_FieldWinners = new Dictionary<int, PBGang>();
        /// <summary>Each territory's state as the roles were last told it.</summary>
        private readonly Dictionary<int, int> m_TerritoryStates = new Dictionary<int, int>();
        private int m_NextOrder = 1;

        partial void RegisterSocial()
        {
            // gang screens, home, management
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_ENTER, OnGangEnter);
            On<PBString>(NetOpcodes_C2SEnum.C2S_GANG_CREATE, OnGangCreate);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_LIST, OnGangList);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_GET_MEMBER_DATA, OnGangMembers);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPLY, OnGangApply);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_APPLY_LIST, OnGangApplyList);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPROVE, OnGangApprove);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_REJECT, OnGangReject);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_DISMISS, OnGangDismiss);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_QUIT, OnGangQuit);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_DISBAND, OnGangDisband);
            On<C2SGangAppoint>(NetOpcodes_C2SEnum.C2S_GANG_APPOINT, OnGangAppoint);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_CHANGE_LEADER, OnGangChangeLeader);
            On<PBString>(NetOpcodes_C2SEnum.C2S_GANG_INTRO_MODIFY, OnGangIntro);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_LEVELUP, OnGangLevelUp);
            // donate, pray, buildings and skills, shop
            On<PBGangDonate>(NetOpcodes_C2SEnum.C2S_GANG_DONATE, OnGangDonate);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_DONATE_LIST, OnGangDonateList);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_PRAY, OnGangPray);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_PRAY_LIST, OnGangPrayList);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_BUILD_GET_BASE_DATA, OnGangBuildings);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_BUILDING, OnGangBuildingUpgrade);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_SKILL, OnGangSkillUpgrade);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DATA_GET, OnGangShopData);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DIAMOND_FLUSH, OnGangShopFlush);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_SHOP_CHARGE, OnGangShopCharge);
            // territory war
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER, OnTerritoryEnter);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_QUIT, delegate(Session s) { });
            On<PBGangBattleTerritoryBid>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID, OnTerritoryBid);
            On<PBGangBattleTerritorySupport>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT, OnTerritorySupport);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD, OnTerritoryAward);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT_AWARD, OnSupportAward);
            // gang battlefield
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_ENTER, OnGangBattleEnter);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_QUIT, OnGangBattleQuit);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIST, OnGangBattlePlayerList);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_STATE, OnGangBattleState);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIFE, delegate(Session s, PBLong m) { if (s.Role != null && OnBattlefield(s)) BattleEntry(s.Role, s.Scene).life = m.long_value; });
            On<C2SGangBattlePvpStart>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PVP_START, OnGangBattlePvpStart);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_KICKOFF_PLAYER, OnGangBattleKick);
            // friends, chat, presents
            OnEmpty(NetOpcodes_C2SEnum.C2S_FRIEND_LIST, OnFriendList);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_ADD, delegate(Session s, PBLong m) { AddFriend(s, FindRoleAnywhere(m.long_value)); });
            On<PBString>(NetOpcodes_C2SEnum.C2S_FRIEND_ADD_NAME, delegate(Session s, PBString m) { AddFriend(s, FindRoleAnywhere(m.str_value)); });
            m_Handlers[NetOpcodes_C2SEnum.C2S_FRIEND_REMOVE] = OnFriendRemove;
            On<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_ATTR, OnFriendAttr);
            On<PBString>(NetOpcodes_C2SEnum.C2S_FIND_PLAYER_BY_NAME, OnFindPlayer);
            On<C2SWorldChatMessage>(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, OnWorldChat);
            On<C2SGangChatMessage>(NetOpcodes_C2SEnum.C2S_GANG_CHAT_MESSAGE, OnGangChat);
            On<C2SPrivateChatMessage>(NetOpcodes_C2SEnum.C2S_PRIVATE_CHAT_MESSAGE, OnPrivateChat);
            On<C2SGiftShopBuyItem>(NetOpcodes_C2SEnum.C2S_GIFTSHOP_BUY_ITEM, OnGiftBuy);
            // markets, stamina, alchemy
            OnEmpty(NetOpcodes_C2SEnum.C2S_GET_TREASURE_MARKET_LIST, OnTreasureList);
            OnEmpty(NetOpcodes_C2SEnum.C2S_VIP_GET_TREASURE_MARKET_LIST, OnTreasureList);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_BUY_TREASURE_MARKET, OnTreasureBuy);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_OFFSHOP_BUY, OnOffshopBuy);
            On<C2SShopBuyItem>(NetOpcodes_C2SEnum.C2S_SHOP_BUY_ITEM, OnShopBuy);
            OnEmpty(NetOpcodes_C2SEnum.C2S_STAMINA_BUY, OnStaminaBuy);
            OnEmpty(NetOpcodes_C2SEnum.C2S_ALCHEMY, OnAlchemy);
            // recharge, VIP, login rewards, reward panels, gift codes
            OnEmpty(NetOpcodes_C2SEnum.C2S_CHARGE_ORDER, delegate(Session s) { SendOrder(s, NetOpcodes_S2CEnum.S2C_CHARGE_ORDER); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_CHARGE_360, delegate(Session s) { SendOrder(s, NetOpcodes_S2CEnum.S2C_CHARGE_360); });
            On<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_VIP_GAIN, OnAwardVipGain);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_GAIN, OnAwardLoginGain);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_FRANCHISE_GAIN, OnAwardFranchiseGain);
            OnEmpty(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_QUERY, OnCompensationQuery);
            On<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_GAIN, OnCompensationGain);
            OnEmpty(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_QUERY, OnChargeAwardQuery);
            On<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_GAIN, OnChargeAwardGain);
            OnEmpty(NetOpcodes_C2SEnum.C2S_BANK_BALANCE, OnBankBalance);
            On<PBInt>(NetOpcodes_C2SEnum.C2S_BANK_DRAW, OnBankDraw);
            On<PBString>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_SERIALCODE_AWARD_GAIN, OnSerialCode);
            // slot machine
            OnEmpty(NetOpcodes_C2SEnum.C2S_SLOT_MACHINE_STATUS, OnSlotStatus);
            OnEmpty(NetOpcodes_C2SEnum.C2S_SLOT_SINGLE_OPER, OnSlotSingle);
            On<C2SSlotMachineNew>(NetOpcodes_C2SEnum.C2S_SLOTMACHINE_NEW, OnSlotNew);
            OnEmpty(NetOpcodes_C2SEnum.C2S_SLOT_AWARD_LIST, OnSlotLog);
            // storehouse boat hunt
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP, OnHuntMove);
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_PAY, OnHuntPay);
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_RECOVERY_NOTIFY, OnHuntState);
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_LIST_AWARD, delegate(Session s) { if (s.Role != null) { SendHuntLog(s, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_LIST_AWARD); } });
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_COUNT_AWARD, delegate(Session s) { if (s.Role != null) { SendHuntLog(s, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_SUM_AWARD, true); } });
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_START_BATCH, delegate(Session s) { SendEmpty(s, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_START_BATCH); });
            OnEmpty(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_END_BATCH, delegate(Session s) { if (s.Role != null) { SendHuntLog(s, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_END_BATCH); } });
            // achievements
            OnEmpty(NetOpcodes_C2SEnum.C2S_ACHI_GET_COMPLETE, delegate(Session s) { if (s.Role != null) { SendAchievements(s); } });
        }

        /// <summary>
        /// A role entering for the first time gets a purse, so that the stand-in's purchases can be
        /// paid (payments through the platform always answer unpaid).
        /// </summary>
        partial void FillEnterSocial(Session session, S2CEnterData data)
        {
            Role role = session.Role;
            if (!role.SocialPurse)
            {
                role.SocialPurse = true;
                if (role.Attr.coin == 0 && role.Attr.money == 0)
                {
                    role.Attr.coin = PURSE_DIAMOND;
                    role.Attr.money = PURSE_GOLD;
                }
                // The slot machine's free plays of the day.
                role.DayCounts.Find(delegate(PBDayCount c) { return c.type == (int)DayCountEnum.DC_SLOT_MACHINE; }).count = SLOT_FREE_PLAYS;
            }
            long today = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400;
            if (role.LastLoginDay >= 0 && today != role.LastLoginDay)
            {
                role.LoginDays = today == role.LastLoginDay + 1 ? role.LoginDays + 1 : 0;
                SetStoredDataCount(role, DataCountEnum.LOGIN_ONGOING_DAY_NUM, role.LoginDays);
            }
            if (role.LastLoginDay < 0)
            {
                SetStoredDataCount(role, DataCountEnum.LOGIN_ONGOING_DAY_NUM, 0);
            }
            role.LastLoginDay = today;
            CompleteAchievements(role);
            data.completeAchi = Achievements(role);
            data.vip_award_status = role.VipAwardStates;
        }

        /// <summary>
        /// The enter handler does not read VIP, charge, achievements and day counts: they follow
        /// here, the day counts from the stored role (other parts change them through SetDayCount).
        /// </summary>
        partial void AfterEnterSocial(Session session)
        {
            Role role = session.Role;
            SendInt(session, NetOpcodes_S2CEnum.S2C_VIP_LEVEL, role.VipLevel);
            SendInt(session, NetOpcodes_S2CEnum.S2C_TOTAL_CHARGE, role.TotalCharge);
            SendDiamonds(session);
            // The limited-time market's button shows while it has goods (MarketBtnController, code 0).
            if (LimitedGoods().Count > 0)
            {
                SendInt(session, NetOpcodes_S2CEnum.S2C_MARKET_BTN_OPEN, 0);
            }
            SendAchievements(session);
            S2CDayCount days = new S2CDayCount();
            days.day_count.AddRange(role.DayCounts);
            Send(session, NetOpcodes_S2CEnum.S2C_DAY_COUNT_RESET, days);
            S2CDataCount data = new S2CDataCount();
            data.data_count.AddRange(role.DataCounts);
            Send(session, NetOpcodes_S2CEnum.S2C_DATA_COUNT_RESET, data);
        }

        /// <summary>Stores a data count of the role (sent on enter).</summary>
        private static void SetStoredDataCount(Role role, DataCountEnum kind, int count)
        {
            PBCount stored = role.DataCounts.Find(delegate(PBCount c) { return c.id == (int)kind; });
            if (stored == null)
            {
                stored = new PBCount();
                stored.id = (int)kind;
                role.DataCounts.Add(stored);
            }
            stored.count = count;
        }

        /// <summary>Stores a day count of the role and tells its client.</summary>
        public void SetDayCount(Session session, DayCountEnum kind, int count)
        {
            PBDayCount stored = session.Role.DayCounts.Find(delegate(PBDayCount c) { return c.type == (int)kind; });
            stored.count = count;
            Send(session, NetOpcodes_S2CEnum.S2C_DAY_COUNT, stored);
        }

        #region common
        private void SendInt(Session session, int s2c, int value)
        {
            PBInt msg = new PBInt();
            msg.int_value = value;
            Send(session, s2c, msg);
        }

        private void SendLong(Session session, int s2c, long value)
        {
            PBLong msg = new PBLong();
            msg.long_value = value;
            Send(session, s2c, msg);
        }

        /// <summary>The stored role attributes after a change of money, diamonds or stamina.</summary>
        private void SendRoleAttr(Session session)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_ROLE_ATTR, session.Role.Attr);
            SendDiamonds(session);
        }

        /// <summary>The diamonds that the hall's bar shows (the blue count: the role's coin).</summary>
        private void SendDiamonds(Session session)
        {
            S2CDiamond diamonds = new S2CDiamond();
            diamonds.type = (int)EDiamondTypes.E_DIAMOND_BLUE;
            diamonds.count = session.Role.Attr.coin;
            Send(session, NetOpcodes_S2CEnum.S2C_DIAMOND, diamonds);
        }

        /// <summary>Takes a price in diamonds (coin) or gold (money); false and an error when short.</summary>
        private bool Pay(Session session, int diamonds, int gold)
        {
            RoleAttr attr = session.Role.Attr;
            if (attr.coin < diamonds)
            {
                SendError(session, ERR_NOT_ENOUGH_DIAMOND);
                return false;
            }
            if (attr.money < gold)
            {
                SendError(session, ERR_NOT_ENOUGH_GOLD);
                return false;
            }
            attr.coin -= diamonds;
            attr.money -= gold;
            return true;
        }

        private IEnumerable<Role> AllRoles()
        {
            foreach (Account account in m_Accounts)
            {
                foreach (Role role in account.Roles)
                {
                    yield return role;
                }
            }
        }

        private Role FindRoleAnywhere(long roleId)
        {
            foreach (Role role in AllRoles())
            {
                if (role.Attr.role_id == roleId)
                {
                    return role;
                }
            }
            return null;
        }

        private Role FindRoleAnywhere(string name)
        {
            foreach (Role role in AllRoles())
            {
                if (string.Equals(role.Attr.name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>The stored role of this id, for a test to set what only a recharge changes (the VIP level).</summary>
        public Role StoredRole(long roleId)
        {
            lock (m_Lock)
            {
                return FindRoleAnywhere(roleId);
            }
        }

        /// <summary>The session playing this role, or null when it is offline.</summary>
        private Session SessionOf(Role role)
        {
            foreach (Session session in Sessions)
            {
                if (session.Role == role)
                {
                    return session;
                }
            }
            return null;
        }

        private static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
        #endregion

        #region gang
        private Gang FindGang(long gangId)
        {
            foreach (Gang gang in m_Gangs)
            {
                if (gang.Info.gang_id == gangId)
                {
                    return gang;
                }
            }
            return null;
        }

        private Gang GangOf(Session session)
        {
            return session.Role == null ? null : FindGang(session.Role.GangId);
        }

        private static PBGangMember FindMember(List<PBGangMember> list, long roleId)
        {
            foreach (PBGangMember member in list)
            {
                if (member.member_role_id == roleId)
                {
                    return member;
                }
            }
            return null;
        }

        /// <summary>A member record of the role, with its current name, level, contribution and presence.</summary>
        private PBGangMember MemberOf(Role role, long gangId, int position)
        {
            PBGangMember member = new PBGangMember();
            member.gang_id = gangId;
            member.gang_position = position;
            member.member_role_id = role.Attr.role_id;
            Refresh(member, role);
            return member;
        }

        private void Refresh(PBGangMember member, Role role)
        {
            member.member_role_name = role.Attr.name;
            member.member_level = role.Attr.level;
            member.gang_contribution = role.GangContribution;
            member.gang_contribution_aggregate = role.GangContributionTotal;
            member.online = SessionOf(role) != null ? 1 : 0;
        }

        private S2CGangMemberList MemberList(Gang gang)
        {
            S2CGangMemberList list = new S2CGangMemberList();
            foreach (PBGangMember member in gang.Members)
            {
                Role role = FindRoleAnywhere(member.member_role_id);
                if (role != null)
                {
                    Refresh(member, role);
                }
                list.member.Add(member);
            }
            gang.Info.member_num = gang.Members.Count;
            return list;
        }

        /// <summary>Sends a message to every member of the gang that is online.</summary>
        private void SendToGang<T>(Gang gang, int s2c, T msg)
        {
            foreach (PBGangMember member in gang.Members)
            {
                Role role = FindRoleAnywhere(member.member_role_id);
                Session session = role == null ? null : SessionOf(role);
                if (session != null)
                {
                    Send(session, s2c, msg);
                }
            }
        }

        private void SendMemberUpdate(Gang gang)
        {
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_MEMBER_UPDATE, MemberList(gang));
        }

        private S2CGangList GangPage(int page)
        {
            S2CGangList list = new S2CGangList();
            for (int i = page * 10; i < m_Gangs.Count && i < page * 10 + 10; i++)
            {
                Gang gang = m_Gangs[m_Gangs.Count - 1 - i];
                gang.Info.member_num = gang.Members.Count;
                list.gang.Add(gang.Info);
            }
            return list;
        }

        /// <summary>The role leaves its gang; its session (if online) sees the list of gangs again.</summary>
        private void LeaveGang(Gang gang, Role role)
        {
            PBGangMember member = FindMember(gang.Members, role.Attr.role_id);
            if (member != null)
            {
                gang.Members.Remove(member);
            }
            role.GangId = 0;
            Session session = SessionOf(role);
            if (session != null)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_GANG_QUIT, GangPage(0));
            }
        }

        private void OnGangEnter(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_GANG_ENTER, GangPage(0));
                return;
            }
            gang.Info.member_num = gang.Members.Count;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_GET, gang.Info);
        }

        /// <summary>The name comes before the "$@concat@$" marker; the role becomes the leader.</summary>
        private void OnGangCreate(Session session, PBString msg)
        {
            if (session.Role == null)
            {
                SendError(session, ERR_NOT_LOGGED_IN);
                return;
            }
            string name = msg.str_value;
            int mark = name.IndexOf("$@concat@$", StringComparison.Ordinal);
            if (mark >= 0)
            {
                name = name.Substring(0, mark);
            }
            name = name.Trim();
            if (name.Length == 0)
            {
                SendError(session, ERR_ROLE_NAME_EMPTY);
                return;
            }
            foreach (Gang other in m_Gangs)
            {
                if (string.Equals(other.Info.gang_name, name, StringComparison.OrdinalIgnoreCase))
                {
                    SendError(session, ERR_GANG_NAME_TAKEN);
                    return;
                }
            }
            Gang old = GangOf(session);
            if (old != null)
            {
                LeaveGang(old, session.Role);
            }
            Gang gang = new Gang();
            gang.Info = new PBGang();
            gang.Info.gang_id = m_NextGangId++;
            gang.Info.gang_name = name;
            gang.Info.leader_id = session.Role.Attr.role_id;
            gang.Info.leader_name = session.Role.Attr.name;
            gang.Info.gang_level = 1;
            gang.Info.add_time = Now();
            gang.Info.member_total = GangLevelRow(1, "Members");
            gang.Info.member_num = 1;
            gang.Members.Add(MemberOf(session.Role, gang.Info.gang_id, POS_LEADER));
            m_Gangs.Add(gang);
            session.Role.GangId = gang.Info.gang_id;
            Log(session, "created gang " + name);
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_GET, gang.Info);
            // The GM ticker announces a new gang to everyone online (text 10520).
            string[] notice = TableRows("Texts.txt", "ID", "Text").Find(delegate(string[] r) { return r[0] == GANG_NOTICE_TEXT.ToString(); });
            if (notice != null)
            {
                S2CSystemChatMessage system = new S2CSystemChatMessage();
                system.message = string.Format(notice[1], session.Role.Attr.name, name);
                foreach (Session other in Sessions)
                {
                    if (other.Role != null)
                    {
                        Send(other, NetOpcodes_S2CEnum.S2C_SYSTEM_CHAT_MESSAGE, system);
                    }
                }
            }
        }

        private void OnGangList(Session session, PBInt msg)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_LIST, GangPage(msg.int_value));
        }

        private void OnGangMembers(Session session, PBLong msg)
        {
            Gang gang = FindGang(msg.long_value) ?? GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_GET_MEMBER_DATA, MemberList(gang));
        }

        private void OnGangApply(Session session, PBLong msg)
        {
            Gang gang = FindGang(msg.long_value);
            if (gang == null || session.Role == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            if (FindMember(gang.Applicants, session.Role.Attr.role_id) == null)
            {
                gang.Applicants.Add(MemberOf(session.Role, gang.Info.gang_id, 0));
            }
            SendLong(session, NetOpcodes_S2CEnum.S2C_GANG_APPLY, gang.Info.gang_id);
        }

        /// <summary>The gang of a leader or vice leader in session, else null and an error.</summary>
        private Gang ManagedGang(Session session)
        {
            Gang gang = GangOf(session);
            PBGangMember me = gang == null ? null : FindMember(gang.Members, session.Role.Attr.role_id);
            if (me == null || me.gang_position < POS_VICE)
            {
                SendError(session, ERR_NOT_GANG_LEADER);
                return null;
            }
            return gang;
        }

        private void OnGangApplyList(Session session)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            S2CGangMemberList list = new S2CGangMemberList();
            list.member.AddRange(gang.Applicants);
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_APPLY_LIST, list);
        }

        /// <summary>The applicant becomes a member (leaving other gangs' lists); the members see the new list, the applicant its gang.</summary>
        private void OnGangApprove(Session session, PBLong msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            PBGangMember applicant = FindMember(gang.Applicants, msg.long_value);
            Role role = FindRoleAnywhere(msg.long_value);
            if (applicant == null || role == null)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            foreach (Gang other in m_Gangs)
            {
                PBGangMember row = FindMember(other.Applicants, role.Attr.role_id);
                if (row != null)
                {
                    other.Applicants.Remove(row);
                }
            }
            if (role.GangId != 0)
            {
                SendLong(session, NetOpcodes_S2CEnum.S2C_GANG_REJECT, role.Attr.role_id);
                return;
            }
            role.GangId = gang.Info.gang_id;
            gang.Members.Add(MemberOf(role, gang.Info.gang_id, POS_MEMBER));
            SendMemberUpdate(gang);
            Session joined = SessionOf(role);
            if (joined != null)
            {
                Send(joined, NetOpcodes_S2CEnum.S2C_GANG_GET, gang.Info);
            }
        }

        private void OnGangReject(Session session, PBLong msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            PBGangMember applicant = FindMember(gang.Applicants, msg.long_value);
            if (applicant != null)
            {
                gang.Applicants.Remove(applicant);
            }
            SendLong(session, NetOpcodes_S2CEnum.S2C_GANG_REJECT, msg.long_value);
        }

        private void OnGangDismiss(Session session, PBLong msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            Role role = FindRoleAnywhere(msg.long_value);
            PBGangMember member = FindMember(gang.Members, msg.long_value);
            if (role == null || member == null || member.gang_position == POS_LEADER)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            LeaveGang(gang, role);
            SendMemberUpdate(gang);
        }

        /// <summary>A member leaves; a leader hands the gang to the next member or, alone, disbands it.</summary>
        private void OnGangQuit(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            LeaveGang(gang, session.Role);
            if (gang.Members.Count == 0)
            {
                m_Gangs.Remove(gang);
                return;
            }
            if (gang.Info.leader_id == session.Role.Attr.role_id)
            {
                SetLeader(gang, gang.Members[0]);
            }
            SendMemberUpdate(gang);
        }

        private void OnGangDisband(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null || gang.Info.leader_id != session.Role.Attr.role_id)
            {
                SendError(session, ERR_NOT_GANG_LEADER);
                return;
            }
            foreach (PBGangMember member in new List<PBGangMember>(gang.Members))
            {
                Role role = FindRoleAnywhere(member.member_role_id);
                if (role != null)
                {
                    LeaveGang(gang, role);
                }
            }
            m_Gangs.Remove(gang);
            Log(session, "disbanded gang " + gang.Info.gang_name);
        }

        private void SetLeader(Gang gang, PBGangMember leader)
        {
            foreach (PBGangMember member in gang.Members)
            {
                if (member.gang_position == POS_LEADER)
                {
                    member.gang_position = POS_MEMBER;
                }
            }
            leader.gang_position = POS_LEADER;
            gang.Info.leader_id = leader.member_role_id;
            gang.Info.leader_name = leader.member_role_name;
        }

        private void OnGangAppoint(Session session, C2SGangAppoint msg)
        {
            Gang gang = GangOf(session);
            if (gang == null || gang.Info.leader_id != session.Role.Attr.role_id)
            {
                SendError(session, ERR_NOT_GANG_LEADER);
                return;
            }
            PBGangMember member = FindMember(gang.Members, msg.role_id);
            if (member == null || member.gang_position == POS_LEADER || msg.position == POS_LEADER)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            member.gang_position = msg.position;
            SendMemberUpdate(gang);
        }

        private void OnGangChangeLeader(Session session, PBLong msg)
        {
            Gang gang = GangOf(session);
            if (gang == null || gang.Info.leader_id != session.Role.Attr.role_id)
            {
                SendError(session, ERR_NOT_GANG_LEADER);
                return;
            }
            PBGangMember member = FindMember(gang.Members, msg.long_value);
            if (member == null)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            SetLeader(gang, member);
            SendMemberUpdate(gang);
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_LEVELUP, gang.Info);
        }

        private void OnGangIntro(Session session, PBString msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            gang.Info.intro = msg.str_value;
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_INTRO_MODIFY, msg);
        }

        /// <summary>The gang's funds pay for the next level.</summary>
        private void OnGangLevelUp(Session session)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            int price = GangLevelRow(gang.Info.gang_level, "Exp");
            if (price < 0 || gang.Info.gang_exp < price)
            {
                SendError(session, ERR_NOT_ENOUGH_GOLD);
                return;
            }
            gang.Info.gang_exp -= price;
            gang.Info.gang_level++;
            gang.Info.member_total = GangLevelRow(gang.Info.gang_level, "Members");
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_LEVELUP, gang.Info);
        }

        /// <summary>A column of the gang level's Union row: the funds its next level needs (-1 at the top), its members.</summary>
        private static int GangLevelRow(int level, string column)
        {
            string[] row = TableRows("Union.txt", "Level", column).Find(delegate(string[] r) { return r[0] == level.ToString(); });
            int value;
            return row != null && int.TryParse(row[1], out value) ? value : -1;
        }

        /// <summary>Type 1 donates gold, type 2 diamonds (amount = diamonds x the client's rate); the gang's funds and the role's contribution grow by the amount.</summary>
        private void OnGangDonate(Session session, PBGangDonate msg)
        {
            Gang gang = GangOf(session);
            if (gang == null || msg.amount <= 0)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            int rate = Math.Max(1, ClientValueConfig.GangScene_DiamondToContributeRate);
            bool paid = msg.type == 2 ? Pay(session, msg.amount / rate, 0) : Pay(session, 0, msg.amount);
            if (!paid)
            {
                return;
            }
            SendRoleAttr(session);
            Role role = session.Role;
            role.GangContribution += msg.amount;
            role.GangContributionTotal += msg.amount;
            gang.Info.gang_exp += msg.amount;
            S2CDonateData record = new S2CDonateData();
            record.amount = msg.amount;
            record.type = msg.type;
            record.role_name = role.Attr.name;
            gang.Donations.Insert(0, record);
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_DONATE, record);
            SendFunds(gang, role);
        }

        /// <summary>The gang's funds after they changed, to every member online.</summary>
        private void SendGangExp(Gang gang)
        {
            S2CGangMemberDonateData exp = new S2CGangMemberDonateData();
            exp.gang_exp = gang.Info.gang_exp;
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_EXP, exp);
        }

        /// <summary>The gang's funds and the member's contribution after they changed, to every member online.</summary>
        private void SendFunds(Gang gang, Role role)
        {
            SendGangExp(gang);
            PBGangMember member = FindMember(gang.Members, role.Attr.role_id);
            Refresh(member, role);
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_CONTRIBUTION, member);
        }

        private void OnGangDonateList(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            S2CGangDonateList list = new S2CGangDonateList();
            list.data.AddRange(gang.Donations);
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_DONATE_LIST, list);
        }

        private void OnGangPray(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            if (session.Role.DayCount(DayCountEnum.DAY_PRAY_COUNT) >= 1)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            // What the pray screen promises: contribution +40 for the role, funds +10 for the gang.
            session.Role.GangContribution += PRAY_CONTRIBUTION;
            session.Role.GangContributionTotal += PRAY_CONTRIBUTION;
            gang.Info.gang_exp += PRAY_FUNDS;
            SetDayCount(session, DayCountEnum.DAY_PRAY_COUNT, 1);
            S2CPrayData pray = new S2CPrayData();
            pray.role_name = session.Role.Attr.name;
            pray.addTime = Now();
            gang.Prays.Insert(0, pray);
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_PRAY, pray);
            SendFunds(gang, session.Role);
        }

        private void OnGangPrayList(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            S2CGangPrayList list = new S2CGangPrayList();
            list.data.AddRange(gang.Prays);
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_PRAY_LIST, list);
        }

        private void OnGangBuildings(Session session)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            S2CGangBuildingInitData data = new S2CGangBuildingInitData();
            data.building.AddRange(gang.Buildings);
            data.skills.AddRange(gang.Skills);
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BUILD_GET_BASE_DATA, data);
        }

        /// <summary>A building goes up one level (a new one starts at level 1).</summary>
        private void OnGangBuildingUpgrade(Session session, PBInt msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            S2CGangBuilding building = null;
            foreach (S2CGangBuilding b in gang.Buildings)
            {
                if (b.building_category == msg.int_value)
                {
                    building = b;
                }
            }
            int level = building == null ? 0 : building.building_level;
            // As the building screen shows it: from gang level 3, below the gang's level, paid from the gang's funds (Build row of the next level).
            string[] cost = TableRows("Build.txt", "ID", "money").Find(delegate(string[] r) { return r[0] == (level + 1).ToString(); });
            int price = cost == null ? 0 : int.Parse(cost[1]);
            if (gang.Info.gang_level < 3 || level >= gang.Info.gang_level || price == 0 || gang.Info.gang_exp < price)
            {
                SendError(session, ERR_NOT_ENOUGH_GOLD);
                return;
            }
            gang.Info.gang_exp -= price;
            if (building == null)
            {
                building = new S2CGangBuilding();
                building.building_category = msg.int_value;
                building.gang_id = gang.Info.gang_id;
                gang.Buildings.Add(building);
            }
            building.building_level++;
            SendFunds(gang, session.Role);
            S2CGangBuildingUpgrade reply = new S2CGangBuildingUpgrade();
            reply.building = building;
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_BUILD_UPGRADE_BUILDING, reply);
        }

        private void OnGangSkillUpgrade(Session session, PBInt msg)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            Skill skill = null;
            foreach (Skill s in gang.Skills)
            {
                if (s.skill_id == msg.int_value)
                {
                    skill = s;
                }
            }
            // As the building screen shows it: a skill of building (Skill_Type - 10), up to three
            // levels a building level, from the role's level UnLock + level x Level_V, paid with the
            // role's contribution (Cost row of the next level, column Contribution_<its Contribution>).
            string[] row = TableRows("Skills.txt", "Id", "Skill_Type", "UnLock", "Level_V", "Contribution").Find(delegate(string[] r) { return r[0] == msg.int_value.ToString(); });
            int level = skill == null ? 0 : skill.level;
            S2CGangBuilding building = row == null ? null : gang.Buildings.Find(delegate(S2CGangBuilding b) { return b.building_category == int.Parse(row[1]) - 10; });
            string[] cost = row == null ? null : TableRows("Cost.txt", "Level", "Contribution_" + row[4]).Find(delegate(string[] r) { return r[0] == (level + 1).ToString(); });
            int price;
            if (building == null || level >= building.building_level * 3 || cost == null || !int.TryParse(cost[1], out price))
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            if (session.Role.Attr.level < int.Parse(row[2]) + level * int.Parse(row[3]))
            {
                SendError(session, ERR_LEVEL);
                return;
            }
            if (session.Role.GangContribution < price)
            {
                SendError(session, ERR_NOT_ENOUGH_CONTRIBUTION);
                return;
            }
            session.Role.GangContribution -= price;
            SendFunds(gang, session.Role);
            if (skill == null)
            {
                skill = new Skill();
                skill.skill_id = msg.int_value;
                skill.pos = gang.Skills.Count;
                gang.Skills.Add(skill);
            }
            skill.level++;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BUILD_UPGRADE_SKILL, skill);
        }

        /// <summary>The gang shop's goods (GemBusinessUI): the Shop rows of type 4 at positions 1 on, a good the role bought shows sold (chargeTime 1).</summary>
        private void OnGangShopData(Session session)
        {
            if (GangOf(session) == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            S2CGangShopData data = new S2CGangShopData();
            List<string[]> goods = GangGoods();
            for (int i = 0; i < goods.Count; i++)
            {
                PBGangShopItem item = new PBGangShopItem();
                item.shop_pos = i + 1;
                item.item_id = int.Parse(goods[i][0]);
                item.amount = 1;
                item.chargeTime = session.Role.GangShopBought.Contains(item.shop_pos) ? 1 : 0;
                data.items.Add(item);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_SHOP_DATA_GET, data);
        }

        /// <summary>The refresh, for the diamonds its box quotes (the GemBusinessRefresh setting), puts every good on sale again for the role.</summary>
        private void OnGangShopFlush(Session session)
        {
            if (GangOf(session) != null)
            {
                if (!Pay(session, PlayerSetting("GemBusinessRefresh"), 0))
                {
                    return;
                }
                SendRoleAttr(session);
                session.Role.GangShopBought.Clear();
            }
            OnGangShopData(session);
        }

        /// <summary>The gang shop's goods: ItemID and Expend (contribution) of the Shop rows of type 4.</summary>
        private static List<string[]> GangGoods()
        {
            List<string[]> goods = new List<string[]>();
            foreach (string[] r in TableRows("Shop.txt", "ItemID", "Expend", "shopType"))
            {
                if (r[2] == "4")
                {
                    goods.Add(r);
                }
            }
            return goods;
        }

        /// <summary>A good of the gang shop is paid with the role's gang contribution (its Expend) and goes to the bag, once until a refresh.</summary>
        private void OnGangShopCharge(Session session, PBInt msg)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            List<string[]> goods = GangGoods();
            Role role = session.Role;
            if (msg.int_value < 1 || msg.int_value > goods.Count || role.GangShopBought.Contains(msg.int_value))
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            string[] good = goods[msg.int_value - 1];
            int price = int.Parse(good[1]);
            if (role.GangContribution < price)
            {
                SendError(session, ERR_NOT_ENOUGH_CONTRIBUTION);
                return;
            }
            string[] item = TableRows("item.txt", "ID", "Function").Find(delegate(string[] r) { return r[0] == good[0]; });
            int bag = BagOf(item == null ? 0 : int.Parse(item[1]));
            if (BagFull(session, role, bag))
            {
                return;
            }
            role.GangContribution -= price;
            role.GangShopBought.Add(msg.int_value);
            GiveItem(session, bag, int.Parse(good[0]), 1, string.Empty);
            SendFunds(gang, role);
            SendInt(session, NetOpcodes_S2CEnum.S2C_GANG_SHOP_CHARGE, msg.int_value);
        }
        #endregion

        #region territory war and gang battlefield
        /// <summary>
        /// A territory of the GangTower table in its state of the day, as the territory screen counts
        /// it on the local clock: bidding until Hour:Minute, then ReadyTime minutes
        /// ready for the battle (the gangs are backed), then the battle, its battlefield open (FieldState) until
        /// BattleTime minutes after the fight's start (BattleTimeS); after the battle its winner (the top bidder
        /// if nobody fought) holds it until a later battle.
        /// </summary>
        private S2CGangBattleTerritory Territory(int id)
        {
            S2CGangBattleTerritory territory;
            if (!m_Territories.TryGetValue(id, out territory))
            {
                territory = new S2CGangBattleTerritory();
                territory.territory_id = id;
                territory.gangBiddingList = new S2CGangBattleBiddingList();
                territory.gangSupportList = new S2CGangBattleSupportList();
                m_Territories[id] = territory;
            }
            string[] row = TableRows("GangTower.txt", "ID", "Hour", "Minute", "ReadyTime", "BattleTime", "BattleTimeS").Find(delegate(string[] r) { return r[0] == id.ToString(); });
            if (row == null)
            {
                return territory;
            }
            int stop = int.Parse(row[1]) * 60 + int.Parse(row[2]), ready = stop + int.Parse(row[3]), end = FightStart(row[5]) / 60 + int.Parse(row[4]);
            int now = (int)Clock().TimeOfDay.TotalMinutes;
            int state = now < stop ? (int)GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING
                : now < ready ? (int)GangCityState.TERRITORY_STATE_READY_FOR_BATTLE
                : now < end ? (int)GangCityState.TERRITORY_STATE_BATTLE : (int)GangCityState.TERRITORY_STATE_OCCUPIED;
            // A new day's bidding starts without the last one's bids and supports.
            if (state == (int)GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING && territory.territory_state != state)
            {
                territory.gangBiddingList.gangBidding.Clear();
                territory.gangSupportList.gangSupport.Clear();
                m_FieldWinners.Remove(id);
                m_FieldStates.Remove(id);
                foreach (string key in new List<string>(m_FieldPlayers.Keys))
                {
                    if (key.StartsWith(GangBattleScene + id + ":")) m_FieldPlayers.Remove(key);
                }
            }
            if (state == (int)GangCityState.TERRITORY_STATE_OCCUPIED && territory.territory_state != state && territory.gangBiddingList.gangBidding.Count > 0)
            {
                territory.occupant_gang = m_FieldWinners.ContainsKey(id) ? m_FieldWinners[id] : TopBidder(territory).gang;
            }
            territory.territory_state = state == (int)GangCityState.TERRITORY_STATE_OCCUPIED && territory.occupant_gang == null ? (int)GangCityState.TERRITORY_STATE_LOCK : state;
            return territory;
        }

        private static S2CGangBattleBidding TopBidder(S2CGangBattleTerritory territory)
        {
            S2CGangBattleBidding top = null;
            foreach (S2CGangBattleBidding b in territory.gangBiddingList.gangBidding)
            {
                if (top == null || b.bidding_price > top.bidding_price)
                {
                    top = b;
                }
            }
            return top;
        }

        /// <summary>
        /// A member of the gang holding the territory takes its GangTower Award in gold once a day;
        /// a gang that holds none is refused.
        /// </summary>
        private void OnTerritoryAward(Session session, PBInt msg)
        {
            Gang gang = GangOf(session);
            S2CGangBattleTerritory territory = m_Territories.ContainsKey(msg.int_value) ? Territory(msg.int_value) : null;
            if (gang == null || territory == null || territory.occupant_gang == null || territory.occupant_gang.gang_id != gang.Info.gang_id)
            {
                SendError(session, ERR_NO_TERRITORY);
                return;
            }
            if (session.Role.TerritoryAwards.Contains(msg.int_value))
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            string[] row = TableRows("GangTower.txt", "ID", "Award").Find(delegate(string[] r) { return r[0] == msg.int_value.ToString(); });
            session.Role.TerritoryAwards.Add(msg.int_value);
            session.Role.Attr.money += row == null ? 0 : int.Parse(row[1]);
            SendRoleAttr(session);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY_GET_AWARD);
        }

        /// <summary>
        /// A role that supported the gang now holding the territory takes the Support row's gold
        /// (Win_1_1) of its level band, once; any other role is refused.
        /// </summary>
        private void OnSupportAward(Session session, PBInt msg)
        {
            S2CGangBattleTerritory territory = session.Role != null && m_Territories.ContainsKey(msg.int_value) ? Territory(msg.int_value) : null;
            S2CGangBattleSupport supported = territory == null || territory.occupant_gang == null ? null
                : territory.gangSupportList.gangSupport.Find(delegate(S2CGangBattleSupport g) { return g.gang.gang_id == territory.occupant_gang.gang_id && g.supporter_role_id.Contains(session.Role.Attr.role_id); });
            if (supported == null)
            {
                SendError(session, ERR_NO_TERRITORY);
                return;
            }
            if (session.Role.SupportAwards.Contains(msg.int_value))
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            int level = session.Role.Attr.level, gold = 0;
            foreach (string[] row in TableRows("Support.txt", "Levelup", "Leveldown", "Win_1_1"))
            {
                if (level >= int.Parse(row[0]) && level <= int.Parse(row[1]))
                {
                    gold = int.Parse(row[2]);
                    break;
                }
            }
            session.Role.SupportAwards.Add(msg.int_value);
            session.Role.Attr.money += gold;
            SendRoleAttr(session);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_SUPPORT_AWARD);
        }

        private void OnTerritoryEnter(Session session)
        {
            S2CGangBattleTerritoryList list = new S2CGangBattleTerritoryList();
            foreach (string[] row in TableRows("GangTower.txt", "ID"))
            {
                list.territory.Add(Territory(int.Parse(row[0])));
            }
            Gang gang = GangOf(session);
            if (gang != null)
            {
                list.gang_id = gang.Info.gang_id;
                list.gang = gang.Info;
                PBGangMember me = FindMember(gang.Members, session.Role.Attr.role_id);
                list.isGangAdmin = me != null && me.gang_position >= POS_VICE ? 1 : 0;
            }
            list.curr_time = Now();
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY_ENTER, list);
        }

        /// <summary>A gang's bid on a territory in its bidding time replaces its earlier bid, paid from the gang's funds.</summary>
        private void OnTerritoryBid(Session session, PBGangBattleTerritoryBid msg)
        {
            Gang gang = ManagedGang(session);
            if (gang == null)
            {
                return;
            }
            S2CGangBattleTerritory territory = Territory(msg.territory_id);
            if (territory.territory_state != (int)GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
            {
                SendError(session, ERR_BIDDING_CLOSED);
                return;
            }
            // A raised bid costs what it adds to the gang's earlier bid.
            S2CGangBattleBidding earlier = territory.gangBiddingList.gangBidding.Find(delegate(S2CGangBattleBidding b) { return b.gang.gang_id == gang.Info.gang_id; });
            int paid = earlier == null ? 0 : earlier.bidding_price;
            if (msg.bidding_price <= paid)
            {
                SendError(session, ERR_BID_TOO_LOW);
                return;
            }
            if (gang.Info.gang_exp < msg.bidding_price - paid)
            {
                SendError(session, ERR_NOT_ENOUGH_GOLD);
                return;
            }
            gang.Info.gang_exp -= msg.bidding_price - paid;
            SendGangExp(gang);
            S2CGangBattleBidding bid = null;
            foreach (S2CGangBattleBidding b in territory.gangBiddingList.gangBidding)
            {
                if (b.gang.gang_id == gang.Info.gang_id)
                {
                    bid = b;
                }
            }
            if (bid == null)
            {
                bid = new S2CGangBattleBidding();
                bid.gang = gang.Info;
                territory.gangBiddingList.gangBidding.Add(bid);
            }
            bid.bidding_price = msg.bidding_price;
            PBGangBattleTerritoryBid reply = new PBGangBattleTerritoryBid();
            reply.territory_id = msg.territory_id;
            reply.gang = gang.Info;
            reply.gang_id = gang.Info.gang_id;
            reply.bidding_price = bid.bidding_price;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_BID, reply);
        }

        private void OnTerritorySupport(Session session, PBGangBattleTerritorySupport msg)
        {
            Gang gang = FindGang(msg.gang_id);
            if (gang == null && msg.gang != null)
            {
                gang = FindGang(msg.gang.gang_id);
            }
            if (gang == null || session.Role == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            S2CGangBattleTerritory territory = Territory(msg.territory_id);
            S2CGangBattleSupport support = null;
            foreach (S2CGangBattleSupport s in territory.gangSupportList.gangSupport)
            {
                if (s.gang.gang_id == gang.Info.gang_id)
                {
                    support = s;
                }
            }
            if (support == null)
            {
                support = new S2CGangBattleSupport();
                support.gang = gang.Info;
                territory.gangSupportList.gangSupport.Add(support);
            }
            if (!support.supporter_role_id.Contains(session.Role.Attr.role_id))
            {
                support.supporter_role_id.Add(session.Role.Attr.role_id);
                support.supportNum++;
            }
            PBGangBattleTerritorySupport reply = new PBGangBattleTerritorySupport();
            reply.territory_id = msg.territory_id;
            reply.gang = gang.Info;
            reply.gang_id = gang.Info.gang_id;
            reply.supporter_role_id = session.Role.Attr.role_id;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_SUPPORT, reply);
        }

        private const string GangBattleScene = "gangbattle";

        /// <summary>Whether the session stands on a gang battlefield.</summary>
        private static bool OnBattlefield(Session session)
        {
            return session.Scene != null && session.Scene.StartsWith(GangBattleScene);
        }

        private PlayerAttr BattlePlayer(Role role)
        {
            PlayerAttr player = new PlayerAttr();
            player.role_id = role.Attr.role_id;
            player.name = role.Attr.name;
            player.level = role.Attr.level;
            player.occupation = role.Attr.occupation;
            player.vip = role.VipLevel;
            player.battleAttr = role.Battle;
            player.gang_id = role.GangId;
            return player;
        }

        /// <summary>A role's lives on a battlefield (the balls over its life bar).</summary>
        private const int FieldLives = 3;

        /// <summary>A role's full life on a battlefield: its life in a duel, where a PvP fight counts five times the battle life (SceneControl.CreatePlayer).</summary>
        private static long FieldLife(Role role)
        {
            return role.Battle.life * 5;
        }

        /// <summary>The role's entry on the battlefield of a scene, kept for the day's battle: its lives, kills, state and life (full at first).</summary>
        private PBGangBattlePlayer BattleEntry(Role role, string scene)
        {
            PBGangBattlePlayer entry;
            string key = scene + ":" + role.Attr.role_id;
            if (!m_FieldPlayers.TryGetValue(key, out entry))
            {
                entry = new PBGangBattlePlayer();
                entry.left_count = entry.total_count = FieldLives;
                entry.life = FieldLife(role);
                m_FieldPlayers[key] = entry;
            }
            int state = entry.player == null ? 0 : entry.player.state;
            // Where it stands on the field: its last walk's stop, else nowhere yet (0, 0), so the client puts it at its side's start.
            PBVector3 at = entry.player == null ? new PBVector3() : entry.player.cityPosition;
            entry.player = BattlePlayer(role);
            entry.player.state = state;
            entry.player.cityPosition = at;
            return entry;
        }

        /// <summary>The fight's start of a territory (GangTower BattleTimeS, "hh:mm", as the battlefield's reminder shows it) in seconds after midnight.</summary>
        private static int FightStart(string battleTimeS)
        {
            return (int)TimeSpan.Parse(battleTimeS, System.Globalization.CultureInfo.InvariantCulture).TotalSeconds;
        }

        /// <summary>
        /// The battlefield's state (ENUM_BATTLE_STATE) at the clock and the seconds to the next: open in the territory's
        /// battle state (Territory), ready (1) until EnterSeconds before the fight, then counting down (2); the fight (3)
        /// begins at BattleTimeS and lasts BattleTime minutes; then, or once it has a winner, it is over (4).
        /// </summary>
        private int FieldState(int id, out int seconds)
        {
            seconds = 0;
            string[] row = TableRows("GangTower.txt", "ID", "BattleTimeS", "BattleTime", "EnterSeconds").Find(delegate(string[] r) { return r[0] == id.ToString(); });
            if (row == null || m_FieldWinners.ContainsKey(id))
            {
                return (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
            }
            double now = Clock().TimeOfDay.TotalSeconds, fight = FightStart(row[1]), end = fight + int.Parse(row[2]) * 60;
            ENUM_BATTLE_STATE state = now < fight - int.Parse(row[3]) ? ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY : now < fight ? ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN
                : now < end ? ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START : ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
            seconds = (int)Math.Ceiling((state == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START ? end : fight) - now);
            return (int)state;
        }

        /// <summary>The sessions on a battlefield's scene.</summary>
        private List<Session> OnField(string scene)
        {
            return m_Sessions.FindAll(delegate(Session s) { return s.Role != null && s.Scene == scene; });
        }

        /// <summary>
        /// The activity timer's look at the battlefields with someone on them: those on a field are told when its
        /// countdown and its fight begin; a fight whose time is over, or one of whose sides has nobody left, ends.
        /// </summary>
        private void TellFields()
        {
            foreach (string[] row in TableRows("GangTower.txt", "ID"))
            {
                int id = int.Parse(row[0]), seconds, told;
                string scene = GangBattleScene + id;
                List<Session> field = OnField(scene);
                int state = FieldState(id, out seconds);
                if (field.Count == 0 || m_FieldWinners.ContainsKey(id))
                {
                    continue;
                }
                m_FieldStates.TryGetValue(id, out told);
                m_FieldStates[id] = state;
                List<PBGangBattleParticipant> sides = BattleSides(Territory(id), scene);
                if (state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END || state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START && sides.Exists(delegate(PBGangBattleParticipant p) { return p.leftCount == 0; }))
                {
                    EndBattle(id, sides);
                    continue;
                }
                if (told == state || state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY)
                {
                    continue;
                }
                foreach (Session s in field)
                {
                    SendEmpty(s, state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START ? NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT : NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT_COUNT_DOWN);
                }
            }
        }

        /// <summary>The activity timer's look at the territories: a change of state is told to every role in the world (the territory screen follows it).</summary>
        private void TellTerritories()
        {
            foreach (string[] row in TableRows("GangTower.txt", "ID"))
            {
                int id = int.Parse(row[0]), told;
                S2CGangBattleTerritory territory = Territory(id);
                if (m_TerritoryStates.TryGetValue(id, out told) && told != territory.territory_state)
                {
                    foreach (Session s in m_Sessions.FindAll(delegate(Session x) { return x.Role != null; }))
                    {
                        Send(s, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY, territory);
                    }
                }
                m_TerritoryStates[id] = territory.territory_state;
            }
        }

        /// <summary>The battle's end: the side with more members left wins (the top bidder on a tie) and holds the fort from then on; each on the field gets its side's award.</summary>
        private void EndBattle(int id, List<PBGangBattleParticipant> sides)
        {
            PBGang winner = sides[1].leftCount > sides[0].leftCount ? sides[1].gang : sides[0].gang;
            m_FieldWinners[id] = winner;
            m_Territories[id].occupant_gang = winner;
            foreach (Session s in OnField(GangBattleScene + id))
            {
                S2CGangBattleAward award = new S2CGangBattleAward();
                award.awardType = (int)(s.Role.GangId == winner.gang_id ? BattleResultAwardType.BRAT_Win : BattleResultAwardType.BRAT_LOse);
                Send(s, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_AWARD, award);
            }
        }

        /// <summary>
        /// The battlefield of a territory has two sides: its top two bidders (no second bidder: an empty
        /// side), each with its members on the field. A role of either gang enters; it is told the sides,
        /// the others on the field the new counts and that it came.
        /// </summary>
        private void OnGangBattleEnter(Session session, PBInt msg)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            // The battlefield of a territory in its battle time, for the gangs of its two sides.
            S2CGangBattleTerritory territory = Territory(msg.int_value);
            int seconds, state = FieldState(msg.int_value, out seconds);
            if (territory.territory_state != (int)GangCityState.TERRITORY_STATE_BATTLE || state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END
                || !BattleSides(territory, null).Exists(delegate(PBGangBattleParticipant p) { return p.gang.gang_id == gang.Info.gang_id; }))
            {
                SendError(session, ERR_NO_TERRITORY);
                return;
            }
            session.Scene = GangBattleScene + msg.int_value;
            // The entry tells the state; the activity timer tells only a later change (for a field nobody else stands on it has
            // recorded none, or an old one).
            if (OnField(session.Scene).Count == 1)
            {
                m_FieldStates[msg.int_value] = state;
            }
            // It comes in at its side's start, as its client puts it (GangSystemManager.SetInitPos).
            BattleEntry(session.Role, session.Scene).player.cityPosition = new PBVector3();
            S2CGangBattle battle = new S2CGangBattle();
            battle.participants.AddRange(BattleSides(territory, session.Scene));
            battle.state = (uint)state;
            battle.fightCountDownTime = battle.fightTime = (uint)seconds;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER, battle);
            foreach (Session other in Neighbours(session))
            {
                Send(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_COUNT, BattleCounts(battle.participants));
                Send(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER_NOTIFY, BattleEntry(session.Role, session.Scene));
            }
        }

        /// <summary>A territory's two sides by their bids, each with its gang's roles in the scene (none for a null scene).</summary>
        private List<PBGangBattleParticipant> BattleSides(S2CGangBattleTerritory territory, string scene)
        {
            List<S2CGangBattleBidding> bids = new List<S2CGangBattleBidding>(territory.gangBiddingList.gangBidding);
            bids.Sort(delegate(S2CGangBattleBidding x, S2CGangBattleBidding y) { return y.bidding_price.CompareTo(x.bidding_price); });
            List<PBGangBattleParticipant> sides = new List<PBGangBattleParticipant>();
            for (int i = 0; i < 2; i++)
            {
                PBGangBattleParticipant side = new PBGangBattleParticipant();
                side.gang = i < bids.Count ? bids[i].gang : new PBGang();
                foreach (Session other in Sessions)
                {
                    if (i < bids.Count && other.Role != null && other.Scene == scene && other.Role.GangId == side.gang.gang_id)
                    {
                        side.players.Add(BattleEntry(other.Role, scene));
                    }
                }
                side.totalCount = side.players.Count;
                side.leftCount = side.players.FindAll(delegate(PBGangBattlePlayer p) { return p.left_count > 0; }).Count;
                sides.Add(side);
            }
            return sides;
        }

        private static S2CGangBattlePlayerCount BattleCounts(List<PBGangBattleParticipant> sides)
        {
            S2CGangBattlePlayerCount counts = new S2CGangBattlePlayerCount();
            foreach (PBGangBattleParticipant side in sides)
            {
                counts.player_count.Add(new PBGangBattlePlayerCount { gang_id = side.gang.gang_id, left_count = side.leftCount, total_count = side.totalCount });
            }
            return counts;
        }

        /// <summary>A role leaves the field: the others get the new counts and see it go; its own notice takes it to its town.</summary>
        private void OnGangBattleQuit(Session session)
        {
            if (session.Role == null || !OnBattlefield(session))
            {
                return;
            }
            List<Session> others = Neighbours(session);
            string scene = session.Scene;
            session.Scene = null;
            S2CGangBattlePlayerCount counts = BattleCounts(BattleSides(Territory(FieldId(scene)), scene));
            foreach (Session other in others)
            {
                Send(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_COUNT, counts);
                SendLong(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT_NOTIFY, session.Role.Attr.role_id);
            }
            // Its own notice takes its client to its town, whose start (C2S_CITY_HIDDEN 0) brings it in as any entry does.
            SendLong(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT_NOTIFY, session.Role.Attr.role_id);
        }

        private void OnGangBattlePlayerList(Session session)
        {
            S2CGangBattlePlayerList list = new S2CGangBattlePlayerList();
            if (session.Role != null && OnBattlefield(session))
            {
                list.player.Add(BattlePlayer(session.Role));
                foreach (Session other in Neighbours(session).FindAll(delegate(Session o) { return o.Role.GangId == session.Role.GangId; }))
                {
                    list.player.Add(BattlePlayer(other.Role));
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_LIST, list);
        }

        private void OnGangBattleState(Session session, PBInt msg)
        {
            if (session.Role == null)
            {
                return;
            }
            PlayerAttr state = OnBattlefield(session) ? BattleEntry(session.Role, session.Scene).player : BattlePlayer(session.Role);
            state.state = msg.int_value;
            Send(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_STATE, state);
            foreach (Session other in Neighbours(session))
            {
                Send(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_STATE, state);
            }
        }

        /// <summary>
        /// A duel on the field while it fights: the challenger and the first named role of the other side on the field
        /// that may fight (CanDuel) go into a PvP room of two on the duel scene, whose fight starts at once (StartPvp) with
        /// their field lives; all on the field see both battling. The fight ends as a room's does (EndPvp, EndDuel).
        /// </summary>
        private void OnGangBattlePvpStart(Session session, C2SGangBattlePvpStart msg)
        {
            int seconds;
            if (session.Role == null || !OnBattlefield(session) || FieldState(FieldId(session.Scene), out seconds) != (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START || !CanDuel(session))
            {
                return;
            }
            Session rival = Neighbours(session).Find(delegate(Session o) { return msg.roles.Contains(o.Role.Attr.role_id) && o.Role.GangId != session.Role.GangId && CanDuel(o); });
            if (rival == null)
            {
                return;
            }
            string field = session.Scene;
            Room room = OpenRoom(session, KindPvp, 2, session.Role.Attr.name, DuelScene, session.Role.Attr.level);
            Seat(room, rival, 1);
            // The duelists stay on the field (its counts, end and award reach them); the room relays their fight.
            room.Field = session.Scene = rival.Scene = field;
            foreach (Session duelist in room.Members())
            {
                PBGangBattlePlayer entry = BattleEntry(duelist.Role, field);
                entry.player.state = (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING;
                foreach (Session s in OnField(field))
                {
                    Send(s, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_STATE, entry.player);
                }
            }
            StartPvp(room, NetOpcodes_S2CEnum.S2C_ROOM_START_GAME);
        }

        /// <summary>A role on the field that may fight a duel: it has a life left, is neither a soul nor dead, and is in no duel.</summary>
        private bool CanDuel(Session session)
        {
            PBGangBattlePlayer entry = BattleEntry(session.Role, session.Scene);
            return entry.left_count > 0 && entry.player.state != (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL && entry.player.state != (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD
                && entry.player.state != (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING && RoomOf(session, KindPvp) == null;
        }

        /// <summary>
        /// A duel's end, before its room's: the winner counts a kill and keeps the life it has left (its field life less
        /// what the time-up's report says it lost; after a death the life it had, which its client reports anew on the field); the
        /// loser loses a life and goes back to its start as a soul with its full life, or dead with none left. All on
        /// the field are told (a side left with nobody ends the battle at the timer's next look, TellFields).
        /// </summary>
        private void EndDuel(Room room, int winner, long[] lost)
        {
            PBGangBattlePlayer won = BattleEntry(room.Seats[winner].Role, room.Field), beaten = BattleEntry(room.Seats[1 - winner].Role, room.Field);
            won.kill_count++;
            if (lost != null)
            {
                won.life = FieldLife(room.Seats[winner].Role) - lost[winner];
            }
            beaten.left_count--;
            beaten.life = FieldLife(room.Seats[1 - winner].Role);
            beaten.player.state = (int)(beaten.left_count > 0 ? ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL : ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD);
            beaten.player.cityPosition = new PBVector3();
            S2CGangBattlePvpEnd end = new S2CGangBattlePvpEnd();
            end.win_player.Add(won);
            end.lose_player.Add(beaten);
            end.player_count = BattleCounts(BattleSides(Territory(FieldId(room.Field)), room.Field));
            foreach (Session s in OnField(room.Field))
            {
                Send(s, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_END, end);
                Send(s, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_STATE, beaten.player);
            }
        }

        private static int FieldId(string scene)
        {
            return int.Parse(scene.Substring(GangBattleScene.Length));
        }

        private void OnGangBattleKick(Session session, PBLong msg)
        {
            SendLong(session, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_KICKOFF_PLAYER, msg.long_value);
            foreach (Session other in Neighbours(session))
            {
                SendLong(other, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_KICKOFF_PLAYER, msg.long_value);
                if (other.Role.Attr.role_id == msg.long_value)
                {
                    other.Scene = null;
                }
            }
        }
        #endregion

        #region friends, chat, presents
        private PBFriend FriendOf(Role role)
        {
            PBFriend friend = new PBFriend();
            friend.roleId = role.Attr.role_id;
            friend.role_name = role.Attr.name;
            friend.level = role.Attr.level;
            friend.occupation = role.Attr.occupation;
            Gang gang = FindGang(role.GangId);
            if (gang != null)
            {
                friend.gang_id = gang.Info.gang_id;
                friend.gang_name = gang.Info.gang_name;
            }
            friend.is_online = SessionOf(role) != null ? 1 : 0;
            return friend;
        }

        private void OnFriendList(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CFriendList list = new S2CFriendList();
            foreach (long id in session.Role.Friends)
            {
                Role friend = FindRoleAnywhere(id);
                if (friend != null)
                {
                    list.friends.Add(FriendOf(friend));
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_FRIEND_LIST, list);
        }

        private void AddFriend(Session session, Role friend)
        {
            if (session.Role == null || friend == null || friend == session.Role)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            if (!session.Role.Friends.Contains(friend.Attr.role_id))
            {
                session.Role.Friends.Add(friend.Attr.role_id);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_FRIEND_ADD, FriendOf(friend));
        }

        /// <summary>The same request carries a role id (PBLong) or a role name (PBString): field 1 is a number or a string.</summary>
        private void OnFriendRemove(Session session, byte[] body)
        {
            if (session.Role == null)
            {
                return;
            }
            Role friend;
            if (body.Length > 0 && (body[0] & 7) == 2)
            {
                friend = FindRoleAnywhere(ProtoBuf.Serializer.Deserialize<PBString>(new System.IO.MemoryStream(body)).str_value);
            }
            else
            {
                friend = FindRoleAnywhere(ProtoBuf.Serializer.Deserialize<PBLong>(new System.IO.MemoryStream(body)).long_value);
            }
            if (friend == null || !session.Role.Friends.Remove(friend.Attr.role_id))
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            SendLong(session, NetOpcodes_S2CEnum.S2C_FRIEND_REMOVE, friend.Attr.role_id);
        }

        private void OnFriendAttr(Session session, PBLong msg)
        {
            Role role = FindRoleAnywhere(msg.long_value);
            if (role == null)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            S2CFriendDetail detail = new S2CFriendDetail();
            detail.battleAttr = role.Battle;
            detail.vip_level = role.VipLevel;
            Send(session, NetOpcodes_S2CEnum.S2C_FRIEND_ATTR, detail);
        }

        private void OnFindPlayer(Session session, PBString msg)
        {
            Role role = FindRoleAnywhere(msg.str_value);
            if (role == null)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            S2CPrivateChatPlayer found = new S2CPrivateChatPlayer();
            found.role_id = role.Attr.role_id;
            found.role_name = role.Attr.name;
            Send(session, NetOpcodes_S2CEnum.S2C_FIND_PLAYER_BY_NAME, found);
        }

        private S2CChatMessage ChatLine(Session session, string text, S2CChatMessage.ChatMessageType type)
        {
            S2CChatMessage line = new S2CChatMessage();
            line.send_role_id = session.Role.Attr.role_id;
            line.send_role_name = session.Role.Attr.name;
            line.send_role_vip = session.Role.VipLevel;
            line.message = text;
            line.message_type = type;
            return line;
        }

        /// <summary>A world line reaches every role in the world, the sender too.</summary>
        private void OnWorldChat(Session session, C2SWorldChatMessage msg)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CChatMessage line = ChatLine(session, msg.message, S2CChatMessage.ChatMessageType.WORLD);
            foreach (Session other in Sessions)
            {
                if (other.Role != null)
                {
                    Send(other, NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, line);
                }
            }
        }

        private void OnGangChat(Session session, C2SGangChatMessage msg)
        {
            Gang gang = GangOf(session);
            if (gang == null)
            {
                SendError(session, ERR_NO_SUCH_GANG);
                return;
            }
            SendToGang(gang, NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, ChatLine(session, msg.message, S2CChatMessage.ChatMessageType.GANG));
        }

        /// <summary>A private line reaches the receiver, when online, and comes back to the sender.</summary>
        private void OnPrivateChat(Session session, C2SPrivateChatMessage msg)
        {
            Role receiver = FindRoleAnywhere(msg.receive_role_id);
            Session to = receiver == null ? null : SessionOf(receiver);
            if (session.Role == null || to == null)
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            S2CChatMessage line = ChatLine(session, msg.message, S2CChatMessage.ChatMessageType.PRIVATE);
            line.receive_role_id = receiver.Attr.role_id;
            line.receive_role_name = receiver.Attr.name;
            Send(to, NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, line);
            if (to != session)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, line);
            }
        }

        /// <summary>A present to a friend is paid in diamonds from the present shop's table.</summary>
        private void OnGiftBuy(Session session, C2SGiftShopBuyItem msg)
        {
            Role friend = FindRoleAnywhere(msg.role_id);
            if (session.Role == null || friend == null || msg.count <= 0 || !session.Role.Friends.Contains(friend.Attr.role_id))
            {
                SendError(session, ERR_NO_SUCH_PLAYER);
                return;
            }
            // The present shop's row (Shop_HG, keyed by the item): its Expend in diamonds a piece.
            string[] row = TableRows("Shop_HG.txt", "ID", "Expend").Find(delegate(string[] r) { return r[0] == msg.item_id.ToString(); });
            string[] item = TableRows("item.txt", "ID", "Function").Find(delegate(string[] r) { return r[0] == msg.item_id.ToString(); });
            if (row == null || item == null)
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            if (BagFull(session, friend, BagOf(int.Parse(item[1]))) || !Pay(session, int.Parse(row[1]) * msg.count, 0))
            {
                return;
            }
            SendRoleAttr(session);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_GIFTSHOP_BUY_ITEM);
            // The present goes to the friend's bag; the friend, when online, is told at once.
            PBItem present = NewItem(friend, BagOf(int.Parse(item[1])), msg.item_id, msg.count, string.Empty);
            Session to = SessionOf(friend);
            if (to != null)
            {
                Send(to, NetOpcodes_S2CEnum.S2C_ITEM_CREATED, present);
                S2CGiftGet gift = new S2CGiftGet();
                gift.roleName = session.Role.Attr.name;
                gift.itemId = msg.item_id;
                gift.itemCount = msg.count;
                Send(to, NetOpcodes_S2CEnum.S2C_GIFT_GET, gift);
            }
        }
        #endregion

        #region markets, stamina, alchemy
        /// <summary>"refresh time#item,count,exist;..." over the treasure market's goods (the Trade20 rows); bought goods show exist 0.</summary>
        private void OnTreasureList(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            long refresh = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds();
            string list = refresh + "#";
            List<string[]> goods = TableRows("Trade20.txt", "ID", "Count");
            for (int i = 0; i < goods.Count; i++)
            {
                list += goods[i][0] + "," + goods[i][1] + "," + ((session.Role.TreasureBought >> i & 1) == 0 ? 1 : 0) + ";";
            }
            PBString reply = new PBString();
            reply.str_value = list;
            Send(session, NetOpcodes_S2CEnum.S2C_GET_TREASURE_MARKET_LIST, reply);
        }

        /// <summary>A good of the treasure market, once: its Trade20 Price in diamonds, its Count of the item into the bag.</summary>
        private void OnTreasureBuy(Session session, PBInt msg)
        {
            List<string[]> goods = TableRows("Trade20.txt", "ID", "Count", "Price");
            if (session.Role == null || msg.int_value < 0 || msg.int_value >= goods.Count || (session.Role.TreasureBought >> msg.int_value & 1) != 0)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            string[] good = goods[msg.int_value];
            string[] item = TableRows("item.txt", "ID", "Function").Find(delegate(string[] r) { return r[0] == good[0]; });
            if (item == null || BagFull(session, session.Role, BagOf(int.Parse(item[1]))) || !Pay(session, int.Parse(good[2]), 0))
            {
                return;
            }
            session.Role.TreasureBought |= 1 << msg.int_value;
            SendRoleAttr(session);
            GiveItem(session, BagOf(int.Parse(item[1])), int.Parse(good[0]), int.Parse(good[1]), string.Empty);
            OnTreasureList(session);
        }

        /// <summary>The limited-time market's goods: the Shop rows of type 5 (CItem's limited-market goods).</summary>
        private static List<string[]> LimitedGoods()
        {
            return TableRows("Shop.txt", "ItemID", "Expend", "shopType").FindAll(delegate(string[] r) { return r[2] == "5"; });
        }

        /// <summary>A limited-market good (its tool tip sends the item): the price its cell shows (the item table's, in diamonds or gold by CostType), the item into the bag.</summary>
        private void OnOffshopBuy(Session session, PBInt msg)
        {
            string[] good = session.Role == null ? null : LimitedGoods().Find(delegate(string[] r) { return r[0] == msg.int_value.ToString(); });
            string[] item = good == null ? null : TableRows("item.txt", "ID", "Function", "CostType", "Price").Find(delegate(string[] r) { return r[0] == good[0]; });
            if (item == null)
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            int price = int.Parse(item[3]);
            bool diamonds = item[2] == ((int)EItemCostType.E_ICT_IB).ToString();
            if (BagFull(session, session.Role, BagOf(int.Parse(item[1]))) || !Pay(session, diamonds ? price : 0, diamonds ? 0 : price))
            {
                return;
            }
            SendRoleAttr(session);
            GiveItem(session, BagOf(int.Parse(item[1])), msg.int_value, 1, string.Empty);
            SendInt(session, NetOpcodes_S2CEnum.S2C_OFFSHOP_BUY, msg.int_value);
        }

        /// <summary>
        /// The NPC shop: an item of the Shop table's NPC shops (types 1-3); its price (the item table's Price, in diamonds or
        /// gold by its CostType) is taken from the stored role and the item goes to the stored bag of its kind.
        /// </summary>
        private void OnShopBuy(Session session, C2SShopBuyItem msg)
        {
            if (session.Role == null)
            {
                return;
            }
            string[] item = TableRows("item.txt", "ID", "Function", "CostType", "Price").Find(delegate(string[] r) { return r[0] == msg.item_id.ToString(); });
            int function, costType, price;
            bool sold = TableRows("Shop.txt", "ID", "shopType").Exists(delegate(string[] r) { return r[0] == msg.item_id.ToString() && int.Parse(r[1]) <= (int)ShopTypes.ST_Map; });
            if (msg.count <= 0 || item == null || !sold || !int.TryParse(item[1], out function) || !int.TryParse(item[2], out costType) || !int.TryParse(item[3], out price))
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            price *= msg.count;
            if (BagFull(session, session.Role, BagOf(function)) || !Pay(session, costType == (int)EItemCostType.E_ICT_IB ? price : 0, costType == (int)EItemCostType.E_ICT_IB ? 0 : price))
            {
                return;
            }
            SendRoleAttr(session);
            GiveItem(session, BagOf(function), msg.item_id, msg.count, string.Empty);
        }

        /// <summary>The bag of an item by its function: gems, runes, god powers and ghosts have bags of their own.</summary>
        private static int BagOf(int function)
        {
            switch ((Games.ItemPart.ItemFunction)function)
            {
                case Games.ItemPart.ItemFunction.ITEM_USE_FUN_MATERIAL: return BAG_GEM;
                case Games.ItemPart.ItemFunction.ITEM_USE_RUNE: return BAG_RUNE;
                case Games.ItemPart.ItemFunction.ITEM_USE_GOD_POWER: return BAG_POWER;
                case (Games.ItemPart.ItemFunction)800: return BAG_GHOST;
            }
            return BAG_MAIN;
        }

        /// <summary>A column of the Vip table for the role's VIP level (the purchases a day its level allows).</summary>
        private static int VipValue(Role role, string column)
        {
            string[] row = TableRows("Vip.txt", "Level", column).Find(delegate(string[] r) { return r[0] == role.VipLevel.ToString(); });
            int value;
            return row != null && int.TryParse(row[1], out value) ? value : 0;
        }

        /// <summary>
        /// Pays the awards of a table row, read as the reward screens read it: (type, amount, extra)
        /// triples; gold, diamonds, experience, stamina, honour and star stones by amount, items as "id,count;id,count".
        /// </summary>
        private void PayAwards(Session session, string[] cells, int first)
        {
            RoleAttr attr = session.Role.Attr;
            int level = attr.level;
            for (int i = first; i + 1 < cells.Length; i += 3)
            {
                int type, amount;
                if (!int.TryParse(cells[i], out type))
                {
                    break;
                }
                int.TryParse(cells[i + 1], out amount);
                switch ((AwardType)type)
                {
                    case AwardType.AT_Money: attr.money += amount; break;
                    case AwardType.AT_Diamond: attr.coin += amount; break;
                    case AwardType.AT_EXP: GainExp(session.Role, amount); break;
                    case AwardType.AT_Tili: attr.stamina += amount; break;
                    case AwardType.AT_Honour: attr.honor += amount; break;
                    case AwardType.AT_StarStone: attr.star_stone += amount; break;
                    case AwardType.AT_Item:
                        foreach (string pair in cells[i + 1].Split(';'))
                        {
                            string[] p = pair.Split(',');
                            int id, count;
                            string[] item = p.Length == 2 && int.TryParse(p[0], out id) && int.TryParse(p[1], out count)
                                ? TableRows("item.txt", "ID", "Function").Find(delegate(string[] r) { return r[0] == p[0]; }) : null;
                            int function;
                            if (item != null && int.TryParse(item[1], out function))
                            {
                                GiveItem(session, BagOf(function), int.Parse(p[0]), int.Parse(p[1]), string.Empty);
                            }
                        }
                        break;
                }
            }
            SendRoleAttr(session);
            // A new level has its battle attributes.
            if (attr.level != level) OnBattleAttr(session);
        }

        /// <summary>The cells of a reward table's row by its id, all columns in order; null when absent.</summary>
        private static string[] AwardRow(string table, int id)
        {
            string file = System.IO.Path.Combine(DataDir ?? FindData(), table);
            foreach (string line in System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0])
            {
                string[] cells = line.Split('\t');
                if (cells[0].Trim() == id.ToString())
                {
                    return cells;
                }
            }
            return null;
        }

        /// <summary>
        /// Stamina for diamonds, as many times a day as the VIP level allows; the price rises with
        /// the purchases of the day as the buy dialog shows it (ClientValueConfig's tiers).
        /// </summary>
        private void OnStaminaBuy(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            int done = session.Role.DayCount(DayCountEnum.DC_STAMINA_BUY);
            if (done >= VipValue(session.Role, "Sinew"))
            {
                SendError(session, ERR_NO_ENTRIES_LEFT);
                return;
            }
            int next = done + 1;
            int price = next <= 4 ? ClientValueConfig.BuyStamina_1to4 : next <= 8 ? ClientValueConfig.BuyStamina_5to8 : next <= 20 ? ClientValueConfig.BuyStamina_9to20 : ClientValueConfig.BuyStamina_20more;
            if (!Pay(session, price, 0))
            {
                return;
            }
            session.Role.Attr.stamina += STAMINA_AMOUNT;
            SendRoleAttr(session);
            SetDayCount(session, DayCountEnum.DC_STAMINA_BUY, next);
            SendLong(session, NetOpcodes_S2CEnum.S2C_STAMINA_BUY, session.Role.Attr.stamina);
        }

        /// <summary>
        /// Diamonds to gold as the alchemy screen shows it: the gold of the Alchemy row for the
        /// role's level (row n up to level n x 10), for 5 diamonds more each time of the day (at
        /// most 500), as many times as the VIP level allows.
        /// </summary>
        private void OnAlchemy(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            int done = session.Role.DayCount(DayCountEnum.DC_ALCHEMY);
            int max = VipValue(session.Role, "Alchemy");
            if (done >= max)
            {
                SendError(session, ERR_NO_ENTRIES_LEFT);
                return;
            }
            List<string[]> rows = TableRows("Alchemy.txt", "ID", "Money");
            int line = 1;
            while (line < rows.Count && session.Role.Attr.level > line * 10)
            {
                line++;
            }
            string[] row = rows.Find(delegate(string[] r) { return r[0] == line.ToString(); });
            int gold;
            if (row == null || !int.TryParse(row[1], out gold))
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            if (!Pay(session, Math.Min((done + 1) * ClientValueConfig.Dymond2Money_Coefficient, ClientValueConfig.Dymond2Money_MaxCount), 0))
            {
                return;
            }
            session.Role.Attr.money += gold;
            SendRoleAttr(session);
            SetDayCount(session, DayCountEnum.DC_ALCHEMY, done + 1);
            S2CAlchemy reply = new S2CAlchemy();
            reply.max_count = max;
            reply.count = done + 1;
            reply.money = gold;
            Send(session, NetOpcodes_S2CEnum.S2C_ALCHEMY, reply);
        }
        #endregion

        #region recharge, VIP, rewards
        /// <summary>An order number for the platform's payment; the payment itself answers unpaid, so nothing is credited.</summary>
        private void SendOrder(Session session, int s2c)
        {
            if (session.Role == null)
            {
                return;
            }
            PBString order = new PBString();
            order.str_value = session.Role.Attr.role_id + "-" + m_NextOrder++;
            Send(session, s2c, order);
        }

        private void OnAwardVipGain(Session session, PBInt msg)
        {
            Role role = session.Role;
            if (role == null || msg.int_value < 1 || msg.int_value > role.VipLevel)
            {
                SendError(session, ERR_VIP_TOO_LOW);
                return;
            }
            if ((role.VipAwardStates >> (msg.int_value - 1) & 1) != 0)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            string[] gift = AwardRow("VipAward.txt", msg.int_value);
            if (gift == null)
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            role.VipAwardStates |= 1 << (msg.int_value - 1);
            PayAwards(session, gift, 1);
            SendInt(session, NetOpcodes_S2CEnum.S2C_AWARD_VIP_GAIN, msg.int_value);
        }

        /// <summary>
        /// The day of the login row (1-7) follows the role's run of login days (sent on enter as
        /// LOGIN_ONGOING_DAY_NUM): only that day's award, once a day, paid from the LoginAward row.
        /// </summary>
        private void OnAwardLoginGain(Session session, PBInt msg)
        {
            Role role = session.Role;
            if (role == null || role.DayCount(DayCountEnum.DC_LOGIN_ONGOING_AWARD) != 0 || msg.int_value != role.LoginDays % 7 + 1)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            string[] award = AwardRow("LoginAward.txt", msg.int_value);
            if (award == null)
            {
                SendError(session, ERR_NOT_IN_SHOP);
                return;
            }
            SetDayCount(session, DayCountEnum.DC_LOGIN_ONGOING_AWARD, 1);
            PayAwards(session, award, 1);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_AWARD_LOGIN_GAIN);
        }

        /// <summary>
        /// The VIP daily reward: a VIP role's franchise row (its triples from the third column), once
        /// a day for its level (bit level-1 of the FRANCHISE day count, as the login screen reads it).
        /// </summary>
        private void OnAwardFranchiseGain(Session session, PBInt msg)
        {
            Role role = session.Role;
            if (role == null || role.VipLevel < 1 || msg.int_value != role.VipLevel)
            {
                SendError(session, ERR_VIP_TOO_LOW);
                return;
            }
            int taken = role.DayCount(DayCountEnum.FRANCHISE);
            string[] award = AwardRow("franchise.txt", role.VipLevel);
            if ((taken >> (role.VipLevel - 1) & 1) != 0 || award == null)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            SetDayCount(session, DayCountEnum.FRANCHISE, taken | 1 << (role.VipLevel - 1));
            PayAwards(session, award, 2);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_AWARD_FRANCHISE_GAIN);
        }

        private void SendItemResult(Session session, int s2c, PBUserItemMinus msg)
        {
            S2CActivityItemQueryResult result = new S2CActivityItemQueryResult();
            result.activity_id = msg.activity_id;
            result.item_code = msg.item_code;
            result.item_num = msg.item_num;
            Send(session, s2c, result);
        }

        /// <summary>An award's id on the reward panels: digits 3-4 are its compensate row (as GiftItemCell reads them).</summary>
        private static long AwardId(int order, int n)
        {
            return 10000000L + order * 10000L + n;
        }

        /// <summary>The recharge rewards of the compensate table (rows with an award) that the role's recharges reach and it has not taken.</summary>
        private List<S2CActivityItemQueryResult> ChargeAwards(Role role)
        {
            List<S2CActivityItemQueryResult> list = new List<S2CActivityItemQueryResult>();
            foreach (string[] row in TableRows("compensate.txt", "activity_id", "award", "num", "charge"))
            {
                int charge;
                long id = AwardId(int.Parse(row[0]), 1);
                if (row[1].Length > 0 && int.TryParse(row[3], out charge) && charge <= role.TotalCharge && !role.ChargeAwardsTaken.Contains(id))
                {
                    S2CActivityItemQueryResult award = new S2CActivityItemQueryResult();
                    award.activity_id = id;
                    award.item_code = row[1];
                    award.item_num = int.Parse(row[2]);
                    list.Add(award);
                }
            }
            return list;
        }

        private void OnChargeAwardQuery(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CActivityItemQueryResults results = new S2CActivityItemQueryResults();
            results.results.AddRange(ChargeAwards(session.Role));
            Send(session, NetOpcodes_S2CEnum.S2C_AWARD_PANEL_CHARGE_AWARD_QUERY, results);
        }

        /// <summary>A listed recharge reward (its id and code as listed) is paid once: "index-type-item" with the listed count.</summary>
        private void OnChargeAwardGain(Session session, PBUserItemMinus msg)
        {
            S2CActivityItemQueryResult award = session.Role == null ? null
                : ChargeAwards(session.Role).Find(delegate(S2CActivityItemQueryResult a) { return a.activity_id == msg.activity_id && a.item_code == msg.item_code; });
            if (award == null)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            session.Role.ChargeAwardsTaken.Add(award.activity_id);
            string[] code = award.item_code.Split('-');
            PayAwards(session, new string[] { code[1], code[1] == ((int)AwardType.AT_Item).ToString() ? code[2] + "," + award.item_num : award.item_num.ToString(), string.Empty }, 0);
            SendItemResult(session, NetOpcodes_S2CEnum.S2C_AWARD_PANEL_CHARGE_AWARD_GAIN, new PBUserItemMinus { activity_id = award.activity_id, item_code = award.item_code, item_num = award.item_num });
        }

        private void OnBankBalance(Session session)
        {
            if (session.Role != null)
            {
                SendInt(session, NetOpcodes_S2CEnum.S2C_BANK_BALANCE, session.Role.Bank);
            }
        }

        /// <summary>Draws diamonds from the bank (filled by recharges, which the stand-in never credits).</summary>
        private void OnBankDraw(Session session, PBInt msg)
        {
            Role role = session.Role;
            if (role == null || msg.int_value <= 0 || msg.int_value > role.Bank)
            {
                SendError(session, ERR_NOT_ENOUGH_DIAMOND);
                return;
            }
            role.Bank -= msg.int_value;
            role.Attr.coin += msg.int_value;
            SendRoleAttr(session);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_BANK_DRAW);
            SendInt(session, NetOpcodes_S2CEnum.S2C_BANK_BALANCE, role.Bank);
        }

        /// <summary>
        /// The update site's gift code page (GiftCodeItemCell): a code the site gave out is taken once an account
        /// ("1"; "-105" when the account took it already, "-106" for a code it did not give out, "-100" without a user or code); its award
        /// then waits on the compensation panel of the account's roles. The site runs on its own
        /// thread, hence the lock.
        /// </summary>
        public static string RedeemCode(string user, string code)
        {
            code = code == null ? string.Empty : code.Trim();
            if (string.IsNullOrEmpty(user) || code.Length == 0)
            {
                return "-100";
            }
            if (Array.IndexOf(GiftCodes, code) < 0)
            {
                return "-106";
            }
            lock (s_SiteCodes)
            {
                if (s_SiteCodes.Exists(delegate(SiteCode c) { return c.User == user && c.Code == code; }))
                {
                    return "-105";
                }
                SiteCode taken = new SiteCode();
                taken.User = user;
                taken.Code = code;
                // Digits 3-4 of the award's id name its compensate row (1, the gift code).
                taken.Award = AwardId(1, s_SiteCodes.Count + 1);
                s_SiteCodes.Add(taken);
                return "1";
            }
        }

        private class SiteCode
        {
            public string User;
            public string Code;
            public long Award;
            public bool Claimed;
        }

        private static readonly List<SiteCode> s_SiteCodes = new List<SiteCode>();
        /// <summary>The gift codes the site gives out (its update notes announce them).</summary>
        public static readonly string[] GiftCodes = { "WELCOME-HERO" };
        private static readonly string CODE_AWARD = "1-" + (int)AwardType.AT_Item + "-" + CODE_ITEM;

        /// <summary>The awards of the account's redeemed gift codes that no role has claimed yet.</summary>
        private void OnCompensationQuery(Session session)
        {
            S2CActivityItemQueryResults list = new S2CActivityItemQueryResults();
            lock (s_SiteCodes)
            {
                foreach (SiteCode c in s_SiteCodes)
                {
                    if (session.Account != null && c.User == session.Account.Name && !c.Claimed)
                    {
                        S2CActivityItemQueryResult award = new S2CActivityItemQueryResult();
                        award.activity_id = c.Award;
                        award.item_code = CODE_AWARD;
                        award.item_num = 1;
                        list.results.Add(award);
                    }
                }
            }
            Send(session, NetOpcodes_S2CEnum.S2C_AWARD_PANEL_COMPENSATION_QUERY, list);
        }

        /// <summary>A waiting award is claimed once: its item goes to the bag.</summary>
        private void OnCompensationGain(Session session, PBUserItemMinus msg)
        {
            SiteCode waiting;
            lock (s_SiteCodes)
            {
                waiting = s_SiteCodes.Find(delegate(SiteCode c) { return session.Role != null && c.User == session.Account.Name && c.Award == msg.activity_id && !c.Claimed; });
                if (waiting != null)
                {
                    waiting.Claimed = true;
                }
            }
            if (waiting == null)
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            GiveItem(session, BAG_MAIN, CODE_ITEM, 1, string.Empty);
            msg.item_code = CODE_AWARD;
            msg.item_num = 1;
            SendItemResult(session, NetOpcodes_S2CEnum.S2C_AWARD_PANEL_COMPENSATION_GAIN, msg);
        }

        /// <summary>
        /// A gift code is taken once a role; it puts one of the first item in the bag. The award
        /// code reads "index-award type-item" as the gift screens split it.
        /// </summary>
        private void OnSerialCode(Session session, PBString msg)
        {
            string code = msg.str_value == null ? string.Empty : msg.str_value.Trim();
            if (session.Role == null || code.Length == 0 || session.Role.CodesUsed.Contains(code))
            {
                SendError(session, ERR_ALREADY_TAKEN);
                return;
            }
            session.Role.CodesUsed.Add(code);
            GiveItem(session, BAG_MAIN, CODE_ITEM, 1, string.Empty);
            S2CActivityItemQueryResult result = new S2CActivityItemQueryResult();
            result.item_code = CODE_AWARD;
            result.item_num = 1;
            Send(session, NetOpcodes_S2CEnum.S2C_AWARD_PANEL_SERIALCODE_AWARD_GAIN, result);
        }

        /// <summary>
        /// Stores as completed (once, with the time) each achievement of the Achi table whose first
        /// condition is the role's level (ReqType1 1) and which the stored level has reached; the
        /// stand-in knows no other condition.
        /// </summary>
        private void CompleteAchievements(Role role)
        {
            foreach (string[] row in TableRows("Achi.txt", "ID", "ReqType1", "ReqValue1"))
            {
                int id, type, value;
                if (int.TryParse(row[0], out id) && int.TryParse(row[1], out type) && int.TryParse(row[2], out value)
                    && type == ACHI_LEVEL && role.Attr.level >= value
                    && !role.Achievements.Exists(delegate(PBAchievement a) { return a.achi_id == id; }))
                {
                    PBAchievement achi = new PBAchievement();
                    achi.achi_id = id;
                    achi.complete_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    role.Achievements.Add(achi);
                }
            }
        }

        /// <summary>The named columns of each row of a table in the game's data folder.</summary>
        private static List<string[]> TableRows(string table, params string[] columns)
        {
            List<string[]> rows = new List<string[]>();
            string file = System.IO.Path.Combine(DataDir ?? FindData(), table);
            string[] lines = System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0];
            int[] at = new int[columns.Length];
            for (int c = 0; c < columns.Length && lines.Length > 0; c++)
            {
                at[c] = Array.IndexOf(lines[0].Split('\t'), columns[c]);
            }
            for (int i = 2; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                string[] row = new string[columns.Length];
                for (int c = 0; c < columns.Length; c++)
                {
                    row[c] = at[c] >= 0 && at[c] < cells.Length ? cells[at[c]].Trim() : string.Empty;
                }
                rows.Add(row);
            }
            return rows;
        }

        private S2CAchievements Achievements(Role role)
        {
            S2CAchievements list = new S2CAchievements();
            list.achievements.AddRange(role.Achievements);
            return list;
        }

        private void SendAchievements(Session session)
        {
            Send(session, NetOpcodes_S2CEnum.S2C_ACHI_GET_COMPLETE, Achievements(session.Role));
        }
        #endregion

        #region slot machine, storehouse hunt
        /// <summary>The machine as the role left it: running with the reels stopped so far and the doublings bought.</summary>
        private void OnSlotStatus(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            Role role = session.Role;
            S2CSlotMachineStatus status = new S2CSlotMachineStatus();
            status.status = role.SlotRunning ? 1 : 0;
            status.slot.AddRange(role.SlotReels);
            status.first_add = role.SlotAdds > 0 ? 1 : 0;
            status.second_add = role.SlotAdds > 1 ? 1 : 0;
            status.third_add = role.SlotAdds > 2 ? 1 : 0;
            Send(session, NetOpcodes_S2CEnum.S2C_SLOT_MACHINE_STATUS, status);
        }

        /// <summary>
        /// The award of a reel's cell (Lucky_item row by position): cells 0-2 star stones, 3-5 gold,
        /// 6-8 diamonds, 9-11 honour (as the reels draw them), its Count doubled for each doubling.
        /// </summary>
        private S2CSlotAward SlotAward(Session session, int cell, int adds)
        {
            List<string[]> rows = TableRows("Lucky_item.txt", "Count");
            S2CSlotAward award = new S2CSlotAward();
            award.awardType = cell / 3;
            award.award = (cell < rows.Count ? int.Parse(rows[cell][0]) : 0) << adds;
            RoleAttr attr = session.Role.Attr;
            switch (award.awardType)
            {
                case 0: attr.star_stone += (int)award.award; break;
                case 1: attr.money += (int)award.award; break;
                case 2: attr.coin += (int)award.award; break;
                default: attr.honor += (int)award.award; break;
            }
            session.Role.SlotLog.Insert(0, award);
            SendRoleAttr(session);
            return award;
        }

        /// <summary>
        /// The VIP quick spin (a VIP level with Gambling plays): all four reels at once with every
        /// doubling, paid in diamonds (TigerMachine_Coefficient a spin).
        /// </summary>
        private void OnSlotSingle(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            if (VipValue(session.Role, "Gambling") <= 0)
            {
                SendError(session, ERR_VIP_TOO_LOW);
                return;
            }
            if (!Pay(session, ClientValueConfig.TigerMachine_Coefficient, 0))
            {
                return;
            }
            S2CSlotAward award = SlotAward(session, m_Random.Next(12), 3);
            S2CSlotSingleOper reply = new S2CSlotSingleOper();
            reply.award_type = award.awardType;
            reply.award_count = award.award;
            reply.is_continue = false;
            Send(session, NetOpcodes_S2CEnum.S2C_SLOT_SINGLE_OPER, reply);
        }

        // The slot machine's operations as the client sends them.
        private const int SLOT_BEGIN = 10024, SLOT_GET_FIRST = 10025, SLOT_GET_FOURTH = 10028, SLOT_ADD_INPUT = 10029;

        /// <summary>
        /// A spin: the begin takes one of the day's free plays (DC_SLOT_MACHINE, then diamonds);
        /// each stop lands its reel on a cell; a doubling (up to three) costs diamonds; the fourth
        /// stop pays the award of the last reel's cell.
        /// </summary>
        private void OnSlotNew(Session session, C2SSlotMachineNew msg)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CSlotMachineNew reel = new S2CSlotMachineNew();
            reel.op_code = msg.op_code;
            if (msg.op_code == SLOT_BEGIN)
            {
                int free = role.DayCount(DayCountEnum.DC_SLOT_MACHINE);
                if (role.SlotRunning || (free <= 0 && !Pay(session, ClientValueConfig.TigerMachine_AddTime, 0)))
                {
                    return;
                }
                if (free > 0)
                {
                    SetDayCount(session, DayCountEnum.DC_SLOT_MACHINE, free - 1);
                }
                role.SlotRunning = true;
                role.SlotReels.Clear();
                role.SlotAdds = 0;
                SendRoleAttr(session);
            }
            else if (msg.op_code == SLOT_ADD_INPUT)
            {
                if (!role.SlotRunning || role.SlotAdds >= 3 || !Pay(session, ClientValueConfig.TigerMachine_Double, 0))
                {
                    return;
                }
                role.SlotAdds++;
                SendRoleAttr(session);
            }
            else if (msg.op_code >= SLOT_GET_FIRST && msg.op_code <= SLOT_GET_FOURTH)
            {
                if (!role.SlotRunning || msg.op_code - SLOT_GET_FIRST != role.SlotReels.Count)
                {
                    return;
                }
                reel.slot = m_Random.Next(12);
                role.SlotReels.Add(reel.slot);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_SLOTMACHINE_NEW, reel);
            if (msg.op_code == SLOT_GET_FOURTH)
            {
                role.SlotRunning = false;
                S2CSlotAward won = SlotAward(session, reel.slot, role.SlotAdds);
                S2CSlotMachineNewAward award = new S2CSlotMachineNewAward();
                award.award_type = won.awardType;
                award.award_value = won.award;
                award.add_count = role.SlotAdds;
                Send(session, NetOpcodes_S2CEnum.S2C_SLOTMACHINE_NEW_AWARD, award);
            }
        }

        private void OnSlotLog(Session session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CSlotAwardList list = new S2CSlotAwardList();
            list.awards.AddRange(session.Role.SlotLog);
            Send(session, NetOpcodes_S2CEnum.S2C_SLOT_AWARD_LIST, list);
        }

        /// <summary>
        /// The boat rolls one to six rooms on (rooms 1 to the treasure_arthur rows, round again),
        /// costs a life and picks up its room's award (Type 2 gold, 6 diamonds, 3 the item Value).
        /// </summary>
        private void OnHuntMove(Session session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.HuntLife <= 0)
            {
                SendError(session, ERR_NO_ENTRIES_LEFT);
                return;
            }
            List<string[]> rooms = TableRows("treasure_arthur.txt", "ID", "Type", "Value");
            int roll = m_Random.Next(1, 7);
            role.HuntLife--;
            role.HuntPos = (Math.Max(role.HuntPos, 1) - 1 + roll) % rooms.Count + 1;
            string[] room = rooms[role.HuntPos - 1];
            int type = int.Parse(room[1]), value = int.Parse(room[2]);
            // The log names the award's kind (net_protocol.AwardType) and its amount.
            S2CAuthurMapAward award = new S2CAuthurMapAward();
            award.item_id = type == (int)AwardType.AT_Money ? (int)net_protocol.AwardType.A_MONEY
                : type == (int)AwardType.AT_Diamond ? (int)net_protocol.AwardType.A_BLUE_DIAMOND : (int)net_protocol.AwardType.A_ITEM;
            award.item_count = type == (int)AwardType.AT_Item ? 1 : value;
            role.HuntLog.Insert(0, award);
            PayAwards(session, new string[] { room[1], type == (int)AwardType.AT_Item ? value + ",1" : room[2], string.Empty }, 0);
            S2CAuthurMapMove move = new S2CAuthurMapMove();
            move.pos = role.HuntPos;
            move.boult_num = roll;
            move.award_value = type == (int)AwardType.AT_Item ? 0 : value;
            // The lives the roll cost (the client takes them off its count).
            move.hp = 1;
            Send(session, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP, move);
        }

        /// <summary>Diamonds, as many as the buy box quotes (the DiamondForBuyBoatHp setting), fill the boat's lives again.</summary>
        private void OnHuntPay(Session session)
        {
            Role role = session.Role;
            if (role == null || role.HuntLife >= Role.HuntLifeFull || !Pay(session, PlayerSetting("DiamondForBuyBoatHp"), 0))
            {
                return;
            }
            role.HuntLife = Role.HuntLifeFull;
            SendRoleAttr(session);
            SendInt(session, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_PAY, role.HuntLife);
        }

        /// <summary>The screen opens and asks for the boat's state: its lives and room.</summary>
        private void OnHuntState(Session session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CAuthurMap map = new S2CAuthurMap();
            map.life = role.HuntLife;
            map.room = role.HuntPos;
            Send(session, NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_RECOVERY_NOTIFY, map);
        }

        /// <summary>The role's rides, each or (summed) one line an award with its total count.</summary>
        private void SendHuntLog(Session session, int s2c, bool summed = false)
        {
            S2CAuthurMapAwardList list = new S2CAuthurMapAwardList();
            foreach (S2CAuthurMapAward ride in session.Role.HuntLog)
            {
                S2CAuthurMapAward sum = summed ? list.awards.Find(delegate(S2CAuthurMapAward a) { return a.item_id == ride.item_id; }) : null;
                if (sum == null)
                {
                    list.awards.Add(summed ? new S2CAuthurMapAward { item_id = ride.item_id, item_count = ride.item_count } : ride);
                }
                else
                {
                    sum.item_count += ride.item_count;
                }
            }
            Send(session, s2c, list);
        }
        #endregion
    }
}
