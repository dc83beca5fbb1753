using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

namespace GEM_NET_LIB
{
    /// <summary>
    /// The start-up and account messages: log in, register, roles, enter, ping and server time,
    /// log out, password, binding, a login elsewhere and the server's error codes.
    /// </summary>
    public partial class CClientHandleMessage
    {
        partial void RegisterAccount()
        {
            On<S2CAuthResp>(NetOpcodes_S2CEnum.S2C_AUTH_RESP, OnAuthResp);
            On<S2CAuthResp>(NetOpcodes_S2CEnum.S2C_CREATE_USER_RESP, OnCreateUserResp);
            On<S2CAuthResp>(NetOpcodes_S2CEnum.S2C_RECONNECT_RESP, OnAuthResp);
            On<S2CRoleList>(NetOpcodes_S2CEnum.S2C_ROLE_LIST, OnRoleList);
            On<PBString>(NetOpcodes_S2CEnum.S2C_RANDOM_ROLE_NAME, OnRandomName);
            On<S2CreateRoleResp>(NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP, OnCreateRoleResp);
            On<S2CEnterResp>(NetOpcodes_S2CEnum.S2C_ENTER_RESP, OnEnterResp);
            On<S2CPingTimeResp>(NetOpcodes_S2CEnum.S2C_PING_TIME_RESP, OnPingTimeResp);
            On<S2CGetServerTimeResp>(NetOpcodes_S2CEnum.S2C_GET_SERVER_TIME_RESP, OnGetServerTimeResp);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_SERVER_TIMESTAMP, OnServerTimeStamp);
            OnEmpty(NetOpcodes_S2CEnum.S2C_PLAYER_LOGOUT, OnLogout);
            On<PBString>(NetOpcodes_S2CEnum.S2C_CHANGE_PWD_RESP, OnChangePwdResp);
            On<S2CAuthResp>(NetOpcodes_S2CEnum.S2C_BIND_PASSPORT_RESP, OnBindResp);
            OnEmpty(NetOpcodes_S2CEnum.S2C_LOGIN_IN_OTHER_PLACE, OnLoginInOtherPlace);
            OnEmpty(NetOpcodes_S2CEnum.S2C_VERSION_CHANGE, Client.DoVesionChange);
            On<PBInt>(NetOpcodes_S2CEnum.S2C_ERROR_CODE, OnErrorCode);
            OnEmpty(NetOpcodes_S2CEnum.S2C_CLEAR_ROLE, OnClearRole);
        }

        /// <summary>
        /// Result 0: the account is stored (CreatePassport keeps it for the next start) and the
        /// login screen closes; the role list follows in its own message. Any other result is an
        /// error code: its text is shown and the login page opens again.
        /// </summary>
        private void OnAuthResp(S2CAuthResp msg)
        {
            if (msg.result != 0)
            {
                ShowError(msg.result);
                Client.DoAccountLogin(true);
                Client.DoLogin();
                return;
            }
            Singleton<Client>.Instance.use_id = msg.user_id;
            Client.RoleList = null;
            Singleton<CreatePassport>.Instance.OnCreateResp(msg.user_name, msg.password, msg.user_type, msg.user_id, msg.bind);
            Singleton<Client>.Instance.Info.ServerTime.SendGetServerTime();
            Client.DoLoginSuccess();
        }

        /// <summary>
        /// A create from the security page binds the account: the reply's bind flag tells the page
        /// (BindSuccess) once the bound account is stored.
        /// </summary>
        private void OnCreateUserResp(S2CAuthResp msg)
        {
            OnAuthResp(msg);
            if (msg.result == 0 && msg.bind == 1)
            {
                Client.DoBindSuccess();
            }
        }

        /// <summary>
        /// The first list after a login is the initial one; later lists (after a role was created
        /// or deleted) are updates.
        /// </summary>
        private void OnRoleList(S2CRoleList msg)
        {
            bool init = Client.RoleList == null;
            Client.RoleList = new List<PBRoleSummary>(msg.roles);
            Client.DoRoleListUpdate(init);
        }

        private void OnRandomName(PBString msg)
        {
            Client.DoGetRandoeName(msg.str_value);
        }

