// Stand-in for the Unity engine's Time: the frame clock, advanced by PlayerLoop.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        static float levelStart;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Plain deltaTime here; Unity smooths this value over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            // Grows only by the steps passed in, whereas Unity reads it from the real clock.
            realtimeSinceStartup += step;
            frameCount++;
        }
        internal static void LevelLoaded() { levelStart = time; }
    }
}
