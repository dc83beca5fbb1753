using UnityEngine;

/// <summary>
/// The picture that follows the pointer while a god power is dragged in the bless panel: Active
/// shows it, SetAnim gives it the dragged item's animation, UnActive hides it.
/// </summary>
public class UICursor : MonoBehaviour
{
    public UISpriteAnimation_Ex m_Anim;

    static UICursor mInstance;

    void Awake()
    {
        mInstance = this;
        if (m_Anim == null)
        {
            m_Anim = GetComponentInChildren<UISpriteAnimation_Ex>();
        }
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void Update()
    {
        Camera cam = UICamera.mainCamera;
        if (cam != null)
        {
            Vector3 pos = cam.ScreenToWorldPoint(new Vector3(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y, 0f));
            pos.z = transform.position.z;
            transform.position = pos;
        }
    }

    public static void Active()
    {
        if (mInstance != null)
        {
            mInstance.gameObject.SetActiveRecursively(true);
        }
    }

    public static void UnActive()
    {
        if (mInstance != null)
        {
            mInstance.gameObject.SetActiveRecursively(false);
        }
    }

    public static void SetAnim(string animPre, int colorSeq, int speed)
    {
        if (mInstance != null && mInstance.m_Anim != null)
        {
            mInstance.m_Anim.SetAnim(animPre, colorSeq, speed);
        }
    }
}
