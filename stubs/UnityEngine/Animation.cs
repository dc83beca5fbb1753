// Stand-in for the Unity engine's Animation, AnimationState and AnimationClip: clips by name, play state and time (nothing is animated).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal bool playing;
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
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
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) o.playing = false;
            s.playing = true;
            s.time = 0f;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) s.playing = false; }
        public bool isPlaying { get { return states.Exists(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
    }
}
