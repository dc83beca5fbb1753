using UnityEngine;

/// <summary>
/// The shop tooltip; when made it registers with the shop page under it (ShopPageUI.tips), which
/// removes it on a touch outside m_Background.
/// </summary>
public class ShopItemToolTips : MonoBehaviour
{
	public UISprite m_Background;

	void Start()
	{
		Transform t = transform.parent;
		while (t != null)
		{
			ShopPageUI page = t.GetComponent<ShopPageUI>();
			if (page != null)
			{
				page.tips = this;
				break;
			}
			t = t.parent;
		}
	}
}
