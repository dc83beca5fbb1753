// Stand-in for NGUI's UITexture: a widget that shows the main texture of its material (kept, not rendered).
using UnityEngine;

public class UITexture : UIWidget
{
	/// <summary>A texture widget always has a material of its own; a blank one until it is given one.</summary>
	public override Material material
	{
		get
		{
			if (mMat == null) mMat = new Material();
			return mMat;
		}
		set { base.material = value; }
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null)
		{
			Vector3 scale = transform.localScale;
			scale.x = tex.width;
			scale.y = tex.height;
			transform.localScale = scale;
		}
	}
}
