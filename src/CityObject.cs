/*
 * Base behaviour for sprite characters in the city scene. It holds three clip names (two idles and
 * a run), walks the object in a straight line toward a stop point at a fixed speed, flips the
 * sprite horizontally to face its direction, and keeps the renderer's depth tied to its Y
 * position. InitClip has to run first: Update does nothing until all three names are set, and the
 * Play methods need the animation component it fetches. BeginMove stores the target and starts the
 * run clip. Update then steps toward the target each frame, clears Moving on arrival, and sends
 * finished non-looping clips back to the first idle.
 */
using UnityEngine;

public class CityObject : MonoBehaviour
{
    public bool Moving
    {
        get { return m_bMoving; }
        set { m_bMoving = value; }
    }
    #region 函数
    /// <summary>
    /// A null clip is skipped, leaving its name as it was. The scale is applied only while
    /// m_sRender is still unset, so later calls keep the earlier scaleFactor.
    /// </summary>
    public void InitClip(EasyMotion2D.SpriteAnimationClip clip1, EasyMotion2D.SpriteAnimationClip clip2, EasyMotion2D.SpriteAnimationClip clip3, float scale)
    {
        if (clip1 != null)
        {
            m_strIdle1 = clip1.name;
        }
        if (clip2 != null)
        {
            m_strIdle2 = clip2.name;
        }
        if (clip3 != null)
        {
            m_strRun = clip3.name;
        }
        if (m_sRender == null)
        {
            m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
            m_sRender.scaleFactor = scale;
        }
        if (m_sAnimation == null)
        {
            m_sAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
        }
        // Clearing first means only the clips passed in this call remain on the component.
        m_sAnimation.Clear();
        if (clip1 != null)
        {
            m_sAnimation.AddClip(clip1, clip1.name);
        }
        if (clip2 != null)
        {
            m_sAnimation.AddClip(clip2, clip2.name);
        }
        if (clip3 != null)
        {
            m_sAnimation.AddClip(clip3, clip3.name);
        }
        
        PlayIdle1();
        UpdateDepth();
    }

    /// <summary>
    /// Indexes the animation by name, so the clip must already have been added. Resets the timer
    /// that Update uses to detect the clip's end.
    /// </summary>
    public void SetCurrentAnim(string strAnim)
    {
        m_strCurrAnimation = strAnim;
        m_fLength = m_sAnimation[strAnim].length;
        m_fCurrentTime = 0;
        
    }

    public void PlayAnim(string strAnim)
    {
        // An empty name, such as an idle that was never set, plays nothing and keeps the current
        // animation and timer.
        if (!string.IsNullOrEmpty(strAnim))
        {
            m_sAnimation.StopAll();
            m_sAnimation.UpdateInternal(0.0f);
            m_sAnimation.Play(strAnim);
            m_sAnimation.CalculateData();
            SetCurrentAnim(strAnim);
        }
    }

    public void PlayIdle1()
    {
        PlayAnim(m_strIdle1);
    }

    public void PlayIdle2()
    {
        PlayAnim(m_strIdle2);
    }

    public void PlayerRun()
    {
        PlayAnim(m_strRun);
    }

    public void Idle1()
    {
        m_bMoving = false;
        PlayIdle1();
    }

    public void Idle2()
    {
        m_bMoving = false;
        PlayIdle2();
    }

    public void Run()
    {
        m_bMoving = true;
        SetDir();
        PlayerRun();
    }

    public void BeginMove(Point pt)
    {
        m_pStopPoint = pt;
        Run();
    }

    public Point GetPos()
    {
        return new Point
        {
            x = transform.position.x,
            y = transform.position.y,
        };
    }

    /// <summary>
    /// A zero vector is ignored, so the facing stays as before. Only the sign of X chooses the
    /// flip, and a purely vertical direction keeps the last facing.
    /// </summary>
    public void SetDir(float fx, float fy)
    {
        if (fx == 0 && fy == 0)
        {
            return;
        }
        m_fDirX = fx;
        m_fDirY = fy;
        if (m_sRender == null)
        {
            m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
        }
        if (m_fDirX > 0)
        {
            m_sRender.localScale = m_v2Right;
        }
        else if (m_fDirX < 0)
        {
            m_sRender.localScale = m_v2Left;
        }

    }

