// Stand-in for the Unity engine's Component: a part attached to a GameObject, forwarding lookups and messages to it.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } internal set { gameObjectValue = value; } }
        public Transform transform { get { return gameObjectValue == null ? null : gameObjectValue.transform; } }
        public override string name
        {
            // With no GameObject, the component keeps a name of its own here; in Unity every
            // component belongs to a GameObject and shares its name.
            get { return gameObjectValue == null ? base.name : gameObjectValue.name; }
            set { if (gameObjectValue == null) base.name = value; else gameObjectValue.name = value; }
        }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public Animation animation { get { return gameObject.GetComponent<Animation>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, parameter, options); }
    }
}
