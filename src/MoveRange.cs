/*
 * Holds the walkable bounds of a level, read by LevelMgr. In the editor it draws them as a
 * translucent gizmo when draw is set.
 */
using UnityEngine;

public class MoveRange : MonoBehaviour
{
	public int left = 0;
	public int right = 1000;
	
	public int top = 400;
	public int bottom = 0;
	
	public	bool draw = false;
	private Texture2D m_Range = null;
	
	void OnDrawGizmos () 
	{
		if(m_Range == null)
		{
			// The 1x1 translucent white texture is built once, on first draw.
			m_Range = new Texture2D(1,1);			
			Color col = new Color(1,1,1,0.3f);
			m_Range.SetPixel(0,0,col);
			m_Range.Apply();	
		}
		
		if(draw)
			Gizmos.DrawGUITexture(new Rect(left,top,right-left,bottom-top) , m_Range);
	}
}
