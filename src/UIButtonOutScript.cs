/*
 * Shows the sprite object while pressed and hides it otherwise; it starts hidden on enable.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Out")]
public class UIButtonOutScript : MonoBehaviour 
{
	public GameObject sprite;
	void OnEnable()
	{
		OnPress(false);
	}

	void OnPress (bool pressed)
	{
		if(sprite.active!=pressed)
			sprite.SetActiveRecursively(pressed);
	}
	
}
