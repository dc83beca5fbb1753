// Stand-in for the scene editor's work: small helpers that make named objects, widgets and button wiring in code.
using UnityEngine;

namespace PlayerStart
{
    /// <summary>
    /// The editor's button wiring: a tap sends a message to a target object (the scene's
    /// "call this method on that object" setting of a button).
    /// </summary>
    public class SceneButton : MonoBehaviour
    {
        public GameObject target;
        public string message;

        void OnClick()
        {
            if (target != null) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    static class Kit
    {
        public static GameObject Node(string name, GameObject parent)
        {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.parent = parent.transform;
            return g;
        }

        public static GameObject Hidden(string name, GameObject parent)
        {
            GameObject g = Node(name, parent);
            g.SetActive(false);
            return g;
        }

        public static T Add<T>(string name, GameObject parent) where T : Component
        {
            return Node(name, parent).AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent)
        {
            UILabel l = Add<UILabel>(name, parent);
            l.font = l.gameObject.AddComponent<UIFont>();
            return l;
        }

        /// <summary>An input field: the object takes the typed text, its child "Label" shows it.</summary>
        public static UILabel Input(string name, GameObject parent)
        {
            GameObject g = Node(name, parent);
            g.AddComponent<UIInput>();
            return Label("Label", g);
        }

        /// <summary>A slider inside its own frame object (the code shows and hides the frame through the slider's parent).</summary>
        public static UISlider Slider(string frame, string name, GameObject parent)
        {
            UISlider s = Add<UISlider>(name, Node(frame, parent));
            s.foreground = Node("Foreground", s.gameObject).transform;
            return s;
        }

        /// <summary>A button whose tap calls message on target.</summary>
        public static GameObject Tap(string name, GameObject parent, GameObject target, string message)
        {
            GameObject g = Node(name, parent);
            SceneButton b = g.AddComponent<SceneButton>();
            b.target = target;
            b.message = message;
            return g;
        }

        /// <summary>An image button (it can be disabled) whose tap calls message on target.</summary>
        public static UIImageButton ImageTap(string name, GameObject parent, GameObject target, string message)
        {
            GameObject g = Tap(name, parent, target, message);
            Add<UISprite>("Background", g);
            return g.AddComponent<UIImageButton>();
        }

        /// <summary>A button that hides its screen (the editor's close button); while the screen shows, the phone's back key taps it (RegistCloseButton).</summary>
        public static GameObject Close(GameObject screen)
        {
            GameObject close = Switch("Close", screen, new GameObject[0], new GameObject[] { screen });
            close.AddComponent<RegistCloseButton>();
            return close;
        }

        /// <summary>A button that shows some panels and hides others (the game's OpenMultiUI).</summary>
        public static GameObject Switch(string name, GameObject parent, GameObject[] show, GameObject[] hide)
        {
            GameObject g = Node(name, parent);
            OpenMultiUI o = g.AddComponent<OpenMultiUI>();
            o.m_Reverses = new GameObject[0];
            o.m_Actives = show;
            o.m_UnActives = hide;
            return g;
        }

        /// <summary>The centre notice: a label with a fading background (UIFade) and a tween for the pretty box.</summary>
        public static TishiCentreUIController Tips(string name, GameObject parent)
        {
            GameObject g = Node(name, parent);
            TishiCentreUIController t = g.AddComponent<TishiCentreUIController>();
            g.AddComponent<UIFade>();
            t.tips = Label("Text", g);
            t.bg = Add<UISprite>("Background", g);
            t.m_PrettyWidget = new GameObject[0];
            TweenTransform tt = Add<TweenTransform>("Box", g);
            tt.enabled = false;
            return t;
        }
    }
}
