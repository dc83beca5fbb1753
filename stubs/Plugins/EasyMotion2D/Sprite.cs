// Stand-in for the EasyMotion2D sprite kit's Sprite: one named picture of an atlas; no art is loaded here, so it only carries its name.
namespace EasyMotion2D
{
    public class Sprite : UnityEngine.Object
    {
    }
}
