/*
 * Shows an image overlay that runs a callback when clicked and then destroys itself; without a
 * texture or widget, Display runs the callback at once.
 */
using UnityEngine;

public class UIOperate : MonoBehaviour {
	public Texture Img;
	public UITexture UIImg;
	private DHandler m_Hander;
	
	void Awake() {
		// Starts hidden until Display assigns the texture.
		Visible = false;
	}
	
	void OnClick() {
		Visible = false;
		if(m_Hander != null)
		{
			m_Hander();
		}
		DestroyAll();
	}

	public delegate void DHandler();
	
	public void Display(DHandler handler) {
		if (UIImg != null && Img != null) {
			UIImg.material.mainTexture = Img;
			Visible = true;
			m_Hander = handler;
		} else {
			handler();
		}
	}

	public bool Visible {
		get { return gameObject.active; }
		set {
			if (value != gameObject.active)
			{
				gameObject.SetActiveRecursively(value);
			}
		}
	}
	
	public void DestroyAll() {
		if (UIImg != null) {
			Destroy(UIImg.gameObject);
			UIImg = null;
		}
		Destroy(gameObject);
	}
}
