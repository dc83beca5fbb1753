// Stand-in for the game server's account requests: register, log in (and a login elsewhere), roles, enter, ping and server time, log out, password, binding (a create from the world) and clearing the roles.
using System;
using System.Collections.Generic;
using net_protocol;

namespace GameServer
{
    public partial class GameService
    {
        // Error codes the client looks up in its Texts table and shows.
        public const int ERR_UNKNOWN_USER = -100001;
        public const int ERR_WRONG_PASSWORD = -100002;
        public const int ERR_USER_EXISTS = -100003;
        public const int ERR_ROLE_NAME_TAKEN = -100004;
        public const int ERR_ROLE_NAME_EMPTY = -100005;
        public const int ERR_NOT_LOGGED_IN = -100006;
        public const int ERR_NO_SUCH_ROLE = -100009;
        public const int ERR_WRONG_OLD_PASSWORD = -100011;

        private readonly List<Account> m_Accounts = new List<Account>();
        private long m_NextUserId = 10001;
        private long m_NextRoleId = 1000001;
        private readonly Random m_Random = new Random();

        private static readonly string[] NameHeads = { "Ar", "Bel", "Cor", "Dar", "El", "Fen", "Gal", "Hal", "Ior", "Kel", "Lor", "Mar", "Nor", "Or", "Per", "Ron", "Sel", "Tor", "Val", "Wen" };
        private static readonly string[] NameTails = { "an", "ard", "en", "ia", "ic", "in", "is", "on", "or", "us", "wyn", "yth" };

