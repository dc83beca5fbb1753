/*
 * Replaces the stand animation with a copy of the clip for the given level. The level indexes
 * Level_clip directly, starting from 0.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 角色战斗站立行为的控制
/// </summary>
public class AngelAvatar : MonoBehaviour 
{
    public SpriteAnimationClip[] Level_clip;
    public SpriteAnimation target_animation;//角色基本站立行为单位
	
	private SpriteAnimationClip m_RenderClip;
	
	public void SetLevel(int level) 
    {
        target_animation.Clear();
		
		m_RenderClip = SpriteAnimationClip.Duplicate(Level_clip[level],true);
		target_animation.AddClip(m_RenderClip, "stand");
        target_animation.Play("stand");
     }

}
