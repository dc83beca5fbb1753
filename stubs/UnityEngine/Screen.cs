// Stand-in for the Unity engine's Screen and SleepTimeout: a fixed 960x640 phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        /// <summary>Stored only; there is no display to keep awake.</summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
