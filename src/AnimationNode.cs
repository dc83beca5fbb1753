/*
 * Base node of an animation graph in which input strings select links. m_Connects maps each input
 * to an AnimationConnect, and m_Inputs lists the same keys. OnLoad rebuilds the non-serialized
 * rect and input list from stored fields, and OnSave copies them back; both pass down to every
 * link. The playback methods are empty hooks that state nodes such as AnimationStatus override.
 * The editing methods pick a link by its position in the enumeration of m_Connects, held in
 * m_nCurrentAccept.
 */
using System;
using System.Collections.Generic;
using EasyMotion2D;

[Serializable]
public class AnimationNode
{
    [NonSerialized]
    public UnityEngine.Rect m_Rect = new UnityEngine.Rect(0f, 0f, 100f, 50f);
    /// <summary>
    /// Stored copy of m_Rect. OnLoad overwrites the 100 by 50 default rect with these, so a node
    /// that was never saved loads as 10 by 10.
    /// </summary>
    private float x = 0f;
    private float y = 0f;
    private float width = 10f;
    private float height = 10f;
    public string m_strOutput;
    [NonSerialized]
    public AnimationTrigger m_NextAnimationStart;
    /// <summary>
    /// The key is the input message and the value is the link it follows;
    /// AnimationStatus.ChangeState walks through non-state nodes by their "none" key.
    /// </summary>
    public Dictionary<string, AnimationConnect> m_Connects = new Dictionary<string, AnimationConnect>();
    [NonSerialized]
    public List<string> m_Inputs = new List<string>();

    /// <summary>
    /// Position of the selected link within the enumeration of m_Connects; -1 means nothing is
    /// selected.
    /// </summary>
    [NonSerialized]
    public int m_nCurrentAccept = -1;

    public string m_Name { get; set; }
    public virtual void OnLoad()
    {
        // The list is non-serialized, so it is recreated here when missing and then filled from
        // the dictionary keys.
        if (m_Inputs == null)
            m_Inputs = new List<string>();

        foreach (string input in m_Connects.Keys)
        {
            m_Inputs.Add(input);
        }

        m_Rect.x = x;
        m_Rect.y = y;
        m_Rect.width = width;
        m_Rect.height = height;

        foreach (AnimationConnect connect in m_Connects.Values)
        {
            connect.OnLoad();
        }
    }
    public virtual void OnSave()
    {
        x = m_Rect.x;
        y = m_Rect.y;
        width = m_Rect.width;
        height = m_Rect.height;

        foreach (AnimationConnect connect in m_Connects.Values)
        {
            connect.OnSave();
        }
    }
    public virtual void Init(AnimationTree aniTree, int index)
    {
        
    }
    public virtual void Init(AnimationTree aniTree, int index,SpriteAnimationClip clip,List<SpriteAnimationClip> effectClips)
    {  
    }
    public virtual void ChangeClip()
    {
    }
    public virtual bool IsState()
    {
        return false;
    }
    public virtual void Update()
    {
    }
    public virtual void Start(string strInput)
    {
    }
    public virtual AnimationNodeIns InstanceNode()
    {
        return new AnimationNodeIns(this);
    }
    //edit
    public virtual AnimationConnect AddConnect(string strInput)
    {
        // An existing input returns its current link rather than adding the key twice, which
        // Dictionary.Add would reject with an exception.
        if (m_Connects.ContainsKey(strInput))
        {
            return m_Connects[strInput];
        }
        else 
        {
            AnimationConnect connect = new AnimationConnect();
            m_Connects.Add(strInput,connect);
            m_Inputs.Add(strInput); 
            return connect;
        }
    }
    public virtual void RemoveConnect()
    {
        // The first link, at position 0, is never removed, and -1 means no selection.
        if (m_nCurrentAccept == -1 || m_nCurrentAccept == 0)
            return;

        int k = 0;
        foreach (KeyValuePair<string, AnimationConnect> pair in m_Connects)
        {
            if (k == m_nCurrentAccept)
            {
                m_Connects.Remove(pair.Key);
                // Removes by the same position, which relies on m_Inputs listing keys in the order
                // m_Connects enumerates them.
                m_Inputs.RemoveAt(k);
                m_nCurrentAccept = -1;
                m_Rect.height = 0f;
                // Leaving the loop at once is required because the dictionary was just modified,
                // and continuing the foreach would throw.
                break;
            }
            k++;
        }
    }
    public virtual void DisConnect()
    {
        if (m_nCurrentAccept == -1)
            return;

        int k = 0;
        foreach (KeyValuePair<string, AnimationConnect> pair in m_Connects)
        {
            if (k == m_nCurrentAccept)
            {
                // The input key and the link timings stay; only the target is cleared.
                pair.Value.m_ConnectNode = null;
                break;
            }
            k++;
        }
    }
}
