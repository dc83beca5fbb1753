// Stand-in for the Unity engine's GUITexture: a component holding a 2D texture for the screen; nothing is drawn.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
    }
}
