/// <summary>
/// First argument of Client.DoTishiCentre.
/// </summary>
public enum Tips_CtrlType
{
    TYPE_BUG_RDM = 0,
}
