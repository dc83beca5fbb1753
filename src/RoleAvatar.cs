/*
 * Drives a 2D sprite avatar whose "stand" animation is rebuilt for one of three professions and
 * then reskinned by swapping keyframe sprites for weapon and body equipment. Each public setter
 * builds asset paths from the current profession, asks the bundle manager to download them, and
 * finishes in a callback that loads the assets and edits the clip. SetProfession must complete
 * first: its callback creates m_RenderClip and records the default weapon and body sprite sets,
 * and the equip callbacks change nothing while m_RenderClip is null. m_sOldWeapon and m_sOldBody
 * hold the sprite sets currently in the clip, so each swap knows which sprite names to replace.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class RoleAvatar : MonoBehaviour
{
	public SpriteAnimation target_animation;
	/// <summary>
	/// Clip that the equip swaps edit; it is the result of Duplicate rather than the loaded clip
	/// itself, and it stays null until SetProfessionCallback runs.
	/// </summary>
	private SpriteAnimationClip m_RenderClip;
	/// <summary>
	/// Index into every path table below; it must be 0, 1 or 2, or the path builders throw.
	/// </summary>
	private int m_nProfession;
	/// <summary>
	/// Sprite set the clip currently shows for the weapon; a swap replaces sprites named as in this
	/// set, then stores the new set here, and m_sOldBody works the same way for the body.
	/// </summary>
	private EquipAsset m_sOldWeapon;
	private EquipAsset m_sOldBody;

	private static readonly string RESOURCE_ROOT = "Assets/Resources/";
	private static readonly string ASSET_EXT = ".asset";

	/// <summary>
	/// The five tables are parallel and indexed by profession, so row 1 combines
	/// "Animations/Player/YX/" with "YX_stand" for the clip path.
	/// </summary>
	private static string[] anipath = new string[] { "Animations/Player/ZS/", "Animations/Player/YX/", "Animations/Player/FS/" };
	private static string[] equpath = new string[] { "Equip/ZS/", "Equip/YX/", "Equip/FS/" };
	private static string[] profession_clip = new string[] { "ZS_stand", "YX_stand", "FS_stand" };
	private static string[] Body = new string[] { "ZS_Body_T01", "YX_Body_T01", "FS_Body_T01" };
	private static string[] Weapon = new string[] { "ZS_Weapon_T01", "YX_Weapon_T01", "FS_Weapon_T01" };

	private string GetClipPath()
	{
		// Example: profession 0 gives "Assets/Resources/Animations/Player/ZS/ZS_stand.asset", and
		// the same string is later passed to LoadResource once the download has finished.
		return RESOURCE_ROOT + anipath[m_nProfession] + profession_clip[m_nProfession] + ASSET_EXT;
	}

	private string GetDefaultWeaponPath()
	{
		return RESOURCE_ROOT + equpath[m_nProfession] + Weapon[m_nProfession] + ASSET_EXT;
	}

	private string GetDefaultBodyPath()
	{
		return RESOURCE_ROOT + equpath[m_nProfession] + Body[m_nProfession] + ASSET_EXT;
	}

	private static string GetEquipPath(string equip)
	{
		return RESOURCE_ROOT + equip + ASSET_EXT;
	}

	private static Object LoadResource(string path)
	{
		return Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, typeof(Object));
	}

	public void ShowAnimotion()
	{
		target_animation.Play("stand");
	}

	public void SetProfession(int profession)
	{
		// Clears the animation before the profession changes, so the old stand clip is not played
		// while the new bundles download.
		target_animation.Clear();
		m_nProfession = profession;
		List<string> paths = new List<string>();
		paths.Add(GetClipPath());
		paths.Add(GetDefaultWeaponPath());
		paths.Add(GetDefaultBodyPath());
		Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, new BundleManager.DownLoadCallBack(SetProfessionCallback), null);
	}

	private void SetProfessionCallback(object userData)
	{
		// Unity's overloaded == treats a destroyed object as null, so a download that finishes
		// after this avatar is destroyed is ignored.
		if (this == null || gameObject == null)
		{
			return;
		}
		SpriteAnimationClip clip = LoadResource(GetClipPath()) as SpriteAnimationClip;
		target_animation.Clear();
		m_RenderClip = SpriteAnimationClip.Duplicate(clip, true);
		target_animation.AddClip(m_RenderClip, "stand");
		m_sOldWeapon = LoadResource(GetDefaultWeaponPath()) as EquipAsset;
		m_sOldBody = LoadResource(GetDefaultBodyPath()) as EquipAsset;
	}

	public void SetWeaponEquip(string equip)
	{
		List<string> paths = new List<string>();
		// The default weapon is always requested, so an empty equip name can revert to it in the
		// callback without another download.
		paths.Add(GetDefaultWeaponPath());
		if (!string.IsNullOrEmpty(equip))
		{
			paths.Add(GetEquipPath(equip));
		}
		Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, new BundleManager.DownLoadCallBack(SetWeaponEquipCallback), equip);
	}

	private void SetWeaponEquipCallback(object userData)
	{
		if (this == null || gameObject == null)
		{
			return;
		}
		string equip = userData as string;
		string equipPath = GetEquipPath(equip);
		EquipAsset defaultAsset = LoadResource(GetDefaultWeaponPath()) as EquipAsset;
		if (m_nProfession >= 0 && m_nProfession < Weapon.Length && m_RenderClip != null)
		{
			// An empty equip name selects the default asset, which is how clearing a slot undoes
			// the weapon.
			EquipAsset newAsset = string.IsNullOrEmpty(equip) ? defaultAsset : LoadResource(equipPath) as EquipAsset;
			// If either sprite set is missing, the clip is left unchanged and m_sOldWeapon keeps
			// its old value.
			if (newAsset != null && m_sOldWeapon != null)
			{
				ReplaceSpriteInClipKeyframe(m_RenderClip, m_sOldWeapon.m_Sprites, newAsset.m_Sprites);
				m_sOldWeapon = newAsset;
			}
		}
	}

	public void SetBodyEquip(string equip)
	{
		List<string> paths = new List<string>();
		paths.Add(GetDefaultBodyPath());
		if (!string.IsNullOrEmpty(equip))
		{
			paths.Add(GetEquipPath(equip));
		}
		Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, new BundleManager.DownLoadCallBack(SetBodyEquipCallback), equip);
	}

	private void SetBodyEquipCallback(object userData)
	{
		if (this == null || gameObject == null)
		{
			return;
		}
		string equip = userData as string;
		string equipPath = GetEquipPath(equip);
		EquipAsset defaultAsset = LoadResource(GetDefaultBodyPath()) as EquipAsset;
		if (m_nProfession >= 0 && m_nProfession < Body.Length && m_RenderClip != null)
		{
			EquipAsset newAsset = string.IsNullOrEmpty(equip) ? defaultAsset : LoadResource(equipPath) as EquipAsset;
			if (newAsset != null && m_sOldBody != null)
			{
				ReplaceSpriteInClipKeyframe(m_RenderClip, m_sOldBody.m_Sprites, newAsset.m_Sprites);
				m_sOldBody = newAsset;
			}
		}
		// Unlike the weapon callback, the body callback restarts the stand animation, even when no
		// swap happened.
		ShowAnimotion();
	}

	private static void ReplaceSpriteInClipKeyframe(SpriteAnimationClip clip, EasyMotion2D.Sprite[] src, EasyMotion2D.Sprite[] dest)
	{
		ReplaceSpriteInComponent(clip.root, src, dest);
		foreach (SpriteAnimationComponent component in clip.subComponents)
		{
			ReplaceSpriteInComponent(component, src, dest);
		}
	}

	/// <summary>
	/// Replaces keyframe sprites by name: a keyframe whose sprite name equals src[i].name gets
	/// dest[i], so src and dest must list matching parts at the same indexes. Keyframes with a null
	/// sprite or no matching name keep their sprite, and when names repeat in src the first match
	/// wins.
	/// </summary>
	private static void ReplaceSpriteInComponent(SpriteAnimationComponent component, EasyMotion2D.Sprite[] src, EasyMotion2D.Sprite[] dest)
	{
		foreach (SpriteAnimationKeyFrame keyFrame in component.keyFrames)
		{
			int found = -1;
			for (int i = 0; i < src.Length; i++)
			{
				if (keyFrame.sprite == null)
				{
					continue;
				}
				if (keyFrame.sprite.name == src[i].name)
				{
					found = i;
					break;
				}
			}
			if (found >= 0)
			{
				keyFrame.sprite = dest[found];
			}
		}
	}
}
