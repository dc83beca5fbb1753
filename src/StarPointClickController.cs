/*
 * Controls one star point. Clicks are forwarded to a registered callback with the point's index.
 * While the component is enabled, it listens for StarUpgrade and swaps the point's sprites between
 * lit and unlit variants. pointIdx and the handler from SetHandle must be set first: an unset
 * index matches nothing useful, and a missing handler makes clicks do nothing. DisableAnim stops
 * and hides the separate animation object.
 */
using UnityEngine;
using net_protocol;

public class StarPointClickController : MonoBehaviour
{
    public delegate void CallBackHandle(int idx);

    public GameObject AnimGo;
    private int mPointIdx;
    CallBackHandle mHandle;
    public int pointIdx
    {
        set { mPointIdx = value; }
        get { return mPointIdx; }
    }
    
	// Update is called once per frame
	void Update () 
    {
	    
	}
    void OnEnable()
    {
        Client.Instance.StarUpgrade += OnStarUpgrade;
    }

    void OnDisable()
    {
        Client.Instance.StarUpgrade -= OnStarUpgrade;
    }

    public void SetHandle(CallBackHandle handle)
    {
        mHandle = handle;
    }

    void OnStarUpgrade(PBStar data)
    {
        if (data == null)
            return;

        // Only upgrades for this point's own id are handled.
        if (mPointIdx == data.star_id)
        {
            Star star = Client.StarMgr.GetStar(mPointIdx);
            // A reported level equal to the local star's level lights the point. A level from 1 up
            // to one below the local level dims it. For local level 3, event level 3 lights it and
            // level 2 dims it; level 0 changes nothing.
            if (star.GetStarLevel() == data.level)
            {
                ChangePointTex(data.star_id, true);
            }
            if (data.level > 0 && data.level < star.GetStarLevel())
                ChangePointTex(data.star_id, false);
        }
    }

    public void ChangePointTex(int id, bool bFull)
    {
        // Covers this object's sprites and its children's. Sprites carrying a BoultAnimation are
        // skipped, so animated sprites keep their own frames.
        UISprite[] sp = gameObject.transform.GetComponentsInChildren<UISprite>();

        if (sp == null)
            return;

        for (int i = 0; i < sp.Length; i++)
        {
            BoultAnimation boultAnim = sp[i].transform.GetComponent<BoultAnimation>();
            if(boultAnim == null)
            {
                // Size 2 selects the big sprite set; any other size uses the small set.
                if (Client.StarMgr.GetStar(id).GetSize() == 2)
                {
                    if (bFull)
                    {
                        sp[i].spriteName = "bigstarlight_yl_02";
                    }
                    else if (sp[i].name != "bigstarlight_yl_03")
                    {
                        sp[i].spriteName = "bigstarlight_yl_03";
                    }
                }
                else
                {
                    if (bFull)
                    {
                        sp[i].spriteName = "smallstarlight_yl_02";
                    }
                    else if (sp[i].name != "smallstarlight_yl_03")
                    {
                        sp[i].spriteName = "smallstarlight_yl_03";
                    }
                }
            }
        }
    }

    void OnClick()
    {  
        if (mHandle != null)
        {
            mHandle(mPointIdx);
        }
    }

    public void DisableAnim()
    {
        AnimGo.GetComponent<BoultAnimation>().Stop();
        AnimGo.SetActiveRecursively(false);
    }
}
