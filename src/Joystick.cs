/*
 * Picks the touch nearest the stick centre each frame and, if it lies within the finger range,
 * reports its squared distance as Force and its unit direction as Position, then hands the raw
 * touch to DrawStick to rotate the drawn piece. Enabling or disabling the component shows or hides
 * the joystick drawing.
 */
using UnityEngine;
using EasyMotion2D;

public class Joystick : MonoBehaviour
{

    public float FingureRange = 100;
    public bool Working = true;
    public Texture m_LightTexture;
    public Texture m_CenterTexture;
    public Texture m_BackTexture;
    public DrawStick GLDrawStick;
    private float m_fDistance = 0;
    private Vector2 m_Position = Vector2.zero;
    private float m_FingureRange;
    private EasyMotion2D.SpriteRenderer m_BoardSR;
    public float Force
    {
        get { return m_fDistance; }
    }
    public Vector2 Position
    {
        get { return m_Position; }
    }

    void OnEnable() {
        GLDrawStick.SetJoystickEnable(true);
    }

    void OnDisable() {
        GLDrawStick.SetJoystickEnable(false);
    }

	void Start ()
	{
        // The range is scaled once here, so later UI scale changes are not applied.
        m_FingureRange = FingureRange * CameraSetting.m_UIScale;

        // Position starts as straight up and keeps its last direction when no touch is in range,
        // while Force returns to zero every frame.
        m_Position.y = 1.0f;
	}

    void Update() {
        m_fDistance = 0;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            float tpd = PointDistanceSqr(touch.position.x, touch.position.y);
            for (int i = 1; i < Input.touchCount; i++)
            {
                Touch to = Input.GetTouch(i);
                float d = PointDistanceSqr(to.position.x, to.position.y);
                if (tpd > d)
                {
                    tpd = d;
                    touch = to;
                }
            }
            if (HitTest(touch.position.x, touch.position.y))
            {
                Vector2 pv = touch.position - new Vector2( transform.position.x * Screen.width,  transform.position.y * Screen.height);

                // Force is in squared pixels: a touch 30 right of and 40 above the centre gives
                // 2500, with Position (0.6, 0.8).
                m_fDistance = pv.sqrMagnitude;
                m_Position.x = pv.x;
                m_Position.y = pv.y;
                m_Position.Normalize();

                GLDrawStick.mTouchPosition = touch.position;
                GLDrawStick.mUpdateJoyStick = true;
            }
            else
            {
                GLDrawStick.mUpdateJoyStick = false;
            }
        }
        else
        {
            GLDrawStick.mUpdateJoyStick = false;
        }

    }

	/// <summary>
	/// Maps a direction to degrees: (1, 0) gives 90, (0, 1) gives 180, (0, -1) gives 0 and (-1, 0)
	/// gives 270.
	/// </summary>
	float GetAngleByPoint (float ox, float oy) {
		Vector2 pRoof = new Vector2 (ox, oy);
		pRoof.Normalize ();		
		float angleY = Vector2.Dot (pRoof, new Vector2 (1, 0));
		angleY = Mathf.Acos (angleY);
		angleY = 180 / Mathf.PI* angleY;
		angleY = angleY + 90;
		if (pRoof.y < 0) {
			angleY = 180 - angleY;
		}
		return angleY;
	}
    private bool HitTest(float fx, float fy)
    {
        if (PointDistanceSqr(fx, fy) < m_FingureRange * m_FingureRange)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The centre is transform.position read as screen fractions, the same convention as
    /// Attackstick's hit test.
    /// </summary>
    float PointDistanceSqr(float fx, float fy) {
        float posx = transform.position.x * Screen.width;
        float posy = transform.position.y * Screen.height;
        posx = fx - posx;
        posy = fy - posy;
        return posx * posx + posy * posy;
    }

    public void DestoryAll()
    {
        GameObject.Destroy(this.gameObject);
    }
}
