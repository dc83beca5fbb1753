/*
 * Mirrors this component's enable state onto mGameObject's whole hierarchy; an unassigned target
 * is ignored.
 */
using UnityEngine;

public class UIEnable : MonoBehaviour
{
    public GameObject mGameObject;
    void OnEnable()
    {
        if (mGameObject != null)
        {
            mGameObject.SetActiveRecursively(true);
        }
    }

    void OnDisable()
    {
        if (mGameObject != null)
        {
            mGameObject.SetActiveRecursively(false);
        }
    }
}
