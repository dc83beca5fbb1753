/// <summary>
/// Kinds of client messages, given to Client.DoTishiCentre as its colour: the number indexes
/// ChatRule.BaseColor, and errors show in the colour the other error prompts use (2).
/// </summary>
public class ClientCmdType
{
    public const int SMT_ERRMSG = 2;
}
