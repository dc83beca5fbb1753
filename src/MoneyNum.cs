/*
 * Data component holding a timer value and two bitmap-font renderers, one for a number and one for
 * an image.
 */
using UnityEngine;
using EasyMotion2D;

public class MoneyNum : MonoBehaviour {
  public float fCurrentTime = 0;
  public BitmapFontTextRenderer Num;
  public BitmapFontTextRenderer Img;
}
