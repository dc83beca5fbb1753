/*
 * Keeps bone-bound effect nodes following a named component of the character's sprite on each
 * animation frame. Start registers binderHandler with the SpriteAnimation on the same object as a
 * per-frame component update handler, and OnDestroy unregisters it. AnimationTree adds nodes to
 * m_Nodes and removes them.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class AttachManager : MonoBehaviour
{
    public EasyMotion2D.SpriteRenderer m_BindRenderer;
    public List<EffectNode> m_Nodes = new List<EffectNode>();

    private SpriteAnimation.SpriteAnimatonDelegate moveDelegate;

    private EasyMotion2D.SpriteRenderer spriteRenderer;
    
    void Start()
    {
        if (moveDelegate == null)
        {
            spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
            moveDelegate = new SpriteAnimation.SpriteAnimatonDelegate(binderHandler);
            GetComponent<SpriteAnimation>().AddComponentUpdateHandler(
            SpriteAnimationComponentUpdateType.IndividualFrame, moveDelegate);
        }
        // Disabling stops Unity's own per-frame calls on this behaviour; the handler registered
        // above keeps being called by SpriteAnimation.
        enabled = false;
    }

    void OnDestroy()
    {
        if (moveDelegate != null)
        {
            GetComponent<SpriteAnimation>().RemoveComponentUpdateHandler(
            SpriteAnimationComponentUpdateType.IndividualFrame, moveDelegate); 
        }
    }

    void binderHandler(SpriteAnimation ani)
    {
        foreach (EffectNode node in m_Nodes)
        {
            SpriteTransform localTrans = spriteRenderer.GetSpriteTransform(node.strComponent);

            if (localTrans != null)
            {
                Vector3 localPos = localTrans.position;
                // The offset is added before scaling by the bound renderer's x scale, so a
                // mirrored character mirrors the offset too. For example, bone x 20, offset 5 and
                // scale.x -1 give -25. y is not scaled.
                localPos.x = (localPos.x + node.fOffsetX) * m_BindRenderer.localScale.x;
                localPos.y = localPos.y + node.fOffsetY;

                // Converts the sprite-local point to world space through this object's transform.
                node.transform.position = base.transform.TransformPoint(localPos);
                node.renderer.localScale = m_BindRenderer.localScale;
                node.renderer.depth = m_BindRenderer.depth + node.depthOffset;
            }
        }
    }
}
