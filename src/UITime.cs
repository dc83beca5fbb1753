/*
 * Shows a time value in a label, rounded to two decimals (e.g. 3.14159 shows as 3.14), and can
 * show, hide or destroy its own object.
 */
using System;
using UnityEngine;

public class UITime : MonoBehaviour 
{
    public UILabel TimeText;

    public void SetTime(Single time)
    {  
        if (TimeText != null)
        {          
            TimeText.text = Math.Round(time,2).ToString();
        }
    }

    public bool Visible
    {
        get
        {
            return this.gameObject.active;
        }
        set
        {
            // Activation changes only when the requested state differs from the current one.
            if (value != this.gameObject.active)
            {
                this.gameObject.SetActiveRecursively(value);
            }
        }
    }

    public void DestroyAll()
    {
        if (TimeText != null)
        {
            GameObject.Destroy(TimeText.gameObject);
            TimeText = null;
        }

        GameObject.Destroy(this.gameObject);
    }
}
