/*
 * Plays a frame animation on a UISprite by cycling through sprite names at mFPS frames per second
 * while m_Loop is set. Names come from SetSpriteName calls or from RebuildSpriteList, which
 * collects the atlas sprites whose names start with m_Prefix. Play runs indefinitely. PlayStop
 * plays to the end of the list and then deactivates the object. PlayOneMoment stops after a delay,
 * optionally shows a chosen frame and then calls a callback. OnDisable clears both the loop flag
 * and the stop-at-end flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BoultAnimation : MonoBehaviour
{
    public delegate void OnAnimationEnd();
    private UISprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;
    
    public bool m_Loop = false;

    // Animation framerate
    public int mFPS = 20;

    // List of sprites to iterate through
    List<string> mSpriteNames = new List<string>();

    /// <summary>
    /// Per-frame offsets, indexed like mSpriteNames. Once any offset exists, Update reads an offset
    /// for every frame index, so every name must then be added through the two-argument
    /// SetSpriteName.
    /// </summary>
    List<Vector3> mSpriteOffsets = new List<Vector3>();

    public float ScaleX = 1.0f;
    public float ScaleY = 1.0f;

    /// <summary>
    /// Local position captured in Start. StopAfterAMoment restores it when it shows its chosen
    /// resting frame.
    /// </summary>
    Vector3 originPos;

    public string m_Prefix = string.Empty;

    public OnAnimationEnd mAnimEnd = null;

    public bool m_AutoRebuild = false;
    public bool bStopSelf = false;

    // Use this for initialization
    void Start()
    {
        originPos = this.transform.localPosition;
        mSprite = GetComponent<UISprite>();
        if (m_AutoRebuild)
        {
            RebuildSpriteList();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_Loop || (!this.gameObject.active))
        {
            return;
        }

        if (mSpriteNames.Count > 1 && Application.isPlaying)
        {
            mDelta += Time.deltaTime;
            // Frame interval in seconds. At mFPS 20 it is 0.05, so a frame advances once more than
            // 0.05 s has built up, and the remainder carries over. At mFPS 0 the rate is 0, so any
            // elapsed time advances a frame on each Update.
            float rate = (mFPS > 0f) ? 1f / mFPS : 0f;

            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
                // After the last frame the index wraps to 0. With bStopSelf set, the object is
                // deactivated at that point, so frame 0 is not shown again.
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;

                    //play once, then deactivate self
                    if (bStopSelf)
                    {
                        this.gameObject.SetActiveRecursively(false);
                        return;
                    }
                }

                if (mSpriteOffsets.Count == 0)
                {
                    SetImage(mSpriteNames[mIndex]);
                }
                else
                {
                    SetImageWithOffset(mSpriteNames[mIndex], mSpriteOffsets[mIndex]);
                }
            }
        }
    }

    //reset some vars some case forget to use play stop to end roll
    void OnDisable()
    {
        m_Loop = false;

        bStopSelf = false;
    }

    public void ClearSpriteList()
    {
        mSpriteNames.Clear();
        mSpriteOffsets.Clear();
    }

    public void SetSpriteName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            mSpriteNames.Add(name);
        }
    }

    public void SetSpriteName(string name, Vector3 offset)
    {
        if (!string.IsNullOrEmpty(name))
        {
            mSpriteNames.Add(name);
            mSpriteOffsets.Add(offset);
        }
    }

    public void PlayStop()
    {
        m_Loop = true;

        bStopSelf = true;
       
    }

    /// <summary>
    /// Begin playing the animation.
    /// </summary>
    public void Play()
    {
        m_Loop = true;
    }

    /// <summary>
    /// Stop playing the animation.
    /// </summary>
    public void Stop()
    {
        m_Loop = false;
        mIndex = 0;
    }

    public void PlayOneMoment(float during, int frameNum, OnAnimationEnd animEnd)
    {
        Play();
        mAnimEnd = animEnd;
        StartCoroutine(StopAfterAMoment(during, frameNum));
    }

    private IEnumerator StopAfterAMoment(float during, int frameNum)
    {
            yield return new WaitForSeconds(during);
            Stop();
            // The > 0 test means frame 0 can't be the resting frame. Out-of-range numbers just
            // skip the frame change.
            if (frameNum > 0 && frameNum < mSpriteNames.Count)
            {
                SetImage(mSpriteNames[frameNum]);
                this.transform.localPosition = originPos;
            }

            if (mAnimEnd != null)
            {
                mAnimEnd();
            }
    }

    /// <summary>
    /// Set the sprite image index.
    /// </summary>
    private void SetImage(string dataName)
    {
        //set to new frame
        mSprite.spriteName = dataName;

        Texture2D tex = mSprite.mainTexture as Texture2D;

        // Sizes the transform to the sprite's pixel size: UV rectangle times texture size times
        // ScaleX/ScaleY, rounded. For example, a UV width of 0.25 on a 512-pixel texture with
        // ScaleX 1 gives 128.
        transform.localScale = new Vector3(Mathf.RoundToInt(mSprite.outerUV.width * tex.width * ScaleX), 
            Mathf.RoundToInt(mSprite.outerUV.height * tex.height * ScaleY), 1.0f);
        mSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Set the sprite image index.
    /// </summary>
    private void SetImageWithOffset(string dataName, Vector3 offset)
    {
        // The offset is added to the current position, so offsets build up from frame to frame
        // rather than being measured from the position captured in Start.
        Vector3 originPos = mSprite.transform.localPosition;
        originPos.x += offset.x;
        originPos.y += offset.y;

        SetImage(dataName);
        mSprite.transform.localPosition = originPos;
    }

    public void RebuildSpriteList()
    {
        if (string.IsNullOrEmpty(m_Prefix))
        {
            return;
        }

        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }

        mSpriteNames.Clear();
        mSpriteOffsets.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UIAtlas.Sprite> list = mSprite.atlas.spriteList;

            foreach (UIAtlas.Sprite sp in list)
            {
                if (string.IsNullOrEmpty(m_Prefix) || sp.name.StartsWith(m_Prefix))
                {
                    mSpriteNames.Add(sp.name);
                }
            }
            // Sorting by name sets the playback order, so atlas frames must be named to sort in
            // sequence.
            mSpriteNames.Sort();
        }
    }

}
