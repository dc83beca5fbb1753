using UnityEngine;

/// <summary>
/// Parallax speeds of a background layer, relative to the camera.
/// </summary>
public class Scroll : MonoBehaviour
{
	public float m_ScrollSpeedX = 1.0f;
	public float m_ScrollSpeedY = 1.0f;
}
