/*
 * Holds the additive and alpha-blend render mode settings that AnimationTree.PlayEffect picks
 * from.
 */
using UnityEngine;
using EasyMotion2D;

public class RenderModeAsset : ScriptableObject
{
    public SpriteRenderModeSetting m_Additive;
    public SpriteRenderModeSetting m_AlphaBlend;
}
