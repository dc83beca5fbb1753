/// <summary>
/// Values of the item table that the code names.
/// </summary>
public class ItemTableConst
{
    /// <summary>
    /// Function column values besides the ones in Games.ItemPart.ItemFunction.
    /// </summary>
    public enum Function
    {
        CRAFT_CONTAINER = 22,
        FASHION_ITEM = 23,
    }
}
