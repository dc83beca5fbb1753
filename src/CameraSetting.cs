/*
 * Fixes a 2D camera's view width at 960 units, derives its height from the screen's aspect, and
 * positions the camera at startup. m_UIScale exposes the screen-to-960 ratio for UI code.
 */
using UnityEngine;
using EasyMotion2D;

public class CameraSetting : MonoBehaviour
{
    public bool setCameraCentrePosition = true;
    public static float m_UIScale;

    void Awake()
    {
        // UI缩放大小
        m_UIScale = Screen.width / 960.0f;

        Camera2D camera2D = GetComponent<Camera2D>();
        float sw = Screen.width;
        float sh = Screen.height;
        camera2D.screenWidth = 960.0f;

        // Example: on a 1280x720 landscape screen the height is 960 * 720 / 1280 = 540.
        if (sw > sh)
        {
            camera2D.screenHeight = 960.0f * Screen.height / Screen.width;
        }
        else
        {
            camera2D.screenHeight = 960.0f * Screen.width / Screen.height;
        }
        
        // Clipping is switched on only in player builds, not in the editor.
        if (!Application.isEditor)
        {
            camera2D.clipping = true;
        }

        InitPosition(camera2D);

        camera2D.Apply();
    }

    /// <summary>
    /// Example with a 960x540 view: centring puts the camera at (480, 270). Otherwise only y
    /// changes, to (540 - 640) * 0.5 = -50.
    /// </summary>
    public void InitPosition(Camera2D camera2D)
    {
        if (setCameraCentrePosition)
        {
            Vector3 position = camera2D.transform.position;
            position.x = camera2D.screenWidth / 2.0f;
            position.y = camera2D.screenHeight / 2.0f;
            camera2D.transform.position = position;
        }
        else
        {
            Vector3 position = camera2D.transform.position;
            position.y = (camera2D.screenHeight - 640.0f) * 0.5f;
            camera2D.transform.position = position;
        }
    }

    void Update()
    {
    }
}
