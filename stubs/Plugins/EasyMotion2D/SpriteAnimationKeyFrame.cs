// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationKeyFrame: at a time, a component shows a sprite at a local position.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteAnimationKeyFrame
    {
        public float time;
        public Sprite sprite;
        public Vector2 position;
    }
}
