/*
 * Runs a timed screen overlay from a ScreenEffectAsset. Load reads the asset from Resources only
 * when the name changes. Apply starts the timer for the curve's length and picks the asset
 * texture, or builds a 1x1 texture from the asset color. Update sets m_Color's alpha from the
 * curve each frame. At the end it stops, destroys any texture it built, and invokes the trigger.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour 
{
	public ScreenEffectAsset m_Asset;
	private Color m_Color = Color.white;
	private Texture m_Texture = null;
	private float m_fCurrentTime = 0;
	private float m_fLength;
	private string m_strFileName = null;
	private bool m_bTicking = false;
	private ScreenEffectTrigger m_Trigger = null;
	
	public void Load(string name)
	{
		// The name is cached even when Resources.Load found nothing, so repeating the same name
		// does not retry.
		if(m_strFileName == name) return;
		
		m_Asset = Resources.Load(name) as ScreenEffectAsset;
		m_strFileName = name;
	}
	
	public void Apply(string name, ScreenEffectTrigger trigger )
	{
		Load(name);
		Apply(trigger);
	}
	
	public void Apply(ScreenEffectTrigger trigger)
	{
		if(m_Asset != null)
		{
			m_fCurrentTime = 0;
			// The length is the time of the curve's last key, so the curve must have at least one
			// key.
			m_fLength = m_Asset.m_Curve.keys[m_Asset.m_Curve.length-1].time;
			m_bTicking = true;
			m_Trigger = trigger;
			
			m_Texture = m_Asset.m_Texture;
			if(m_Texture == null)
			{			
				Texture2D tex = new Texture2D(1,1,TextureFormat.ARGB32, true);
				tex.SetPixel(0,1,m_Asset.m_Color);
				tex.Apply();
				m_Texture = tex;
			}
		}		
	}
	
	void Update()
	{
		
		if(m_Asset != null && m_bTicking)
		{
			m_fCurrentTime += Time.deltaTime;
			if(m_fCurrentTime < m_fLength)
			{			
				m_Color.a =m_Asset.m_Curve.Evaluate(m_fCurrentTime);
			}
			else
			{
				m_bTicking = false;
				// Destroys the texture only when Apply built it, never the asset's own texture.
				if(m_Asset.m_Texture == null && m_Texture != null)
				{
					Object.Destroy(m_Texture);
				}
				// Cleared before invoking so the trigger fires only once per Apply.
				if(m_Trigger != null)
				{
					ScreenEffectTrigger trigger = m_Trigger;
					m_Trigger = null;
					trigger.Invoke();
				}
			}
		}
	}
}
