/*
 * Loads a monster clip from a bundle and plays a duplicate of it as the only "stand" clip on a
 * child SpriteAnimation. The child is scaled by the show factor. ClearAnimation empties it again
 * and forgets the ghost id.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Preview of an equipment ghost: plays the monster's stand clip, scaled by the ghost's show size.
/// </summary>
public class GhostAvatar : MonoBehaviour
{
	public SpriteAnimation target_animation;
	public UITexture m_avatarTexture;
	private int m_nGhostId = 0;

	public void PlayAnimation(int ghostId, string clipName, string before, string after, float show)
	{
		m_nGhostId = ghostId;
		if (target_animation == null)
			target_animation = GetComponentInChildren<SpriteAnimation>();
		if (target_animation == null)
			return;
		target_animation.Clear();
		if (string.IsNullOrEmpty(clipName))
			return;
		SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(clipName), string.Empty, true, typeof(Object)) as SpriteAnimationClip;
		if (clip == null)
			return;
		// The clip is registered under the name "stand" so that the Play call below finds it.
		target_animation.AddClip(SpriteAnimationClip.Duplicate(clip, true), "stand");
		target_animation.Play("stand");
		// A show of zero or less leaves the previous scale unchanged.
		if (show > 0)
			target_animation.transform.localScale = new Vector3(show, show, 1);
	}

	public void ClearAnimation()
	{
		m_nGhostId = 0;
		if (target_animation != null)
			target_animation.Clear();
	}
}
