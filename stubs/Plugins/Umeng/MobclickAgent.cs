// Stand-in for the analytics SDK's MobclickAgent, which reports play statistics from the phone; it records nothing, it only keeps whether recording is on.
public static class MobclickAgent
{
    public static bool UmengRecord { get; set; }
}
