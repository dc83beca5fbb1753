// Stand-in for the EasyMotion2D sprite kit's Camera2D: the 2D camera's visible world size (one world unit a point of its screen); nothing renders here.
using UnityEngine;

namespace EasyMotion2D
{
    public class Camera2D : MonoBehaviour
    {
        public float screenWidth = 960f;
        public float screenHeight = 640f;
        public bool clipping;

        void Awake()
        {
            Apply();
        }

        /// <summary>Takes the size settings into use: the camera shows screenHeight world units from bottom to top.</summary>
        public void Apply()
        {
            Camera camera = GetComponent<Camera>();
            if (camera != null) camera.orthographicSize = screenHeight / 2f;
        }
    }
}
