/*
 * Per-instance wrapper around an AnimationNode that subclasses override for Init, Start, Update
 * and IsState. The defaults here report success and mark the instance as not a state.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationNodeIns
{
    public List<string> m_Inputs = new List<string>();
    public int m_nCurrentAccept = -1;
    public AnimationNode mNode;
    /// <summary>
    /// Trigger saved with a deferred transition and handed to the parent tree when that transition
    /// runs.
    /// </summary>
    public AnimationTrigger m_NextAnimationStart;

    public AnimationNodeIns(AnimationNode node)
    {
        this.mNode = node;
    }

    public void AttachNode(AnimationNode node)
    {
        this.mNode = node;
    }

    public virtual bool ChangeClip()
    {
        return true;
    }

    public virtual bool Init(AnimationTreeIns aniTree, int index, bool bEffect)
    {
        return true;
    }

    public virtual bool IsState()
    {
        return false;
    }

    public virtual void Start(string strInput)
    {
    }

    public virtual void Update()
    {
    }
}
