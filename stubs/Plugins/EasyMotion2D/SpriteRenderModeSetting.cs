// Stand-in for the EasyMotion2D sprite kit's SpriteRenderModeSetting: the draw setting a SpriteRenderer is given; nothing draws here, so it is only handed around.
namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteRenderModeSetting
    {
    }
}
