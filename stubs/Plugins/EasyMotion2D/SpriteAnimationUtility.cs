// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationUtility: lists the clips added to a SpriteAnimation.
namespace EasyMotion2D
{
    public static class SpriteAnimationUtility
    {
        public static SpriteAnimationClip[] GetAnimationClips(SpriteAnimation animation)
        {
            return animation.GetClips();
        }
    }
}
