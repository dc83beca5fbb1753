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

        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        // Half the view height in world units at the given distance from the camera.
        float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float ph = rect.height * Screen.height, pw = rect.width * Screen.width;
            float cx = rect.x * Screen.width + pw / 2f, cy = rect.y * Screen.height + ph / 2f;
            float unit = ph == 0f ? 0f : HalfHeight(position.z) / (ph / 2f);
            Vector3 local = new Vector3((position.x - cx) * unit, (position.y - cy) * unit, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float ph = rect.height * Screen.height, pw = rect.width * Screen.width;
            float cx = rect.x * Screen.width + pw / 2f, cy = rect.y * Screen.height + ph / 2f;
            float half = HalfHeight(local.z);
            float px = half == 0f ? 0f : (ph / 2f) / half;
            return new Vector3(cx + local.x * px, cy + local.y * px, local.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : (near - transform.position).normalized;
            return new Ray(near, dir);
        }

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
