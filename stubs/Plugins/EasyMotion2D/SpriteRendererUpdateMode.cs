// Stand-in for the EasyMotion2D sprite kit's SpriteRendererUpdateMode: when a SpriteAnimation advances by itself.
namespace EasyMotion2D
{
    public enum SpriteRendererUpdateMode
    {
        /// <summary>Advances in Update, every second frame by two frames' time.</summary>
        SkipFrame,
        /// <summary>Advances in Update while the renderer is visible.</summary>
        AlwaysIfVisible,
        /// <summary>Does not advance.</summary>
        Never,
        /// <summary>Advances in LateUpdate.</summary>
        LateUpdate,
        /// <summary>Advances only when the caller calls UpdateInternal.</summary>
        ManualUpdate,
    }
}
