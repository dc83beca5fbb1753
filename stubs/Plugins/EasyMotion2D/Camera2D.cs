// Stand-in for the EasyMotion2D sprite kit's Camera2D: the 2D camera's visible world size; nothing renders here.
using UnityEngine;

namespace EasyMotion2D
{
    public class Camera2D : MonoBehaviour
    {
        public float screenWidth = 960f;
        public float screenHeight = 640f;
        public bool clipping;

        /// <summary>Takes the size settings into use; with nothing to draw there is no more to do.</summary>
        public void Apply()
        {
        }
    }
}
