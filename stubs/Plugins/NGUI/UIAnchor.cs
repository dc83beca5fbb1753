// Stand-in for NGUI's UIAnchor: keeps the UI camera that it anchors its object against.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
