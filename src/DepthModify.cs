/*
 * At start, including in edit mode, finds an object named "Near" and caches its NearRange;
 * m_NearRange stays null if there is no such object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DepthModify : MonoBehaviour
{
    private NearRange m_NearRange;

    // Use this for initialization
    void Start()
    {
        GameObject objNear = GameObject.Find("Near");
        if (objNear != null)
            m_NearRange = objNear.GetComponent<NearRange>();
    }
}
