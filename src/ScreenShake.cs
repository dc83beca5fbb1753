/*
 * Shakes or zooms an EasyMotion2D camera by following an asset curve. Start fixes a 960-wide
 * virtual screen whose height matches the device aspect. Update writes that size back every frame.
 * Apply starts a shake lasting up to the curve's last key time. During it, LateUpdate scales each
 * curve sample by m_fScale and applies it according to the shake type.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour 
{
	public ScreenShakeAsset m_Asset;
	
	private float m_fCurrentTime;
	private float m_fLength;
	private EasyMotion2D.Camera2D m_Camera;
	private Transform m_CameraTransfrom;
	private bool m_bShaking = false;
	
	private string m_strName = null;
	private float m_fScreenHeight ;
	private float m_fScreenWidth  =960;
	
	void Start()
	{
		m_Camera = GetComponent<EasyMotion2D.Camera2D>();
		m_CameraTransfrom = transform;
		// For a 1280x720 display, the height is 960 * 720 / 1280 = 540.
		m_fScreenHeight = m_fScreenWidth * Screen.height / Screen.width;

		m_Camera.screenWidth = m_fScreenWidth;
		m_Camera.screenHeight = m_fScreenHeight;		
	}
	
	public void Load(string name)
	{
		// Reloads when the name changes or when the last load found nothing.
		if(m_strName == name && m_Asset !=null) return;
		m_Asset = Resources.Load(name) as ScreenShakeAsset;
		m_strName = name;
		
	}
	public void Apply()
	{
		if(m_Asset != null)
		{
			m_fCurrentTime = 0;
			m_fLength = m_Asset.m_Curve.keys[m_Asset.m_Curve.length-1].time;
			m_bShaking = true;
		}
	}
	
	void Update()
	{
		// Restores the base size each frame, so a zoom set in the previous LateUpdate is undone
		// before the next sample is applied.
		m_Camera.screenWidth = m_fScreenWidth;
		m_Camera.screenHeight = m_fScreenHeight;
	}
	
	void LateUpdate () 
	{
		if(m_Asset != null && m_bShaking)
		{
			m_fCurrentTime += Time.deltaTime;
			if(m_fCurrentTime < m_fLength)
			{
				float v = m_Asset.m_fScale * m_Asset.m_Curve.Evaluate(m_fCurrentTime);
				switch(m_Asset.m_ShakeType)
				{
				case ScreenShakeAsset.ShakeType.E_ST_RL:					
					// Translate adds to the current position, so the camera's displacement is the
					// running sum of v over the frames.
					m_CameraTransfrom.Translate(v ,0,0);
					break;
				case ScreenShakeAsset.ShakeType.E_ST_UD:
					m_CameraTransfrom.Translate(0 ,v,0);
					break;
				case ScreenShakeAsset.ShakeType.E_ST_FN:
					// Here v acts as a zoom factor on the base size: v = 1 leaves it unchanged,
					// and v = 1.1 widens the view by 10%.
					m_Camera.screenWidth = m_fScreenWidth * v;
					m_Camera.screenHeight = m_fScreenHeight * v;
					break;					
				}
			}
			else
				m_bShaking = false;
		}
	}
}
