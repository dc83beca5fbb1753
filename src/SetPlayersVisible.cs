/*
 * While this object is enabled, it counts as one open UI on the city controller, if a city
 * controller exists.
 */
using UnityEngine;

public class SetPlayersVisible : MonoBehaviour {

    public Component targetCity;

    void OnEnable() {
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.OpenOneUI();
        }
    }

    void OnDisable()
    {
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.CloseOneUI();
        }
    }

}
