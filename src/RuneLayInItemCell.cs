using UnityEngine;

/// <summary>
/// The rune shown on the refining page; a tap shows the rune's tooltip.
/// </summary>
public class RuneLayInItemCell : ItemCellData
{
    void OnClick()
    {
        ToolTips();
    }
}
