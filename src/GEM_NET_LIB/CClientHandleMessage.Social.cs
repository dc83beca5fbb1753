using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

namespace GEM_NET_LIB
{
    /// <summary>
    /// The gang, territory war and gang battlefield messages, friends and chat, presents, markets,
    /// stamina and alchemy, recharge and VIP, login and reward panels, slot machine, storehouse
    /// hunt, achievements, day counts and splurge notices.
    /// </summary>
    public partial class CClientHandleMessage
    {
        partial void RegisterSocial()
        {
            // gang screens, members, management
            On<S2CGangList>(NetOpcodes_S2CEnum.S2C_GANG_ENTER, OnGangEnter);
            On<PBGang>(NetOpcodes_S2CEnum.S2C_GANG_GET, OnGangGet);
            On<S2CGangList>(NetOpcodes_S2CEnum.S2C_GANG_LIST, OnGangList);
            On<S2CGangMemberList>(NetOpcodes_S2CEnum.S2C_GANG_GET_MEMBER_DATA, OnGangMemberData);
            On<S2CGangMemberList>(NetOpcodes_S2CEnum.S2C_GANG_MEMBER_UPDATE, OnGangMemberUpdate);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_GANG_APPLY, OnGangApply);
            On<S2CGangMemberList>(NetOpcodes_S2CEnum.S2C_GANG_APPLY_LIST, OnGangApplyList);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_GANG_REJECT, OnGangReject);
            On<S2CGangList>(NetOpcodes_S2CEnum.S2C_GANG_QUIT, OnGangQuit);
            On<PBString>(NetOpcodes_S2CEnum.S2C_GANG_INTRO_MODIFY, OnGangIntro);
            On<PBGang>(NetOpcodes_S2CEnum.S2C_GANG_LEVELUP, OnGangLevelUp);
            // donate, pray, buildings and skills, gang shop
            On<S2CDonateData>(NetOpcodes_S2CEnum.S2C_GANG_DONATE, OnGangDonate);
            On<S2CGangDonateList>(NetOpcodes_S2CEnum.S2C_GANG_DONATE_LIST, OnGangDonateList);
            On<PBGangMember>(NetOpcodes_S2CEnum.S2C_GANG_CONTRIBUTION, OnGangContribution);
            On<S2CGangMemberDonateData>(NetOpcodes_S2CEnum.S2C_GANG_EXP, OnGangExp);
            On<S2CPrayData>(NetOpcodes_S2CEnum.S2C_GANG_PRAY, OnGangPray);
            On<S2CGangPrayList>(NetOpcodes_S2CEnum.S2C_GANG_PRAY_LIST, OnGangPrayList);
            On<S2CGangBuildingInitData>(NetOpcodes_S2CEnum.S2C_GANG_BUILD_GET_BASE_DATA, OnGangBuildingList);
            On<S2CGangBuildingUpgrade>(NetOpcodes_S2CEnum.S2C_GANG_BUILD_UPGRADE_BUILDING, OnGangBuildingUpgrade);
            On<Skill>(NetOpcodes_S2CEnum.S2C_GANG_BUILD_UPGRADE_SKILL, OnGangSkillUpgrade);
            On<S2CGangShopData>(NetOpcodes_S2CEnum.S2C_GANG_SHOP_DATA_GET, OnGangShopData);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_GANG_SHOP_CHARGE, delegate(PBInt msg) { Client.DoGangShopCharge(msg.int_value); });
            // territory war
            On<S2CGangBattleTerritoryList>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY_ENTER, OnGangTerritoryEnter);
            On<S2CGangBattleTerritory>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY, Client.DoGangTerritoryChange);
            On<PBGangBattleTerritoryBid>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_BID, Client.DoGangBattleBid);
            On<PBGangBattleTerritorySupport>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_SUPPORT, Client.DoGangBattleSupport);
            OnEmpty(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_TERRITORY_GET_AWARD, Client.DoGangTerritoryGetAward);
            OnEmpty(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_SUPPORT_AWARD, Client.DoGetGangSupportAward);
            // gang battlefield
            On<S2CGangBattle>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER, OnGangBattleEnter);
            On<PBGangBattlePlayer>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER_NOTIFY, OnGangBattleEnterNotify);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT_NOTIFY, delegate(PBLong msg) { Client.DoGangBattleQuitNotify(msg.long_value); });
            On<PlayerAttr>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_STATE, OnGangBattleState);
            On<S2CGangBattlePvpEnd>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_END, OnGangBattlePvpEnd);
            On<S2CGangBattlePlayerList>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_LIST, Client.DoGangBattlePlayerList);
            On<S2CGangBattlePlayerCount>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_COUNT, delegate(S2CGangBattlePlayerCount msg) { Client.GangMgr.SetPlayerCount(msg); });
            On<PBLong>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_KICKOFF_PLAYER, Client.DoGangBattleKillOffPlayer);
            OnEmpty(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT, OnGangBattleFight);
            OnEmpty(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT_COUNT_DOWN, OnGangBattleFightCountDown);
            On<S2CGangBattleAward>(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_AWARD, OnGangBattleAward);
            // friends and player details
            On<S2CFriendList>(NetOpcodes_S2CEnum.S2C_FRIEND_LIST, OnFriendList);
            On<PBFriend>(NetOpcodes_S2CEnum.S2C_FRIEND_ADD, OnFriendAdd);
            On<PBLong>(NetOpcodes_S2CEnum.S2C_FRIEND_REMOVE, OnFriendRemove);
            On<PBFriendBroadcast>(NetOpcodes_S2CEnum.S2C_FRIEND_BROADCAST, OnFriendBroadcast);
            On<S2CFriendDetail>(NetOpcodes_S2CEnum.S2C_FRIEND_ATTR, Client.DoSetFriendDetial);
            On<S2CPrivateChatPlayer>(NetOpcodes_S2CEnum.S2C_FIND_PLAYER_BY_NAME, Client.DoPrivateChatPlayer);
            // chat, GM ticker, splurge notices
            On<S2CChatMessage>(NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, OnChatMessage);
            On<S2CSystemChatMessage>(NetOpcodes_S2CEnum.S2C_SYSTEM_CHAT_MESSAGE, delegate(S2CSystemChatMessage msg) { Client.DoGMNotification(msg.message); });
            On<S2CSplurge>(NetOpcodes_S2CEnum.S2C_SPLURGE, delegate(S2CSplurge msg) { Client.DoSplurge(msg.role_name, msg.type, msg.param1, msg.param2, msg.param3); });
            // presents
            OnEmpty(NetOpcodes_S2CEnum.S2C_GIFTSHOP_BUY_ITEM, Client.DoBuyGift);
            On<S2CGiftGet>(NetOpcodes_S2CEnum.S2C_GIFT_GET, Client.DoGetGift);
            // markets
            On<PBInt>(NetOpcodes_S2CEnum.S2C_OFFSHOP_OPEN, delegate(PBInt msg) { Client.DoLimitMarketOpen(msg.int_value); });
            On<S2COffshopShow>(NetOpcodes_S2CEnum.S2C_OFFSHOP_SHOW, Client.DoSetLimitmarketData);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_OFFSHOP_BUY, delegate(PBInt msg) { Client.DoLimitMarketBuy(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_MARKET_BTN_OPEN, delegate(PBInt msg) { Client.DoOpenMarketBtn(msg.int_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_MARKET_BTN_HIDE, delegate(PBInt msg) { Client.DoHideMarketBtn(msg.int_value); });
            On<S2CAwardshopShow>(NetOpcodes_S2CEnum.S2C_AWARDSHOP_SHOW, Client.DoOpenLotteryMarket);
            On<S2CAwardshopAward>(NetOpcodes_S2CEnum.S2C_AWARDSHOP_BUY, Client.DoBuyLotteryMarket);
            On<PBString>(NetOpcodes_S2CEnum.S2C_GET_TREASURE_MARKET_LIST, OnTreasureMarketList);
            // stamina, alchemy
            On<PBLong>(NetOpcodes_S2CEnum.S2C_STAMINA_BUY, delegate(PBLong msg) { Client.DoStamina(msg.long_value); });
            On<S2CAlchemy>(NetOpcodes_S2CEnum.S2C_ALCHEMY, delegate(S2CAlchemy msg) { Client.DoAlchemy(msg.max_count, msg.count, msg.money); });
            On<S2CAlchemy>(NetOpcodes_S2CEnum.S2C_ALCHEMY_RESET, delegate(S2CAlchemy msg) { Client.DoAlchemyReset(msg.max_count, msg.count); });
            // recharge orders, VIP, login rewards
            On<PBString>(NetOpcodes_S2CEnum.S2C_CHARGE_ORDER, delegate(PBString msg) { Client.DoChargeOrder(msg.str_value); });
            On<PBString>(NetOpcodes_S2CEnum.S2C_CHARGE_360, delegate(PBString msg) { Client.DoCharge360(msg.str_value); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_TOTAL_CHARGE, OnTotalCharge);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_VIP_LEVEL, OnVipLevel);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_AWARD_VIP_GAIN, OnAwardVipGain);
            OnEmpty(NetOpcodes_S2CEnum.S2C_AWARD_LOGIN_GAIN, Client.DoAwardLoginGain);
            OnEmpty(NetOpcodes_S2CEnum.S2C_AWARD_FRANCHISE_GAIN, Client.DoAwardFranchiseGain);
            // compensation, recharge-activity items, bank, gift codes
            On<S2CActivityItemQueryResults>(NetOpcodes_S2CEnum.S2C_AWARD_PANEL_COMPENSATION_QUERY, delegate(S2CActivityItemQueryResults msg) { Client.DoCompensationQuery(msg.results); });
            On<S2CActivityItemQueryResult>(NetOpcodes_S2CEnum.S2C_AWARD_PANEL_COMPENSATION_GAIN, delegate(S2CActivityItemQueryResult msg) { Client.DoCompensationGain(msg.activity_id, msg.item_code, msg.item_num); });
            On<S2CActivityItemQueryResults>(NetOpcodes_S2CEnum.S2C_AWARD_PANEL_CHARGE_AWARD_QUERY, delegate(S2CActivityItemQueryResults msg) { Client.DoChargeAwardQuery(msg.results); });
            On<S2CActivityItemQueryResult>(NetOpcodes_S2CEnum.S2C_AWARD_PANEL_CHARGE_AWARD_GAIN, delegate(S2CActivityItemQueryResult msg) { Client.DoChargeAwardGain(msg.activity_id, msg.item_code, msg.item_num); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_BANK_BALANCE, delegate(PBInt msg) { Client.DoBankBalance(msg.int_value); });
            OnEmpty(NetOpcodes_S2CEnum.S2C_BANK_DRAW, Client.DoBankDraw);
            On<S2CActivityItemQueryResult>(NetOpcodes_S2CEnum.S2C_AWARD_PANEL_SERIALCODE_AWARD_GAIN, delegate(S2CActivityItemQueryResult msg) { Client.DoSerialCodeGain(msg.activity_id, msg.item_code, msg.item_num); });
            // slot machine
            On<S2CSlotMachineStatus>(NetOpcodes_S2CEnum.S2C_SLOT_MACHINE_STATUS, Client.DoGetSlotMachineState);
            On<S2CSlotSingleOper>(NetOpcodes_S2CEnum.S2C_SLOT_SINGLE_OPER, delegate(S2CSlotSingleOper msg) { Client.DoVipSingleStart(msg.award_type, msg.award_count, msg.is_continue); });
            On<S2CSlotMachineNew>(NetOpcodes_S2CEnum.S2C_SLOTMACHINE_NEW, delegate(S2CSlotMachineNew msg) { Singleton<Client>.Instance.DoSlotMachineNewOper(msg.slot, msg.op_code); });
            On<S2CSlotMachineNewAward>(NetOpcodes_S2CEnum.S2C_SLOTMACHINE_NEW_AWARD, delegate(S2CSlotMachineNewAward msg) { Singleton<Client>.Instance.DoSlotMachineNewAward(msg.award_type, msg.award_value, msg.add_count); });
            On<S2CSlotAwardList>(NetOpcodes_S2CEnum.S2C_SLOT_AWARD_LIST, delegate(S2CSlotAwardList msg) { Client.DoTigerLog(msg.awards); });
            // storehouse boat hunt: each reply comes under its request's name (roll, buy lives, the boat's state)
            On<S2CAuthurMapMove>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP, delegate(S2CAuthurMapMove msg) { Client.DoMoveBoat(msg.pos, msg.boult_num, msg.award_value, msg.hp, msg.buff, msg.buff_award, msg.end_batch); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_PAY, delegate(PBInt msg) { Client.DoSetHp(msg.int_value); });
            On<S2CAuthurMap>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_RECOVERY_NOTIFY, delegate(S2CAuthurMap msg) { Client.DoEnterStoreHouse(msg.buff, msg.life, msg.room, msg.recovery); });
            On<PBInt>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_COUNT_AWARD, delegate(PBInt msg) { Client.DoCheckAwardStatus(msg.int_value); });
            On<S2CAuthurMapAwardList>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_LIST_AWARD, delegate(S2CAuthurMapAwardList msg) { Client.DoGetAuthurMapLog(msg.awards); });
            On<S2CAuthurMapAwardList>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_SUM_AWARD, delegate(S2CAuthurMapAwardList msg) { Client.DoGetAuthurMapSumLog(msg.awards); });
            OnEmpty(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_START_BATCH, Client.DoAutoRideStart);
            On<S2CAuthurMapAwardList>(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_END_BATCH, delegate(S2CAuthurMapAwardList msg) { Client.DoAutoRideEnd(msg.awards); });
            // achievements
            On<S2CAchievements>(NetOpcodes_S2CEnum.S2C_ACHI_GET_COMPLETE, OnAchievements);
            On<PBAchievement>(NetOpcodes_S2CEnum.S2C_ACHI_COMPLETE, OnAchievement);
            // day counts
            On<S2CDayCount>(NetOpcodes_S2CEnum.S2C_DAY_COUNT_RESET, delegate(S2CDayCount msg) { Client.DoDayCountReset(msg.day_count); });
            On<PBDayCount>(NetOpcodes_S2CEnum.S2C_DAY_COUNT, Client.DoDayCountUpdate);
            On<S2CDataCount>(NetOpcodes_S2CEnum.S2C_DATA_COUNT_RESET, delegate(S2CDataCount msg) { Singleton<Client>.Instance.mDataCountList = msg.data_count; });
            On<PBCount>(NetOpcodes_S2CEnum.S2C_DATA_COUNT, delegate(PBCount msg) { Singleton<Client>.Instance.DoUpdateDataCount(msg); });
            // invitations through the platform's social network
            On<S2CKoreaSnsSendList>(NetOpcodes_S2CEnum.S2C_SNS_INIT, Client.DoKakaoInviteInit);
            On<S2CKoreaSnsAward>(NetOpcodes_S2CEnum.S2C_SNS_SEND, Client.DoKakaoInviteAward);
        }

        /// <summary>
        /// The answer to entering the gang screen for a role without a gang: the first page of
        /// gangs, and the screen to create or apply.
        /// </summary>
        private void OnGangEnter(S2CGangList msg)
        {
            Client.gangManager.ClearCurGang();
            Client.gangManager.ClearGangList();
            Client.gangManager.InitGangList(msg);
            Client.DoGangList();
        }

        /// <summary>
        /// The role's own gang (after entering, creating or being approved); the gang home asks
        /// for the members next.
        /// </summary>
        private void OnGangGet(PBGang msg)
        {
            Client.gangManager.SetCurGang(msg);
            Client.DoGangGet();
        }

        private void OnGangList(S2CGangList msg)
        {
            Client.gangManager.AddExtraGangToList(msg);
            Client.DoRefreshGangList();
        }

        private void OnGangMemberData(S2CGangMemberList msg)
        {
            Client.gangManager.SetCurGangMember(msg);
            Client.DoGangMemberList();
        }

        /// <summary>
        /// The whole member list again after an approval, dismissal, appointment or a new leader.
        /// </summary>
        private void OnGangMemberUpdate(S2CGangMemberList msg)
        {
            Client.gangManager.SetCurGangMember(msg);
            foreach (PBGangMember member in msg.member)
            {
                Client.gangManager.RemoveMessageByID(member.member_role_id);
            }
            Client.DoGangRefreshMemberList();
            Client.DoGangRefreshBasicInfo();
        }

        private void OnGangApply(PBLong msg)
        {
            Client.gangManager.AddGangInApplyList(msg.long_value);
            Client.DoAppltJoin();
        }

        private void OnGangApplyList(S2CGangMemberList msg)
        {
            Client.gangManager.SetMessageList(msg);
            Client.DoGangMessageList();
        }

        private void OnGangReject(PBLong msg)
        {
            Client.gangManager.RemoveMessageByID(msg.long_value);
            Client.DoRejectJoin();
        }

        /// <summary>
        /// The role left (quit, dismissed or the gang disbanded): the gang is forgotten and the
        /// list of gangs shows again.
        /// </summary>
        private void OnGangQuit(S2CGangList msg)
        {
            Client.gangManager.ClearCurGang();
            Client.gangManager.ClearAppliedList();
            Client.gangManager.ClearGangList();
            Client.gangManager.InitGangList(msg);
            Client.DoGangList();
        }

        private void OnGangIntro(PBString msg)
        {
            Client.gangManager.SetCurGangIntro(msg.str_value);
            Client.DoGangRefreshBasicInfo();
        }

        private void OnGangLevelUp(PBGang msg)
        {
            Client.gangManager.SetCurGang(msg);
            Client.DoGangRefreshBasicInfo();
            Client.DoGangMainBtnInfoRefresh();
        }

        /// <summary>
        /// A donation was made: the record goes on top of the donate list; the gang's funds and
        /// the role's contribution follow in their own messages.
        /// </summary>
        private void OnGangDonate(S2CDonateData msg)
        {
            Client.gangManager.AddDonatetoList(msg);
            Client.DoGangDonateSuccess();
            Client.DoGangRefreshDonateList();
        }

        private void OnGangDonateList(S2CGangDonateList msg)
        {
            Client.gangManager.SetDonateList(msg);
            Client.DoGangRefreshDonateList();
        }

        /// <summary>
        /// A member's contribution changed; when it is the role's own, the screens that show it
        /// refresh.
        /// </summary>
        private void OnGangContribution(PBGangMember msg)
        {
            Client.gangManager.SetMemberCon(msg.member_role_id, msg.gang_contribution, msg.gang_contribution_aggregate);
            Client.DoGangRefreshBasicInfo();
            Client.DoGangMyContriChange();
        }

        /// <summary>
        /// The gang's funds after a donation or an upgrade.
        /// </summary>
        private void OnGangExp(S2CGangMemberDonateData msg)
        {
            Client.gangManager.SetCurGangContriBution(msg);
            Client.DoGangRefreshBasicInfo();
        }

        private void OnGangPray(S2CPrayData msg)
        {
            Client.gangManager.AddPraytoList(msg);
            Client.DoGangPraySuccess();
            Client.DoRefreshPrayList();
        }

        private void OnGangPrayList(S2CGangPrayList msg)
        {
            Client.gangManager.SetPrayList(msg);
            Client.DoRefreshPrayList();
        }

        private void OnGangBuildingList(S2CGangBuildingInitData msg)
        {
            Client.gangManager.SetBuildingList(msg);
            Client.DoRefreshGangBuildingList();
        }

        private void OnGangBuildingUpgrade(S2CGangBuildingUpgrade msg)
        {
            Client.gangManager.AddBuildingtoList(msg);
            Client.DoUpgradeGangBuilding(msg.building.building_category);
        }

        private void OnGangSkillUpgrade(Skill msg)
        {
            Client.gangManager.UpdateSkill(msg);
            Client.DoUpgradeGangSkill(msg.skill_id);
        }

        private void OnGangShopData(S2CGangShopData msg)
        {
            Client.GangShopList.Clear();
            Client.GangShopList.AddRange(msg.items);
            Client.DoGangShopDataGet();
        }

        /// <summary>
        /// The territories' states; the territory screen is a scene of its own (GangCityUI runs the
        /// client's frames and says it quits when it goes), which reads them when it wakes.
        /// </summary>
        private void OnGangTerritoryEnter(S2CGangBattleTerritoryList msg)
        {
            Client.GangCityMgr.InitGangBattleTerritoryList(msg);
            Client.DoGangTerritoryEnter(msg);
            if (Singleton<Client>.Instance.CurrentState != EClientState.E_CS_GangCity)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("GangCity", EClientState.E_CS_GangCity);
            }
        }

        /// <summary>
        /// The battlefield's sides and times; the auction screen then loads the battle scene.
        /// </summary>
        private void OnGangBattleEnter(S2CGangBattle msg)
        {
            Client.GangMgr.InitGangBattle(msg);
            Client.DoGangBattleEnter();
        }

        private void OnGangBattleEnterNotify(PBGangBattlePlayer msg)
        {
            Client.GangMgr.AddPlayer(msg);
            Client.DogangBattleEnterNotify();
        }

        private void OnGangBattleState(PlayerAttr msg)
        {
            Client.GangMgr.SetState(msg);
            Client.DoGangBattleState(msg);
        }

        /// <summary>
        /// A duel on the field is over. For the role's own duel its way back to the field (GangMgr.WinType) is set: the
        /// loser's 0 (the value of ENUM_TYPE_WIN, with which SetInitPos sends it back to its side's start, as the others
        /// see a soul; SetRange holds it to its side's range, SetProtectedState makes it a soul, or dead), the winner's 1
        /// (a moment without enemies where it stood).
        /// </summary>
        private void OnGangBattlePvpEnd(S2CGangBattlePvpEnd msg)
        {
            Predicate<PBGangBattlePlayer> me = delegate(PBGangBattlePlayer p) { return p.player.role_id == Client.ClientRole.role_id; };
            if (msg.lose_player.Exists(me) || msg.win_player.Exists(me))
            {
                Client.GangMgr.WinType = msg.lose_player.Exists(me) ? 0 : 1;
            }
            // The loser stands at its side's start again (the server's (0, 0)) for the field's next build (OnGangBattleMove keeps the others' walks).
            foreach (PBGangBattlePlayer loser in msg.lose_player)
            {
                PlayerAttr attr = Client.GangMgr.GetPlayer(loser.player.role_id);
                if (attr != null) attr.cityPosition = loser.player.cityPosition;
            }
            Client.GangMgr.SetPvpEnd(msg);
            Client.DoGangBattlePvpEnd();
        }

        /// <summary>The battlefield's countdown begins: the fight begins in the territory's EnterSeconds.</summary>
        private void OnGangBattleFightCountDown()
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN;
            Client.GangMgr.StartTime(CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.EnterSeconds));
            Client.DoGangBattleFightCountDown();
        }

        /// <summary>The battlefield's fight begins: it lasts the territory's BattleTime minutes.</summary>
        private void OnGangBattleFight()
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START;
            Client.GangMgr.StartTime(CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.BattleTime) * 60);
            Client.DoGangBattleFight();
        }

        /// <summary>The battle is over: its award (won or lost) waits to be shown.</summary>
        private void OnGangBattleAward(S2CGangBattleAward msg)
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
            Client.GangMgr.GangBattleAward = msg;
            Client.GangMgr.RecieveAwardMsg = true;
            Client.DoGangBattleAward();
        }

        private void OnFriendList(S2CFriendList msg)
        {
            Client.FriendList.InitFriendList(msg);
            Client.DoSetFriendList();
            Client.DoRefreshFriendData();
        }

        private void OnFriendAdd(PBFriend msg)
        {
            Client.FriendList.Addfriend(msg);
            Client.DoRefreshFriendData();
        }

        private void OnFriendRemove(PBLong msg)
        {
            Client.FriendList.RemoveFriend(msg);
            Client.DoRefreshFriendData();
        }

        private void OnFriendBroadcast(PBFriendBroadcast msg)
        {
            Client.FriendList.HandleFriendBroadCast(msg);
            Client.DoFriendBroadCast();
        }

        /// <summary>
        /// A chat line of any channel is kept in the client's chat list, which the chat panel
        /// lists, and the panel is told.
        /// </summary>
        private void OnChatMessage(S2CChatMessage msg)
        {
            Client.Chats.Add(new ChatCellData(msg));
            Client.DoShowText((int)msg.message_type, msg.message, 0);
        }

        private void OnTreasureMarketList(PBString msg)
        {
            Client.Treasure.parseString(msg.str_value);
            Client.DoTreasureListGot();
        }

        /// <summary>
        /// Diamonds recharged so far; the VIP screen shows the way to the next level.
        /// </summary>
        private void OnTotalCharge(PBInt msg)
        {
            Client.VipMgr.CurCost = msg.int_value;
            Client.DoTotalCharge();
        }

        private void OnVipLevel(PBInt msg)
        {
            Client.VipMgr.SetVipLevel(msg.int_value);
            Client.DoVIPLevelUpdate(msg.int_value);
        }

        /// <summary>
        /// The gift of a VIP level was taken: bit (level - 1) of the taken gifts is set.
        /// </summary>
        private void OnAwardVipGain(PBInt msg)
        {
            Client.VipMgr.VipAwardStates |= 1 << (msg.int_value - 1);
            Client.DoAwardVipGain(msg.int_value);
        }

        private void OnAchievements(S2CAchievements msg)
        {
            foreach (PBAchievement achi in msg.achievements)
            {
                OnAchievement(achi);
            }
        }

        private void OnAchievement(PBAchievement msg)
        {
            // An achievement already finished is not counted again when the list comes once more.
            AchiDataClient known;
            if (Client.AchiMgr.m_Data.TryGetValue(msg.achi_id, out known) && known.finished)
            {
                return;
            }
            AchiDataClient data = Client.AchiMgr.CompleteAchi(msg.achi_id, msg.complete_time);
            if (data != null)
            {
                Client.DoAchiChanged(data);
            }
        }
    }
}
