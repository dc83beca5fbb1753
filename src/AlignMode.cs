using UnityEngine;

public class AlignMode : MonoBehaviour {

	//OpenGL世界坐标系的坐标
    /// <summary> 布局方式 </summary>
    public LayoutType m_Type;
    /// <summary> X偏移 </summary>
    public int LayoutOffsetX;
    /// <summary> Y偏移 </summary>
    public int LayoutOffsetY;
    /// <summary> 宽度[默认为0(表示使用inspector上的宽度)] </summary>
    public int CustomWidth;
    /// <summary> 高度[默认为0(表示使用inspector上的高度)] </summary>
    public int CustomHeight;

	// Use this for initialization
	void Start ()
	{
		GUITexture texture = this.GetComponent<GUITexture>();
		if(texture != null)
		{
			// A GUITexture overrides any custom size with its texture size.
			CustomWidth = texture.texture.width;
			CustomHeight = texture.texture.height;
		}
		
		// Only x and y are replaced, so z keeps its depth.
		Vector2 mPositionf = LayoutTool.GetPositionf(m_Type, LayoutOffsetX, LayoutOffsetY, CustomWidth, CustomHeight);
		Vector3 pos = this.transform.position;
		pos.x = mPositionf.x;
		pos.y = mPositionf.y;
		this.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
