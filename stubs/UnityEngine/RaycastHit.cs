// Stand-in for the Unity engine's RaycastHit: where a ray hit a collider (only the point is read).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }
}
