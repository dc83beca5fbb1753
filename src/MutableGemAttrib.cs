/// <summary>
/// Carries only a gem tooltip kind, set by its users.
/// </summary>
public class MutableGemAttrib
{
	public EnmGem_ToolTip ToolTipType;
}
