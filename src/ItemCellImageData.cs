/*
 * Draws a cell's icon as a UITexture whose material TextureMgr supplies by name. SetImage replaces
 * any UISprite on the object with a UITexture child that takes the sprite's depth and scale. Null
 * or empty names and Empty show the clear icon, and Lock shows the frozen icon. Disabling drops
 * the material, but only once a texture has been set.
 */
using UnityEngine;

public class ItemCellImageData : MonoBehaviour
{
	private string mTextureName;

	public static readonly string m_sLocked = "FreezeIcon";
	public static readonly string m_sClear  = "ClearIcon";

	void OnDisable()
	{
		if(mTextureName != null)
		{
			UITexture uiTexture = GetComponentInChildren<UITexture>();
			if(uiTexture != null)
			{
				uiTexture.material = null;
			}
			mTextureName = null;
		}
	}

	void SetImage(string dataName)
	{
		if(mTextureName != null)
		{
			mTextureName = null;
		}
		UISprite sprite = GetComponent<UISprite>();
		int depth = 0;
		Vector2 scale = Vector2.zero;
		if(sprite != null)
		{
			scale = sprite.transform.localScale;
			depth = sprite.depth;
			Destroy(sprite);
		}

		Vector3 v = this.transform.localScale;
		// Resets this object's x and y scale to 1, because the old sprite scale now lives on the
		// texture.
		v.x = v.y = 1.0f;
		this.transform.localScale = v;
		UITexture uiTexture = (UITexture)GetComponentInChildren<UITexture>();
		if(uiTexture == null)
		{
			uiTexture = NGUITools.AddWidget<UITexture>(this.gameObject);
			uiTexture.depth = depth;
			uiTexture.transform.localScale = scale;
		}
		uiTexture.material = Singleton<TextureMgr>.Instance.GetMaterial(dataName, uiTexture);
		mTextureName = dataName;
	}

	public void SetImageData(string dataName)
	{
		if(string.IsNullOrEmpty(dataName))
		{
			SetImage(m_sClear);
		}
		else
		{
			SetImage(dataName);
		}
	}

	public void Empty()
	{
		SetImage(m_sClear);
	}

	public void Lock()
	{
		SetImage(m_sLocked);
	}
}
