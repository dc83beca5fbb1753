/*
 * Drags a target transform along a camera-facing plane while the pointer is held, and on release
 * turns the horizontal flick speed into a page-turn message for the bag controller. OnPress stores
 * the plane, start point, start time and start local x, which OnDrag and the release branch then
 * read.
 */
using UnityEngine;

public class DragRuneItem : MonoBehaviour
{
    public RuneHeriBagController BagController;
    public Transform target;

    Plane mPlane;
    float lastLocalPostionX;
    float pressLastTime;
    Vector3 mLastPos;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mLastPos = UICamera.lastHit.point;
            pressLastTime = Time.timeSinceLevelLoad;
            lastLocalPostionX = target.transform.localPosition.x;

            Transform trans = UICamera.lastCamera.transform;
            // The plane faces the camera and passes through the hit point, so later touch rays can
            // be intersected with it to get world-space drag positions.
            mPlane = new Plane(trans.rotation * Vector3.back, mLastPos);
        }
        else
        {
            float offset = target.transform.localPosition.x- lastLocalPostionX;
            float deltaTime = Time.timeSinceLevelLoad - pressLastTime;
            // Speed is local x units per second, e.g. 40 units in 0.5 s gives 80; anything above
            // 50 either way turns a page, with positive speed sending 0 and negative sending 1.
            float speed = offset / deltaTime;
            if (Mathf.Abs(speed) > 50)
            {
                if (speed>0)
                {
                    BagController.SendMessage("OnTurnPage", 0, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    BagController.SendMessage("OnTurnPage", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.active && target != null)
        {
            Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
            float dist = 0f;
            
            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (offset.x != 0f || offset.y != 0f)
                {
                    offset = target.InverseTransformDirection(offset);

                    offset.Scale(Vector3.one);
                    offset = target.TransformDirection(offset);
                }

                target.position += offset;


            }
        }
    }
}
