/*
 * Ties the character's equipment bag to a GemPartEquipControl created in Awake, and turns its
 * event handling on and off with the page's enable state.
 */
using UnityEngine;

public class GemRolePageControl : MonoBehaviour
{
    GemPartEquipControl mPartEquipControl;

    void Awake()
    {
        mPartEquipControl = new GemPartEquipControl( gameObject, (int)EnumBagType.BAG_HUMAN_EQUIP );
    }

    void OnEnable()
    {
        if (null != mPartEquipControl)
        {
            mPartEquipControl.Enable();
        }
    }

    void OnDisable()
    {
        if (null != mPartEquipControl)
        {
            mPartEquipControl.Disable();
        }
    }
}
