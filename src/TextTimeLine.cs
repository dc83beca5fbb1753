/*
 * Shows timed text lines from the "Movie/timeline" config. Start loads the config and Play reads
 * frame 0. Each Update advances the clock and shows the current frame's text during its window.
 * Once the window has passed, it reads the next frame from the keys start_n, len_n and text_n.
 */
using UnityEngine;

public class TextTimeLine :MonoBehaviour
{
    public UILabel ShowText;
    private float mPlayTime;
    private int mFrame;
    private GemConfig mConfig;
    private bool mTimeLineEnd;
    private float mFrameBegin;
    private float mFrameEnd;
    private string mShow;
    void Start()
    {
        mConfig=new GemConfig("Movie/timeline");
        if (!mConfig.Analyze())
        {
            Debug.Log("timeline file error!");
        }
        Play();
    }
    
    void Update()
    {
        if (!mTimeLineEnd)
        {
            mPlayTime+=Time.deltaTime;
            // The label is cleared before a window opens. After the last frame, mFrameEnd keeps
            // its final value. Every later update then raises mFrame, finds no keys and clears the
            // text.
            if (mPlayTime>=mFrameBegin && mPlayTime<=mFrameEnd)
            {
                ShowText.text=mShow;
            }
            else if (mPlayTime>mFrameEnd)
            {
                mFrame++;
                if (!GetFrameData())
                {
                    ShowText.text=string.Empty;
                }
            }
            else
            {
                ShowText.text=string.Empty;
            }
        }
    }
    
    private void Play()
    {
        mPlayTime=0;
        mFrame=0;
        mTimeLineEnd=false;
        GetFrameData();
    }
    
    private bool GetFrameData()
    {
        if (mConfig.HasName(MakeStringByFrame("start",mFrame)))
        {
            mFrameBegin=mConfig.GetFloat(MakeStringByFrame("start",mFrame),0);
            // A window ends at start plus len. A missing len gives a zero-length window.
            mFrameEnd=mFrameBegin+mConfig.GetFloat(MakeStringByFrame("len",mFrame),0);
            mShow=mConfig.GetString(MakeStringByFrame("text",mFrame),string.Empty);
            return true;
        }
        return false;
    }
    
    private string MakeStringByFrame(string name,int frame)
    {
        // For example, ("start", 3) gives "start_3".
        return string.Format(name+"_{0:d}",frame);
    }
}
