// Stand-in for the EasyMotion2D sprite kit's SpriteRenderMode: the blend modes that the game's effect tables name.
namespace EasyMotion2D
{
    public enum SpriteRenderMode
    {
        Basic,
        AlphaBlend,
        Additive,
        AlphaAdditive,
        RenderToTexture,
    }
}
