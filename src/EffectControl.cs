/*
 * Plays one effect clip from the asset bundles at a given x, y and facing, and counts its time
 * down in Update. When the time runs out or Stop is called, it hides itself and calls the handler
 * that the id-based PlayEffect stored. Clips are loaded once per name and kept both in m_dClips
 * and on the SpriteAnimation under that same name, so Play(name) finds the clip and a replay
 * reuses it. Stop takes the handler out before calling it, so each play's handler runs at most
 * once.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

/// <summary>
/// One pooled battle effect (SceneControl.GetEffect hands out the ones not Working): plays an
/// effect clip at a point, facing dir, for a time (0 = until its clip ends, or until Stop), then
/// hides and calls the end handler.
/// </summary>
public class EffectControl : MonoBehaviour
{
    public delegate void EndHandler();

    private SpriteAnimation m_sAnimation;
    private SpriteRenderer m_sRender;
    /// <summary>
    /// Loaded clips by the name asked for; the key doubles as the animation's state name.
    /// </summary>
    private Dictionary<string, SpriteAnimationClip> m_dClips = new Dictionary<string, SpriteAnimationClip>();
    private bool m_bWorking = false;
    /// <summary>
    /// Seconds left to show; -1 means no timer, so the effect stays until Stop or Visible = false.
    /// </summary>
    private float m_fLeftTime = 0;
    private EndHandler m_hEnd = null;

    public bool Working
    {
        get { return m_bWorking; }
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set
        {
            gameObject.SetActiveRecursively(value);
            // Any hide, not only Stop, clears Working, but this path never calls the end handler.
            if (!value)
                m_bWorking = false;
        }
    }

    void Awake()
    {
        m_sAnimation = GetComponent<SpriteAnimation>();
        m_sRender = GetComponent<SpriteRenderer>();
    }

    SpriteAnimationClip LoadClip(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        SpriteAnimationClip clip;
        if (m_dClips.TryGetValue(name, out clip))
            return clip;
        // A failed load gives null and is not cached, so a later call with the same name tries the
        // bundle again.
        clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(name), string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        if (clip != null)
        {
            m_dClips[name] = clip;
            if (m_sAnimation != null)
                m_sAnimation.AddClip(clip, name);
        }
        return clip;
    }

    public void LoadAsset(int effectId)
    {
        ModelEffect model = SceneControl.mSelf != null ? SceneControl.mSelf.GetEffectModelById(effectId) : null;
        if (model != null)
            LoadClip(model.Name);
    }

    public void SetDePth(int depth)
    {
        if (m_sRender != null)
            m_sRender.depth = depth;
    }

    public void PlayEffect(string name, float time, int renderMode, int dir, float x, float y)
    {
        SpriteAnimationClip clip = LoadClip(name);
        Vector3 pos = transform.position;
        pos.x = x;
        pos.y = y;
        transform.position = pos;
        Vector3 scale = transform.localScale;
        // A negative dir mirrors the sprite through the x scale and keeps its size: scale.x 2 with
        // dir -1 gives -2, and dir 0 or 1 gives 2.
        scale.x = Mathf.Abs(scale.x) * (dir < 0 ? -1 : 1);
        transform.localScale = scale;
        Visible = true;
        m_bWorking = true;
        // A positive time wins, then the clip's positive length, then -1. Time 0 with a 1.5 s clip
        // hides after 1.5 s; with no clip loaded the effect never times out.
        m_fLeftTime = time > 0 ? time : (clip != null && clip.length > 0 ? clip.length : -1);
        // Without a clip the effect is still shown and Working; only nothing plays.
        if (m_sAnimation != null && clip != null)
            m_sAnimation.Play(name);
    }

    public void PlayEffect(int effectId, int dir, float x, float y)
    {
        PlayEffect(effectId, dir, x, y, null);
    }

    public void PlayEffect(int effectId, int dir, float x, float y, EndHandler handler)
    {
        ModelEffect model = SceneControl.mSelf != null ? SceneControl.mSelf.GetEffectModelById(effectId) : null;
        if (model == null)
        {
            if (handler != null)
                handler();
            return;
        }
        PlayEffect(model.Name, model.Time, model.RenderMode, dir, x, y);
        // Set after the play, so it replaces the handler of an earlier unfinished play, and that
        // earlier handler is never called.
        m_hEnd = handler;
    }

    public void Stop()
    {
        if (m_sAnimation != null)
            m_sAnimation.Stop();
        Visible = false;
        // The handler is taken out and cleared before it runs, so a handler that starts a new play
        // on this effect keeps that play's handler.
        EndHandler end = m_hEnd;
        m_hEnd = null;
        if (end != null)
            end();
    }

    void Update()
    {
        // Hidden effects and untimed ones (-1) do not count down.
        if (!m_bWorking || m_fLeftTime < 0)
            return;
        m_fLeftTime -= Time.deltaTime;
        if (m_fLeftTime <= 0)
            Stop();
    }

    /// <summary>
    /// Drops the end handler and the loaded clips and destroys the effect object.
    /// </summary>
    public void DestoryAll()
    {
        m_hEnd = null;
        m_bWorking = false;
        m_dClips.Clear();
        Destroy(gameObject);
    }
}
