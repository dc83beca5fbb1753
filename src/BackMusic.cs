/*
 * Plays background music through one persistent instance. Awake keeps the first copy across scene
 * loads and destroys later ones, then adds a music source, a UI sound source and an audio
 * listener. Play fetches a clip through the bundle manager asynchronously and starts it in the
 * callback. Update provides looping by restarting a stopped clip while mLoop is set, and
 * ReplacePlay stops the current track before asking for the new one.
 */
using UnityEngine;

public class BackMusic : MonoBehaviour
{
    private AudioClip mClip;
    private string mClipName;
    private AudioSource mSource;
    public AudioSource mUIsound;

    private bool mLoop;
    public AudioListener listenner;

    static BackMusic mInstance = null;
    public static BackMusic Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        if (mInstance != null && mInstance != this)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;

        DontDestroyOnLoad(gameObject);

        
        mSource = gameObject.AddComponent<AudioSource>();
        mUIsound = gameObject.AddComponent<AudioSource>();

        listenner = gameObject.AddComponent<AudioListener>();
    }

    public void Init()
    {
        Play("Assets/Resources/Music/background/DungeonDefense_MainTheme.mp3", true);
    }

    public void Play(string music, bool loop)
    {
        // The name is recorded only when a clip arrives, so requesting the track that is already
        // loaded does nothing.
        if (mClipName != music)
        {
            Singleton<Client>.Instance.BundleManager.DownLoadMp3(music, (UnityEngine.Object obj, object userData) =>
            {
                // The download can finish after this object is destroyed, and Unity's overloaded
                // null check catches that case.
                if (this == null || gameObject == null)
                {
                    return;
                }

                AudioClip clip = obj as AudioClip;

                if (clip != null)
                {
                    mClip = clip;
                    // userData is the music path, passed as the last argument of DownLoadMp3.
                    mClipName = userData as string;

                    mSource.clip = mClip;
                    mLoop = loop;

                    mSource.volume = Singleton<Client>.Instance.systemConfig.Backmusic;
                    mSource.Play();
                }
            }, music);
        }
    }

    public void ReplacePlay(string music, bool loop)
    {
        mLoop = false;
        mSource.Stop();

        Play(music, loop);
    }

    void OnDestroy()
    {
        
    }

    public void SetSourseVol(float val)
    {
        if(mSource != null)
        {
            mSource.volume = val;
        }
    }

    public void SetLisetnerMute(bool state)
    {
        if (state == false)
        {
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.volume = 0f;
        }
    }

    void Update()
    {
        if (mClip != null && mSource.isPlaying == false && mLoop)
        {
            mSource.Play();
        }
    }
}
