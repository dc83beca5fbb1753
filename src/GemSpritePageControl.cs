/*
 * Ties a fairy's bag to a GemPartEquipControl. The controller exists only after Fairy is set, so
 * enabling the page before that does nothing.
 */
using UnityEngine;

public class GemSpritePageControl : MonoBehaviour
{
    CFairy mfiary;
    GemPartEquipControl mPartEquipControl;

    public CFairy Fairy
    {
        get
        {
            return mfiary;
        }
        set
        {
            mfiary = value;
            // Each assignment builds a new controller for the fairy's BagID. It is enabled only at
            // the next OnEnable.
            mPartEquipControl = new GemPartEquipControl(gameObject, mfiary.BagID);
        }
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
