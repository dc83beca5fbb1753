// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled (OnEnable/OnDisable).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || !mb.awoken || destroyed || gameObject == null || !gameObject.activeInHierarchy) return;
                if (mb.enableSent == value) return;
                mb.enableSent = value;
                PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
