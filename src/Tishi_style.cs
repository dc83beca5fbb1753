/// <summary>
/// Style argument of Client.DoTishiCentre.
/// </summary>
public enum Tishi_style
{
    TS_Bottom_EnsureBtn = 1,
    TS_Bottom_PopupList = 2,
}
