/*
 * Holds one pooled effect's object, components, timing, bone name and offsets; an fLength of -1
 * means the effect never expires.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectNode
{
    public GameObject obj;
    public float fCurrentTime = 0f;
    public float fLength = 0f;
    public int depthOffset;
    public SpriteRenderer renderer;
    public string strComponent;
    public Transform transform;
    public float fOffsetX;
    public float fOffsetY;
    public SpriteAnimation animation;
    public string strAnimationName;
}