        /// <summary>
        /// A created role arrives with the role list that follows; only a failure is shown here.
        /// </summary>
        private void OnCreateRoleResp(S2CreateRoleResp msg)
        {
            if (msg.result != 0)
            {
                ShowError(msg.result);
            }
        }

        /// <summary>
        /// Takes over the entered role's state, tells the game, and goes to the town through the
        /// loading scene.
        /// </summary>
        private void OnEnterResp(S2CEnterResp msg)
        {
            if (msg.result != 0 || msg.data == null)
            {
                ShowError(msg.result);
                return;
            }
            S2CEnterData data = msg.data;
            // The bags, cooldowns and god powers first: EnterResp's handlers (the bag and equipment pages) read them.
            OnEnterGrowth(data);
            Client.ClientRole = data.role_attr;
            Client.RoleBattle.Battle = data.battle_attr;
            Client.ClientRanks = new List<PBRank>(data.rank_list);
            Client.BattleMgr.Init(data.pass_scene_info);
            Client.Pvp.PvpCount = data.pvp_count;
            Client.Pvp.ArenaCount = data.arena_count;
            if (data.pvp_info != null)
            {
                Client.Pvp.PvpWinCount = data.pvp_info.win_count;
                Client.Pvp.PvpLostCount = data.pvp_info.lose_count;
            }
            Singleton<Client>.Instance.m_HeroDayCountList = data.scene_day_count != null ? data.scene_day_count.scene_day_count : new List<PBCount>();
            // A sweep that ran on while the role was away: the town's entry asks for its runs (HandleEnterGameHall).
            Singleton<Client>.Instance.m_OfflineHangSceneID = data.hang_scene_id;
            if (data.questData != null && data.quests != null)
            {
                Client.QuestMgr.Init(data.questData.questData, data.quests.quests);
            }
            Client.DoEnterResp();
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }

        private void OnPingTimeResp(S2CPingTimeResp msg)
        {
            Singleton<Client>.Instance.Info.ServerTime.SetServerTimeMills(msg.server_time);
            Singleton<Client>.Instance.getPing(msg.client_time, msg.server_time);
            Client.DoPingTimeResp(msg.client_time, msg.server_time);
        }

        private void OnGetServerTimeResp(S2CGetServerTimeResp msg)
        {
            Singleton<Client>.Instance.Info.ServerTime.HandleGetServerTimeResp(msg);
        }

        private void OnServerTimeStamp(PBInt msg)
        {
            Client.DoGetServerTimeStamp(msg.int_value);
        }

        private void OnLogout()
        {
            Client.RoleList = null;
            Client.DoLogout();
        }

        /// <summary>
        /// The account was taken over by another login: the login screen drops its roles
        /// (LoginClose) and the game screens tell the player (LoginInOtherPlace).
        /// </summary>
        private void OnLoginInOtherPlace()
        {
            Client.RoleList = null;
            Client.DoLoginClose();
            Client.DoLoginInOtherPlace();
        }

        /// <summary>
        /// The account's roles are gone: the login screen that the client goes back to shows no
        /// role until the next login brings the list.
        /// </summary>
        private void OnClearRole()
        {
            Client.RoleList = null;
            Client.DoClearRole();
        }

        private void OnChangePwdResp(PBString msg)
        {
            Singleton<CreatePassport>.Instance.ChangePassword(msg.str_value);
            PlayerPrefs.Save();
            Client.DoChangePwdSuccess();
        }

        private void OnBindResp(S2CAuthResp msg)
        {
            if (msg.result != 0)
            {
                ShowError(msg.result);
                return;
            }
            Singleton<CreatePassport>.Instance.OnCreateResp(msg.user_name, msg.password, msg.user_type, msg.user_id, msg.bind);
            Client.DoBindSuccess();
        }

        private void OnErrorCode(PBInt msg)
        {
            ShowError(msg.int_value);
        }

        /// <summary>
        /// An error code is a row of the Texts table; the game shows it in the centre of the screen.
        /// </summary>
        private static void ShowError(int code)
        {
            Singleton<Client>.Instance.DoServerError(code);
            Client.DoTishiCentre(0, CDataMgr.GetText(code), 0);
        }
    }
}
