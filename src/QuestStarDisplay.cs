/*
 * Shows one of two star sprites and places itself under a given parent.
 */
using UnityEngine;

public class QuestStarDisplay : MonoBehaviour
{
    public UISprite m_Star;
    public UISprite m_NoStar;

    public void displayStar(bool flag, Transform ParentTransform)
    {
        // A false flag shows m_Star; true shows m_NoStar instead.
        if (flag == false)
        {
            m_Star.gameObject.active = true;
            m_NoStar.gameObject.active = false;
        }
        else
        {
            m_Star.gameObject.active = false;
            m_NoStar.gameObject.active = true;
        }
        transform.parent = ParentTransform;
        Vector3 scale = ParentTransform.localScale;
        scale.x = 1;
        scale.y = 1;
        scale.z = 1;
        transform.localScale = scale;
        // Local x and y are taken from the world position after reparenting, with z fixed at -1.
        transform.localPosition = new Vector3(transform.position.x, transform.position.y, -1);
    }
}
