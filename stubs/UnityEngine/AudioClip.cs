// Stand-in for the Unity engine's AudioClip and AudioType: a sound by name; there is no audio device.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public enum AudioType
    {
        MPEG
    }
}
