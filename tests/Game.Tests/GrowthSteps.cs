using System;
using Xunit;

/// <summary>Shared steps of the growth tests: finding the role's items, its level, the sword worn, a question confirmed.</summary>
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

    /// <summary>
    /// The stored role reaches the level and its client is told (levels come from stage wins,
    /// which these tests do not fight; strengthening and skills wait for levels).
    /// </summary>
    public static void SetLevel(int level)
    {
        GameServer.Role role = Harness.Stored;
        role.Attr.level = level;
        Harness.Server.Send(Array.Find(Harness.Server.Sessions.ToArray(), s => s.Role == role), NetOpcodes_S2CEnum.S2C_ROLE_ATTR, role.Attr);
        Assert.True(Harness.Pump(() => Client.ClientRole.level == level));
    }

    /// <summary>The sword goes on from the bag by its tool tip's equip button; the bag stays open.</summary>
    public static CItem EquipSword()
    {
        CItem sword = Item(GameServer.GameService.ITEM_SWORD);
        SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Bag");
        SceneJobTests.Tap("Bag/Pages/Page0/ItemCell00");
        SceneJobTests.Tap("Tooltips/Box/Rows/TooltipsButton" + (int)ItemOperCode.E_IOC_Equip);
        Assert.True(Harness.Pump(() => InventoryFormula.GetBag(sword.m_nSlot) == 8));
        return sword;
    }

    /// <summary>The message box whose question holds the text (others, such as the town's product-list retry, may be open too) is confirmed by its OK button.</summary>
    public static void Confirm(string text)
    {
        UIMessageBoxController box = null;
        Assert.True(Harness.Pump(() => (box = System.Array.Find(UnityEngine.Object.FindObjectsOfType<UIMessageBoxController>(), b => b.m_LabelMessage.text.Contains(text))) != null), "no message box asks " + text);
        box.m_OkBtn.gameObject.SendMessage("OnClick");
        Harness.Pump(() => false, 0.05f);
    }
}
