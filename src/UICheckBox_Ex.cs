using UnityEngine;

/// <summary>
/// 修改UICheckBox使其不包含底总图
/// 增加一个底框显示，用来显示disable状态
/// 增加一个IsEnable
/// 用于显示一个激活不激活的状态
/// A simple toggle that works by activating/deactivating a sibling sprite.
/// </summary>
public class UICheckBox_Ex : MonoBehaviour
{
    /// <summary>
    /// Current instance that sent the event.
    /// </summary>

    static public UICheckBox_Ex current;

    public UISprite normalSprite;
    public UISprite checkSprite;

    //如果不像显示效果，则需要初始化的时候赋值这个属性
    public UISprite disableSprite;

    /// <summary>
    /// Object that will receive OnActivate calls.
    /// </summary>

    public GameObject eventReceiver;

    /// <summary>
    /// Function that will be called on the event receiver.
    /// </summary>

    public string functionName = "OnActivate";

    /// <summary>
    /// Whether the checkbox has been checked.
    /// </summary>

    bool mChecked = false;

    //是否可以点击
    public bool mIsEnable = true;
    /// <summary>
    /// Returns the checked state.
    /// </summary>

    public bool isChecked { get { return mChecked; } set { Set(value); } }

    /// <summary>
    /// A click while disabled flips nothing, because Set ignores changes when mIsEnable is false.
    /// </summary>
    private void OnClick() { isChecked = !isChecked; }

    void Start() { Set(mChecked); }

    /// <summary>
    /// Disabling shows the disable sprite only when one is assigned; without it, the current
    /// visuals stay.
    /// </summary>
    public void SetEnable(bool bEnable)
    {
        mIsEnable = bEnable;
        if (!bEnable)
        {
            if (disableSprite != null)
            {
                disableSprite.gameObject.SetActiveRecursively(true);
                if (normalSprite != null)
                    normalSprite.gameObject.SetActiveRecursively(false);

                if (checkSprite != null)
                    checkSprite.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            if (disableSprite != null)
            {
                disableSprite.gameObject.SetActiveRecursively(false);                
            }
            if (normalSprite != null)
                normalSprite.gameObject.SetActiveRecursively(!mChecked);

            // Enabling shows the normal or the check sprite according to the current state.
            if (checkSprite != null)
                checkSprite.gameObject.SetActiveRecursively(mChecked);
        }

    }

    /// <summary>
    /// Set the checkbox state, optionally notifying the listeners.
    /// </summary>

    public void Set(bool state)
    {
        // While disabled, the state and the listeners are left untouched.
        if (mIsEnable)
        {
            mChecked = state;            

            // normalSprite and checkSprite must be assigned, because Set dereferences them without
            // checks.
            normalSprite.gameObject.SetActiveRecursively(false);
            checkSprite.gameObject.SetActiveRecursively(false);

            if (mChecked)
            {
                checkSprite.gameObject.SetActiveRecursively(true);
            }
            else
            {
                normalSprite.gameObject.SetActiveRecursively(true);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                // current lets the receiver find which checkbox sent the message while SendMessage
                // runs.
                current = this;       
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
