// Stand-in for NGUI's UISprite and UISlicedSprite: widgets that show one named sprite of an atlas (they keep the name; nothing renders).
using UnityEngine;

public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName = "";
	Texture2D mBlank;
	protected Rect mOuterUV = new Rect(0f, 0f, 1f, 1f);

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; mChanged = true; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			string v = value ?? "";
			if (mSpriteName != v) { mSpriteName = v; mChanged = true; }
		}
	}

	/// <summary>The sprite's rectangle in the atlas texture, in 0..1 texture coordinates.</summary>
	public Rect outerUV { get { return mOuterUV; } }

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : base.material; }
		set { base.material = value; }
	}

	public override Texture mainTexture
	{
		get
		{
			Material mat = material;
			Texture tex = mat != null ? mat.mainTexture : mTex;
			if (tex != null) return tex;
			// The atlas art is not here: a blank texture stands in for it.
			if (mBlank == null) mBlank = new Texture2D(1, 1);
			return mBlank;
		}
		set { base.mainTexture = value; }
	}
}

public class UISlicedSprite : UISprite
{
}
