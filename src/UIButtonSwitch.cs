/*
 * Shows the pressed widget while the control is held and the normal one otherwise. OnEnable hides
 * the pressed widget.
 */
using UnityEngine;
public class UIButtonSwitch : MonoBehaviour
{
	public UIWidget normal;
	public UIWidget down;
	
	void OnEnable()
	{
		down.gameObject.SetActiveRecursively(false);
	}
	
	void OnPress(bool isPressd)
	{
		normal.gameObject.SetActiveRecursively(!isPressd);
		down.gameObject.SetActiveRecursively(isPressd);
	}
}
