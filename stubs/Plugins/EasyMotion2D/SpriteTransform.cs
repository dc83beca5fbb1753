// Stand-in for the EasyMotion2D sprite kit's SpriteTransform: the current local position and sprite of one part of a SpriteRenderer.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteTransform
    {
        public string name;
        public Vector2 position;
        public Sprite sprite;
        /// <summary>The clip part that moves this transform; null for an attached sprite.</summary>
        public SpriteAnimationComponent component;
    }
}
