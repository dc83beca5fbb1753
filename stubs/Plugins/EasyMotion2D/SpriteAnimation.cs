// Stand-in for the EasyMotion2D sprite kit's SpriteAnimation: plays the clips added to it, advancing with Time.deltaTime, moving the SpriteRenderer's parts, calling the registered frame handlers and sending the clips' events.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    /// <summary>
    /// Keeps one state per added clip in m_States, but only m_Current is drawn; Play(name) sets
    /// m_Current after stopping every other state. Update, LateUpdate or a direct call to
    /// UpdateInternal advances each playing state by delta times speed and collects the events it
    /// passes. It then samples the renderer and runs the TRANSLATION and then IndividualFrame
    /// handlers before sending those events. updateMode picks the caller: SkipFrame runs every
    /// second frame with the summed delta, while Never and ManualUpdate leave advancing to the
    /// caller.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteAnimation : MonoBehaviour
    {
        public delegate void SpriteAnimatonDelegate(SpriteAnimation ani);

        /// <summary>The clip that Play() and playAutomatically play.</summary>
        public SpriteAnimationClip clip;
        public bool playAutomatically = true;
        public bool smoothAnimation = true;
        public bool animateOnlyIfVisible;
        public bool autoApplyAfterUpdate;
        public SpriteRendererUpdateMode updateMode = SpriteRendererUpdateMode.AlwaysIfVisible;

        readonly List<SpriteAnimationState> m_States = new List<SpriteAnimationState>();
        SpriteAnimationState m_Current;
        SpriteRenderer m_Renderer;
        bool m_SkippedFrame;
        float m_SkippedTime;
        readonly Dictionary<SpriteAnimationComponentUpdateType, List<SpriteAnimatonDelegate>> m_Handlers =
            new Dictionary<SpriteAnimationComponentUpdateType, List<SpriteAnimatonDelegate>>();

        SpriteRenderer Renderer
        {
            get
            {
                if (m_Renderer == null)
                {
                    m_Renderer = GetComponent<SpriteRenderer>();
                    if (m_Renderer == null)
                        m_Renderer = gameObject.AddComponent<SpriteRenderer>();
                }
                return m_Renderer;
            }
        }

        void Awake()
        {
            // The kit needs a renderer beside the animation; AddComponent<SpriteAnimation> gets one.
            m_Renderer = Renderer;
        }

        void Start()
        {
            if (playAutomatically && clip != null && !isPlaying)
            {
                if (this[clip.name] == null)
                    AddClip(clip);
                Play(clip.name);
            }
        }

        void Update()
        {
            switch (updateMode)
            {
                case SpriteRendererUpdateMode.Never:
                case SpriteRendererUpdateMode.ManualUpdate:
                case SpriteRendererUpdateMode.LateUpdate:
                    return;
                case SpriteRendererUpdateMode.AlwaysIfVisible:
                    if (!Renderer.visible)
                        return;
                    break;
                case SpriteRendererUpdateMode.SkipFrame:
                    m_SkippedTime += Time.deltaTime;
                    m_SkippedFrame = !m_SkippedFrame;
                    if (m_SkippedFrame)
                        return;
                    break;
            }
            if (animateOnlyIfVisible && !Renderer.visible)
                return;
            float delta = Time.deltaTime;
            if (updateMode == SpriteRendererUpdateMode.SkipFrame)
            {
                delta = m_SkippedTime;
                m_SkippedTime = 0f;
            }
            UpdateInternal(delta);
        }

        void LateUpdate()
        {
            if (updateMode != SpriteRendererUpdateMode.LateUpdate)
                return;
            if (animateOnlyIfVisible && !Renderer.visible)
                return;
            UpdateInternal(Time.deltaTime);
        }

        public SpriteAnimationState this[string name]
        {
            get
            {
                if (name == null)
                    return null;
                foreach (SpriteAnimationState s in m_States)
                    if (s.name == name)
                        return s;
                return null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (SpriteAnimationState s in m_States)
                    if (s.playing)
                        return true;
                return false;
            }
        }

        public void AddClip(SpriteAnimationClip clip)
        {
            AddClip(clip, clip.name);
        }

        /// <summary>Adds the clip under the name; a clip already under that name is replaced.</summary>
        public void AddClip(SpriteAnimationClip clip, string newName)
        {
            SpriteAnimationState old = this[newName];
            if (old != null)
            {
                if (m_Current == old)
                {
                    m_Current = null;
                    Renderer.SetParts(null);
                }
                m_States.Remove(old);
            }
            m_States.Add(new SpriteAnimationState(newName, clip));
        }

        internal SpriteAnimationClip[] GetClips()
        {
            SpriteAnimationClip[] clips = new SpriteAnimationClip[m_States.Count];
            for (int i = 0; i < clips.Length; i++)
                clips[i] = m_States[i].clip;
            return clips;
        }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            if (clip == null)
                return false;
            if (this[clip.name] == null)
                AddClip(clip);
            return Play(clip.name);
        }

        /// <summary>Stops the other clips and plays this one from its start.</summary>
        public bool Play(string name)
        {
            SpriteAnimationState state = this[name];
            if (state == null)
                return false;
            foreach (SpriteAnimationState s in m_States)
            {
                s.playing = false;
                s.paused = false;
            }
            state.time = 0f;
            state.playing = true;
            m_Current = state;
            Renderer.SetParts(state.clip);
            Renderer.Sample(0f, smoothAnimation);
            return true;
        }

        /// <summary>With nothing drawn there is no blend to show, so this plays the clip at once.</summary>
        public void CrossFade(string name, float fadeLength)
        {
            Play(name);
        }

        public void Stop()
        {
            StopAll();
        }

        /// <summary>Stops every clip and rewinds it.</summary>
        public void StopAll()
        {
            foreach (SpriteAnimationState s in m_States)
            {
                s.playing = false;
                s.paused = false;
                s.time = 0f;
            }
        }

        /// <summary>Stops and removes every clip.</summary>
        public void Clear()
        {
            StopAll();
            m_States.Clear();
            m_Current = null;
            Renderer.SetParts(null);
        }

        public void Pause(string name)
        {
            SpriteAnimationState state = this[name];
            if (state != null)
                state.paused = true;
        }

        public void Resume(string name)
        {
            SpriteAnimationState state = this[name];
            if (state != null)
                state.paused = false;
        }

        public void AddComponentUpdateHandler(SpriteAnimationComponentUpdateType type, SpriteAnimatonDelegate handler)
        {
            List<SpriteAnimatonDelegate> list;
            if (!m_Handlers.TryGetValue(type, out list))
            {
                list = new List<SpriteAnimatonDelegate>();
                m_Handlers[type] = list;
            }
            list.Add(handler);
        }

        public void RemoveComponentUpdateHandler(SpriteAnimationComponentUpdateType type, SpriteAnimatonDelegate handler)
        {
            List<SpriteAnimatonDelegate> list;
            if (m_Handlers.TryGetValue(type, out list))
                list.Remove(handler);
        }

        public void ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType type)
        {
            m_Handlers.Remove(type);
        }

        /// <summary>Puts the current clip's parts where they are at its current time, without advancing.</summary>
        public void CalculateData()
        {
            if (m_Current != null)
                Renderer.Sample(m_Current.time, smoothAnimation);
            Renderer.Apply();
        }

        /// <summary>
        /// Advances the playing clips by deltaTime: moves the parts, calls the frame handlers and sends
        /// the events passed (SendMessage(functionName, event)). A clip that is not set to loop stops
        /// at its end.
        /// </summary>
        public void UpdateInternal(float deltaTime)
        {
            List<SpriteAnimationEvent> due = new List<SpriteAnimationEvent>();
            foreach (SpriteAnimationState s in m_States.ToArray())
            {
                if (!s.playing || s.paused)
                    continue;
                Advance(s, deltaTime, due);
            }

            if (m_Current != null)
            {
                Renderer.Sample(m_Current.time, smoothAnimation);
                if (autoApplyAfterUpdate)
                    Renderer.Apply();
            }

            CallHandlers(SpriteAnimationComponentUpdateType.TRANSLATION);
            CallHandlers(SpriteAnimationComponentUpdateType.IndividualFrame);

            foreach (SpriteAnimationEvent evt in due)
            {
                if (!string.IsNullOrEmpty(evt.functionName))
                    gameObject.SendMessage(evt.functionName, evt, SendMessageOptions.DontRequireReceiver);
            }
        }

        static void Advance(SpriteAnimationState s, float deltaTime, List<SpriteAnimationEvent> due)
        {
            float length = s.clip.length;
            float from = s.time;
            float to = from + deltaTime * s.speed;
            bool loop = s.wrapMode == WrapMode.Loop;

            if (loop && length > 0f)
            {
                while (to >= length)
                {
                    CollectEvents(s.clip, from, length, false, due);
                    to -= length;
                    from = 0f;
                }
                CollectEvents(s.clip, from, to, false, due);
                s.time = to;
            }
            else if (to >= length)
            {
                CollectEvents(s.clip, from, length, true, due);
                s.time = length;
                if (!loop)
                    s.playing = false;
            }
            else
            {
                CollectEvents(s.clip, from, to, false, due);
                s.time = to;
            }
        }

        // Events with from <= time < to (time <= to with includeTo, at a clip's end).
        static void CollectEvents(SpriteAnimationClip clip, float from, float to, bool includeTo, List<SpriteAnimationEvent> due)
        {
            if (clip.events == null)
                return;
            foreach (SpriteAnimationEvent evt in clip.events)
            {
                if (evt == null)
                    continue;
                bool afterFrom = evt.time >= from;
                bool beforeTo = includeTo ? evt.time <= to : evt.time < to;
                if (afterFrom && beforeTo)
                    due.Add(evt);
            }
        }

        void CallHandlers(SpriteAnimationComponentUpdateType type)
        {
            List<SpriteAnimatonDelegate> list;
            if (!m_Handlers.TryGetValue(type, out list) || list.Count == 0)
                return;
            foreach (SpriteAnimatonDelegate handler in list.ToArray())
                handler(this);
        }
    }
}
