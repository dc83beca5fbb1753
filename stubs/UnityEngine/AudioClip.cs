// Stand-in for the Unity engine's AudioClip and AudioType: a sound by name and length; there is no audio device.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds; blank clips have none.</summary>
        public float length { get; internal set; }
    }

    public enum AudioType
    {
        UNKNOWN,
        MPEG
    }
}
