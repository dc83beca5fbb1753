/*
 * Hides the present page at startup when the server list result says present awards are not
 * offered.
 */
using UnityEngine;

public class PresentAwardSwitch : MonoBehaviour
{
    public PresentAwardUI presentAwardUI;

	// Use this for initialization
	void Start ()
    {
        bool awardIsOffer = Singleton<Client>.Instance.ServerlistResult.mPresentAward;
        if (!awardIsOffer)
        {
            presentAwardUI.SetSelfVisibility(false);
        }
	}
}
