/*
 * Plays one state of an animation tree on a sprite. Init reads the clip path and up to three
 * effect clips from the actor table. Start plays the clip and its effects and fixes the state's
 * length. Update advances time each frame, tints the renderer by the fade mode, and fires deferred
 * transitions or the end trigger. ChangeState moves the parent tree's current state along the
 * node's connections, passing through non-state nodes. Timing, pause and the pending message live
 * on this instance, while the renderer, sprite animation, triggers and current state belong to the
 * parent, so Init must run before Start or Update.
 */
using EasyMotion2D;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationStatusIns : AnimationNodeIns
{
    /// <summary>
    /// Cross-fade duration for the next Start, set by ChangeState from the connection that led
    /// here.
    /// </summary>
    private float m_fFadeTime;
    public Color m_FadeColor = Color.white;
    public FadeColorMode m_eFadeColorMode;
    /// <summary>
    /// Effect definitions loaded in Init and replayed on every Start.
    /// </summary>
    private List<EffectClip> m_EffectClips = new List<EffectClip>();
    /// <summary>
    /// Effects spawned by the latest Start; they are handed to the parent's cache and the list is
    /// cleared when the state is left.
    /// </summary>
    public List<EffectNode> m_EffectNodes = new List<EffectNode>();
    private SpriteAnimationClip m_EffectClip;
    private string m_strEffectFile;
    private string m_strEffectName;
    private float m_fEffectTime;
    private AnimationTreeIns m_Parent;
    /// <summary>
    /// Name passed to the sprite animation: the Start input if one is given, else m_AnimationName.
    /// </summary>
    private string m_strCurrAnimation;
    private float m_fCurrentTime;
    private SpriteAnimationState m_SpriteAnimationState;
    /// <summary>
    /// Message of a transition waiting for the clip to end; "none" means nothing is pending.
    /// </summary>
    public string m_LateMessage;
    /// <summary>
    /// Effective duration: the larger of the clip length and the node's custom time.
    /// </summary>
    private float m_fLength;
    /// <summary>
    /// Remaining pause in seconds; while it is positive, Update only counts it down.
    /// </summary>
    private float m_fPauseTime;
    /// <summary>
    /// Clip path read from the actor table in Init, trimmed.
    /// </summary>
    private string m_CurrClipPath;

    public AnimationStatusIns(AnimationNode node) : base(node)
    {
    }

    /// <summary>
    /// Check this before ChangeState, whose dictionary lookup throws on an unknown message.
    /// </summary>
    public bool Contain(string strMessage)
    {
        return base.mNode.m_Connects.ContainsKey(strMessage);
    }

    public override bool ChangeClip()
    {
        // A null or empty path leaves the clip name unchanged and reports success, and so does the
        // literal "0".
        bool bResult = true;
        if ((this.m_CurrClipPath != null) && (this.m_CurrClipPath != string.Empty))
        {
            if (this.m_CurrClipPath == "0")
            {
                return bResult;
            }
            bool bFound = false;
            // The clip name is the text after the last slash, e.g. "a/b/run" gives "run"; a path
            // with no slash is used whole.
            string name = this.m_CurrClipPath.Substring(this.m_CurrClipPath.LastIndexOf("/") + 1);
            foreach (SpriteAnimationClip clip in SpriteAnimationUtility.GetAnimationClips(this.m_Parent.m_SpriteAnimation))
            {
                if (clip.name.Equals(name))
                {
                    bFound = true;
                    break;
                }
            }
            // A clip already on the sprite animation is reused by name; otherwise it is loaded
            // from a bundle, passed through the parent's Equip.Change, and added.
            if (bFound)
            {
                this.m_AnimationName = name;
            }
            else
            {
                // If no download path is found, nothing is loaded and the result stays true.
                string downLoadAssetPath = BundleManager.GetDownLoadAssetPath(this.m_CurrClipPath);
                if ((downLoadAssetPath != null) && (downLoadAssetPath != string.Empty))
                {
                    SpriteAnimationClip loadedClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(downLoadAssetPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
                    if (loadedClip != null)
                    {
                        loadedClip = this.m_Parent.Equip.Change(loadedClip);
                        this.m_AnimationName = loadedClip.name;
                        this.m_Parent.m_SpriteAnimation.AddClip(loadedClip);
                    }
                    else
                    {
                        // A failed load is the only case that returns false, and Init passes that
                        // result back to its caller.
                        bResult = false;
                        if (AnimationTreeIns.LoadAllAnim)
                        {
                            Debug.Log("Animation " + downLoadAssetPath + " is empty");
                        }
                    }
                }
            }
        }
        return bResult;
    }

    public void ChangeState(string strMessage, bool bForce, AnimationTrigger animationStart)
    {
        // Transitions are ignored until the state has run for at least the connection's accept
        // time.
        AnimationConnect connect = base.mNode.m_Connects[strMessage];
        if (this.m_fCurrentTime >= connect.m_fAcceptTime)
        {
            // Unless the call is forced or the connection is immediate, a message arriving before
            // the end is stored and applied by Update once the length is reached. A later message
            // replaces an earlier one, and a message whose target node is null is dropped.
            if (!bForce && !connect.m_bChangeImmediate)
            {
                if (this.m_fCurrentTime <= this.m_fLength)
                {
                    if (connect.m_ConnectNode != null)
                    {
                        this.m_LateMessage = strMessage;
                        this.m_NextAnimationStart = animationStart;
                    }
                    return;
                }
            }
            // Leaving early hands every spawned effect to the parent's cache; leaving at or after
            // the end hands over only those whose fLength is -1. The list is cleared either way.
            if (this.m_fCurrentTime < this.m_fLength)
            {
                foreach (EffectNode effectNode in this.m_EffectNodes)
                {
                    this.m_Parent.CacheEffect(effectNode);
                }
            }
            else
            {
                foreach (EffectNode effectNode in this.m_EffectNodes)
                {
                    if (Mathf.Approximately(effectNode.fLength, -1f))
                    {
                        this.m_Parent.CacheEffect(effectNode);
                    }
                }
            }
            this.m_EffectNodes.Clear();
            // Each non-state node on the path is started in turn with the previous node's output
            // as input, then the walk follows its "none" connection; each such node must have one,
            // or the lookup throws.
            string strInput = base.mNode.m_strOutput;
            while ((connect.m_ConnectNode != null) && !connect.m_ConnectNode.IsState())
            {
                connect.m_ConnectNode.Start(strInput);
                strInput = connect.m_ConnectNode.m_strOutput;
                connect = connect.m_ConnectNode.m_Connects["none"];
            }
            // A null target ends the walk with no state change.
            if (connect.m_ConnectNode != null)
            {
                this.m_NextAnimationStart = null;
                this.m_Parent.m_CurrentState = this.m_Parent.GetAnimInsByAnimNode(connect.m_ConnectNode) as AnimationStatusIns;
                // If the target's instance is not a status instance, its "none" connection is
                // followed one more step.
                if (this.m_Parent.m_CurrentState == null)
                {
                    connect = connect.m_ConnectNode.m_Connects["none"];
                    this.m_Parent.m_CurrentState = this.m_Parent.GetAnimInsByAnimNode(connect.m_ConnectNode) as AnimationStatusIns;
                }
                // Fade time comes from the last connection used, so Start cross-fades when it is
                // positive.
                this.m_Parent.m_CurrentState.m_fFadeTime = connect.m_fFadeTime;
                this.m_Parent.m_CurrentState.Start(strInput);
            }
        }
    }

    private void CreateEffectClip(int index, string str, int depthoffset)
    {
        // The actor-table key is the node name plus the suffix, e.g. node "Idle" with "_Effect_01"
        // gives "Idle_Effect_01"; a missing entry adds no effect.
        object effectId = CDataMgr.Actor.GetData(index, base.mNode.m_Name + str);
        if (effectId != null)
        {
            // Effect row columns are 1 asset path, 2 time, 3 render mode (0 is Basic, any other
            // value RenderToTexture), 4 bone ("0" becomes null), and 5 and 6 offsets. Each cast
            // unboxes, so the cell must hold exactly that type.
            WDBSheetLine data = CDataMgr.Effects.GetData((int) effectId);
            if (data != null)
            {
                EffectClip item = new EffectClip();
                string downLoadAssetPath = BundleManager.GetDownLoadAssetPath((string) data.GetData(1));
                // A failed load still adds the entry with a null clip, which Start skips.
                item.m_Clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(downLoadAssetPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
                item.m_fTime = (float) data.GetData(2);
                item.m_RenderMode = ((int) data.GetData(3)) == 0 ? SpriteRenderMode.Basic : SpriteRenderMode.RenderToTexture;
                item.m_strBone = (string) data.GetData(4);
                if (item.m_strBone == "0")
                {
                    item.m_strBone = null;
                }
                item.m_DepthOffset = depthoffset;
                item.m_fOffsetX = (float) data.GetData(5);
                item.m_fOffsetY = (float) data.GetData(6);
                this.m_EffectClips.Add(item);
            }
        }
    }

    public void Pause(float fTime)
    {
        // Update holds state time still until this runs out, then resumes the clip if it is still
        // paused.
        this.m_fPauseTime = fTime;
        this.m_Parent.m_SpriteAnimation.Pause(this.m_strCurrAnimation);
    }

    public override void Start(string strInput)
    {
        this.m_fCurrentTime = 0f;
        // Resetting the pending message here discards any transition left over from the previous
        // run.
        this.m_LateMessage = "none";
        // The renderer color is reset to white on each Start unless the parent has SetColored.
        if ((this.m_Parent != null) && !this.m_Parent.SetColored)
        {
            this.m_Parent.m_SpriteRenderer.color.a = 1f;
            this.m_Parent.m_SpriteRenderer.color.r = 1f;
            this.m_Parent.m_SpriteRenderer.color.g = 1f;
            this.m_Parent.m_SpriteRenderer.color.b = 1f;
        }
        AnimationStatus mNode = base.mNode as AnimationStatus;
        if (strInput != null)
        {
            this.m_strCurrAnimation = strInput;
        }
        else
        {
            this.m_strCurrAnimation = this.m_AnimationName;
        }
        // If the name is null or the sprite animation has no such clip, only the custom time sets
        // the length and the state handle is null, so Update runs on timing alone.
        if ((this.m_strCurrAnimation != null) && (this.m_Parent.m_SpriteAnimation[this.m_strCurrAnimation] != null))
        {
            this.m_Parent.m_SpriteAnimation.smoothAnimation = mNode.m_bSmooth;
            // A positive fade time cross-fades from the current clip; otherwise all clips stop and
            // this one plays from the start.
            if (this.m_fFadeTime > 0f)
            {
                this.m_Parent.m_SpriteAnimation.CrossFade(this.m_strCurrAnimation, this.m_fFadeTime);
            }
            else
            {
                this.m_Parent.m_SpriteAnimation.StopAll();
                this.m_Parent.m_SpriteAnimation.Play(this.m_strCurrAnimation);
            }
            this.m_SpriteAnimationState = this.m_Parent.m_SpriteAnimation[this.m_strCurrAnimation];
            // E.g. custom time 1.5 with a 1.2-second clip gives a length of 1.5, and custom time 0
            // gives 1.2.
            this.m_fLength = (mNode.m_fCustomTime > this.m_SpriteAnimationState.length) ? mNode.m_fCustomTime : this.m_SpriteAnimationState.length;
        }
        else
        {
            this.m_fLength = mNode.m_fCustomTime;
            this.m_SpriteAnimationState = null;
        }
        foreach (EffectClip clip in this.m_EffectClips)
        {
            if (clip.m_Clip != null)
            {
                // Spawned effect nodes are kept so ChangeState can return them to the parent's
                // cache.
                this.m_EffectNodes.Add(this.m_Parent.PlayEffect(clip.m_Clip, clip.m_RenderMode, clip.m_fTime, clip.m_DepthOffset, clip.m_strBone, clip.m_fOffsetX, clip.m_fOffsetY));
            }
        }
        if (this.m_Parent.m_AnimationStart != null)
        {
            // The trigger is cleared before it runs, so it fires once and a callback that sets a
            // new trigger keeps it.
            AnimationTrigger mAnimationStart = this.m_Parent.m_AnimationStart;
            this.m_Parent.m_AnimationStart = null;
            mAnimationStart.Invoke();
        }
    }

    public override bool Init(AnimationTreeIns aniTree, int index, bool bEffect)
    {
        bool bResult = true;
        base.Init(aniTree, index, bEffect);
        this.m_Parent = aniTree;
        // Without bEffect, the fade color stays white with the default mode and no clip or effects
        // are loaded, so this method sets no clip name.
        if (bEffect)
        {
            AnimationStatus mNode = base.mNode as AnimationStatus;
            this.m_FadeColor.a = mNode.m_FadeColorA;
            this.m_FadeColor.r = mNode.m_FadeColorR;
            this.m_FadeColor.g = mNode.m_FadeColorG;
            this.m_FadeColor.b = mNode.m_FadeColorB;
            this.m_eFadeColorMode = mNode.m_eFadeColorMode;
            object data = CDataMgr.Actor.GetData(index, base.mNode.m_Name);
            if (data != null)
            {
                this.m_CurrClipPath = (string) data;
                this.m_CurrClipPath = this.m_CurrClipPath.Trim();
                bResult = this.ChangeClip();
                // Three effect slots are loaded with depth offsets -1, -2 and -3, in that order.
                this.CreateEffectClip(index, "_Effect_01", -1);
                this.CreateEffectClip(index, "_Effect_02", -2);
                this.CreateEffectClip(index, "_Effect_03", -3);
            }
        }
        return bResult;
    }

    public override bool IsState()
    {
        return true;
    }

    public override void Update()
    {
        if (this.m_fPauseTime > 0f)
        {
            this.m_fPauseTime -= Time.smoothDeltaTime;
            if ((this.m_fPauseTime <= 0f) && ((this.m_SpriteAnimationState == null) || this.m_SpriteAnimationState.isPaused))
            {
                this.m_fPauseTime = 0f;
                if (this.m_SpriteAnimationState != null)
                {
                    this.m_Parent.m_SpriteAnimation.Resume(this.m_strCurrAnimation);
                }
            }
            else
            {
                return;
            }
        }
        AnimationStatus mNode = base.mNode as AnimationStatus;
        this.m_fCurrentTime += Time.smoothDeltaTime;
        if (this.m_fCurrentTime >= this.m_fLength)
        {
            if (mNode.m_bLoop)
            {
                // A looping node replays the clip and restarts timing only when the clip itself
                // does not loop. With a looping clip, time keeps growing past the length and
                // fading no longer runs.
                if ((this.m_SpriteAnimationState != null) && (this.m_SpriteAnimationState.wrapMode != WrapMode.Loop))
                {
                    this.m_Parent.m_SpriteAnimation.Play(this.m_strCurrAnimation);
                    this.m_fCurrentTime = 0f;
                }
            }
            else
            {
                // The pending message is applied as a forced change, and its stored trigger moves
                // to the parent so the next state's Start fires it.
                if (this.m_LateMessage != "none")
                {
                    this.m_Parent.m_AnimationStart = this.m_NextAnimationStart;
                    this.m_NextAnimationStart = null;
                    this.ChangeState(this.m_LateMessage, true, null);
                    return;
                }
                // With no message pending, the end trigger fires once the extra wait time has also
                // passed and is cleared before it runs. E.g. length 1 and wait 0.5 fire it at 1.5
                // seconds.
                if ((this.m_fCurrentTime >= (this.m_fLength + mNode.m_fWaitTime)) && (this.m_Parent.m_AnimationEnd != null))
                {
                    AnimationTrigger mAnimationEnd = this.m_Parent.m_AnimationEnd;
                    this.m_Parent.m_AnimationEnd = null;
                    mAnimationEnd.Invoke();
                }
            }
        }
        else if ((this.m_Parent == null) || !this.m_Parent.SetColored)
        {
            float fFactor;
            switch (this.m_eFadeColorMode)
            {
                case FadeColorMode.E_FCM_Out:
                    // Each channel whose fade value is not 1 is set to the fade value plus the
                    // factor times the gap to 1. Here the factor falls from 1 to 0, so the color
                    // moves from white toward the fade color. E.g. fade alpha 0.2, length 2, time
                    // 0.5 gives factor 0.75 and alpha 0.2 + 0.75 × 0.8 = 0.8.
                    fFactor = 1f - (this.m_fCurrentTime / this.m_fLength);
                    if (this.m_FadeColor.a != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.a = this.m_FadeColor.a + (fFactor * (1f - this.m_FadeColor.a));
                    }
                    if (this.m_FadeColor.r != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.r = this.m_FadeColor.r + (fFactor * (1f - this.m_FadeColor.r));
                    }
                    if (this.m_FadeColor.g != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.g = this.m_FadeColor.g + (fFactor * (1f - this.m_FadeColor.g));
                    }
                    if (this.m_FadeColor.b != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.b = this.m_FadeColor.b + (fFactor * (1f - this.m_FadeColor.b));
                    }
                    break;

                case FadeColorMode.E_FCM_In:
                    // The factor rises from 0 to 1, so the color moves from the fade color to
                    // white; with the same numbers, alpha is 0.4.
                    fFactor = this.m_fCurrentTime / this.m_fLength;
                    if (this.m_FadeColor.a != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.a = this.m_FadeColor.a + (fFactor * (1f - this.m_FadeColor.a));
                    }
                    if (this.m_FadeColor.r != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.r = this.m_FadeColor.r + (fFactor * (1f - this.m_FadeColor.r));
                    }
                    if (this.m_FadeColor.g != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.g = this.m_FadeColor.g + (fFactor * (1f - this.m_FadeColor.g));
                    }
                    if (this.m_FadeColor.b != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.b = this.m_FadeColor.b + (fFactor * (1f - this.m_FadeColor.b));
                    }
                    break;

                case FadeColorMode.E_FCM_Pingpong:
                {
                    float fPingpong = 0f;
                    // The factor falls from 1 to 0 over the first half and rises back over the
                    // second. E.g. with length 2, times 0.5 and 1.5 both give 0.5, and time 1
                    // gives 0.
                    float fHalfLength = this.m_fLength * 0.5f;
                    if (this.m_fCurrentTime < fHalfLength)
                    {
                        fPingpong = 1f - (this.m_fCurrentTime / fHalfLength);
                    }
                    else
                    {
                        fPingpong = (this.m_fCurrentTime / fHalfLength) - 1f;
                    }
                    if (this.m_FadeColor.a != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.a = this.m_FadeColor.a + (fPingpong * (1f - this.m_FadeColor.a));
                    }
                    if (this.m_FadeColor.r != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.r = this.m_FadeColor.r + (fPingpong * (1f - this.m_FadeColor.r));
                    }
                    if (this.m_FadeColor.g != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.g = this.m_FadeColor.g + (fPingpong * (1f - this.m_FadeColor.g));
                    }
                    if (this.m_FadeColor.b != 1f)
                    {
                        this.m_Parent.m_SpriteRenderer.color.b = this.m_FadeColor.b + (fPingpong * (1f - this.m_FadeColor.b));
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clip name used when Start gets no input; ChangeClip sets it from a found or loaded clip.
    /// </summary>
    public string m_AnimationName { get; set; }

    /// <summary>
    /// Effective length computed by the latest Start.
    /// </summary>
    public float Length
    {
        get
        {
            return this.m_fLength;
        }
    }
}
