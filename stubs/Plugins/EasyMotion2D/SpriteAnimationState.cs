// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationState: the play state (time, pause, wrap mode) of one clip added to a SpriteAnimation.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteAnimationState
    {
        internal string name;
        internal SpriteAnimationClip clip;
        internal float time;
        internal bool playing;
        internal bool paused;

        public WrapMode wrapMode;
        /// <summary>How fast the clip's time runs; 1 is normal.</summary>
        public float speed = 1f;

        internal SpriteAnimationState(string name, SpriteAnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            wrapMode = clip.wrapMode;
        }

        public float length
        {
            get { return clip.length; }
        }

        public bool isPaused
        {
            get { return paused; }
        }
    }
}
