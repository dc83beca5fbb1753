/*
 * Holds a label and sprite reference for other code to fill; it has no behaviour of its own.
 */
using UnityEngine;

public class TigerSpriteController : MonoBehaviour
{
	public UILabel spriteLable;
	public UISprite spriteCell;
}
