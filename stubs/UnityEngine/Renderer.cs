// Stand-in for the Unity engine's Renderer: material and visibility settings kept as set (nothing draws).
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material materialValue;
        public Material material { get { return materialValue; } set { materialValue = value; } }
    }
}
