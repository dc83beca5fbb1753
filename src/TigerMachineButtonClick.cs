/*
 * A doubling check button on the slot machine. A click is forwarded only when the button is not in
 * its checked state. It sends the button's local x position to functionName on eventReceiver, and
 * OnMachineButton uses that x to identify the button. SetEnable switches between the normal and
 * checked sprites.
 */
using UnityEngine;

public class TigerMachineButtonClick : MonoBehaviour
{
	public UISprite normalSprite;

	public UISprite checkSprite;

	public UISprite okSprite;

	public BoultAnimation SpriteAnimation;
	
	public GameObject eventReceiver;

	public string functionName = "OnMachineButton";

	void OnClick()
	{
		// An active checkSprite marks the disabled state, so clicks are dropped then.
		if (!checkSprite.gameObject.active && eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
			eventReceiver.SendMessage(functionName, transform.localPosition.x, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// 设置组件状态
	/// </summary>
	/// <param name='state'>
	/// true静止状态 false滚动状态
	/// </param>
	public void SetEnable(bool state)
	{
		// Both sprites are hidden before one is shown, so exactly one is active afterwards.
		normalSprite.gameObject.SetActiveRecursively(false);
		checkSprite.gameObject.SetActiveRecursively(false);
		if (!state) {
			checkSprite.gameObject.SetActiveRecursively(true);
		} else {
			normalSprite.gameObject.SetActiveRecursively(true);
		}
	}
}
