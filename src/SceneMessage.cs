/*
 * Shows a text message: Init copies another transform's local rotation, scale and position and
 * hides the object, and Display sets the label text and reveals it, doing nothing without a label.
 */
using UnityEngine;

public class SceneMessage : MonoBehaviour {
	public UILabel UIMessage;

	public void Init(Transform initTrans) {
		gameObject.transform.localRotation = initTrans.localRotation;
		gameObject.transform.localScale = initTrans.localScale;
		gameObject.transform.localPosition = initTrans.localPosition;
		Visible = false;
	}

	public void Display(string message) {
		if (UIMessage != null) {
			UIMessage.text = message;
            Visible = true;
		}
	}

	public bool Visible {
		get { return gameObject.active; }
		set {
			// The recursive toggle runs only when the requested state differs from the current
			// one.
			if (value != gameObject.active)
			{
				gameObject.SetActiveRecursively(value);
			}
		}
	}
}
