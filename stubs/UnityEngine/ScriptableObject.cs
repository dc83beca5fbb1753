// Stand-in for the Unity engine's ScriptableObject: a data asset made by CreateInstance (Awake and OnEnable are sent).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            PlayerLoop.Call(o, "Awake");
            PlayerLoop.Call(o, "OnEnable");
            return o;
        }
    }
}
