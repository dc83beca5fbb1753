/*
 * A state node that plays a sprite clip, starts its effect clips, tints the tree's renderer over
 * the state length, and decides when to leave along its links. Init resolves the clip path and up
 * to three effect rows from CDataMgr tables for an actor index. Start plays the clip and effects
 * and fixes the length, Update advances the clock each frame, and ChangeState reaches the next
 * state through any chain of non-state nodes. A request that a link lets through only after the
 * state ends is kept in m_LateMessage, and Update performs it once the length has run out.
 * EffectClip holds the values read from one effects-table row.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;
using System;

public class EffectClip
{
    public SpriteAnimationClip m_Clip;
    public string m_strName;
    public float m_fTime;
    public SpriteRenderMode m_RenderMode;
    public int m_DepthOffset;
    public string m_strBone;
    public float m_fOffsetX;
    public float m_fOffsetY;
}

[Serializable]
public class AnimationStatus : AnimationNode
{
    public string m_AnimationName { get; set; }
    public bool m_bSmooth = true;
    public bool m_bLoop = false;
    [NonSerialized]
    //for animation fade
    private float m_fFadeTime = 0f;
    //play not loop animaition,
    //if animation wrongtime the max time,using it
    public float m_fCustomTime = 0f;

    public float m_fWaitTime = 0f;//wait time after play end

    [NonSerialized]
    public Color m_FadeColor = Color.white;
    /// <summary>
    /// Chooses how Update blends the renderer color between m_FadeColor and white across the state
    /// length.
    /// </summary>
    public FadeColorMode m_eFadeColorMode;
    /// <summary>
    /// Stored channels of the non-serialized m_FadeColor; OnLoad and Init copy them in, and OnSave
    /// copies them out.
    /// </summary>
    public float m_FadeColorA;
    public float m_FadeColorR;
    public float m_FadeColorG;
    public float m_FadeColorB;

    [NonSerialized]
    private SpriteAnimationClip m_EffectClip = null;
    [NonSerialized]
    private string m_strEffectFile = null;
    [NonSerialized]
    private string m_strEffectName = null;
    [NonSerialized]
    private float m_fEffectTime = 0.0f;
    [NonSerialized]
    private AnimationTree m_Parent;
    [NonSerialized]
    private string m_strCurrAnimation;
    [NonSerialized]
    private float m_fCurrentTime;
    [NonSerialized]
    private SpriteAnimationState m_SpriteAnimationState;
    /// <summary>
    /// Input to follow once the length runs out; "none" means nothing is pending, and Start resets
    /// it to that.
    /// </summary>
    [NonSerialized]
    public string m_LateMessage;
    /// <summary>
    /// Length used for timing: the longer of the clip length and m_fCustomTime, or m_fCustomTime
    /// alone when no clip is found.
    /// </summary>
    [NonSerialized]
    private float m_fLength;
    /// <summary>
    /// Seconds left in a pause set by Pause; while it is positive, Update only counts it down.
    /// </summary>
    [NonSerialized]
    private float m_fPauseTime = 0f;

    [NonSerialized]
    private List<EffectClip> m_EffectClips;
    [NonSerialized]
    public List<EffectNode> m_EffectNodes;

    //for changeClip
    [NonSerialized]
    private string m_CurrClipPath;
    public float Length
    {
        get { return m_fLength; }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        m_FadeColor.a = m_FadeColorA;
        m_FadeColor.r = m_FadeColorR;
        m_FadeColor.g = m_FadeColorG;
        m_FadeColor.b = m_FadeColorB;
    }
    public override void OnSave()
    {
        base.OnSave();
        m_FadeColorA = m_FadeColor.a;
        m_FadeColorR = m_FadeColor.r;
        m_FadeColorG = m_FadeColor.g;
        m_FadeColorB = m_FadeColor.b;
    }
    public override void Init(AnimationTree aniTree, int index)
    {
        base.Init(aniTree, index);

        // Init has to run before Start, Update or ChangeState, because all of them reach the tree
        // through m_Parent.
        m_Parent = aniTree;
        //load color
        m_FadeColor.a = m_FadeColorA;
        m_FadeColor.r = m_FadeColorR;
        m_FadeColor.g = m_FadeColorG;
        m_FadeColor.b = m_FadeColorB;

        // The lists are created only once, so a second Init appends more effect clips to the same
        // list.
        if (m_EffectClips == null)
            m_EffectClips = new List<EffectClip>();

        if (m_EffectNodes == null)
            m_EffectNodes = new List<EffectNode>();

        // The actor row for this index is read under the node name, and its value is the clip
        // path; with no entry, neither a clip nor any effects are loaded here.
        object path = CDataMgr.Actor.GetData(index, m_Name);
        if (path != null)
        {
            m_CurrClipPath = (string)path;
            m_CurrClipPath = m_CurrClipPath.Trim();
            ChangeClip();
            // Each effect is looked up under the node name plus its suffix; the offsets put the
            // effects one, two and three depth steps below the character's renderer.
            CreateEffectClip(index, "_Effect_01", -1);
            CreateEffectClip(index, "_Effect_02", -2);
            CreateEffectClip(index, "_Effect_03", -3);
        }
    }
    public override void ChangeClip()
    {
        if (m_CurrClipPath != null && m_CurrClipPath != string.Empty)
        {
            // A path of "0" loads nothing.
            if (m_CurrClipPath == "0")
                return;
            string downAssetPath = BundleManager.GetDownLoadAssetPath(m_CurrClipPath);
            if (downAssetPath != null && downAssetPath != string.Empty)
            {
                UnityEngine.Object obj = Singleton<Client>.Instance.BundleManager.LoadBundleResource(downAssetPath, string.Empty, true, typeof(UnityEngine.Object));
                SpriteAnimationClip clip = obj as SpriteAnimationClip;

                if (clip != null)
                {
                    // The equipment may replace the loaded clip; the clip actually added sets
                    // m_AnimationName, which Start plays when no input names a clip.
                    clip = m_Parent.Equip.Change(clip);
                    m_Parent.m_SpriteAnimation.AddClip(clip);
                    m_AnimationName = clip.name;
                }
            }
        }
    }
    private void CreateEffectClip(int index, string str, int depthoffset)
    {
        object data = CDataMgr.Actor.GetData(index, m_Name + str);
        if (data != null)
        {
            // The effect id from the actor row selects an effects-table line; its columns 1 to 6
            // give the asset path, duration, render-mode flag, bone, and x and y offsets.
            WDBSheetLine line = CDataMgr.Effects.GetData((int)data);
            if (line != null)
            {
                EffectClip effectClip = new EffectClip();
                string strAssetPath = BundleManager.GetDownLoadAssetPath((string)line.GetData(1));
                effectClip.m_Clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(strAssetPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
                effectClip.m_fTime = (float)line.GetData(2);
                // A flag of 0 selects additive blending; any other value selects alpha blending.
                effectClip.m_RenderMode = ((int)line.GetData(3) == 0) ? SpriteRenderMode.AlphaAdditive : SpriteRenderMode.AlphaBlend;
                effectClip.m_strBone = (string)line.GetData(4);
                // A bone value of "0" becomes null, so no bone name is passed on when the effect
                // plays.
                if (effectClip.m_strBone == "0")
                    effectClip.m_strBone = null;
                effectClip.m_DepthOffset = depthoffset;
                effectClip.m_fOffsetX = (float)line.GetData(5);
                effectClip.m_fOffsetY = (float)line.GetData(6);
                m_EffectClips.Add(effectClip);
            }
        }
    }
    /// <summary>
    /// Returning true makes this node a stop for the chain walk in ChangeState, while base nodes
    /// return false and are passed through.
    /// </summary>
    public override bool IsState()
    {
        return true;
    }
    public override void Update()
    {
        // Paused time does not count toward the length. When the countdown ends, the clip resumes
        // and the same frame advances the clock; if the clip is no longer paused, this frame is
        // skipped and the next one proceeds, since the countdown is no longer positive.
        if (m_fPauseTime > 0f)
        {
            m_fPauseTime -= UnityEngine.Time.smoothDeltaTime;
            // A state without a clip has a null animation state, so there is no clip to resume
            // when its pause ends.
            if (m_fPauseTime <= 0f && (m_SpriteAnimationState == null || m_SpriteAnimationState.isPaused))//rest
            {
                m_fPauseTime = 0f;
                if (m_SpriteAnimationState != null)
                    m_Parent.m_SpriteAnimation.Resume(m_strCurrAnimation);
            }
            else return;
        }

        m_fCurrentTime += UnityEngine.Time.smoothDeltaTime;
        // At the length, a looping state restarts a clip that does not loop by itself. Any other
        // state takes a pending late transition at once, or, after a further m_fWaitTime, fires
        // and clears the tree's end callback.
        if (m_fCurrentTime >= m_fLength)
        {
            if (m_bLoop)
            {
                // A clip with the Loop wrap mode repeats on its own, so the clock is left running
                // past the length.
                if (m_SpriteAnimationState != null && m_SpriteAnimationState.wrapMode != WrapMode.Loop)
                {
                    m_Parent.m_SpriteAnimation.Play(m_strCurrAnimation);
                    m_fCurrentTime = 0f;
                }
            }
            else
            {
                if (m_LateMessage != "none")
                {
                    // The start callback saved with the late request goes to the tree, so the next
                    // state's Start runs it.
                    m_Parent.m_AnimationStart = m_NextAnimationStart;
                    m_NextAnimationStart = null;
                    // Forced, so the immediate flag and the length test are bypassed, but the
                    // accept time still applies.
                    ChangeState(m_LateMessage, true, null);
                }
                else if (m_fCurrentTime >= m_fLength + m_fWaitTime)
                {
                    if (m_Parent.m_AnimationEnd != null)
                    {
                        // The callback is cleared before it runs, so an end callback it installs
                        // is not wiped afterwards.
                        AnimationTrigger tempEnd = m_Parent.m_AnimationEnd;
                        m_Parent.m_AnimationEnd = null;
                        tempEnd();
                    }
                }

            }
        }
        else
        {
            // While the tree's color is set from outside, the fade does not touch the renderer
            // color.
            if (m_Parent != null && m_Parent.SetColored == true)
                return;
            // Each channel not equal to 1 is blended toward white as fade + v * (1 - fade); with a
            // fade alpha of 0.2 and v = 0.5, alpha is 0.2 + 0.5 * 0.8 = 0.6. This branch runs only
            // while the clock is below the length, so every division sees a positive length.
            switch (m_eFadeColorMode)
            {
			    case FadeColorMode.E_FCM_Out:
				    // v falls from 1 to 0, so the color starts white and ends at m_FadeColor.
				    float lOutV = 1f - m_fCurrentTime / m_fLength;
				    if (m_FadeColor.a != 1f)
					    m_Parent.m_SpriteRenderer.color.a = m_FadeColor.a + lOutV * (1f - m_FadeColor.a);
				    if (m_FadeColor.r != 1f)
					    m_Parent.m_SpriteRenderer.color.r = m_FadeColor.r + lOutV * (1f - m_FadeColor.r);
				    if (m_FadeColor.g != 1f)
					    m_Parent.m_SpriteRenderer.color.g = m_FadeColor.g + lOutV * (1f - m_FadeColor.g);
				    if (m_FadeColor.b != 1f)
					    m_Parent.m_SpriteRenderer.color.b = m_FadeColor.b + lOutV * (1f - m_FadeColor.b);
				    break;
			    case FadeColorMode.E_FCM_In:
				    // v rises from 0 to 1, so the color moves from m_FadeColor to white.
				    float lInV = m_fCurrentTime / m_fLength;
				    if (m_FadeColor.a != 1f)
					    m_Parent.m_SpriteRenderer.color.a = m_FadeColor.a + lInV * (1f - m_FadeColor.a);
				    if (m_FadeColor.r != 1f)
					    m_Parent.m_SpriteRenderer.color.r = m_FadeColor.r + lInV * (1f - m_FadeColor.r);
				    if (m_FadeColor.g != 1f)
					    m_Parent.m_SpriteRenderer.color.g = m_FadeColor.g + lInV * (1f - m_FadeColor.g);
				    if (m_FadeColor.b != 1f)
					    m_Parent.m_SpriteRenderer.color.b = m_FadeColor.b + lInV * (1f - m_FadeColor.b);
				    break;
			    case FadeColorMode.E_FCM_Pingpong:
				    float lV = 0f;
				    // v goes from 1 to 0 over the first half and back to 1 over the second; with a
				    // length of 2 and time 0.5, v = 1 - 0.5 / 1 = 0.5.
				    float lHalfLength = m_fLength * 0.5f;
				    if (m_fCurrentTime < lHalfLength)
					    lV = 1f - m_fCurrentTime / lHalfLength;
				    else
					    lV = m_fCurrentTime / lHalfLength - 1f;
				    if (m_FadeColor.a != 1f)
					    m_Parent.m_SpriteRenderer.color.a = m_FadeColor.a + lV * (1f - m_FadeColor.a);
				    if (m_FadeColor.r != 1f)
					    m_Parent.m_SpriteRenderer.color.r = m_FadeColor.r + lV * (1f - m_FadeColor.r);
				    if (m_FadeColor.g != 1f)
					    m_Parent.m_SpriteRenderer.color.g = m_FadeColor.g + lV * (1f - m_FadeColor.g);
				    if (m_FadeColor.b != 1f)
					    m_Parent.m_SpriteRenderer.color.b = m_FadeColor.b + lV * (1f - m_FadeColor.b);
				    break;
		    }
        }
    }
    public override AnimationNodeIns InstanceNode()
    {
        return new AnimationStatusIns(this);
    }
    public override void Start(string strInput)
    {
        // Resetting the clock and the pending message makes each entry start fresh, even when the
        // same state is entered again.
        m_fCurrentTime = 0f;
        m_LateMessage = "none";

        // Each start resets the tint to white unless the color is controlled from outside.
        if (m_Parent != null && m_Parent.SetColored == false)
        {
            m_Parent.m_SpriteRenderer.color.a = 1f;
            m_Parent.m_SpriteRenderer.color.r = 1f;
            m_Parent.m_SpriteRenderer.color.g = 1f;
            m_Parent.m_SpriteRenderer.color.b = 1f;
        }
        // An output string passed on by the previous node names the clip to play; otherwise the
        // state's own clip is used.
        if (strInput != null)
        {
            m_strCurrAnimation = strInput;
        }
        else
            m_strCurrAnimation = m_AnimationName;
        // A missing clip still gives a timed state of m_fCustomTime seconds; with a custom time of
        // 0, the state ends on its next Update.
        if (m_strCurrAnimation == null || m_Parent.m_SpriteAnimation[m_strCurrAnimation] == null)
        {
            m_fLength = m_fCustomTime;
            m_SpriteAnimationState = null;
        }
        else
        {
            m_Parent.m_SpriteAnimation.smoothAnimation = m_bSmooth;
            // ChangeState writes the link's fade time just before calling Start. A positive value
            // cross-fades; otherwise every clip is stopped and this one is played.
            if (m_fFadeTime > 0f)
            {
                m_Parent.m_SpriteAnimation.CrossFade(m_strCurrAnimation, m_fFadeTime);
            }
            else
            {
                m_Parent.m_SpriteAnimation.StopAll();
                m_Parent.m_SpriteAnimation.Play(m_strCurrAnimation);
            }
            m_SpriteAnimationState = m_Parent.m_SpriteAnimation[m_strCurrAnimation];
            // A custom time longer than the clip holds the state after the clip ends: a 0.8 s clip
            // with a custom time of 1.2 lasts 1.2 s, while a shorter custom time has no effect.
            m_fLength = (m_fCustomTime > m_SpriteAnimationState.length) ? m_fCustomTime : m_SpriteAnimationState.length;
        }
        // Effects start again on every entry, and their nodes are collected so that leaving the
        // state can release them.
        foreach (EffectClip ef in m_EffectClips)
        {
            if (ef.m_Clip != null)
                m_EffectNodes.Add(m_Parent.PlayEffect(ef.m_Clip, ef.m_RenderMode, ef.m_fTime, ef.m_DepthOffset, ef.m_strBone, ef.m_fOffsetX, ef.m_fOffsetY));
        }
        // The start callback is cleared before it is invoked, so it runs only for the state that
        // actually starts.
        if (m_Parent.m_AnimationStart != null)
        {
            AnimationTrigger tempStart = m_Parent.m_AnimationStart;
            m_Parent.m_AnimationStart = null;
            tempStart();
        }
    }
    public bool Contain(string strMessage)
    {
        return m_Connects.ContainsKey(strMessage);
    }
    public void ChangeState(string strMessage, bool bForce, AnimationTrigger animationStart)
    {
        // A missing key throws KeyNotFoundException, so Contain should be checked first.
        AnimationConnect connect = m_Connects[strMessage];

        // Before the link's accept time, the request is dropped, not queued.
        if (m_fCurrentTime >= connect.m_fAcceptTime)
        {
            // The switch happens now if it is forced, if the link changes immediately, or once the
            // clock is past the length; otherwise a link with a target is queued in m_LateMessage
            // for Update.
            if (bForce || connect.m_bChangeImmediate || m_fCurrentTime > m_fLength)
            {
                // Leaving early releases every effect; leaving at or after the length releases
                // only nodes with a length of -1, and the others are left running.
                if (m_fCurrentTime < m_fLength)
                {
                    foreach (EffectNode node in m_EffectNodes)
                    {
                        m_Parent.CacheEffect(node);
                    }
                }
                else
                {
                    foreach (EffectNode node in m_EffectNodes)
                    {
                        if(Mathf.Approximately(node.fLength,-1f))
                            m_Parent.CacheEffect(node);
                    }
                }
                m_EffectNodes.Clear();

                // The output passed along starts as this node's m_strOutput and is replaced by
                // each intermediate node's output.
                string strFinalMessage = m_strOutput;

                // Starts each non-state node and follows its "none" link until it reaches a state
                // or a null target; a non-state node without a "none" link throws.
                while (connect.m_ConnectNode != null && !connect.m_ConnectNode.IsState())
                {
                    connect.m_ConnectNode.Start(strFinalMessage);
                    strFinalMessage = connect.m_ConnectNode.m_strOutput;
                    connect = connect.m_ConnectNode.m_Connects["none"];
                }

                // A null target ends the chain without changing state, so the current state stays
                // current.
                if (connect.m_ConnectNode != null)
                {
                    m_NextAnimationStart = null;
                    m_Parent.m_CurrentState = connect.m_ConnectNode as AnimationStatus;
                    // The link's fade time is written into the next state before its Start reads
                    // it.
                    m_Parent.m_CurrentState.m_fFadeTime = connect.m_fFadeTime;
                    m_Parent.m_CurrentState.Start(strFinalMessage);
                }
            }
            else
            {
                if (connect.m_ConnectNode != null)
                {
                    m_LateMessage = strMessage;
                    m_NextAnimationStart = animationStart;
                }
            }
        }
    }
    /// <summary>
    /// Pauses only the current clip; Update counts fTime down and then resumes it.
    /// </summary>
    public void Pause(float fTime)
    {
        m_fPauseTime = fTime;
        m_Parent.m_SpriteAnimation.Pause(m_strCurrAnimation);
    }
}
