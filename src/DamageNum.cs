/*
 * Holds one damage number's object, renderer and elapsed time.
 */
using UnityEngine;

public class DamageNum 
{
	public GameObject obj;
	public EasyMotion2D.BitmapFontTextRenderer renderer;
	public float fCurrentTime;	
}
