using UnityEngine;
using net_protocol;

/// <summary>
/// The hall's chat panel. Channel tabs (pages) choose which lines of Client.Chats are listed, one
/// ChatCellController each; "OnSend" sends the input on the chosen channel (world, gang, or
/// private to the player chosen through Client.PrivateChatPlayer), at most once per ChatSpeed
/// limit. Lines that arrive while the panel is closed light the new-message mark. While open it
/// shows the GM notices in its ticker (closed, they show as the centre notice).
/// </summary>
public class ChatMain : MonoBehaviour
{
    public UIInput input;
    public GameObject cellPrefab;
    public Transform cellRoot;
    public float cellSpace = -30f;
    public ChatPageRadioData[] pages;
    public GameObject friendPrefab;
    public UILabel privateTarget;
    public GameObject messageEffect;
    /// <summary>The GM ticker's message (ChatGMTween scrolls it while it has text).</summary>
    public UILabel gmMessage;

    private static ChatMain mSelf = null;
    private static bool mNewMessage = false;

    private EChannel mChannel = EChannel.E_CT_World;
    private long mPrivateRoleId = 0;
    private string mPrivateRoleName = string.Empty;

    public static void ClearMessageEffect()
    {
        mNewMessage = false;
        if (mSelf != null && mSelf.messageEffect != null)
            mSelf.messageEffect.SetActiveRecursively(false);
    }

    void Awake()
    {
        mSelf = this;
        Singleton<Client>.Instance.Chat += OnChat;
        Singleton<Client>.Instance.PrivateChatPlayer += OnPrivateChatPlayer;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.Chat -= OnChat;
        Singleton<Client>.Instance.PrivateChatPlayer -= OnPrivateChatPlayer;
        if (mSelf == this)
            mSelf = null;
    }

    void OnEnable()
    {
        if (pages != null)
        {
            foreach (ChatPageRadioData p in pages)
            {
                if (p.labelButton == null)
                    continue;
                p.labelButton.userData = p.pageEnum;
                p.labelButton.userDataRecv_Order = new GameObject[] { gameObject };
                p.labelButton.sendName = "OnChooseChannel";
            }
        }
        ClearMessageEffect();
        Refresh();
        // The latest GM notice, kept by the client for a screen opened later; new ones while open.
        if (gmMessage != null)
            gmMessage.text = Client.ChatGMMessage;
        Singleton<Client>.Instance.GMNotification += OnGMNotification;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GMNotification -= OnGMNotification;
    }

    void OnGMNotification(string text)
    {
        if (gmMessage != null)
            gmMessage.text = text;
    }

    void OnChooseChannel(object channel)
    {
        mChannel = (EChannel)channel;
        Refresh();
    }

    void OnPrivateChatPlayer(S2CPrivateChatPlayer msg)
    {
        mPrivateRoleId = msg.role_id;
        mPrivateRoleName = msg.role_name;
        mChannel = EChannel.E_CT_Personal;
        if (privateTarget != null)
            privateTarget.text = mPrivateRoleName;
        Refresh();
    }

    void OnChat(int channel, string text, int color)
    {
        if (gameObject.active)
            Refresh();
        else
        {
            mNewMessage = true;
            if (messageEffect != null)
                messageEffect.SetActiveRecursively(true);
        }
    }

    // System lines show on every channel.
    bool Shows(S2CChatMessage chat)
    {
        int type = (int)chat.message_type;
        return type == (int)EChannel.E_CT_System || type == (int)mChannel;
    }

    void Refresh()
    {
        if (cellRoot == null || cellPrefab == null || Client.Chats == null)
            return;
        NGUITools.RemoveChild(cellRoot);
        int row = 0;
        foreach (ChatCellData data in Client.Chats)
        {
            if (data == null || data.chat == null || !Shows(data.chat))
                continue;
            GameObject o = NGUITools.AddChild(cellRoot.gameObject, cellPrefab);
            o.transform.localPosition = new Vector3(0, row * cellSpace, 0);
            ChatCellController cell = o.GetComponent<ChatCellController>();
            if (cell != null)
            {
                S2CChatMessage chat = data.chat;
                cell.main = this;
                cell.friendPrefab = friendPrefab;
                cell.SetData(chat.send_role_name, data.time, chat.message, (int)chat.message_type, chat.send_role_name, chat.send_role_id);
            }
            row++;
        }
    }

    void OnSend()
    {
        if (input == null || string.IsNullOrEmpty(input.text))
            return;
        int channel = (int)mChannel;
        ChatSpeed speed = Client.ChatSpeedControl;
        if (speed != null && !speed.canChat(channel))
            return;
        bool sent = false;
        switch (mChannel)
        {
        case EChannel.E_CT_World:
            sent = CClientSendMessage.SendWorldChat(input.text);
            break;
        case EChannel.E_CT_Kinght:
            sent = CClientSendMessage.SendGangChat(input.text);
            break;
        case EChannel.E_CT_Personal:
            if (mPrivateRoleId != 0)
                sent = CClientSendMessage.SendPrivateChat(input.text, mPrivateRoleId);
            break;
        }
        if (sent)
        {
            if (speed != null)
                speed.MarkTime(channel);
            input.text = string.Empty;
        }
    }

    void OnSubmit()
    {
        OnSend();
    }
}
