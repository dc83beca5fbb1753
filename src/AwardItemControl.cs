/*
 * Fills one reward slot from an item type and count. A type of 0 or less hides the whole slot. For
 * example, type 12 with count 3 shows "x3" with sprite "12". Either widget may be unassigned and
 * is then skipped.
 */
using System;
using UnityEngine;

public class AwardItemControl : MonoBehaviour {

    public UILabel UICount;
    public UISprite UIIcon;

	        
    public void DisplayItem(int type, int count)
    {
        if (type > 0)
        {
            if (UICount != null)
            {
                UICount.text = "x" + count.ToString();
            }
            if (UIIcon != null)
            {
                UIIcon.spriteName = type.ToString();   
            }
            Visible = true;
        }
        else
        {
            Visible = false;
        }
   }

    /// <summary>
    /// Reads the object's own active flag and sets the active state of the object and all its
    /// children.
    /// </summary>
    public Boolean Visible
    {
        get { return this.gameObject.active; }
        set
        {
            this.gameObject.SetActiveRecursively(value);
        }
    }
}
