/*
 * Marker component for a slot's lock sprite; its Start and Update do nothing.
 */
using UnityEngine;

public class AngelBlessLockSprite : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
