/*
 * Component whose Start, Update, OnClick and OnPress handlers are all empty.
 */
using UnityEngine;

public class AngelItem : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
	}

	private void OnPress()
	{
	}
}
