// Stand-in for the Unity engine's Camera: maps points between the world and the screen as an orthographic view orthographicSize world units high from centre to top (nothing renders).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units (1 for the UI cameras; a 2D camera sets its own).</summary>
        public float orthographicSize = 1f;

        // World units per screen pixel.
        float Unit { get { return Screen.height == 0 ? 0f : 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * Unit, (position.y - Screen.height / 2f) * Unit, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float px = Unit == 0f ? 0f : 1f / Unit;
            return new Vector3(Screen.width / 2f + local.x * px, Screen.height / 2f + local.y * px, local.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }
    }
}
