/*
 * Plays a character sprite through a graph of animation nodes and keeps a pool of effect sprites
 * drawn alongside it. Only the node list, the input names and the name are written when the tree
 * is serialized; every runtime reference is NonSerialized, so after loading the owner must assign
 * m_SpriteAnimation before calling Start. Start loads the shared render mode asset, inits the
 * selected nodes and starts the first status node. Update then ticks that state, counts down any
 * pause, and ages visible effects until they expire. Effect objects are reused from the pool, and
 * bone-bound effects are handed to an AttachManager on the sprite's object.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Marked Serializable so AnimationTreeAsset can store the tree with BinaryFormatter.
/// </summary>
[System.Serializable]
public class AnimationTree
{
    /// <summary>
    /// The triggers passed to the last accepted ChangeState, kept so that ChangeEquip can replay
    /// the same transition.
    /// </summary>
    [System.NonSerialized] public AnimationTrigger m_AnimationStart;
    [System.NonSerialized] public AnimationTrigger m_AnimationEnd;
    /// <summary>
    /// Receives Update, ChangeState and Pause; it stays null until Start picks the first
    /// initialized node that is an AnimationStatus.
    /// </summary>
    [System.NonSerialized] public AnimationStatus m_CurrentState;
    /// <summary>
    /// Must be assigned by the owner before Start, because Start, ChangeEquip and BindObject all
    /// dereference it.
    /// </summary>
    [System.NonSerialized] public SpriteAnimation m_SpriteAnimation;
    [System.NonSerialized] public EasyMotion2D.SpriteRenderer m_SpriteRenderer;
    [System.NonSerialized] public Transform m_SpriteTrans;

    public List<AnimationNode> m_AnimationNodes = new List<AnimationNode>();
    public List<string> m_Inputs = new List<string>();

    // cached resources
    [System.NonSerialized] static RenderModeAsset m_RenderMode;
    /// <summary>
    /// Pool of effect sprites. Hidden entries stay in the list so that GetEffectNode can reuse
    /// them.
    /// </summary>
    [System.NonSerialized] List<EffectNode> m_Effects;
    [System.NonSerialized] AttachManager m_AttachMgr;

    /// <summary>
    /// BinaryFormatter runs no constructors or field initializers, so after Load this is 0, not 1.
    /// The &gt; 0 check in PlayEffect then leaves new effects at their own scale factor until Scale
    /// is set.
    /// </summary>
    [System.NonSerialized] float m_fScaleZoom = 1.0f;
    /// <summary>
    /// Remaining pause in seconds; any value above 0 means the tree is paused.
    /// </summary>
    [System.NonSerialized] float m_fPauseTime;

    [System.NonSerialized] Equip m_Equip;
    /// <summary>
    /// The last input accepted by ChangeState; ChangeEquip replays it after swapping clips.
    /// </summary>
    [System.NonSerialized] string m_sCurrInput = null;

    [System.NonSerialized] bool m_fSetColored = false;

    public AnimationTree()
    {
        // A tree built in code always starts with "none" as its first input name.
        m_Inputs.Add("none");
    }

    public string m_Name { get; set; }

    public Equip Equip
    {
        get { return m_Equip; }
    }

    void OnLoad()
    {
        foreach (AnimationNode node in m_AnimationNodes)
        {
            node.OnLoad();
        }
    }

    public bool SetColored
    {
        get { return m_fSetColored; }
        set { m_fSetColored = value; }
    }

    public void OnSave()
    {
        foreach (AnimationNode node in m_AnimationNodes)
        {
            node.OnSave();
        }
    }

    /// <summary>
    /// Default assets hold the sprites the clips were authored with. SetEquip loads the
    /// replacements, and Equip.Change uses both sets when clips are swapped.
    /// </summary>
    public void SetDefaultEquip(string strBody, string strWeapon)
    {
        if (m_Equip == null)
            m_Equip = new Equip();

        m_Equip.SetDefault(strBody, strWeapon);
    }

    public void SetEquip(string strBody, string strWeapon)
    {
        if (m_Equip == null)
            m_Equip = new Equip();

        m_Equip.SetEquip(strBody, strWeapon);
    }

    /// <summary>
    /// Call after Start and SetEquip. It stops and clears the sprite animation and has every node
    /// swap its clip. It then replays the last accepted input with the remembered triggers, so the
    /// character goes back into the same state.
    /// </summary>
    public void ChangeEquip()
    {
        if (m_Equip == null)
            m_Equip = new Equip();

        if (m_Equip != null)
        {
            m_SpriteAnimation.StopAll();
            m_SpriteAnimation.Clear();

            foreach (AnimationNode node in m_AnimationNodes)
            {
                node.ChangeClip();
            }
            ChangeState(m_sCurrInput, m_AnimationStart, m_AnimationEnd);
        }
    }

    /// <summary>
    /// index is passed to each node's Init. A null or empty nodeNames inits every node; otherwise
    /// only nodes whose names are listed are initialized. For example, Start(0, false, "run") inits
    /// only the node named "run".
    /// </summary>
    public void Start(int index, bool isBlackClip, params string[] nodeNames)
    {
        if (m_RenderMode == null)
        {
            m_RenderMode = Resources.Load("RenderModeSetting/RenderMode") as RenderModeAsset;
        }

        if(m_Effects == null)
            m_Effects = new List<EffectNode>();

        m_SpriteRenderer = m_SpriteAnimation.gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
        m_SpriteTrans = m_SpriteAnimation.gameObject.transform;

        // Clears old clips so the animation holds only what the nodes add during Init.
        m_SpriteAnimation.Clear();

        // The placeholder path plays one stand clip and returns before any node is initialized, so
        // m_CurrentState is not set and Update does nothing.
        if (isBlackClip)
        {
            var clip = Resources.Load("DefaultAsset/weizhi/weizhi_stand") as SpriteAnimationClip;
            m_SpriteAnimation.AddClip(clip);
            m_SpriteAnimation.Play(clip.name);
            return;
        }

        foreach (AnimationNode node in m_AnimationNodes)
        {
            if (nodeNames == null || nodeNames.Length <= 0 || StrsContains(nodeNames, node.m_Name) || node == null)
            {
                node.Init(this, index);

                // The `as` cast yields null for nodes that are not AnimationStatus, so the first
                // matching status node wins and later ones do not replace it.
                if (m_CurrentState == null)
                    m_CurrentState = node as AnimationStatus;
            }
        }

        // At least one selected node must be an AnimationStatus, because m_CurrentState is
        // dereferenced here.
        m_CurrentState.Start(null);
    }

    /// <summary>
    /// Uses ordinal string equality; a null array returns false.
    /// </summary>
    public bool StrsContains(string[] values, string value)
    {
        if (values != null)
        {
            foreach (string val in values)
            {
                if (val == value)
                    return true;
            }
        }

        return false;
    }

    public void Update()
    {
        if (m_CurrentState == null)
            return;

        // The current state is updated even while paused; only effect ageing is held back.
        m_CurrentState.Update();

        // Example: after Pause(0.5) with 0.02 s frames, about 25 frames return here. The frame
        // that takes the count to 0 or below calls UnPause and ages effects in that same frame.
        if (m_fPauseTime > 0)
        {
            // smoothDeltaTime is averaged over recent frames, so a pause lasts roughly, not
            // exactly, its given time.
            m_fPauseTime -= Time.smoothDeltaTime;
            if (m_fPauseTime <= 0)
            {
                UnPause();
            }
            else
                return;
        }

        if (m_Effects == null)
            return;

        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            // Only visible effects age; hidden pooled entries are skipped.
            if (node.renderer.visible)
            {
                node.fCurrentTime += Time.smoothDeltaTime;
                // An fLength of -1 means the effect plays until it is removed. Otherwise, with
                // fLength 0.8, the effect is hidden on the first frame where its elapsed time
                // passes 0.8.
                if (!Mathf.Approximately(-1, node.fLength) && node.fCurrentTime > node.fLength)
                {
                    // A bound node leaves the AttachManager before it is hidden, so it is no
                    // longer moved each frame.
                    if (node.strComponent != null)
                        UnBindObject(node);

                    SetEffectNodeVisible(node, false);
                }
            }
        }
    }

    /// <summary>
    /// Deactivating the object is what lets GetEffectNode reuse the node later.
    /// </summary>
    public void SetEffectNodeVisible(EffectNode node, bool vis)
    {
        if (node != null)
        {
            node.renderer.visible = vis;
            node.obj.SetActiveRecursively(vis);
        }
    }

    /// <summary>
    /// Destroys every effect GameObject and drops the pool; the next GetEffectNode or
    /// CreateEffectNode call starts a new list.
    /// </summary>
    public void DestoryAll()
    {
        if (m_Effects != null)
        {
            for (int i = 0; i < m_Effects.Count; ++i)
            {
                EffectNode node = m_Effects[i];

                UnityEngine.Object.Destroy(node.obj);

                node = null;
                m_Effects[i] = null;
            }

            m_Effects.Clear();
            m_Effects = null;
        }
    }

    /// <summary>
    /// Only inputs the current state accepts through Contain take effect. Any other input is
    /// ignored and leaves the remembered input and triggers unchanged. Any pending pause is
    /// cancelled first, even when the input is ignored.
    /// </summary>
    public void ChangeState(string strMessage, AnimationTrigger animationStart, AnimationTrigger animationEnd)
    {
        if (m_CurrentState == null)
            return;

        if (m_fPauseTime > 0)
            UnPause();

        if (m_CurrentState.Contain(strMessage))
        {
            m_sCurrInput = strMessage;
            m_AnimationStart = animationStart;
            m_CurrentState.ChangeState(strMessage, false, animationStart);
            m_AnimationEnd = animationEnd;
        }
    }

    public void SetColor(Color color)
    {
        m_SpriteRenderer.color = color;
    }

    public void SetAlpha(float value)
    {
        m_SpriteRenderer.color.a = value;
    }

    /// <summary>
    /// Null-checked, so this can be called before Start has found the renderer.
    /// </summary>
    public void SetRenderMode(SpriteRenderModeSetting mode)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.renderMode = mode;
        }
    }

    /// <summary>
    /// Call only after Start has set a current state. It sets the countdown, pauses each pooled
    /// effect by its stored clip name, then pauses the current state for the same time.
    /// </summary>
    public void Pause(float fTime)
    {
        m_fPauseTime = fTime;
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node.animation != null)
                node.animation.Pause(node.strAnimationName);
        }
        m_CurrentState.Pause(fTime);
    }

    /// <summary>
    /// Clears the countdown and resumes every pooled effect by its stored clip name.
    /// </summary>
    void UnPause()
    {
        m_fPauseTime = 0;

        if (m_Effects == null)
            return;

        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            node.animation.Resume(node.strAnimationName);
        }
    }

    /// <summary>
    /// An fTime of 0 means the effect lasts its clip length, and -1 means it lasts until removed.
    /// depthoffset is relative to the character's depth. A non-null strBone binds the effect to
    /// that sprite component, offset by fOffetX and fOffetY. Returns null only when the clip name
    /// is null.
    /// </summary>
    public EffectNode PlayEffect(SpriteAnimationClip clip, SpriteRenderMode renderMode, float fTime, 
        int depthoffset, string strBone, float fOffetX, float fOffetY)
    {
        EffectNode node = GetEffectNode(clip.name);
        if (node == null)
            return null;

        SetEffectNodeVisible(node, true);

        node.strAnimationName = clip.name;

        SpriteAnimation animation;
        EasyMotion2D.SpriteRenderer renderer = node.obj.GetComponent<EasyMotion2D.SpriteRenderer>();
        
        animation = node.obj.GetComponent<SpriteAnimation>();

        renderer.updateMode = SpriteRendererUpdateMode.ManualUpdate;
        animation.updateMode = SpriteRendererUpdateMode.ManualUpdate;

        // The effect copies the character's facing scale. Its depth is the character's depth plus
        // the offset; for example, depth 10 with offset -1 gives 9.
        renderer.localScale = m_SpriteRenderer.localScale;
        renderer.depth = m_SpriteRenderer.depth + depthoffset;

        node.renderer = renderer;
        node.depthOffset = depthoffset;

        // 初始化
        node.transform = node.obj.transform;
        // Starts at the character's position; for bound effects, AttachManager then moves it every
        // frame.
        node.transform.position = m_SpriteTrans.position;

        node.strComponent = strBone;
        node.fOffsetX = fOffetX;
        node.fOffsetY = fOffetY;

        // 设置播放器
        node.animation = animation;

        // 缩放大小
        if (m_fScaleZoom > 0)
            node.renderer.scaleFactor = m_fScaleZoom;

        // 设置动画
        node.strAnimationName = clip.name;

        // Any other mode keeps whatever render mode the renderer already has.
        switch (renderMode)
        {
            // 透明混合
            case SpriteRenderMode.AlphaBlend:
                // m_RenderMode is loaded in Start, so PlayEffect needs Start to have run first.
                renderer.renderMode = m_RenderMode.m_AlphaBlend;
                break;
            // 附加
            case SpriteRenderMode.Additive:
                renderer.renderMode = m_RenderMode.m_Additive;
                break;
        }

        // Clears the pooled animation so it holds only this clip.
        animation.Clear();
        animation.AddClip(clip);

        animation.StopAll();
        animation.Play(clip.name);

        // 设置剩余时间
        node.fLength = Mathf.Approximately(fTime, 0) ? clip.length : fTime;
        node.fCurrentTime = 0;

        if (strBone != null)
        {
            BindObject(node);
        }

        return node;
    }

    /// <summary>
    /// The name is only null-checked, never matched: the first non-null entry whose object is
    /// inactive is reused, whatever clip it played before. A new node is created only when there is
    /// no such entry.
    /// </summary>
    public EffectNode GetEffectNode(string effectName)
    {
        if (effectName != null)
        {
            if (m_Effects == null)
                m_Effects = new List<EffectNode>();

            foreach (EffectNode node in m_Effects)
            {
                if (node != null && !node.obj.active)
                {
                    return node;
                }
            }

            return CreateEffectNode();
        }
        return null;
    }

    /// <summary>
    /// A new node is hidden and inactive, so it is free to reuse at once; PlayEffect makes it
    /// visible.
    /// </summary>
    public EffectNode CreateEffectNode()
    {
        // 创建
        EffectNode node = new EffectNode();
        node.obj = new GameObject("AnimationEffect");
        node.animation = node.obj.AddComponent<SpriteAnimation>();
        // Smoothing starts off here; SetEffectDir turns it on for the current state's effects.
        node.animation.smoothAnimation = false;

        node.animation.playAutomatically = false;
        node.animation.updateMode = SpriteRendererUpdateMode.ManualUpdate;

        // 设置Renderer
        node.renderer = node.obj.GetComponent<EasyMotion2D.SpriteRenderer>();

        if (m_Effects == null)
            m_Effects = new List<EffectNode>();

        m_Effects.Add(node);

        SetEffectNodeVisible(node, false);

        return node;
    }

    /// <summary>
    /// Acts on the current state's own m_EffectNodes, not on the pool. vdir is written directly as
    /// each renderer's localScale.
    /// </summary>
    public void SetEffectDir(Vector2 vdir)
    {
        if (m_CurrentState != null && m_CurrentState.m_EffectNodes != null)
        {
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

    /// <summary>
    /// The setter also pushes the value to every existing pooled effect; PlayEffect applies it to
    /// effects started later.
    /// </summary>
    public float Scale
    {
        set
        {
            m_fScaleZoom = value;
            if (m_Effects == null)
                return;
            foreach (EffectNode node in m_Effects)
            {
                if (node != null)
                {
                    node.renderer.scaleFactor = value;
                }
            }
        }
        get 
        {
            return m_fScaleZoom;
        }
    }

    /// <summary>
    /// Hides and unbinds all pooled effects, but unlike DestoryAll it keeps their objects so they
    /// can be reused.
    /// </summary>
    public void RemoveEffect()
    {
        if (m_Effects != null)
        {
            foreach (EffectNode node in m_Effects)
            {
                if (node != null)
                {
                    if (node.renderer != null)
                    {
                        node.renderer.visible = false;
                    }
                    if (node.strComponent != null)
                        UnBindObject(node);
                    // Deactivating the object makes the node available to GetEffectNode again.
                    node.obj.SetActiveRecursively(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns a single effect to the pool without waiting for it to expire.
    /// </summary>
    public void CacheEffect(EffectNode node)
    {
        SetEffectNodeVisible(node, false);
        if (node.strComponent != null)
            UnBindObject(node);
    }

    /// <summary>
    /// The AttachManager is found or added on the character's object and then cached.
    /// m_BindRenderer is set only when this code adds the component.
    /// </summary>
    void BindObject(EffectNode node)
    {
        // 查找或添加一个自动绑定器 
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

    /// <summary>
    /// Callers check strComponent, which PlayEffect only sets non-null together with BindObject, so
    /// m_AttachMgr exists by the time this runs.
    /// </summary>
    void UnBindObject(EffectNode node)
    {
		m_AttachMgr.m_Nodes.Remove(node);
    }

    /// <summary>
    /// After removal, any connection in the remaining nodes that pointed at the removed node is set
    /// to null, so no node still links to it.
    /// </summary>
    public void Remove(AnimationNode removenode)
    {
        m_AnimationNodes.Remove(removenode);
        foreach (AnimationNode node in m_AnimationNodes)
        {
            foreach (KeyValuePair<string, AnimationConnect> connectNode in node.m_Connects)
            {
                if (connectNode.Value.m_ConnectNode == removenode)
                {
                    connectNode.Value.m_ConnectNode = null;
                }
            }
        }
    }

    /// <summary>
    /// index must be within the node list, or the list indexer throws.
    /// </summary>
    public void Remove(int index)
    {
        Remove(m_AnimationNodes[index]);
    }

    /// <summary>
    /// Loads the asset at strName from Resources, deserializes it and names the tree after the
    /// path. If no asset is found, tree is null and the DeSerialize call throws. All runtime fields
    /// start at their defaults.
    /// </summary>
    public static AnimationTree Load(string strName)
    {
        AnimationTreeAsset tree = Resources.Load(strName, typeof(AnimationTreeAsset)) as AnimationTreeAsset;
        AnimationTree atree = tree.DeSerialize();
        atree.m_Name = strName;
        return atree;
    }

    /// <summary>
    /// Delegates to the current state, so this needs Start to have set one.
    /// </summary>
    public float Length
    {
        get
        {
            return m_CurrentState.Length;
        }
    }
}
