using UnityEngine;

/// <summary>
/// 滚动按钮点击事件
/// </summary>
public class TigerStartBtnController : MonoBehaviour
{
	public UISprite NormalSprite;
	
	public UISprite CheckSprite;
	
	public GameObject Target;
	
	public BoultAnimation SpriteAnimation;
	
	public UIImageButton VipBtn;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	void OnClick()
	{
		Target.SendMessage("OnBeginAndBuyTimes", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 设置组件状态
	/// </summary>
	/// <param name='state'>
	/// true静止状态 false滚动状态
	/// </param>
	public void SetEnable(bool state)
	{
		NormalSprite.gameObject.SetActiveRecursively(false);
		CheckSprite.gameObject.SetActiveRecursively(false);
		if (!state) {
			CheckSprite.gameObject.SetActiveRecursively(true);
		} else {
			NormalSprite.gameObject.SetActiveRecursively(true);
		}
		// The VIP batch button follows the start button, so a batch cannot begin during a manual
		// spin.
		VipBtn.enable = state;
	}
	
	/// <summary>
	/// 是否开始组件状态为空闲是(拉杆机没有播放动画组件)
	/// </summary>
	public bool IsStartState()
	{
		// Reports whether the normal sprite is active, which is true after SetEnable(true).
		return NormalSprite.gameObject.active;
	}
}
