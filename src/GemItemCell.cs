using UnityEngine;

/// <summary>
/// A gem cell of the compose page; a tap shows the gem's tooltip.
/// </summary>
public class GemItemCell : ItemCellData
{
    void OnClick()
    {
        ToolTips();
    }
}