    /// <summary>
    /// Normalizes the offset to the stop point into a unit vector: from (0,0) to (30,40) the length
    /// is 50, giving (0.6, 0.8). At the point itself the length is 0, both parts become 0, and the
    /// facing is left unchanged.
    /// </summary>
    public void SetDir()
    {
        if (m_pStopPoint != null)
        {
            float fDirX = 0;
            float fDirY = 0;
            float x = m_pStopPoint.x - transform.position.x;
            float y = m_pStopPoint.y - transform.position.y;
            float fLenth = Mathf.Sqrt(x * x + y * y);

            fDirX = (fLenth == 0 ? 0 : (x / fLenth));
            fDirY = (fLenth == 0 ? 0 : (y / fLenth));
            SetDir(fDirX, fDirY);
        }
    }

    public void Update()
    {
        // Nothing runs, not even the animation timer, until InitClip has supplied all three names.
        if (string.IsNullOrEmpty(m_strIdle1))
        {
            return;
        }
        if (string.IsNullOrEmpty(m_strIdle2))
        {
            return;
        }
        if (string.IsNullOrEmpty(m_strRun))
        {
            return;
        }
        if (m_bMoving && m_pStopPoint != null)
        {
            float dx = 0;
            float dy = 0;
            float deltatime = Time.deltaTime;
            // Speed is 200 units per second along the unit direction, so each axis moves by its
            // share of that distance.
            dx = m_fDirX * m_fSpeed * deltatime;
            dy = m_fDirY * m_fSpeed * deltatime;
            // Clamps each axis so the step never passes the stop point. At x = 0 heading to x = 10
            // with a step of 20, dx becomes 10 and the object lands exactly on the target.
            if ((m_fDirX > 0 && (transform.position.x + dx >= m_pStopPoint.x)) || ((m_fDirX < 0 && transform.position.x + dx <= m_pStopPoint.x)))
            {
                dx = m_pStopPoint.x - transform.position.x;
            }
            if (((m_fDirY > 0) && (transform.position.y + dy) >= m_pStopPoint.y )|| ((m_fDirY < 0) && (transform.position.y + dy <= m_pStopPoint.y)))
            {
                dy = m_pStopPoint.y - transform.position.y;
            }
            // Z stays as it is; only Y feeds the depth.
            transform.Translate(dx, dy, 0f);
            UpdateDepth();
            // Arrival needs both axes to match within float tolerance. Clearing Moving here is
            // what lets the monster AI return to idle.
            if (Mathf.Approximately(transform.position.x, m_pStopPoint.x) && Mathf.Approximately(transform.position.y, m_pStopPoint.y))
            {
                m_bMoving = false;
            }
        }
        // The timer uses smoothDeltaTime. When a non-looping clip has run its length, the first
        // idle takes over and the timer restarts, while looping clips keep playing.
        m_fCurrentTime += Time.smoothDeltaTime;
        if (m_fCurrentTime >= m_fLength)
        {
            if (m_sAnimation[m_strCurrAnimation].wrapMode != WrapMode.Loop)
            {
                PlayIdle1();
                m_fCurrentTime = 0;  
            }
        }
    }

    public void UpdateDepth()
    {
        // The shared ranges are read on each call, so changes in LevelMgr take effect on the next
        // depth update.
        m_Range = LevelMgr.gMoveRange;
        m_NearRange = LevelMgr.gNearRange;
        if(RenderObject ==null)
        {
            RenderObject = GetComponent<EasyMotion2D.SpriteRenderer>();
        }
        float fy= transform.position.y;
        // Any Y at or above m_Range.top is replaced by top + 1 before the lookup, so all such
        // positions share one depth. For example, with top = 500, y = 620 is passed as 501.
        RenderObject.depth = m_NearRange.CalNearDepth(fy < m_Range.top ? fy : m_Range.top + 1);
    }

    void OnDestroy()
    {
        m_sAnimation = null;
        m_sRender = null;
    }
    #endregion
    #region 数据
    protected EasyMotion2D.SpriteRenderer RenderObject;
    MoveRange m_Range;
    NearRange m_NearRange;
    EasyMotion2D.SpriteRenderer m_sRender;
    EasyMotion2D.SpriteAnimation m_sAnimation;
    float m_fLength;
    float m_fCurrentTime;
    string m_strCurrAnimation;
    string m_strIdle1;
    string m_strIdle2;
    string m_strRun;
    bool m_bMoving;
    Point m_pStopPoint;

    float m_fSpeed = 200;
    public float m_fDirX = 0.0f;
    public float m_fDirY = 0.0f;
    UnityEngine.Vector2 m_v2Left = new UnityEngine.Vector2(-1, 1);
    UnityEngine.Vector2 m_v2Right = new UnityEngine.Vector2(1, 1);
    #endregion
}
