// Stand-in for the EasyMotion2D sprite kit's SpriteAnimationEvent: at a time of its clip, the playing object receives SendMessage(functionName, this event).
namespace EasyMotion2D
{
    public class SpriteAnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public UnityEngine.Object objectReferenceParameter;
    }
}
