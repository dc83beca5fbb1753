/// <summary>
/// A soul monster shown in the soul area: its name and the position (session) that
/// CClientSendMessage.SendSoulEject names when it is evicted.
/// </summary>
public class SoulMonserInfo
{
    public string Name;
    public int SessionID;
}
