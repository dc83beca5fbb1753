/*
 * Shows a VIP level as one or two digit sprites. SetVipLevel picks the sprite names from the
 * digits and moves the units sprite so it sits after the tens sprite.
 */
using System;
using UnityEngine;

public class PlayerVip : MonoBehaviour
{
	public UISprite m_vip1 = null;
	public UISprite m_vip2 = null;
	private int level = 0;

	void OnEnable()
	{
		// Hides the tens sprite when the stored level has a single digit.
		if(level <10 && m_vip1 != null)
		{
			m_vip1.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SetVipLevel( int lv)
	{
		if(m_vip1 == null || m_vip2 == null)
		{
			return;
		}
		level = lv;
		// The tens sprite is hidden first. For a level of 0 or below, the units sprite keeps
		// whatever it showed before.
		m_vip1.enabled = false;
		if(level >0)
		{
			Vector3 vpos = m_vip2.gameObject.transform.localPosition;
			
			// For level 23, the tens sprite shows vipnb_2 and the units sprite shows vipnb_3 at x
			// 45. For level 7, only vipnb_7 shows, at x 30.
			if(level > 9)
			{
				m_vip1.enabled = true;
				m_vip1.spriteName = String.Format("vipnb_{0:d}",level/10);
				m_vip1.MakePixelPerfect();
				m_vip2.spriteName = String.Format("vipnb_{0:d}",level%10);
				m_vip2.MakePixelPerfect();
				vpos.x = 45.0f;
				
				m_vip2.gameObject.transform.localPosition = vpos;
			}
			else
			{
				m_vip2.spriteName = String.Format("vipnb_{0:d}",level);
				m_vip2.MakePixelPerfect();
				vpos.x = 30.0f;
				m_vip2.transform.localPosition = vpos;
			}
		}
	}
}
