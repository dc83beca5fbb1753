/*
 * Shows frames per second on a UILabel. Update counts frames, and once more than one second of
 * real time has passed, it writes the count and starts over.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{

    public UILabel mFPSLabel;

    float time;
    int c;
    // Use this for initialization
    void Start()
    {
        time = Time.realtimeSinceStartup;
        if (mFPSLabel == null)
        {
            mFPSLabel = this.gameObject.GetComponent<UILabel>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        c++;
        // Real time is used, so the reading does not follow Time.timeScale.
        if (Time.realtimeSinceStartup - time > 1f)
        {
            time = Time.realtimeSinceStartup;
            if (mFPSLabel != null)
                mFPSLabel.text =  "FPS:" + c;
            c = 0;
        }
    }
}
