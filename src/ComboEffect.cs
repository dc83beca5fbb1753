/*
 * Shows a combo counter whose number pulses in scale. Play hides everything for 0. For any other
 * count it shows the number and label. A count of 1 plays the entry animation, and the pulse
 * starts only when AnimationEnd resets the timer. Higher counts reset the timer at once, so Update
 * pulses the number.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))] 
public class ComboEffect : MonoBehaviour 
{
	public EasyMotion2D.BitmapFontTextRenderer m_NumRenderer;
	public EasyMotion2D.BitmapFontTextRenderer m_TextRenderer;	
	public float m_fTime = 0.5f;
	public float m_fScale = 0.05f;
	
	private enum State
	{
		Move,
		Stay,
		None
	}		
	
	/// <summary>
	/// Starts at 1, which is at or past the default m_fTime of 0.5, so no pulse runs until
	/// something resets it to 0.
	/// </summary>
	private float fCurrentTime = 1;
	
	public void Play(int comboNum)
	{	
		if(comboNum == 0)
		{
			gameObject.SetActiveRecursively(false);
			m_NumRenderer.visible = false;
			m_TextRenderer.visible = false;	
			fCurrentTime =1;					
			return;
		}
		gameObject.SetActiveRecursively(true);
		m_NumRenderer.visible = true;
		m_NumRenderer.text  = comboNum.ToString();
		
		m_TextRenderer.visible = true;

		if(comboNum == 1)
		{
			animation.Play();
		}
		else
		{
			fCurrentTime = 0;
		}
	}
	
	void EnterMoveState()
	{
		
	}
	void EnterStayState()
	{
		
	}
	
	void AnimationEnd()
	{
		fCurrentTime = 0;		
	}

	void Update()
	{
		
		fCurrentTime += Time.deltaTime;
		if(fCurrentTime < m_fTime * 0.5f)
		{
			// The scale rises over the first half and falls over the second, peaking at 1 +
			// m_fScale. With the defaults, t=0.2 gives 1.04, t=0.25 gives 1.05 and t=0.4 gives
			// 1.02. After m_fTime the last value stays.
			float time = 1+(fCurrentTime / m_fTime )*2 * m_fScale ;
			m_NumRenderer.scaleFactor = time;
		}
		else if(fCurrentTime < m_fTime)
		{
			float time = 1+(1 - fCurrentTime / m_fTime)*2 * m_fScale;
			m_NumRenderer.scaleFactor = time;
		}
	}
	
	/// <summary>
	/// Destroys both renderer objects and then this object, and nulls the fields so a second call
	/// skips them.
	/// </summary>
	public void DestroyAll()
	{
		
		if(m_NumRenderer != null)
		{
			m_NumRenderer.Clear();
			Destroy(m_NumRenderer.gameObject);
			m_NumRenderer = null;
		}
		if(m_TextRenderer != null)
		{
			m_TextRenderer.Clear();
			Destroy(m_TextRenderer.gameObject);
			m_TextRenderer = null;
		}
		
		Object.Destroy(gameObject);
	}
}
