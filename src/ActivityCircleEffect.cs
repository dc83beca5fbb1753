/*
 * Shows the mActivity marker while activities are running. It listens to the client's activity
 * start and end events for its whole lifetime, checks the running count when enabled, and hides
 * the marker when disabled.
 */
using UnityEngine;

public class ActivityCircleEffect : MonoBehaviour 
{	
    public GameObject mActivity;

    void Awake()
    {
        // Added in Awake and removed in OnDestroy, so these handlers keep firing while this object
        // is inactive.
        Client.Instance.ActivityStart += new Client.OnActivityStart(OnActivityStart);
        Client.Instance.ActivityEnd += new Client.OnActivityEnd(OnActivityEnd); 
    }

	// Use this for initialization
	void OnEnable ()
    {
        if (Client.ActivityMgr.RunActivityCount() > 0 && mActivity != null)
        {
            mActivity.active = true;
        }
        // Hides the whole object, children included, until the guide has opened the button named
        // after this object.
        if(!Client.GuideMgr.ButtonOpened(this.name))
        {
            gameObject.SetActiveRecursively(false);
        }
    }
	
    void OnDisable()
    {        
        if (mActivity != null && mActivity.active)
        {
            mActivity.active = false;
        }
    }

    void OnDestroy()
    {
        Client.Instance.ActivityStart -= new Client.OnActivityStart(OnActivityStart);
        Client.Instance.ActivityEnd -= new Client.OnActivityEnd(OnActivityEnd); 
    }

    void OnActivityStart(int activityid)
    {
        if (gameObject.active)
        {
            mActivity.active = true;
        }
        else
        {
            mActivity.active = false;
        }
    }

    void OnActivityEnd(int activityid)
    {
        if (Client.ActivityMgr.RunActivityCount() == 0)
        {
            mActivity.active = false;
        }
    }
}
