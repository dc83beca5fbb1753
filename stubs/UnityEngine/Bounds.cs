// Stand-in for the Unity engine's Bounds: an axis-aligned box by centre and size.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 min { get { return center - m_Extents; } }
        public Vector3 max { get { return center + m_Extents; } }
    }
}
