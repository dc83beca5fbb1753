/// <summary>
/// Which gem page opened a tooltip.
/// </summary>
public enum EnmGem_ToolTip
{
    EnmGem_ToolTip_Gem = 0,
    EnmGem_ToolTip_ComposeMaterial = 1,
    EnmGem_ToolTip_ComposeGem = 2,
}
