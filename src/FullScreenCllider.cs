/*
 * Sizes the box collider to the screen once, keeping its depth, then removes itself.
 */
using UnityEngine;

public class FullScreenCllider : MonoBehaviour
{
	void LateUpdate()
	{
		BoxCollider cc = collider as BoxCollider;

		Vector3 scaleSize = cc.size;
		scaleSize.x = Screen.width;
		scaleSize.y = Screen.height;
		cc.size = scaleSize;
			Destroy(this);
	}
}
