using UnityEngine;

/// <summary>
/// Colours of chat and centre tips, chosen by the colour number that Client.DoTishiCentre and the
/// chat lines carry: 0 normal, 1 player message, 2 system message.
/// </summary>
public class ChatRule
{
    public static readonly Color[] BaseColor = new Color[]
    {
        Color.white,
        Color.green,
        Color.yellow,
    };
}
