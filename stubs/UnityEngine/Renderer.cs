// Stand-in for the Unity engine's Renderer: a component that the game looks up (nothing draws).
namespace UnityEngine
{
    public class Renderer : Component
    {
    }
}
