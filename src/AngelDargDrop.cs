/*
 * Drop target outside the slots that cancels any drag in the blessing panel.
 */
using UnityEngine;

public class AngelDargDrop : MonoBehaviour
{
	public AngelBlessUI BlessUI;

	private void OnDrop()
	{
		this.BlessUI.ResetMouse();
	}
}
