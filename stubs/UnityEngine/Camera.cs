// Stand-in for the Unity engine's Camera: keeps its settings and maps points between world, screen and viewport (orthographic math; nothing renders).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).tag == "MainCamera") return (Camera)o;
                return null;
            }
        }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
    }
}
