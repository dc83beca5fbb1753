using System.IO;
using net_protocol;
using UnityEngine;
using Xunit;

public class ProtocolAndWidgetTests
{
    [Fact]
    public void EnterDataWithNestedListsSurvivesTheWire()
    {
        S2CEnterData data = new S2CEnterData();
        data.role_attr = new RoleAttr();
        data.role_attr.name = "Ayla";
        data.role_attr.level = 7;
        data.battle_attr = new PlayerBattleAttr();
        data.item_attrs = new S2CInventory();
        PBItem item = new PBItem();
        item.item_id = 10001;
        item.slot = InventoryFormula.MakeSlot(0, 3);
        data.item_attrs.items.Add(item);
        data.systemcd = new PBString();
        data.systemcd.str_value = "30,1,0,60;12,0,0";
        data.buffs = new S2CBuffs();
        data.powers = new S2CPowers();
        data.pvp_info = new PBPvpInfo();
        data.constellation = new S2CConstellation();
        data.completeAchi = new S2CAchievements();

        byte[] bytes = CClientSendMessage.ToArray(data);
        S2CEnterData back = ProtoBuf.Serializer.Deserialize<S2CEnterData>(new MemoryStream(bytes));

        Assert.Equal("Ayla", back.role_attr.name);
        Assert.Equal(7, back.role_attr.level);
        Assert.Single(back.item_attrs.items);
        Assert.Equal(3, InventoryFormula.GetBagSlot(back.item_attrs.items[0].slot));
        Assert.Equal(data.systemcd.str_value, back.systemcd.str_value);
    }

    [Fact]
    public void GameDefineReadsTheShippedSettingsAndPointsAtThisMachine()
    {
        new GameDefine(File.ReadAllText(Path.Combine(Harness.Assets, "gameDefine.txt")));
        Assert.Equal(0, GameDefine.PingTaiType);
        Assert.StartsWith("http://127.0.0.1", GameDefine.SERVERLIST_URL_OUT);
        Assert.StartsWith("http://127.0.0.1", GameDefine.BUNDLE_SERVER_URL);
    }

    [Fact]
    public void ServerChoiceIsOneRadioAtATimeAndTellsItsReceiver()
    {
        GameObject list = new GameObject("ServerButtons");
        GameObject receiver = new GameObject("Receiver");
        Receiver got = receiver.AddComponent<Receiver>();
        UIRadioButton[] buttons = new UIRadioButton[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject b = new GameObject("Server" + i);
            b.transform.parent = list.transform;
            buttons[i] = b.AddComponent<UIRadioButton>();
            buttons[i].user_data = i;
            buttons[i].user_data_recvs = new GameObject[] { receiver };
        }
        buttons[2].ClickForbidOnDataEmpty = true;
        buttons[2].user_data = null;

        buttons[0].gameObject.SendMessage("OnClick");
        buttons[1].gameObject.SendMessage("OnClick");
        buttons[2].gameObject.SendMessage("OnClick");

        Assert.False(buttons[0].check);
        Assert.True(buttons[1].check);
        Assert.False(buttons[2].check);
        Assert.Equal(1, got.last);
    }

    class Receiver : MonoBehaviour
    {
        public object last;

        void OnChoosedButton(object data)
        {
            last = data;
        }
    }
}
