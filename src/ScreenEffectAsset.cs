/*
 * Data for a screen overlay: alpha curve, fill color and optional texture.
 */
using UnityEngine;

public class ScreenEffectAsset : ScriptableObject
{
	public AnimationCurve m_Curve  ;
	public Color m_Color = Color.white;
	public Texture m_Texture = null;
}
