/*
 * Plays a four-stage intro on a bitmap-font renderer, then hides and destroys itself.
 * Play(DHandler) sets state 0 and starts a wait; Update polls server time and calls NextPlay after
 * m_lWaitTime milliseconds. Each stage attaches its sprite, shrinks it from a large scale to 1
 * over 0.3 seconds and plays its clip. The tween's finish restarts the wait, so stages are spaced
 * by tween plus wait, and after stage 4 the end handler runs once.
 */
using EasyMotion2D;
using UnityEngine;

public class FightUI : MonoBehaviour
{
    public EasyMotion2D.Sprite Sprite1;
    public EasyMotion2D.Sprite Sprite2;
    public EasyMotion2D.Sprite Sprite3;
    public EasyMotion2D.Sprite SpriteFight;

    public AudioClip m_AudioClip1;
    public AudioClip m_AudioClip2;
    public AudioClip m_AudioClip3;
    public AudioClip m_AudioClipFight;

    private AudioSource m_AudioSource;

    private BitmapFontTextRenderer m_bitmapRender;
    /// <summary>
    /// -1 before the first Play, 0 while waiting to start, and 1 to 4 for the stages.
    /// </summary>
    private int m_iState = -1;
    private bool m_bLevelUp;
    /// <summary>
    /// Gap between stages in milliseconds, measured against server time.
    /// </summary>
    private long m_lWaitTime = 500;
    private long m_lBeginTime;
    private bool m_bWaiting;
    private DHandler m_EndHandler;
    public Camera2D m_Camera2D;

    void Awake()
    {
        m_bitmapRender = GetComponent<BitmapFontTextRenderer>();

        // Read from the scene's static instance, so that instance must exist before this object
        // wakes.
        m_Camera2D = SceneControl.mSelf.m_Camera2D;


        m_AudioSource = GetComponent<AudioSource>();

        // Effect volume follows the client's music-effect event; OnDestroy removes the handler.
        Singleton<Client>.Instance.MusicEffect += ChangeAudioSourceState;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.MusicEffect -= ChangeAudioSourceState;
    }

    private void ChangeAudioSourceState(float val)
    {
        if (m_AudioSource != null)
        {
            m_AudioSource.volume = val;
        }
    }

    void Update()
    {
        if (m_bWaiting)
        {
            // NextPlay starts the next tween; FinishedHandler sets m_bWaiting again once that
            // tween ends.
            if (Client.GetServerTimeMills() - m_lBeginTime >= m_lWaitTime)
            {
                NextPlay();
                m_bWaiting = false;
            }
        }
    }

    /// <summary>
    /// Places the object 50 units up and 20 units left of the 2D camera in world space; without a
    /// camera the position is unchanged.
    /// </summary>
    public void SetPosition()
    {
        if (m_Camera2D != null)
        {
            Vector3 v3 = m_Camera2D.transform.position;
            v3.y += 50;
            v3.x -= 20;

            this.transform.position = v3;
        }
    }

    /// <summary>
    /// Entry point: clears the text, sets state 0 and starts the first wait, so the first stage
    /// appears after m_lWaitTime. endHandler is called once, after the last stage.
    /// </summary>
    public void Play(DHandler endHandler)
    {
        SetPosition();

        m_EndHandler = endHandler;

        if (m_bitmapRender == null)
        {
            m_bitmapRender = GetComponent<BitmapFontTextRenderer>();
        }

        if (m_bitmapRender != null)
        {
            m_bitmapRender.text = string.Empty;
        }
        m_iState = 0;

        m_lBeginTime = Client.GetServerTimeMills();
        m_bWaiting = true;

        if (!Visible)
        {
            Visible = true;
        }
    }

