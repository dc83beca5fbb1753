using UnityEngine;
using Xunit;

public class ProtocolAndWidgetTests
{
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
