/*
 * A click opens the chip exchange window as a child of AngelUI.
 */
using net_protocol;
using UnityEngine;

public class AngelMainChipCash : MonoBehaviour
{
	public GameObject AngelUI;

	public GameObject AngelChipPrefab;

	private void OnClick()
	{
		GameObject gameObject = NGUITools.AddChild(this.AngelUI, this.AngelChipPrefab);
		// Keeps the prefab's local x and y and sets z to -0.01.
		Vector3 localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -0.01f);
		gameObject.transform.localPosition = localPosition;
	}
}
