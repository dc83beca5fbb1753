/// <summary>
/// Where the rune of a tooltip sits.
/// </summary>
public enum EnumRune_ToolTip
{
    EnmRune_ToolTip_None = 0,
    EnmRune_ToolTip_Bag = 1,
    EnmRune_ToolTip_Equip = 2,
}
