using net_protocol;
using Xunit;

public class AccountJobTests
{
    [Fact]
    public void J8_EnteringWithACreatedRoleFillsTheClientRole()
    {
        PBRoleSummary role = Harness.EnterWorld();
        Assert.Equal(role.role_id, Client.ClientRole.role_id);
        Assert.Equal(role.role_name, Client.ClientRole.name);
    }
}
