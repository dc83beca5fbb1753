// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIStyleState, GUISkin, GUIUtility): nothing is drawn; calls return their defaults.
namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin s_Skin = new GUISkin();

        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static bool enabled = true;

        public static GUISkin skin { get { return s_Skin; } }

        public static void Label(Rect position, string text) { }
        /// <summary>
        /// Always false in this stub, unlike Unity, where Button returns true on the frame the
        /// button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        /// <summary>
        /// Returns the given text unchanged; Unity returns the text as the user edited it.
        /// </summary>
        public static string TextField(Rect position, string text) { return text; }
        /// <summary>
        /// maxLength is ignored here, unlike Unity, which stops input at that length.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
    }

    public static class GUIUtility
    {
        /// <summary>Scales GUI.matrix around a pivot point, as the engine does.</summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
                * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }

        /// <summary>Rotates GUI.matrix by degrees around a pivot point, as the engine does.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one)
                * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public class GUIStyle
    {
        GUIStyleState m_Normal = new GUIStyleState();

        public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUISkin : Object
    {
        GUIStyle m_Box = new GUIStyle();

        public GUIStyle box { get { return m_Box; } }
    }
}
