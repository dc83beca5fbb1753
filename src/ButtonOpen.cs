/*
 * Hides this object and its children on enable until the guide opens the button named after it.
 */
using UnityEngine;

public class ButtonOpen : MonoBehaviour 
{
	
	// Use this for initialization
	void OnEnable ()
    {
        if (!Client.GuideMgr.ButtonOpened(this.name))
        {
            gameObject.SetActiveRecursively(false);
        }
	}
	
	void OnDisable ()
    {
	}
}
