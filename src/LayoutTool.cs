/*
 * Turns pixel offsets, anchored to screen edges by combinable flags, into normalised screen
 * fractions. It also draws textures through immediate-mode GUI or GL quads. Sizes and offsets are
 * multiplied by CameraSetting.m_UIScale, except in GetPosition. One vertical flag and one
 * horizontal flag together choose which edges the offsets are measured from.
 */
using UnityEngine;
[System.FlagsAttribute]
public enum LayoutType
{
	Layout_none 	=0x00000000,
    Layout_top 		=0x00000001,
	Layout_left 	=0x00000002,
	Layout_right	=0x00000004,
	Layout_bottom	=0x00000008,
	Layout_bottom_left = Layout_bottom | Layout_left,
	Layout_bottom_right = Layout_bottom | Layout_right,
};

public class LayoutTool {
	
	private static Vector2 GetPosition(LayoutType type,int x, int y)
	{
		// Raw offsets are used with no UI scale. Left and top divide directly, while right and
		// bottom measure from the far edge: with right and x 100 on a 1000-pixel-wide screen, x
		// becomes 0.9.
		Vector2 pos = new Vector2(x,y);
		if((type & LayoutType.Layout_top) != 0)
		{
			pos.y = pos.y / Screen.height;
		}
		if((type & LayoutType.Layout_left) != 0)
		{
			pos.x = pos.x / Screen.width;
		}
		if((type & LayoutType.Layout_right) != 0)
		{
			pos.x = (Screen.width - pos.x) / Screen.width;
		}
		if((type & LayoutType.Layout_bottom) != 0)
		{
			pos.y = (Screen.height - pos.y) / Screen.height;
		}
		
		return pos;
	}
	public static Vector2 GetPositionf(LayoutType type,int x, int y,int w,int h)
	{
		Vector2 pos = Vector2.zero;
		float _x = x * CameraSetting.m_UIScale;
		float _y = y * CameraSetting.m_UIScale;
		float _w = w * CameraSetting.m_UIScale;
		float _h = h * CameraSetting.m_UIScale;
		// No flags means the screen centre.
		if((int)type == 0) {
			pos.x = 0.5f;
			pos.y = 0.5f;
			return pos;
		}
		// The result is the widget's centre, with y counted from the bottom. With top-left, x 10,
		// y 20, w 100, h 40, scale 1 and a 1000x500 screen: x = (10+50)/1000 = 0.06 and y =
		// (500-20-20)/500 = 0.92.
		if((type & LayoutType.Layout_top) != 0)
		{
			pos.y = Screen.height - _y - _h/2f;
			pos.y = pos.y / Screen.height;
		}
		if((type & LayoutType.Layout_left) != 0)
		{
			pos.x = _x + _w/2f;
			pos.x = pos.x / Screen.width;
		}
		if((type & LayoutType.Layout_right) != 0)
		{
			pos.x = Screen.width - _x - _w /2f;
			pos.x = pos.x / Screen.width;
		}
		if((type & LayoutType.Layout_bottom) != 0)
		{
			pos.y = _y + _h/2f;
			pos.y = pos.y / Screen.height;
		}
		
		return pos;
	}
	
	public static void DrawTexture(float x, float y, Texture texture)
	{
		float width= texture.width * CameraSetting.m_UIScale;
		float height = texture.height * CameraSetting.m_UIScale;
		
		// The rectangle is centred on (x, y) rather than starting there.
		GUI.DrawTexture(new Rect(x - width/2f,y - height/2f,width,height), texture);
	}
	
	/// <summary>
	/// 使用Material来AlphaBlend贴图。不能用GUI.DrawTexture才有的拉伸方式。
	/// 使用的时候首先定义Material mat；初始化写 mat = new Material(Shader.Find("Alpha/quad_cullOff_blend"));
	/// GUI.DrawTexture在OnGUI中调用，这里的Material最好在OnPostRender中调用，保证不被其他绘制覆盖。
	/// </summary>
	public static void DrawMaterialTexture(Material m,float x, float y, float w, float h,float a)
	{	
		// Each value is a half-extent expressed as a screen fraction: w / Screen.width / 2. The
		// quad's corners are x and y plus or minus these values, so x and y are treated as screen
		// fractions as well.
		float width= w * CameraSetting.m_UIScale / Screen.width/2f;
		float height = h * CameraSetting.m_UIScale / Screen.height / 2f;
		float orx = x - width;
		float ory = y - height;
		float desx = x + width;
		float desy = y + height;
		
		// The alpha argument is written to the material's _CullOff property before the pass is
		// set, so it applies to this quad.
		m.SetFloat("_CullOff",a);
		m.SetPass(0);

		GL.Begin(GL.QUADS);
		
		GL.TexCoord2(0,0); GL.Vertex3(orx,ory, 0);
		GL.TexCoord2(0,1); GL.Vertex3(orx,desy, 0);
		GL.TexCoord2(1,1); GL.Vertex3(desx,desy, 0);
		GL.TexCoord2(1,0); GL.Vertex3(desx,ory, 0);
		
		GL.End();
	}
	
	public static void DrawScaleTexture(Texture t, float x, float y,float offx,float offy,float r)
	{
		// GUI.matrix is saved and then restored, so the pivot scale affects only this one draw.
		Matrix4x4 oldmatrix = GUI.matrix;
		// The texture is scaled by r around (x, y); offx and offy place the image relative to that
		// pivot.
		GUIUtility.ScaleAroundPivot(new Vector2(r,r),new Vector2(x,y));
		GUI.DrawTexture(new Rect(x - offx * CameraSetting.m_UIScale,y - offy * CameraSetting.m_UIScale,
			                     t.width * CameraSetting.m_UIScale,t.height * CameraSetting.m_UIScale),t);
		GUI.matrix = oldmatrix;
	}
	
	public static void DrawRotateTexture(Texture t, int x, int y,int offx,int offy,float angle)
	{
		Matrix4x4 oldmatrix = GUI.matrix;
		// The texture is rotated by angle degrees around (x, y); the matrix is restored
		// afterwards, as in DrawScaleTexture.
		GUIUtility.RotateAroundPivot(angle, new Vector2(x,y));
		GUI.DrawTexture(new Rect(x - offx * CameraSetting.m_UIScale,y - offy * CameraSetting.m_UIScale,t.width * CameraSetting.m_UIScale,t.height * CameraSetting.m_UIScale),t);
		GUI.matrix = oldmatrix;
	}
	
}
