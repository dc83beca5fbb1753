/// <summary>
/// Per-channel chat throttle for channels 0 to 4: canChat passes only after more than the channel's
/// limit in server milliseconds since MarkTime, and any other channel never passes.
/// </summary>
public class ChatSpeed
{
    public static long[] limit = new long[] { 5000, 5000, 5000, 5000, 5000 };

    private long[] time = new long[5];

    public bool canChat(int channel)
    {
        if (channel >= 0 && channel < 5)
        {
            return (Client.GetServerTimeMills() - time[channel]) > limit[channel];
        }
        return false;
    }

    public void MarkTime(int channel)
    {
        if (channel >= 0 && channel < 5)
        {
            time[channel] = Client.GetServerTimeMills();
        }
    }
}
