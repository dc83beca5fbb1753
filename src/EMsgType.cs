/// <summary>
/// Message kinds passed as the text id of Client.DoTishiCentre when the text itself is given.
/// </summary>
public enum EMsgType
{
    EMsg_TishiCenter = 0,
}
