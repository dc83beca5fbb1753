/*
 * Asks the page controller to turn to the page before the current one; no error if nothing
 * receives the message.
 */
using UnityEngine;

public class PriorPage : MonoBehaviour {

	public UIPageController PageController;

	void OnClick ()
    {
		PageController.SendMessage("OnTurnToPage", PageController.GetLastPage() - 1, SendMessageOptions.DontRequireReceiver);		
	}
}
