// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationClip asset: a length, a wrap mode, a root part with sub parts (key frames) and timed events.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteAnimationClip : UnityEngine.Object
    {
        public float length;
        public WrapMode wrapMode;
        public SpriteAnimationComponent root = new SpriteAnimationComponent();
        public SpriteAnimationComponent[] subComponents = new SpriteAnimationComponent[0];
        public SpriteAnimationEvent[] events = new SpriteAnimationEvent[0];

        /// <summary>
        /// A new clip with the same name, length, wrap mode and events. With deepCopy the parts and
        /// key frames are copied too, so changing a frame's sprite leaves the source clip as it was.
        /// </summary>
        public static SpriteAnimationClip Duplicate(SpriteAnimationClip clip, bool deepCopy)
        {
            SpriteAnimationClip copy = new SpriteAnimationClip();
            copy.name = clip.name;
            copy.length = clip.length;
            copy.wrapMode = clip.wrapMode;
            copy.events = clip.events;
            if (deepCopy)
            {
                copy.root = clip.root != null ? clip.root.Copy() : null;
                copy.subComponents = new SpriteAnimationComponent[clip.subComponents.Length];
                for (int i = 0; i < clip.subComponents.Length; i++)
                    copy.subComponents[i] = clip.subComponents[i].Copy();
            }
            else
            {
                copy.root = clip.root;
                copy.subComponents = clip.subComponents;
            }
            return copy;
        }
    }
}
