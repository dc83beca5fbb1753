// Stand-in for the Unity engine's GL, Gizmos, Profiler and Mesh: low-level drawing and profiling calls; nothing renders, so they do nothing.
namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadIdentity() { }
        public static void MultMatrix(Matrix4x4 mat) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class Gizmos
    {
        public static void DrawGUITexture(Rect screenRect, Texture texture) { }
    }

    public static class Profiler
    {
        /// <summary>No native memory is held for stand-in objects.</summary>
        public static int GetRuntimeMemorySize(Object o) { return 0; }
    }

    /// <summary>Meshes are never made here; the type exists for object counts by type.</summary>
    public class Mesh : Object
    {
    }
}
