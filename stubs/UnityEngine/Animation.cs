// Stand-in for the Unity engine's Animation, AnimationState and AnimationClip: clips by name and play state over the clip's length (nothing is drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Clip length is a settable field here, whereas Unity's AnimationClip.length is read-only and
    /// comes from the clip's curves.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal bool playing;
        internal float startTime;
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public WrapMode wrapMode;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float time { get { return playing ? (Time.time - startTime) * speed : 0f; } set { startTime = Time.time - (speed == 0f ? 0f : value / speed); } }
        internal bool IsPlaying
        {
            get
            {
                if (!playing) return false;
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : (clip != null ? clip.wrapMode : WrapMode.Default);
                if (mode == WrapMode.Loop) return true;
                return time < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states) if (s.name == name) return s;
                return null;
            }
        }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null) { s = new AnimationState(); s.name = newName; states.Add(s); }
            s.clip = clip;
        }
        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) o.playing = false;
            if (s.wrapMode == WrapMode.Default) s.wrapMode = wrapMode;
            s.playing = true;
            s.startTime = Time.time;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) s.playing = false; }
        public bool isPlaying { get { return states.Exists(s => s.IsPlaying); } }
    }
}
