/*
 * Plays a hit-text sprite at a given point as a small state machine run by Update. PlayEffect
 * attaches the sprite chosen by type, then resets scale, alpha and state. State 1 grows the scale
 * by 0.2 each frame up to m_BigScal. State 2 holds for KeepShowTime seconds. Any later state hides
 * the object through Visible, which also clears Working and so stops Update.
 */
using UnityEngine;
using System.Collections;

public class AttackEffect : MonoBehaviour 
{
	public EasyMotion2D.Sprite SBaoji;
	public EasyMotion2D.Sprite SGeDang;
	public EasyMotion2D.Sprite SPojia;
	public EasyMotion2D.Sprite SShanBi;
	public long DisplayTime=700;
	public float KeepShowTime = 0.7f;
	
	/// <summary>
	/// Indexed by the type argument of PlayEffect. Awake fills slots 1 to 3.
	/// </summary>
	private EasyMotion2D.Sprite[] mEffectSprite = new EasyMotion2D.Sprite[4];
	private int m_iWobbleMaxCount = 1;
	private int m_iWobbleCount = 0;
	private EasyMotion2D.SpriteRenderer m_sRender;
	private int m_iStates = 1; 
	private bool m_bWorking = false;	
	private float m_BigScal = 1.8f;
	private float mWaitime=0;

	/// <summary>
	/// Setting this also sets m_bWorking, so hiding an effect stops its state machine.
	/// </summary>
	public bool Visible
	{
		set
		{
		    m_sRender.visible = value;
		    gameObject.SetActiveRecursively(value);
			m_bWorking = value;
		}
		get
		{
			return gameObject.active;
		}
	}
	
	public bool Working
	{
		get
		{
			return m_bWorking;
		}
	}
	
	void Awake () 
	{
		m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
		mEffectSprite[1] = SShanBi;
		mEffectSprite[2] = SBaoji;
		mEffectSprite[3] = SPojia;
	}
	
	void Update () 
	{
		if(Working)
		{
			switch(m_iStates)
			{
			// Growth is per frame, not per second. From 0.2 it passes 1.8 after about 8 to 9
			// frames, then clamps and moves on to the hold state.
			case 1:
				m_sRender.scaleFactor += 0.2f;
   		     	if(m_sRender.scaleFactor > m_BigScal)
      		  	{
					m_sRender.scaleFactor = m_BigScal;
					m_iStates = 2;
				}
				break;
			case 2:
				mWaitime += Time.deltaTime;
				if(mWaitime > KeepShowTime)
				{
					mWaitime = 0;
					m_iStates = 3;
				}
				break;
			// Reached with state 3 or higher, once the hold ends.
			default:
				Visible = false;
				break;
				
			}
		}
	}
	
	IEnumerator WobbleSmallEffect() 
	{
		// With the default DisplayTime of 700, this waits 0.07 s.
		yield return new WaitForSeconds(DisplayTime / 10000.0f);
		m_sRender.scaleFactor = m_BigScal+0.01f;
	}
	
	IEnumerator WobbleWaitEffect() 
	{
		yield return new WaitForSeconds(DisplayTime / 8000.0f);
	}
	
	IEnumerator WobbleBigEffect() 
	{
		this.m_sRender.scaleFactor = m_BigScal;
		yield return new WaitForSeconds(DisplayTime / 10000.0f);
		m_iWobbleCount++;
		if(m_iWobbleCount >= m_iWobbleMaxCount)
		{
			m_iStates = 3;
		}
	}
	
	/// <summary>
	/// Waits one frame, then shrinks scale and alpha by 0.4 each, both floored at 0. The state
	/// becomes 4 only when alpha has dropped below 0.
	/// </summary>
	IEnumerator ClearEffect() 
	{
		yield return 1;
		m_sRender.scaleFactor -= 0.4f;
		if(m_sRender.scaleFactor < 0)
		{
			m_sRender.scaleFactor = 0;
		}
		Color color = m_sRender.color;
		color.a -= 0.4f;
		if(color.a < 0)
		{
			color.a = 0;
			m_iStates = 4;
		}
		m_sRender.color = color;
	}
	
	IEnumerator ChangeBigEffect() 
	{
		yield return 1;
		m_sRender.scaleFactor += 0.2f;
		if(m_sRender.scaleFactor > m_BigScal)
		{
			m_sRender.scaleFactor = m_BigScal;
			m_iStates = 2;
		}
	}
	
	/// <summary>
	/// Position is set in world x/y and z is kept. Clear removes the previous sprite before the new
	/// one is attached, so only one sprite shows.
	/// </summary>
	public void PlayEffect(float x , float y , int type)
	{
		Vector3 pos = transform.position;
		pos.x = x;
		pos.y = y;
		transform.position  = pos;
        Visible = true;
		m_sRender.scaleFactor = 0.2f;
		Color color = m_sRender.color;
		color.a = (float)1;
		m_sRender.color = color;
		m_iStates = 1;
			
		m_sRender.Clear ();
		m_sRender.AttachSprite (mEffectSprite[type]);
	}
	
}
