/*
 * One speaker box of a dialog, holding a head texture loaded from Resources by name, a name label
 * and a content label; each setter does nothing when its widget is unassigned.
 */
using UnityEngine;

public class UIDialogInfo : MonoBehaviour {
	public UITexture HeadImg;
	public UILabel NameText;
	public UILabel ContentText;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetHeadImg(string name) {
		if (HeadImg != null) {
			// Resources.Load returns null for an unknown path, which leaves the material with no
			// texture.
			HeadImg.material.mainTexture = (Texture)Resources.Load(name);
		}
	}

	public void SetName(string name) {
		if (NameText != null) {
			NameText.text = name;
		}
	}

	public void SetContent(string content) {
		if (ContentText != null) {
			ContentText.text = content;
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
}
