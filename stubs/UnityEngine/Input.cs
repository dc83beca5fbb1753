// Stand-in for the Unity engine's Input, Touch and KeyCode: the phone's touch screen and back key, as the start's typed commands use them (PlayerLoop.Touch, PlayerLoop.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // The fingers on the screen this frame; they went down this frame (down) or left it (up).
        static readonly List<Vector2> fingers = new List<Vector2>();
        static Vector2[] pending;
        static float pendingSeconds, liftAt;
        static bool down, up;
        static KeyCode? pendingKey, key;

        /// <summary>At a frame's start: the fingers put down since the last frame touch, those held long enough lift, a pressed key is down.</summary>
        internal static void NextFrame()
        {
            down = up = false;
            key = pendingKey;
            pendingKey = null;
            if (fingers.Count > 0 && Time.time >= liftAt)
            {
                fingers.Clear();
                up = true;
            }
            if (pending != null)
            {
                fingers.Clear();
                fingers.AddRange(pending);
                liftAt = Time.time + pendingSeconds;
                pending = null;
                down = true;
                PlayerLoop.TapPosition = fingers[0];
            }
        }

        internal static void Touch(Vector2[] points, float seconds)
        {
            pending = points;
            pendingSeconds = seconds;
        }

        internal static void PressKey(KeyCode k) { pendingKey = k; }

        /// <summary>The first finger, else where the last one touched.</summary>
        public static Vector3 mousePosition { get { return PlayerLoop.TapPosition; } }
        public static int touchCount { get { return fingers.Count; } }

        public static Touch GetTouch(int index) { Touch t = new Touch(); t.position = fingers[index]; return t; }
        public static bool GetKeyDown(KeyCode k) { return key == k; }
        public static bool GetMouseButton(int button) { return button == 0 && fingers.Count > 0; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        P = 112
    }
}
