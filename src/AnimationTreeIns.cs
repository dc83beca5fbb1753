/*
 * A per-character runtime copy of an animation tree. The constructor makes one instance per tree
 * node, Start loads clips for a chosen set of nodes and plays the first state, ChangeState passes
 * input messages to the current state, and Update drives it every frame. It also keeps a pool of
 * effect objects that PlayEffect reuses once hidden, optionally attached to bones through an
 * AttachManager on the sprite object, and it ages visible effects until their length runs out.
 * Pause freezes the effects and the current state; the next ChangeState or the end of the pause
 * time resumes the effects.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class AnimationTreeIns
{
    protected AnimationTree mTree;
    public List<AnimationNodeIns> mAnimationNodes = new List<AnimationNodeIns>();

    /// <summary>
    /// Callbacks from the latest accepted ChangeState; ChangeEquip passes them on again together
    /// with the same input.
    /// </summary>
    public AnimationTrigger m_AnimationStart;
    public AnimationTrigger m_AnimationEnd;
    public AnimationStatusIns m_CurrentState;

    /// <summary>
    /// Has to be set before Start, which takes the renderer and transform from its GameObject.
    /// </summary>
    public SpriteAnimation m_SpriteAnimation;
    public SpriteRenderer m_SpriteRenderer;
    public Transform m_SpriteTrans;

    //change color
    //not smooth,because divBLT performance,
    private bool m_fSetColored = false;
    //bind character
    private AttachManager m_AttachMgr;

    /// <summary>
    /// Pool of effect objects. Hidden ones are reused, and only DestoryAll destroys them.
    /// </summary>
    private List<EffectNode> m_Effects = new List<EffectNode>();

    //static,performance matters,only one reference matters enought
    //share efficiency is best
    private static bool m_bLoadAllAnim = true;
    /// <summary>
    /// Loaded on the first Start and shared by all instances; PlayEffect reads its render-mode
    /// settings.
    /// </summary>
    private static RenderModeAsset m_RenderMode;
    Equip m_Equip = new Equip();
    private float m_fScaleZoom = 1f;//1 is't zoom
    private float m_fLength;

    public AnimationTreeIns(AnimationTree tree)
    {
        mTree = tree;
        // The instances keep the tree's node order, and Start picks the first matching state in
        // that order as current.
        foreach (AnimationNode node in tree.m_AnimationNodes)
        {
            mAnimationNodes.Add(node.InstanceNode());
        }
    }
    public float Length
    {
        // Throws when no state is current, for example before Start or after ForceEnd.
        get { return m_CurrentState.Length; }
    }
    public Equip Equip
    {
        get { return m_Equip; }
    }
    public float Scale
    {
        get
        {
            return m_fScaleZoom;
        }
        set
        {
            // Applied here to every pooled effect, whereas PlayEffect applies the scale to a new
            // effect only when it is positive.
            m_fScaleZoom = value;
            foreach (EffectNode node in m_Effects)
            {
                if (node != null)
                {
                    node.renderer.scaleFactor = m_fScaleZoom;
                }
            }
        }
    }
    public bool SetColored
    {
        get
        {
            return m_fSetColored;
        }
        set
        {
            m_fSetColored = value;
        }
    }
    public static bool LoadAllAnim
    {
        get { return m_bLoadAllAnim; }
        set { m_bLoadAllAnim = value; }
    }

    public AnimationNodeIns GetAnimInsByAnimNode(AnimationNode node)
    {
        // Searches by reference to the template node; returns null for a null node or when nothing
        // matches.
        if (mAnimationNodes != null && node != null)
        {
            foreach (AnimationNodeIns nodeIns in mAnimationNodes)
            {
                if (nodeIns != null && nodeIns.mNode == node)
                {
                    return nodeIns;
                }
            }
        }
        return null;
    }
    public void CacheEffect(EffectNode node)
    {
        // Hiding the node makes it free for GetEffectNode, and a bone-bound node is also removed
        // from the AttachManager.
        SetEffectNodeVisible(node, false);

        if (node.strComponent != null)
            UnBindObject(node);
    }
    //set visible
    public void SetEffectNodeVisible(EffectNode node, bool vis)
    {
        if (node != null)
        {
            // Hiding stops all animation on the node; showing does not restart it, because
            // PlayEffect plays the clip afterwards.
            if (!vis)
                node.animation.StopAll();
            node.renderer.visible = vis;
            node.obj.SetActiveRecursively(vis);
        }
    }
    public EffectNode PlayEffect(SpriteAnimationClip clip, SpriteRenderMode renderMode, float fTime, int depthoffset, string strBone, float fOffetX, float fOffetY)
    {
        // Reuses an inactive pooled object or creates a new one; the clip name only guards against
        // null.
        EffectNode node = GetEffectNode(clip.name);
        if (node == null)
            return null;

        SetEffectNodeVisible(node, true);
        node.strAnimationName = clip.name;

        SpriteAnimation anima;
        SpriteRenderer renderer = node.obj.GetComponent<SpriteRenderer>();
        anima = node.obj.GetComponent<SpriteAnimation>();

        //same animation has different renderMode
        //if you want change mode,we must cache previous animation
        //you don't want,we must tell our artist


        renderer.updateMode = SpriteRendererUpdateMode.LateUpdate;
        anima.updateMode = SpriteRendererUpdateMode.LateUpdate;

        // The effect copies the character's scale and position, and its depth is the character's
        // depth plus the offset.
        renderer.localScale = m_SpriteRenderer.localScale;
        renderer.depth = m_SpriteRenderer.depth + depthoffset;
        
        node.renderer = renderer;
        node.depthOffset = depthoffset;
        node.transform = node.obj.transform;
        node.transform.position = m_SpriteTrans.position;
        node.strComponent = strBone;
        node.fOffsetX = fOffetX;
        node.fOffsetY = fOffetY;
        node.animation = anima;

        if (m_fScaleZoom > 0f)
        {
            node.renderer.scaleFactor = m_fScaleZoom;
        }
        node.strAnimationName = clip.name;

        // Render modes other than additive and alpha blend leave the renderer's mode as it was.
        switch (renderMode)
        {
            case SpriteRenderMode.AlphaAdditive:
                renderer.renderMode = m_RenderMode.m_Additive;
                break;
            case SpriteRenderMode.AlphaBlend:
                renderer.renderMode = m_RenderMode.m_AlphaBlend;
                break;
        }

        // Clearing first drops the clip left over from this object's previous use.
        anima.Clear();
        anima.AddClip(clip);
        anima.Play(clip.name);
        // A time of 0 takes the clip length, so a 1.5 s clip gives 1.5; any other value is kept,
        // including -1, which Update never expires.
        node.fLength = Mathf.Approximately(fTime,0f) ? clip.length: fTime;
        node.fCurrentTime = 0f;

        // Bound effects are tracked by the AttachManager until CacheEffect or Update removes them.
        if (strBone != null)
            BindObject(node);
        return node;
    }
    public EffectNode GetEffectNode(string effectName)
    {
        if (effectName == null)
            return null;

        foreach (EffectNode ef in m_Effects)
        {
            // A pooled object is free when its GameObject is inactive, the state that
            // SetEffectNodeVisible switches.
            if (ef != null && !ef.obj.active)
                return ef;
        }
        return CreateEffectNode();
    }
    private void BindObject(EffectNode node)
    {
        // The AttachManager is found or added on the character's object the first time, then
        // reused.
        if (m_AttachMgr == null)
        {
            m_AttachMgr = m_SpriteAnimation.gameObject.GetComponent<AttachManager>();
            if (m_AttachMgr == null)
            {
                m_AttachMgr = m_SpriteAnimation.gameObject.AddComponent<AttachManager>();
                m_AttachMgr.m_BindRenderer = m_SpriteRenderer;
            }
        }
        m_AttachMgr.m_Nodes.Add(node);
    }
    private void UnBindObject(EffectNode node)
    {
        // Depends on BindObject having run earlier, since m_AttachMgr is assigned only there.
        m_AttachMgr.m_Nodes.Remove(node);
    }
    public EffectNode CreateEffectNode()
    {
        EffectNode node = new EffectNode();
        node.obj = new GameObject("AnimationEffect");
        // Effects start without smoothing or autoplay, and PlayEffect decides what they play.
        node.animation = node.obj.AddComponent<SpriteAnimation>();
        node.animation.smoothAnimation = false;	
        node.animation.playAutomatically = false;
        node.animation.updateMode = SpriteRendererUpdateMode.LateUpdate;
        node.renderer = node.obj.GetComponent<SpriteRenderer>();
        m_Effects.Add(node);
        // New nodes start hidden, so GetEffectNode counts them as free.
        SetEffectNodeVisible(node, false);
        return node;
    }
    private float m_fPauseTime = 0f;
    public void Pause(float fTime)
    {
        // Pauses every pooled effect, visible or not, and then the current state; throws when no
        // state is current.
        m_fPauseTime = fTime;
        for (int i = 0; i < m_Effects.Count; ++i)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.animation != null)
            {
                node.animation.Pause(node.strAnimationName);
            }
        }
        m_CurrentState.Pause(fTime);
    }
    private void UnPause()
    {
        // Resumes each pooled effect by its last clip name; Update calls this when the pause runs
        // out, and ChangeState calls it on the next message.
        m_fPauseTime = 0f;
        for (int i = 0; i < m_Effects.Count; ++i)
        {
            EffectNode node = m_Effects[i];
            node.animation.Resume(node.strAnimationName);
        }
    }
    public void ChangeEquip()
    {
        // Drops every clip so each node reloads through the equipment, then passes the last
        // accepted input and callbacks to ChangeState again.
        m_SpriteAnimation.Clear();
        int num = 0;
        foreach (AnimationNodeIns nodeIns in mAnimationNodes)
        {
            if (!nodeIns.ChangeClip())
            {
                num++;
                // Only the third failure triggers the quit check; later failures do not repeat it.
                if (num == 3)
                {
                    Debug.Log("Animation none! Game quit!");
                    if (m_bLoadAllAnim)
                        Singleton<Client>.Instance.QuitGame();
                }
            }
        }
        ChangeState(m_sCurrInput, m_AnimationStart, m_AnimationEnd);
    }
    private string m_sCurrInput;
    public void ChangeState(string strMessage, AnimationTrigger animationStart, AnimationTrigger animationEnd)
    {
        if (m_CurrentState == null)
            return;

        // Any new message ends the pause on the effects first.
        if(m_fPauseTime > 0f)
            UnPause();

        // Unknown messages are ignored and leave the stored input and callbacks unchanged.
        if (m_CurrentState.Contain(strMessage))
        {
            m_sCurrInput = strMessage;
            m_AnimationStart = animationStart;
            m_CurrentState.ChangeState(strMessage, false, animationStart);
            m_AnimationEnd = animationEnd;
        }
    }
    public void Update()
    {
        if (m_CurrentState == null)
            return;

        // The current state is updated before the pause check, so it runs every frame, even during
        // a pause.
        m_CurrentState.Update();
        if (m_fPauseTime > 0f)
        {
            m_fPauseTime -= Time.smoothDeltaTime;
            if (m_fPauseTime <= 0f)
                UnPause();
            else return;
        }

        //Effect Update
        for (int i = 0; i < m_Effects.Count; ++i)
        {
            EffectNode node = m_Effects[i];
            // Only visible effects age. One whose time passes its length is unbound and hidden,
            // which returns it to the pool, and a length of -1 never expires.
            if (node.renderer.visible)
            {
                node.fCurrentTime += Time.smoothDeltaTime;
                if (!Mathf.Approximately(-1f, node.fLength) && node.fCurrentTime > node.fLength)
                {
                    if (node.strComponent != null)
                        UnBindObject(node);
                    SetEffectNodeVisible(node, false);
                }
            }
        }
    }
    public void SetDefaultEquip(string strBody, string strWeapon)
    {
        m_Equip.SetDefault(strBody, strWeapon);
    }
    public void SetEquip(string strBody, string strWeapon)
    {
        m_Equip.SetEquip(strBody, strWeapon);
    }
    public bool StrsContains(string[] values, string value)
    {
        if (values != null)
        {
            foreach (string v in values)
            {
                if (v == value)
                    return true;
            }
        }
        return false;
    }
    public void Start(int index, bool isBlackClip, params string[] nodeNames)
    {
        if (m_RenderMode == null)
        {
            m_RenderMode = Resources.Load("RenderModeSetting/RenderMode") as RenderModeAsset;
        }

        m_SpriteRenderer = m_SpriteAnimation.gameObject.GetComponent<SpriteRenderer>();
        m_SpriteTrans = m_SpriteAnimation.gameObject.transform;
        // Clears clips left from any earlier Start before loading.
        m_SpriteAnimation.Clear();

        // When isBlackClip is true, one default clip is played and no nodes are initialized, so
        // m_CurrentState stays as it was.
        if (isBlackClip)
        {
            SpriteAnimationClip clip = Resources.Load("DefaultAsset/weizhi/weizhi_stand") as SpriteAnimationClip;
            m_SpriteAnimation.AddClip(clip);
            m_SpriteAnimation.Play(clip.name);
            return;
        }

        int num = 0;
        foreach (AnimationNodeIns mAnimationNode in mAnimationNodes)
        {
            // With no names given, every node is loaded; otherwise only the listed nodes are
            // loaded.
            if (nodeNames == null || nodeNames.Length <= 0 || StrsContains(nodeNames, mAnimationNode.mNode.m_Name)) 
            {
                if (!mAnimationNode.Init(this, index,true))
                {
                    num++;
                    if (num == 3)
                    {
                        if (m_bLoadAllAnim)
                        {
                            Debug.Log("Animation null, Game Quit!");
                            Singleton<Client>.Instance.QuitGame();
                        }
                    }
                }
                // The first loaded node becomes current even if its Init failed; if it is not an
                // AnimationStatusIns, the cast gives null and a later node can still be chosen.
                if(m_CurrentState == null)
                    m_CurrentState = mAnimationNode as AnimationStatusIns;
            }
        }
        // Throws if none of the loaded nodes is a state.
        m_CurrentState.Start(null);
    }
    public void ForceEnd()
    {
        // Update then returns early, so visible effects stop aging, and ChangeState ignores
        // messages until Start runs again.
        m_CurrentState = null;
    }
    public void SetEffectDir(Vector2 vdir)
    {
        if (m_CurrentState != null)
        {
            // Only the current state's effects take the direction vector as their scale, and
            // smoothing is switched on for them.
            foreach (EffectNode node in m_CurrentState.m_EffectNodes)
            {
                if (node != null)
                {
                    node.renderer.localScale = vdir;
                    node.animation.smoothAnimation = true;
                }
            }
        }
    }
    public void DestoryAll()//when change character
    {
        // Destroys every pooled object and empties the pool; a later PlayEffect creates new ones.
        for (int i = 0; i < m_Effects.Count; ++i)
        {
            EffectNode node = m_Effects[i];
            GameObject.Destroy(node.obj);
            node = null;
            m_Effects[i] = null;
        }
        m_Effects.Clear();
    }

    #region 设置对象颜色
    public void SetAlpha(float value)
    {
        m_SpriteRenderer.color.a = value;
    }
    public void SetRenderMode(SpriteRenderModeSetting mode)
    {
        if (m_SpriteRenderer != null)
            m_SpriteRenderer.renderMode = mode;
    }
    /// <summary>
    /// Hides and stops every pooled effect but leaves their bone bindings in place.
    /// </summary>
    public void RemoveEffect()
    {
        foreach (EffectNode node in m_Effects)
        {
            SetEffectNodeVisible(node, false);
        }
    }
    #endregion
}
