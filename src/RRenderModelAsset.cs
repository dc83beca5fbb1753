/*
 * Lazily loads a RenderModeAsset from Resources and caches it; the RenderMode getter calls
 * LoadAsset each time, and LoadAsset loads only while the cache is null.
 */
using UnityEngine;

public class RRenderModelAsset
{
    private static RenderModeAsset m_RenderMode;

    public static RenderModeAsset RenderMode
    {
        get 
        {
            LoadAsset();
            return m_RenderMode; 
        }
    }

    public static void LoadAsset()
    {
        if (m_RenderMode == null)
        {
            // If the resource is missing or is not a RenderModeAsset, the as-cast gives null, so
            // the next access tries to load it again.
            m_RenderMode = Resources.Load("RenderModeSetting/RenderMode") as RenderModeAsset;
        }
    }
}
