/*
 * Destroys its own GameObject as soon as this component is disabled.
 */
using UnityEngine;

public class DestroyGameObjectForDisable : MonoBehaviour {

	void OnDisable()
	{
		Destroy(gameObject);	
	}
}
