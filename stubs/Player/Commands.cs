// Stand-in for the phone's touch screen, back key and display: the typed commands click, drag, type, touch, back, wait, show and quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace PlayerStart
{
    public static class Commands
    {
        /// <summary>Runs one command line; wait gives the seconds to run frames before the next one. False means quit.</summary>
        public static bool Execute(string line, out double wait)
        {
            wait = 0;
            string text = line.Trim();
            if (text.Length == 0 || text.StartsWith("#")) return true;
            string[] parts = text.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    if (parts.Length < 2 || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out wait))
                        Console.WriteLine("usage: wait <seconds>");
                    return true;
                case "show":
                    Show();
                    return true;
                case "click":
                    if (parts.Length < 2) { Console.WriteLine("usage: click <object path>"); return true; }
                    Click(text.Substring(6).Trim());
                    return true;
                case "drag":
                    if (parts.Length < 3) { Console.WriteLine("usage: drag <object path> <object path>"); return true; }
                    Drag(parts[1], parts[2]);
                    return true;
                case "touch":
                    if (!Touch(text.Substring(5).Trim(), out wait)) Console.WriteLine("usage: touch x,y [x,y ...] [seconds]");
                    return true;
                case "back":
                    PlayerLoop.PressKey(KeyCode.Escape);
                    return true;
                case "type":
                    if (parts.Length < 2) { Console.WriteLine("usage: type <object path> <text>"); return true; }
                    Type(parts[1], parts.Length > 2 ? parts[2] : string.Empty);
                    return true;
                default:
                    Console.WriteLine("commands: click <path> | drag <path> <path> | type <path> <text> | touch x,y [x,y ...] [seconds] | back | wait <seconds> | show | quit");
                    return true;
            }
        }

        /// <summary>
        /// The active object at the path from a root, else the first active object whose path ends
        /// with it; "path#n" is the n-th of them (a list's cells share their template's name).
        /// </summary>
        public static GameObject Find(string path)
        {
            int n, hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
            else n = 1;
            GameObject g = n == 1 ? GameObject.Find(path) : null;
            if (g != null) return g;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (("/" + PathOf(t)).EndsWith("/" + path.TrimStart('/'), StringComparison.Ordinal) && --n == 0) return t.gameObject;
            Console.WriteLine("no active object " + path);
            return null;
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>
        /// What NGUI does on a tap: OnClick to the object's scripts, unless its button is disabled. A
        /// path ending in " @x,y" taps at that screen point (pixels from the lower left), else at the
        /// screen's centre. False when nothing took the tap.
        /// </summary>
        public static bool Click(string path)
        {
            PlayerLoop.TapPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            int at = path.LastIndexOf(" @", StringComparison.Ordinal);
            string[] xy = at > 0 ? path.Substring(at + 2).Split(',') : new string[0];
            float x, y;
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                PlayerLoop.TapPosition = new Vector3(x, y, 0);
                path = path.Substring(0, at);
            }
            GameObject g = Find(path);
            if (g == null) return false;
            UIImageButton button = g.GetComponent<UIImageButton>();
            Collider collider = g.GetComponent<Collider>();
            if ((button != null && !button.enable) || (collider != null && !collider.enabled))
            {
                Console.WriteLine(path + " is disabled");
                return false;
            }
            // The widget takes the press (UICamera.TouchPressObject), so the scene behind it does not.
            UICamera.TouchPressObject = g;
            g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            UICamera.TouchPressObject = null;
            return true;
        }

        /// <summary>
        /// Fingers on the screen where no widget takes them: one at each "x,y" (pixels from the lower
        /// left), held for the seconds given last (none: a tap of one frame), then lifted; wait is the hold.
        /// </summary>
        public static bool Touch(string args, out double wait)
        {
            wait = 0;
            System.Collections.Generic.List<Vector2> points = new System.Collections.Generic.List<Vector2>();
            foreach (string part in args.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = part.Split(',');
                float x, y;
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    points.Add(new Vector2(x, y));
                else if (xy.Length != 1 || points.Count == 0 || !double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out wait))
                    return false;
            }
            if (points.Count == 0) return false;
            PlayerLoop.Touch(points.ToArray(), (float)wait);
            return true;
        }

        /// <summary>What NGUI does on a drag from one object to another: OnPress, OnDrag to the first, OnDrop (of the first) to the second, the release.</summary>
        public static bool Drag(string from, string to)
        {
            GameObject src = Find(from), dest = Find(to);
            if (src == null || dest == null) return false;
            UICamera.TouchPressObject = src;
            src.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            src.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
            dest.SendMessage("OnDrop", src, SendMessageOptions.DontRequireReceiver);
            src.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            UICamera.TouchPressObject = null;
            return true;
        }

        /// <summary>Types into the input field on the object (or its label); on a slider, drags it to the value (0 to 1).</summary>
        public static bool Type(string path, string value)
        {
            GameObject g = Find(path);
            if (g == null) return false;
            UIInput input = g.GetComponent<UIInput>();
            if (input != null)
            {
                // The field has the focus while it is typed into (NGUI's OnSelect true, then false).
                g.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
                input.text = value;
                g.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
                return true;
            }
            UISlider slider = g.GetComponent<UISlider>();
            float v;
            if (slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) { slider.sliderValue = v; return true; }
            UILabel label = g.GetComponent<UILabel>();
            if (label != null) { label.text = value; return true; }
            Console.WriteLine(path + " has no input field");
            return false;
        }

        /// <summary>Prints every active object, indented by depth, with the text of its label; a sprite of the 2D world with the screen point where it stands (@x,y).</summary>
        static void Show()
        {
            StringBuilder sb = new StringBuilder();
            GameObject camera2D = GameObject.Find("Camera2D");
            Camera camera = camera2D != null ? camera2D.GetComponent<Camera>() : null;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.parent == null) Print(t, 0, sb, camera);
            Console.Write(sb.ToString());
        }

        static void Print(Transform t, int depth, StringBuilder sb, Camera camera)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(t.name);
            if (camera != null && t.GetComponent<EasyMotion2D.SpriteRenderer>() != null)
            {
                Vector3 p = camera.WorldToScreenPoint(t.position);
                sb.Append(" @").Append(Mathf.RoundToInt(p.x)).Append(',').Append(Mathf.RoundToInt(p.y));
            }
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0) sb.Append(": ").Append(label.text.Replace("\n", " "));
            sb.Append('\n');
            foreach (Transform c in t) Print(c, depth + 1, sb, camera);
        }
    }
}
