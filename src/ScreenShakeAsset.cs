/*
 * Shake settings: direction type, curve over time and amplitude scale.
 */
using UnityEngine;

public class ScreenShakeAsset : ScriptableObject 
{
	public enum ShakeType
	{
		E_ST_RL,  //左右抖动
		E_ST_UD,  //上下抖动
		E_ST_FN   //纵深
	}
	public ShakeType m_ShakeType;
	public AnimationCurve m_Curve  ;
	public float m_fScale = 1;
}
