// Stand-in for NGUI's UITexture: a widget that shows the main texture of its material (kept, not rendered).
using UnityEngine;

public class UITexture : UIWidget
{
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
