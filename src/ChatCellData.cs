/*
 * Pairs a received chat message with the server time at construction, formatted like 09:05:03.
 */
using net_protocol;
using System;

public class ChatCellData {
	public S2CChatMessage chat;
	public string time;

	public ChatCellData(S2CChatMessage chat) {
		this.chat = chat;
        DateTime nowTime = Singleton<Client>.Instance.Info.ServerTime.GetServerTimeChina();
        time = string.Format("{0:d2}:{1:d2}:{2:d2}", nowTime.Hour, nowTime.Minute, nowTime.Second);
	}
}
