using System;
using System.Reflection;
using Xunit;

/// <summary>Shared steps of the growth tests: finding the role's items and watching a Client event.</summary>
public static class GrowthSteps
{
    /// <summary>The first item of the given item index in any bag, or null.</summary>
    public static CItem Item(int index)
    {
        for (int bag = 0; bag < 24; bag++)
        {
            CContainer container = Client.Inventory.GetContainerEx(bag);
            for (int i = 0; i < container.GetCapability(); i++)
            {
                CItem item = container.LookItem(i);
                if (item != null && item.GetID() == index)
                {
                    return item;
                }
            }
        }
        return null;
    }

    public static bool Known(long itemId)
    {
        CItem item;
        return Client.ItemCollector.FindItem(itemId, out item);
    }

    /// <summary>Subscribes handler to the Client event, sends, and runs frames until done holds.</summary>
    public static bool Raised(string evt, Delegate handler, Func<bool> send, Func<bool> done)
    {
        EventInfo info = typeof(Client).GetEvent(evt);
        info.AddEventHandler(Singleton<Client>.Instance, handler);
        try
        {
            Assert.True(send());
            return Harness.Pump(done);
        }
        finally
        {
            info.RemoveEventHandler(Singleton<Client>.Instance, handler);
        }
    }
}
