// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationComponent: one named part (bone) of a clip with its key frames.
namespace EasyMotion2D
{
    public class SpriteAnimationComponent
    {
        public string name;
        public SpriteAnimationKeyFrame[] keyFrames = new SpriteAnimationKeyFrame[0];

        internal SpriteAnimationComponent Copy()
        {
            SpriteAnimationComponent copy = new SpriteAnimationComponent();
            copy.name = name;
            copy.keyFrames = new SpriteAnimationKeyFrame[keyFrames.Length];
            for (int i = 0; i < keyFrames.Length; i++)
            {
                SpriteAnimationKeyFrame kf = keyFrames[i];
                copy.keyFrames[i] = new SpriteAnimationKeyFrame { time = kf.time, sprite = kf.sprite, position = kf.position };
            }
            return copy;
        }
    }

    /// <summary>When SpriteAnimation calls a handler registered with AddComponentUpdateHandler.</summary>
    public enum SpriteAnimationComponentUpdateType
    {
        /// <summary>After the parts' positions have been moved for the frame.</summary>
        TRANSLATION,
        /// <summary>Once for each frame that the animation advances.</summary>
        IndividualFrame,
    }
}
