/*
 * Reads the Stand and Run clip names from a table row and loads both from the bundles into the
 * SpriteAnimation as the states "stand" and "run". Each frame it moves toward the owner's position
 * plus m_vOffset at m_fSpeed units per second. LoadConfig must come before LoadAllAsset: the names
 * are empty until then, and an empty name adds no clip. The clip switches only when the moving
 * state changes, so a playing clip is not restarted every frame.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

/// <summary>
/// The companion that floats beside its owner (ActionControl): reads its Stand and Run clips from
/// the Fairys table row, follows the owner at m_vOffset, and runs while the owner moves.
/// </summary>
public class FairyControl : MonoBehaviour
{
    public Vector3 m_vOffset = new Vector3(-40, 40, 0);
    public float m_fSpeed = 300f;

    private ActionControl m_cAction;
    private SpriteAnimation m_sAnimation;
    private string m_sStand = string.Empty;
    private string m_sRun = string.Empty;
    /// <summary>
    /// Update does nothing while this is false or while no owner is set; EmptyFairy clears the
    /// owner.
    /// </summary>
    private bool m_bWorking = true;
    private bool m_bRunning = false;

    public ActionControl ActionControl
    {
        get { return m_cAction; }
        set { m_cAction = value; }
    }

    public bool Working
    {
        get { return m_bWorking; }
        set { m_bWorking = value; }
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActiveRecursively(value); }
    }

    public void LoadConfig(WDBData data, WDBSheetLine line)
    {
        int index = 0;
        if (data.GetFieldByName("Stand", out index))
            m_sStand = line.GetData(index).ToString();
        if (data.GetFieldByName("Run", out index))
            m_sRun = line.GetData(index).ToString();
    }

    void AddClip(string name, string state)
    {
        if (string.IsNullOrEmpty(name) || m_sAnimation == null)
            return;
        // A clip that fails to load is simply not added under its state.
        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(name), string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        if (clip != null)
            m_sAnimation.AddClip(clip, state);
    }

    /// <summary>
    /// The clip names LoadAllAsset needs, in a new list the caller may change.
    /// </summary>
    public List<string> GetAllAsset()
    {
        List<string> assets = new List<string>();
        if (!string.IsNullOrEmpty(m_sStand))
            assets.Add(m_sStand);
        if (!string.IsNullOrEmpty(m_sRun))
            assets.Add(m_sRun);
        return assets;
    }

    public void LoadAllAsset()
    {
        if (m_sAnimation == null)
            m_sAnimation = GetComponent<SpriteAnimation>();
        if (m_sAnimation == null)
            return;
        m_sAnimation.Clear();
        AddClip(m_sStand, "stand");
        AddClip(m_sRun, "run");
        m_sAnimation.Play("stand");
        // This matches the stand clip just started, so the next Update switches to run only if the
        // owner is already away.
        m_bRunning = false;
    }

    void Update()
    {
        if (!m_bWorking || m_cAction == null)
            return;
        Vector3 target = m_cAction.transform.position + m_vOffset;
        Vector3 pos = transform.position;
        float dis = Vector3.Distance(pos, target);
        // Within one unit of the target the companion counts as arrived and stands.
        bool run = dis > 1f;
        if (run)
        {
            float step = m_fSpeed * Time.deltaTime;
            // A step that would pass the target lands on it. At speed 300 and 0.02 s a frame the
            // step is 6, so from distance 4 it snaps onto the target, and from distance 10 it
            // moves 6 closer.
            transform.position = dis <= step ? target : pos + (target - pos).normalized * step;
        }
        if (run != m_bRunning && m_sAnimation != null)
        {
            m_sAnimation.Play(run ? "run" : "stand");
            m_bRunning = run;
        }
    }

    /// <summary>
    /// Leaves the owner and hides.
    /// </summary>
    public void EmptyFairy()
    {
        m_cAction = null;
        Visible = false;
    }

    public void DestoryAll()
    {
        m_cAction = null;
        Destroy(gameObject);
    }
}
