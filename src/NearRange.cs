/*
 * Maps a y position to a draw depth for the near and middle layers, and can draw the near band as
 * an editor gizmo.
 */
using UnityEngine;

public class NearRange : MonoBehaviour
{	
	public int range = 700;
	public	bool draw = false;
	
	private Texture2D m_Tex = null;
		
	
	/// <summary>
	/// Maps y over 0 to range into depth 0 to 500, clamped. With posy 350 and range 700 the depth
	/// is 250.
	/// </summary>
	public int CalNearDepth(float posy)
	{		
		return Mathf.Clamp((int)(500 * posy /range ) , 0,500);		
	}
	
	/// <summary>
	/// Uses a fixed 300-unit band starting at y=400 and maps it into depth 510 down to 501,
	/// clamped. y=400 gives 510, y=550 gives 505 and y=700 gives 501.
	/// </summary>
	public int CalMiddleDepth(float posy)
	{
		float range = 300f;
		float posOffset = posy - 400;
		return Mathf.Clamp((int)(9*(1 - posOffset/range) +501),501,510);		
	}
	
	void OnDrawGizmos () 
	{
		if(m_Tex == null)
		{
			m_Tex = new Texture2D(1,1);			
			Color col = new Color(1,1,1,0.3f);
			m_Tex.SetPixel(0,0,col);
			m_Tex.Apply();	
		}
		if(draw)
			Gizmos.DrawGUITexture(new Rect(0,0,3600,range) , m_Tex);
	}
}