        partial void RegisterAccount()
        {
            On<C2SCreateUser>(NetOpcodes_C2SEnum.C2S_CREATE_USER, OnCreateUser);
            On<C2SAuth>(NetOpcodes_C2SEnum.C2S_AUTH, OnAuth);
            On<C2SReconnect>(NetOpcodes_C2SEnum.C2S_RECONNECT, OnReconnect);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GET_RANDOM_ROLE, OnRandomName);
            On<C2SCreateRole>(NetOpcodes_C2SEnum.C2S_CREATE_ROLE, OnCreateRole);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ROLE, OnDeleteRole);
            OnEmpty(NetOpcodes_C2SEnum.C2S_CLEAR_ROLE, OnClearRole);
            On<C2SEnter>(NetOpcodes_C2SEnum.C2S_ENTER, OnEnter);
            OnEmpty(NetOpcodes_C2SEnum.C2S_PING_TIME, OnPing);
            // The loading screen's keep-alive: the connection is alive, nothing to answer.
            OnEmpty(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE, delegate(Session session) { });
            On<PBLong>(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIME, OnGetServerTime);
            OnEmpty(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIMESTAMP, OnGetServerTimeStamp);
            On<PBLong>(NetOpcodes_C2SEnum.C2S_PLAYER_LOGOUT, OnLogout);
            On<C2SChgPwd>(NetOpcodes_C2SEnum.C2S_CHANGE_PWD, OnChangePwd);
        }

        private Account FindAccount(string name)
        {
            foreach (Account account in m_Accounts)
            {
                if (string.Equals(account.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return account;
                }
            }
            return null;
        }

        private Account FindAccount(long userId)
        {
            foreach (Account account in m_Accounts)
            {
                if (account.UserId == userId)
                {
                    return account;
                }
            }
            return null;
        }

        private bool RoleNameTaken(string name)
        {
            foreach (Account account in m_Accounts)
            {
                foreach (Role role in account.Roles)
                {
                    if (string.Equals(role.Attr.name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static S2CAuthResp AuthResp(int result, Account account)
        {
            S2CAuthResp resp = new S2CAuthResp();
            resp.result = result;
            if (account != null)
            {
                resp.user_id = account.UserId;
                resp.user_name = account.Name;
                resp.password = account.Password;
                resp.user_type = account.Type;
                resp.bind = account.Bind;
            }
            return resp;
        }

        private void SendRoleList(Session session)
        {
            S2CRoleList list = new S2CRoleList();
            foreach (Role role in session.Account.Roles)
            {
                list.roles.Add(role.Summary(session.Account.UserId));
            }
            Send(session, NetOpcodes_S2CEnum.S2C_ROLE_LIST, list);
        }

        private void SendError(Session session, int code)
        {
            PBInt error = new PBInt();
            error.int_value = code;
            Send(session, NetOpcodes_S2CEnum.S2C_ERROR_CODE, error);
        }

        /// <summary>
        /// Binds the account to this session. Another session holding the same account is told that
        /// the account logged in elsewhere and loses it.
        /// </summary>
        private void LogIn(Session session, Account account, int respOpcode)
        {
            foreach (Session other in Sessions)
            {
                if (other != session && other.Account == account)
                {
                    Log(other, "account " + account.Name + " logged in elsewhere");
                    SendEmpty(other, NetOpcodes_S2CEnum.S2C_LOGIN_IN_OTHER_PLACE);
                    LeaveScene(other);
                    other.Account = null;
                    other.Role = null;
                }
            }
            session.Account = account;
            session.Role = null;
            session.Scene = null;
            Log(session, "logged in as " + account.Name);
            Send(session, respOpcode, AuthResp(0, account));
            SendRoleList(session);
        }

        /// <summary>
        /// Registers an account and logs in with it; from a player in the world whose account is not
        /// bound yet (the security page's bind), it binds that account to the name and password instead.
        /// </summary>
        private void OnCreateUser(Session session, C2SCreateUser msg)
        {
            Account unbound = session.Role != null && session.Account.Bind == 0 ? session.Account : null;
            Account holder = string.IsNullOrEmpty(msg.user_name) ? null : FindAccount(msg.user_name);
            if (string.IsNullOrEmpty(msg.user_name) || (holder != null && holder != unbound))
            {
                Send(session, NetOpcodes_S2CEnum.S2C_CREATE_USER_RESP, AuthResp(ERR_USER_EXISTS, null));
                return;
            }
            if (unbound != null)
            {
                unbound.Name = msg.user_name;
                unbound.Password = msg.password;
                unbound.Bind = 1;
                Log(session, "account bound as " + unbound.Name);
                Send(session, NetOpcodes_S2CEnum.S2C_CREATE_USER_RESP, AuthResp(0, unbound));
                SendRoleList(session);
                return;
            }
            Account account = new Account();
            account.UserId = m_NextUserId++;
            account.Name = msg.user_name;
            account.Password = msg.password;
            account.Type = msg.user_type;
            m_Accounts.Add(account);
            Log(session, "registered " + account.Name);
            LogIn(session, account, NetOpcodes_S2CEnum.S2C_CREATE_USER_RESP);
        }

        private int CheckLogin(string name, string password, out Account account)
        {
            account = FindAccount(name);
            if (account == null)
            {
                return ERR_UNKNOWN_USER;
            }
            if (account.Password != password)
            {
                account = null;
                return ERR_WRONG_PASSWORD;
            }
            return 0;
        }

        /// <summary>
        /// A platform SDK's sign-in (extended names the SDK's version or sign-in time; user type is the
        /// platform): the SDK vouches for the user with its token, which only the SDK's own server could
        /// check (not here). Its account is made on the first sign-in; another platform's account of the
        /// same name is not the SDK's.
        /// </summary>
        private int SdkLogin(C2SAuth msg, out Account account)
        {
            account = FindAccount(msg.user_name);
            if (account == null)
            {
                account = new Account();
                account.UserId = m_NextUserId++;
                account.Name = msg.user_name;
                account.Password = msg.password;
                account.Type = msg.user_type;
                m_Accounts.Add(account);
            }
            if (account.Type != msg.user_type)
            {
                account = null;
                return ERR_WRONG_PASSWORD;
            }
            return 0;
        }

        private void OnAuth(Session session, C2SAuth msg)
        {
            Account account;
            int result = string.IsNullOrEmpty(msg.extended) ? CheckLogin(msg.user_name, msg.password, out account) : SdkLogin(msg, out account);
            if (result != 0)
            {
                Log(session, "login of " + msg.user_name + " refused (" + result + ")");
                Send(session, NetOpcodes_S2CEnum.S2C_AUTH_RESP, AuthResp(result, null));
                return;
            }
            LogIn(session, account, NetOpcodes_S2CEnum.S2C_AUTH_RESP);
        }

        private void OnReconnect(Session session, C2SReconnect msg)
        {
            Account account;
            int result = CheckLogin(msg.passport_name, msg.pwd, out account);
            if (result != 0)
            {
                Send(session, NetOpcodes_S2CEnum.S2C_RECONNECT_RESP, AuthResp(result, null));
                return;
            }
            LogIn(session, account, NetOpcodes_S2CEnum.S2C_RECONNECT_RESP);
        }

        /// <summary>A name made of two syllables that no role has yet.</summary>
        private void OnRandomName(Session session)
        {
            string name;
            do
            {
                name = NameHeads[m_Random.Next(NameHeads.Length)] + NameTails[m_Random.Next(NameTails.Length)] + m_Random.Next(10, 100);
            }
            while (RoleNameTaken(name));
            PBString reply = new PBString();
            reply.str_value = name;
            Send(session, NetOpcodes_S2CEnum.S2C_RANDOM_ROLE_NAME, reply);
        }

        private void OnCreateRole(Session session, C2SCreateRole msg)
        {
            S2CreateRoleResp resp = new S2CreateRoleResp();
            if (session.Account == null)
            {
                resp.result = ERR_NOT_LOGGED_IN;
            }
            else if (string.IsNullOrEmpty(msg.role_name) || msg.role_name.Trim().Length == 0)
            {
                resp.result = ERR_ROLE_NAME_EMPTY;
            }
            else if (RoleNameTaken(msg.role_name))
            {
                resp.result = ERR_ROLE_NAME_TAKEN;
            }
            if (resp.result != 0)
            {
                Log(session, "role " + msg.role_name + " refused (" + resp.result + ")");
                Send(session, NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP, resp);
                return;
            }

            Role role = new Role();
            role.Attr = new RoleAttr();
            role.Attr.role_id = m_NextRoleId++;
            role.Attr.name = msg.role_name;
            role.Attr.occupation = msg.occupation;
            role.Attr.level = 1;
            role.Attr.open_scenes = string.Empty;
            role.Attr.open_battles = string.Empty;
            role.Attr.battle_award = string.Empty;
            // A new role starts with its profession's base values from the Players table.
            role.Battle = BattleAttr(role);
            session.Account.Roles.Add(role);
            Log(session, "created role " + role.Attr.name + " (" + role.Attr.role_id + ")");

            resp.role = role.Attr;
            Send(session, NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP, resp);
            SendRoleList(session);
        }

        private Role FindRole(Session session, long roleId)
        {
            if (session.Account == null)
            {
                return null;
            }
            foreach (Role role in session.Account.Roles)
            {
                if (role.Attr.role_id == roleId)
                {
                    return role;
                }
            }
            return null;
        }

        private void OnDeleteRole(Session session, PBLong msg)
        {
            Role role = FindRole(session, msg.long_value);
            if (role == null)
            {
                SendError(session, ERR_NO_SUCH_ROLE);
                return;
            }
            session.Account.Roles.Remove(role);
            Log(session, "deleted role " + role.Attr.name);
            SendRoleList(session);
        }

        private void OnClearRole(Session session)
        {
            if (session.Account == null)
            {
                SendError(session, ERR_NOT_LOGGED_IN);
                return;
            }
            session.Account.Roles.Clear();
            session.Role = null;
            session.Scene = null;
            Log(session, "cleared the roles of " + session.Account.Name);
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_CLEAR_ROLE);
        }

        /// <summary>
        /// The enter data of a stored role: its attributes, and empty bags, buffs, quests and
        /// records. The session stands nowhere until its client enters the town.
        /// </summary>
        private void OnEnter(Session session, C2SEnter msg)
        {
            Role role = FindRole(session, msg.role_id);
            S2CEnterResp resp = new S2CEnterResp();
            if (role == null)
            {
                resp.result = ERR_NO_SUCH_ROLE;
                Send(session, NetOpcodes_S2CEnum.S2C_ENTER_RESP, resp);
                return;
            }
            S2CEnterData data = new S2CEnterData();
            data.battle_attr = role.Battle;
            data.role_attr = role.Attr;
            data.item_attrs = new S2CInventory();
            data.systemcd = new PBString();
            data.systemcd.str_value = string.Empty;
            data.buffs = new S2CBuffs();
            data.powers = new S2CPowers();
            data.pvp_info = new PBPvpInfo();
            data.constellation = new S2CConstellation();
            data.completeAchi = new S2CAchievements();
            resp.data = data;
            session.Role = role;
            // The role comes into its town when its client starts there (C2S_CITY_HIDDEN 0).
            session.Scene = null;
            FillEnterPlay(session, data);
            FillEnterGrowth(session, data);
            FillEnterSocial(session, data);
            Log(session, "entered with role " + role.Attr.name);
            Send(session, NetOpcodes_S2CEnum.S2C_ENTER_RESP, resp);
            AfterEnterPlay(session);
            AfterEnterGrowth(session);
            AfterEnterSocial(session);
        }

        private static long NowMills()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        private void OnPing(Session session)
        {
            S2CPingTimeResp resp = new S2CPingTimeResp();
            resp.client_time = 0;
            resp.server_time = NowMills();
            Send(session, NetOpcodes_S2CEnum.S2C_PING_TIME_RESP, resp);
            Log(session, "ping, server time " + resp.server_time);
        }

        /// <summary>The client's send time comes back with the server time in ms since 1970.</summary>
        private void OnGetServerTime(Session session, PBLong msg)
        {
            S2CGetServerTimeResp resp = new S2CGetServerTimeResp();
            resp.client_time = msg.long_value;
            resp.server_time = NowMills();
            Send(session, NetOpcodes_S2CEnum.S2C_GET_SERVER_TIME_RESP, resp);
        }

        private void OnGetServerTimeStamp(Session session)
        {
            PBInt resp = new PBInt();
            // The clock the territories' states follow, so the territory screen's countdowns agree with them.
            resp.int_value = (int)new DateTimeOffset(Clock()).ToUnixTimeSeconds();
            Send(session, NetOpcodes_S2CEnum.S2C_SERVER_TIMESTAMP, resp);
        }

        /// <summary>The role leaves the world; the account stays logged in on this connection.</summary>
        private void OnLogout(Session session, PBLong msg)
        {
            if (session.Role != null)
            {
                Log(session, "role " + session.Role.Attr.name + " logged out");
            }
            LeaveScene(session);
            session.Role = null;
            SendEmpty(session, NetOpcodes_S2CEnum.S2C_PLAYER_LOGOUT);
        }

        private void OnChangePwd(Session session, C2SChgPwd msg)
        {
            Account account = FindAccount(msg.user_id);
            if (account == null || account != session.Account)
            {
                SendError(session, ERR_NOT_LOGGED_IN);
                return;
            }
            if (account.Password != msg.old_pwd)
            {
                SendError(session, ERR_WRONG_OLD_PASSWORD);
                return;
            }
            account.Password = msg.new_pwd;
            Log(session, "password of " + account.Name + " changed");
            PBString resp = new PBString();
            resp.str_value = account.Password;
            Send(session, NetOpcodes_S2CEnum.S2C_CHANGE_PWD_RESP, resp);
        }
    }
}
