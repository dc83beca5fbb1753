/*
 * Plays a frame animation on the sibling UISprite by cycling, in sorted order, the atlas sprite
 * names that start with a prefix, at mFPS frames per second. Clear and Lock pin the sprite to a
 * fixed clear or locked icon, which Update then reapplies every frame instead of animating.
 * SetAnim and SetAnimCache leave both modes and rebuild the frame list. Colors come from the angel
 * manager by color index. The sprite starts fully transparent until a frame advance or a fixed
 * icon applies mSpriteColor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIsprite精灵播放帧，添加几个功能
/// 锁住，
/// LOOP
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
[AddComponentMenu("NGUI/UI/Sprite Animation_Ex")]
public class UISpriteAnimation_Ex : MonoBehaviour
{
    [SerializeField]
    int mFPS = 15;
    string mPrefix = string.Empty;
    bool mLoop = true;
    Color mSpriteColor;

    //本储存为本地的Size，防止受到父节点的影响
    Vector3 mLocalSize;

    public static readonly string m_sLocked = "FreezeIcon";
    public static readonly string m_sClear = "ClearIcon";
    /// <summary>
    /// Holds the color index last passed to SetAnim or SetAnimCache, reset to 0 by Clear and Lock;
    /// other code reads it to replay the same animation on a copy.
    /// </summary>
    int mColorSeq;

    bool mbLock = false;

    bool mbClear = false;

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    List<string> mSpriteNames = new List<string>();

    /// <summary>
    /// 颜色框的序号
    /// </summary>
    public int ColorSeq
    {
        get
        {
            return mColorSeq;
        }
    }

    /// <summary>
    /// 动画的速度
    /// </summary>
    public int Fps
    {
        get
        {
            return mFPS;
        }
    }

    /// <summary>
    /// Number of frames per second.
    /// </summary>

    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

    /// <summary>
    /// Set the prefix name for the sprite
    /// </summary>

    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

    public Color SColor
    {
        get { return mSpriteColor; }
        set      { mSpriteColor = value;       }
    }

    void Start()
    {
        RebuildSpriteList();
        mSprite.color = new Color(1, 1, 1, 0);
    }

    void Update()
    {
        //锁住的时候设置spirte为锁住的标志
        if (mbClear)
        {
            SetImage(m_sClear);
            return;
        }
        // Clear is checked first, although Clear and Lock each reset the other flag, so only one
        // of them is ever set.
        if (mbLock)
        {
            SetImage(m_sLocked);
            return;
        }

        // Frames advance only in play mode and only with two or more frames; a single-frame or
        // empty list leaves the sprite untouched and still transparent.
        if (mSpriteNames.Count > 1 && Application.isPlaying)
        {
            mDelta += Time.deltaTime;

            // With FPS 0 or below, rate is 0, so any elapsed time advances one frame per Update
            // and resets mDelta. At 15 FPS the rate is about 0.0667 s, so with mDelta 0.07 a frame
            // advances and 0.0033 s carries over.
            float rate = (mFPS > 0) ? 1f / mFPS : 0;

            if (rate < mDelta)
            {
                mDelta = (rate > 0) ? mDelta - rate : 0;
                // Past the last frame the index wraps to 0, and when looping is off the whole
                // object is destroyed.
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    if (!mLoop)
                    {
                        GameObject.Destroy(this.gameObject);
                    }
                }
                
                SetImage(mSpriteNames[mIndex]);

                mSprite.color = mSpriteColor;

                Texture2D tex = mSprite.mainTexture as Texture2D;

                // Scale becomes the frame's pixel size, taken from its UV rectangle times the
                // texture size; a UV width of 0.125 on a 512-pixel texture gives 64.
                transform.localScale = new Vector3(
                       Mathf.RoundToInt(Mathf.Abs(mSprite.outerUV.width * ((Texture)tex).width))
                       , Mathf.RoundToInt(Mathf.Abs(mSprite.outerUV.height * ((Texture)tex).height)), 1);

                mSprite.MakePixelPerfect();
                
            }
        }
    }

    void RebuildSpriteList()
    {
        // The first rebuild caches the UISprite and the current scale as mLocalSize, which
        // SetImage reapplies before each pixel-perfect pass.
        if (mSprite == null) { mSprite = GetComponent<UISprite>(); mLocalSize = transform.localScale; }
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

            foreach (UIAtlas.Sprite sp in sprites)
            {
                // An empty prefix keeps every sprite in the atlas; the list is then sorted so
                // frames play in name order.
                if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix))
                {
                    mSpriteNames.Add(sp.name);
                }
            }
            mSpriteNames.Sort();
        }
    }

    void SetImage(string dataName)
    {
        // Caches the sprite lazily when called before any rebuild, activating the object and
        // taking its current scale as mLocalSize.
        if (mSprite == null)
        {
            this.gameObject.SetActiveRecursively(true);
            mSprite = GetComponent<UISprite>();
            mLocalSize = mSprite.gameObject.transform.localScale;
        }
        mSprite.color = mSpriteColor;

        mSprite.spriteName = dataName;
        mSprite.gameObject.transform.localScale = mLocalSize;
        mSprite.MakePixelPerfect();
    }

    /// <summary>
    /// 设置清空标示
    /// </summary>
    public void Clear()
    {
        mbClear = true;
        mbLock = false;
        // The prefix is assigned directly rather than through namePrefix, so the old frame list
        // remains, but Update ignores it while the clear flag is set.
        mPrefix = string.Empty;
        mColorSeq = 0;

        mSpriteColor = Client.AngelMgr.GetColor(mColorSeq);
        SetImage(m_sClear);
    }

    /// <summary>
    /// 设置锁住标示
    /// </summary>
    public void Lock()
    {
        mbClear = false;
        mbLock = true;
        mPrefix = string.Empty;
        mColorSeq = 0;

        // Like Clear, this looks up the color for index 0 from the angel manager.
        mSpriteColor = Client.AngelMgr.GetColor(mColorSeq);

        SetImage(m_sLocked);
    }

    /// <summary>
    /// 设置动画
    /// <param name="animPre"></param>动画的前缀
    /// <param name="ColorSeq"></param> 颜色的序号，用以计算颜色
    /// </summary>
    public void SetAnim(string animPre,int ColorSeq,int speed)
    {
        // Without the angel manager the call is ignored entirely, so any clear or lock mode stays
        // as it was.
        if (Client.AngelMgr == null)
        {
            return;
        }
        mbClear = false;
        mbLock = false;
        mPrefix = animPre;
        mFPS = speed;
        mColorSeq = ColorSeq;

        mSpriteColor = Client.AngelMgr.GetColor(ColorSeq);
        RebuildSpriteList();
    }

    public void SetAnimCache(string animPre, int ColorSeq, int speed)
    {
        // Works like SetAnim but keeps the current mSpriteColor and never touches the angel
        // manager.
        mbClear = false;
        mbLock = false;
        mPrefix = animPre;
        mFPS = speed;
        mColorSeq = ColorSeq;

        RebuildSpriteList();
    }
}
