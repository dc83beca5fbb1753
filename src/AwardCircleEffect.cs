/*
 * Keeps this object visible only when the client reports at least one award and mAward is active.
 * The same rule applies on enable and on each award-status event, whose handler lives from Awake
 * to OnDestroy.
 */
using UnityEngine;

public class AwardCircleEffect : MonoBehaviour 
{
    public GameObject mAward;

    void Awake()
    {        
        Client.Instance.CheckAwardStatus += new Client.OnCheckAwardStatus(OnAwardStatus);
    }

	// Use this for initialization
	void OnEnable ()
    {        
        if (Client.awardNumber > 0)
        {
            if (mAward.active)
            {
                this.gameObject.active = true;
            }
            else
            {
                this.gameObject.active = false;
            }
        }
        else
        {
            this.gameObject.active = false;
        }
    }

    void OnDestroy()
    {
        Client.Instance.CheckAwardStatus -= new Client.OnCheckAwardStatus(OnAwardStatus);
    }
	// Update is called once per frame
	void Update ()
    {	
	}

    void OnAwardStatus(int number)
    {
        // Example: number 3 with mAward inactive still hides this object, and number 0 hides it
        // whatever mAward is.
        if (number > 0)
        {            
            if (mAward.active)
            {
                this.gameObject.active = true;
            }
            else
            {
                this.gameObject.active = false;
            }
        }
        else
        {
            this.gameObject.active = false;
        }
    }
}
