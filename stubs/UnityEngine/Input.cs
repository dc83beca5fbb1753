// Stand-in for the Unity engine's Input, Touch and KeyCode: no device; the pointer stands where the last tap touched.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return PlayerLoop.TapPosition; } }
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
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
