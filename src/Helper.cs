/*
 * Static helpers for toggling object visibility, reading the configured volume and giving an
 * avatar texture its own material.
 */
using UnityEngine;

public class Helper {

    public static void SetGameObjVisible(GameObject obj, bool flag) {
        if (obj != null) {
            obj.SetActiveRecursively(flag);
        }
    }

    /**
     * return true if changed
     *
     */
    public static bool SetGameObjVisibleIfNot(GameObject obj, bool flag) {
        // Compares against the object's own active flag, so a null object or one already in the
        // wanted state is left alone and reported as unchanged.
        if (obj != null && obj.active != flag) {
            obj.SetActiveRecursively(flag);
            return true;
        }

        return false;
    }

    public static float GetMusicEffectVal() {
        if (Singleton<Client>.Instance != null && Singleton<Client>.Instance.systemConfig != null) {
            return Singleton<Client>.Instance.systemConfig.Volume;
        }

        Debug.Log("the cliet is null");
        // Falls back to full volume when the client or its config is not available.
        return 1f;
    }

    ///////////////////////////////////////////////////////////////////
    ///
    /// texture set
    ///
    public static void SetTextureHeadImg(UITexture avatar, int oc, int texDepth) {
        if (avatar == null)
            return;

        Material newMaterial = Resources.Load("Material/BattleMap") as Material;

        avatar.depth = texDepth;
        // A copy of the loaded material is assigned, so setting its texture leaves the shared
        // asset unchanged.
        avatar.material = new Material(newMaterial);

        avatar.material.mainTexture = Resources.Load("Textures/role/roleChoose/role" + oc.ToString()) as Texture2D;
    }
    
}
