/// <summary>
/// Carries a rune type and a tooltip kind that starts as the bag tooltip.
/// </summary>
public class MutableRuneAttrib
{
    public int RuneType;

    public EnumRune_ToolTip TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Bag;
}
