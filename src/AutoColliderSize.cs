/*
 * Rescales the box collider once, on the first LateUpdate. The box size, scaled by root, is
 * projected through cam and measured against a 960 by 640 reference screen, and then this
 * component destroys itself.
 */
using UnityEngine;


/// <summary>
/// Collider会随camera影响而控制大小。
/// </summary>
public class AutoColliderSize : MonoBehaviour
{
    public Camera cam;
    public Transform root;

    BoxCollider m_Box;

    void LateUpdate()
    {
        m_Box = collider as BoxCollider;

        Vector3 sz = m_Box.size;
        Vector3 sz2 = sz;
        sz.x *= root.localScale.x;
        sz.y *= root.localScale.y;

        sz = cam.WorldToScreenPoint(sz);

        sz.x = (sz2.x * sz2.x) / 960 * Screen.width / (sz.x - Screen.width * 0.5f);
        sz.y = (sz2.y * sz2.y) / 640 * Screen.height / (sz.y - Screen.height * 0.5f);

        m_Box.size = sz;

        Destroy(this);
    }

}
