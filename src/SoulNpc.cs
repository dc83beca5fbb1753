/*
 * Clicking opens SoulControl's SoulDialog when one exists and is not already active.
 */
using UnityEngine;

public class SoulNpc : CityObject {


	void OnClick()
	{
        if (SoulControl.GetSoulControl() != null && SoulControl.GetSoulControl().SoulDialog != null && !SoulControl.GetSoulControl().SoulDialog.active)
        {
            SoulControl.GetSoulControl().SoulDialog.SetActiveRecursively(true);
        }
	}
}
