/*
 * Scales the widget uniformly so its width or height spans the full screen as seen by uiCamera,
 * measured in the parent's local space. It runs once in LateUpdate, including in edit mode, and
 * then removes itself.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class UIUnformScaleForScreen : MonoBehaviour
{
    public enum UnformScaleDirection
    {
        Width,
        Height,
    }

    public UnformScaleDirection scaleDirection = UnformScaleDirection.Width;
    public Camera uiCamera;

    void LateUpdate()
    {
        Vector2 origin = Vector2.zero;
        Vector2 vect = new Vector2(Screen.width, Screen.height);
        // Maps the screen's bottom-left and top-right corners into world space, then into the
        // parent's space when there is a parent.
        Vector3 from = uiCamera.ScreenToWorldPoint(origin);
        Vector3 to = uiCamera.ScreenToWorldPoint(vect);
         Vector3 localfrom = from;
         Vector3 localto = to;
         if(transform.parent != null)
         {
             localfrom = transform.parent.InverseTransformPoint(from);
             localto = transform.parent.InverseTransformPoint(to);
         }
         float widthLen = Mathf.Abs(localto.x - localfrom.x);
         float heightLen = Mathf.Abs(localto.y - localfrom.y);

         Vector3 localScale = transform.localScale;
         if (scaleDirection == UnformScaleDirection.Width)
         {
             // Every axis is multiplied by the same ratio, so the aspect ratio is kept. Example: x
             // = 2 with a local width of 800 gives a factor of 400, making x = 800 and scaling y
             // the same way.
             localScale *= widthLen / localScale.x;
         }
         else 
         {
             localScale *= heightLen / localScale.y;
         }
         localScale.z = 1;
        transform.localScale = localScale;
        // Removes only this component, so the scale is set once and later screen-size changes are
        // not followed.
        Destroy(this);
    }
}
