/*
 * Drives the client's per-frame logic by calling Client.Instance.Update from this component's
 * Update.
 */
using UnityEngine;

public class StarControl : MonoBehaviour {
	void Update() {
        Client.Instance.Update();
	}
}
