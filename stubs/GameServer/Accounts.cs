// Stand-in for the game server's account store: accounts and their roles, kept in memory for the run.
using System.Collections.Generic;
using net_protocol;

namespace GameServer
{
    public partial class Account
    {
        public long UserId;
        public string Name;
        public string Password;
        public int Type;
        public int Bind;
        public readonly List<Role> Roles = new List<Role>();
    }

    /// <summary>A role as the server stores it: the role attributes it sends on enter. Each area keeps
    /// its own state of the role in its own part of this class.</summary>
    public partial class Role
    {
        public RoleAttr Attr;
        public PlayerBattleAttr Battle;

        public PBRoleSummary Summary(long userId)
        {
            PBRoleSummary summary = new PBRoleSummary();
            summary.role_id = Attr.role_id;
            summary.user_id = userId;
            summary.role_name = Attr.name;
            summary.level = Attr.level;
            summary.occupation = Attr.occupation;
            summary.diamond = Attr.coin;
            return summary;
        }
    }
}
