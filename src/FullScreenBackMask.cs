/*
 * On the first LateUpdate, sizes the collider, if there is one, and the scale to the screen in
 * pixels, then removes itself so this happens once.
 */
using UnityEngine;

public class FullScreenBackMask : MonoBehaviour {
	void LateUpdate()
	{
		Vector3 temp = new Vector3();
        temp.x = Screen.width;
        temp.y = Screen.height;
		if (collider != null)
		{
		    BoxCollider cc = collider as BoxCollider;
		    cc.size = new Vector3(temp.x, temp.y, 1);
		}
		
		gameObject.transform.localScale = new Vector3(Screen.width,Screen.height,1);
		Destroy(this);
	}
}
