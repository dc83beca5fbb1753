// Stand-in for the Unity engine's SystemInfo, RuntimePlatform and NetworkReachability: plain values of this machine.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int processorCount { get { return System.Environment.ProcessorCount; } }
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public enum NetworkReachability
    {
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }
}
