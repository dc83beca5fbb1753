/*
 * When this object is disabled, its parent and all of the parent's descendants are deactivated
 * too.
 */
using UnityEngine;

public class UIHideParent : MonoBehaviour {
	void OnDisable(){
		gameObject.transform.parent.gameObject.SetActiveRecursively(false);
	}
}
