// Stand-in for the EasyMotion2D sprite kit's SpriteRenderer: keeps the parts (SpriteTransforms) that the playing clip moves, plus colour, scale, depth and visibility; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    /// <summary>The area the parts cover, in the renderer's local space.</summary>
    public struct SpriteRendererBounds
    {
        public Rect position;
    }

    public class SpriteRenderer : MonoBehaviour
    {
        public Color color = Color.white;
        public Vector2 localScale = Vector2.one;
        public int depth;
        public float scaleFactor = 1f;
        public SpriteRenderModeSetting renderMode;
        public SpriteRendererUpdateMode updateMode;
        public SpriteRendererBounds boundingAABB;

        bool m_Visible = true;
        // Parts of the clip shown now, in clip order (root first).
        readonly List<SpriteTransform> m_Parts = new List<SpriteTransform>();
        // Every part ever shown, by name, so a transform that a caller keeps stays the same object
        // when another clip with that part is played.
        readonly Dictionary<string, SpriteTransform> m_PartsByName = new Dictionary<string, SpriteTransform>();
        // Sprites attached with AttachSprite, after the clip parts.
        readonly List<SpriteTransform> m_Attached = new List<SpriteTransform>();

        public bool visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        public SpriteTransform GetSpriteTransform(string name)
        {
            foreach (SpriteTransform t in m_Parts)
                if (t.name == name)
                    return t;
            foreach (SpriteTransform t in m_Attached)
                if (t.name == name)
                    return t;
            return null;
        }

        /// <summary>The clip parts come first, then attached sprites; null past the end.</summary>
        public SpriteTransform GetSpriteTransform(int index)
        {
            if (index < 0)
                return null;
            if (index < m_Parts.Count)
                return m_Parts[index];
            index -= m_Parts.Count;
            return index < m_Attached.Count ? m_Attached[index] : null;
        }

        /// <summary>Adds a sprite shown at the renderer's origin.</summary>
        public void AttachSprite(Sprite sprite)
        {
            SpriteTransform t = new SpriteTransform();
            t.sprite = sprite;
            t.name = sprite != null ? sprite.name : null;
            m_Attached.Add(t);
            Apply();
        }

        /// <summary>Removes the attached sprites.</summary>
        public virtual void Clear()
        {
            m_Attached.Clear();
            Apply();
        }

        /// <summary>Recomputes the covered area from the parts' positions.</summary>
        public void Apply()
        {
            bool any = false;
            float minX = 0f, minY = 0f, maxX = 0f, maxY = 0f;
            foreach (SpriteTransform t in AllParts())
            {
                if (!any)
                {
                    minX = maxX = t.position.x;
                    minY = maxY = t.position.y;
                    any = true;
                    continue;
                }
                if (t.position.x < minX) minX = t.position.x;
                if (t.position.x > maxX) maxX = t.position.x;
                if (t.position.y < minY) minY = t.position.y;
                if (t.position.y > maxY) maxY = t.position.y;
            }
            boundingAABB.position = new Rect(minX * scaleFactor, minY * scaleFactor, (maxX - minX) * scaleFactor, (maxY - minY) * scaleFactor);
        }

        IEnumerable<SpriteTransform> AllParts()
        {
            foreach (SpriteTransform t in m_Parts)
                yield return t;
            foreach (SpriteTransform t in m_Attached)
                yield return t;
        }

        /// <summary>Makes the clip's parts the shown parts (none for a null clip).</summary>
        internal void SetParts(SpriteAnimationClip clip)
        {
            m_Parts.Clear();
            if (clip == null)
                return;
            AddPart(clip.root);
            foreach (SpriteAnimationComponent c in clip.subComponents)
                AddPart(c);
        }

        void AddPart(SpriteAnimationComponent component)
        {
            if (component == null)
                return;
            string key = component.name ?? string.Empty;
            SpriteTransform t;
            if (!m_PartsByName.TryGetValue(key, out t))
            {
                t = new SpriteTransform();
                t.name = component.name;
                m_PartsByName[key] = t;
            }
            t.component = component;
            m_Parts.Add(t);
        }

        /// <summary>Moves every shown part to its key frame at the given clip time.</summary>
        internal void Sample(float time, bool smooth)
        {
            foreach (SpriteTransform t in m_Parts)
            {
                SpriteAnimationKeyFrame[] frames = t.component.keyFrames;
                if (frames == null || frames.Length == 0)
                    continue;
                int i = 0;
                while (i + 1 < frames.Length && frames[i + 1].time <= time)
                    i++;
                SpriteAnimationKeyFrame kf = frames[i];
                t.sprite = kf.sprite;
                if (smooth && i + 1 < frames.Length && frames[i + 1].time > kf.time && time > kf.time)
                {
                    float f = (time - kf.time) / (frames[i + 1].time - kf.time);
                    t.position = Vector2.Lerp(kf.position, frames[i + 1].position, f);
                }
                else
                {
                    t.position = kf.position;
                }
            }
        }
    }
}
