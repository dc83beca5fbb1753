/*
 * Instantiates the image message box prefab under a given parent and sets its depth. It then fills
 * in the callback target, the message text and the title and content sprites on the box's
 * UIImageMessageBox component.
 */
using UnityEngine;

public class ImageMessageBox
{
	public static readonly int DefaultMessageBoxUIDepth = -10;
	
	public void Show(string message, string spriteTitleName, string spriteContentName, GameObject parentGO, GameObject cbgo)
	{
		GameObject goPrefab = (GameObject)Resources.Load( "Prefab/UI/ImageMessageBox",typeof(GameObject));	//加载预设Prefab
		GameObject messageBoxGO = NGUITools.AddChild(parentGO,goPrefab);
		
		Vector3 pos = messageBoxGO.transform.localPosition;
		// Only z changes, so x and y keep the prefab's local position relative to the parent.
		pos.z = DefaultMessageBoxUIDepth;
		messageBoxGO.transform.localPosition = pos;
		UIImageMessageBox messageBoxUI = messageBoxGO.GetComponent<UIImageMessageBox>();
		
		messageBoxUI.CallbackGO = cbgo;	
		messageBoxUI.Message = message;
        messageBoxUI.SpriteTitle.spriteName = spriteTitleName;
		// Each sprite is resized to its new sprite's native pixel size after the name change.
		messageBoxUI.SpriteTitle.MakePixelPerfect();
        messageBoxUI.SpriteContent.spriteName = spriteContentName;
        messageBoxUI.SpriteContent.MakePixelPerfect();
	}

}