    /// <summary>
    /// Without a renderer no tween starts, so FinishedHandler never restarts the wait and the
    /// sequence stays at that stage. States outside 1 to 4 tween but attach no sprite.
    /// </summary>
    private void Play(int state)
    {

        if (m_bitmapRender != null)
        {
            m_iState = state;
            if (!Visible)
            {
                Visible = true;
            }
            TweenScale tp = TweenScale.Begin(gameObject, 0.3f, Vector3.one);
            tp.method = UITweener.Method.Acceler;
            tp.eventReceiver = gameObject;
            // The tween invokes this method by name on eventReceiver when it ends.
            tp.callWhenFinished = "FinishedHandler";

            m_bitmapRender.text = string.Empty;
            m_bitmapRender.Clear();
            if (state == 1)
            {
                tp.from = new Vector3(4, 4, 4);
                m_bitmapRender.AttachSprite(Sprite1);
            }
            else if (state == 2)
            {
                tp.from = new Vector3(4, 4, 4);
                m_bitmapRender.AttachSprite(Sprite2);
            }
            else if (state == 3)
            {
                tp.from = new Vector3(4, 4, 4);
                m_bitmapRender.AttachSprite(Sprite3);
            }
            else if (state == 4)
            {
                // The final stage starts at 12 times its size instead of 4.
                tp.from = new Vector3(12, 12, 12);
                m_bitmapRender.AttachSprite(SpriteFight);
            }

            PlayClip(state);
        }
    }

    /// <summary>
    /// Volume is read from systemConfig on every call, and a stored Music_Effect value of exactly
    /// "Off" mutes the source.
    /// </summary>
    private void PlayClip(int state)
    {
        if (m_AudioSource != null)
        {
            string playerText = PlayerPrefs.GetString("Music_Effect");
            m_AudioSource.volume = Singleton<Client>.Instance.systemConfig.Volume;
            if (!string.IsNullOrEmpty(playerText) && playerText.Equals("Off"))
            {
                m_AudioSource.mute = true;
            }

            if (state == 1)
            {
                if (m_AudioClip1 != null)
                {
                    m_AudioSource.PlayOneShot(m_AudioClip1);
                }
            }
            else if (state == 2)
            {
                if (m_AudioClip2 != null)
                {
                    m_AudioSource.PlayOneShot(m_AudioClip2);
                }
            }
            else if (state == 3)
            {
                if (m_AudioClip3 != null)
                {
                    m_AudioSource.PlayOneShot(m_AudioClip3);
                }
            }
            else if (state == 4)
            {
                if (m_AudioClipFight != null)
                {
                    m_AudioSource.PlayOneShot(m_AudioClipFight);
                }
            }
        }
    }

    public void FinishedHandler()
    {
        m_lBeginTime = Client.GetServerTimeMills();
        m_bWaiting = true;
    }

    /// <summary>
    /// Advances through states 0, 1, 2, 3 and 4. From state 4 it hides the object, calls and clears
    /// the end handler, drops the clip references and destroys the game object.
    /// </summary>
    public void NextPlay()
    {
        if (m_iState == 0)
        {
            Play(1);
        }
        else if (m_iState == 1)
        {
            Play(2);
        }
        else if (m_iState == 2)
        {
            Play(3);
        }
        else if (m_iState == 3)
        {
            Play(4);
        }
        else if (m_iState == 4)
        {
            Visible = false;

            if (m_EndHandler != null)
            {
                m_EndHandler();
                m_EndHandler = null;
            }

            m_AudioClip1 = null;
            m_AudioClip2 = null;
            m_AudioClip3 = null;
            m_AudioClipFight = null;

            Destroy(gameObject);
        }
    }

    public void WaitHandler()
    {
        print("========================WaitHandler");
    }

    public delegate void DHandler();

    /// <summary>
    /// The getter returns the renderer's flag, or false without a renderer; the setter changes both
    /// the object's active state and the renderer.
    /// </summary>
    public bool Visible
    {
        get { return m_bitmapRender != null ? m_bitmapRender.visible : false; }
        set
        {
            gameObject.SetActiveRecursively(value);
            if (m_bitmapRender != null)
            {
                m_bitmapRender.visible = value;    
            }
            
        }
    }
}
