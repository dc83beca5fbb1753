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
        // the god power in the angel bag: the only function offering PowerEquip (button order 7)
        UPPER_LIMIT = 100,
        // food of the companion (ItemOperCodeRelation gives 505 the FairyFeed action)
        SPRITE_FEED = 505,
    }
}
