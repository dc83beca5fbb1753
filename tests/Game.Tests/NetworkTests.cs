using System.Collections.Generic;
using net_protocol;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void AuthThroughTheWireRaisesRoleListUpdate()
    {
        Harness.Connect();
        string user = Harness.NewUser();
        bool? init = null;
        Client.OnRoleListUpdate handler = delegate(bool first) { init = first; };
        Singleton<Client>.Instance.RoleListUpdate += handler;
        try
        {
            Assert.True(CClientSendMessage.SendCreateUser(user, "pw", 0));
            Assert.True(Harness.Pump(() => init.HasValue));
            init = null;
            Assert.True(CClientSendMessage.SendAuth(user, "pw", 0));
            Assert.True(Harness.Pump(() => init.HasValue));
            Assert.True(init.Value);
            Assert.NotNull(Client.RoleList);
            Assert.Empty(Client.RoleList);
        }
        finally
        {
            Singleton<Client>.Instance.RoleListUpdate -= handler;
        }
    }
}
