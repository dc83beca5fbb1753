/*
 * Holds default and equipped body and weapon sprite sets, and makes copies of animation clips
 * whose keyframes use the equipped sprites in place of the defaults. SetDefault and SetEquip load
 * EquipAsset bundles through the client's bundle manager. A null, empty or "0" name leaves that
 * slot as it was.
 */
using UnityEngine;
using System;
using EasyMotion2D;

public class Equip
{
    EquipAsset m_DefaultBody;
    EquipAsset m_DefaultWeapon;

    EquipAsset m_EquipBody;
    EquipAsset m_EquipWeapon;

    public Equip()
    {
    }

    public void SetDefault(string strBody, string strWeapon)
    {
        if (!string.IsNullOrEmpty(strBody) && strBody != "0")
            m_DefaultBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strBody), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
        if (!string.IsNullOrEmpty(strWeapon) && strWeapon != "0")
            m_DefaultWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strWeapon), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
    }

    public void SetEquip(string strBody, string strWeapon)
    {
        if (!string.IsNullOrEmpty(strBody) && strBody != "0")
            m_EquipBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strBody), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
        if (!string.IsNullOrEmpty(strWeapon) && strWeapon != "0")
            m_EquipWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strWeapon), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
    }

    public SpriteAnimationClip Change(SpriteAnimationClip clip)
    {
        // With no equipment loaded, the passed clip itself is returned, not a copy.
        if (m_EquipBody == null && m_EquipWeapon == null)
            return clip;
        
        // Edits are made on the duplicate, which is returned even when no sprite matches.
        SpriteAnimationClip newClip = SpriteAnimationClip.Duplicate(clip, true);

        // Each slot is replaced only when both its default set and its equipped set are loaded.
        if (m_DefaultBody != null && m_EquipBody != null)
        {
            ReplaceSpriteInClipKeyframe(newClip, m_DefaultBody.m_Sprites, m_EquipBody.m_Sprites);
        }
        if (m_DefaultWeapon != null && m_EquipWeapon != null)
        {
            ReplaceSpriteInClipKeyframe(newClip, m_DefaultWeapon.m_Sprites, m_EquipWeapon.m_Sprites);
        }
        return newClip;
    }

    /// <summary>
    /// Covers the root component and every sub-component of the clip.
    /// </summary>
    static void ReplaceSpriteInClipKeyframe(SpriteAnimationClip clip, EasyMotion2D.Sprite[] src, EasyMotion2D.Sprite[] dest)
    {
        ReplaceSpriteInComponent(clip.root, src, dest);
        foreach (SpriteAnimationComponent component in clip.subComponents)
        {
            ReplaceSpriteInComponent(component, src, dest);
        }
    }
    
    static void ReplaceSpriteInComponent(SpriteAnimationComponent component, EasyMotion2D.Sprite[] src, EasyMotion2D.Sprite[] dest)
    {
        // Sprites are paired by position. For example, a keyframe whose sprite is named like
        // src[2] gets dest[2], so dest must have an entry at each matched index. Keyframes with no
        // sprite or no match are left alone.
        foreach(SpriteAnimationKeyFrame kf in component.keyFrames)
        {
            int index = -1;
            for (int i = 0; i < src.Length; i++)
            {
                if (kf.sprite == null)
                    continue;

                if (kf.sprite.name == src[i].name)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                kf.sprite = dest[index];
            }
        }
    }
}
