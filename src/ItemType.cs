namespace Games.ItemPart
{
    /// <summary>
    /// Item kinds that CItemProto.FunctionTypeToItemType gives for a Function value.
    /// </summary>
    public enum ItemType
    {
        ItemType_None = 0,
        ItemType_Equip = 1,
        ItemType_Compose = 2,
        ItemType_Item = 3,
        ItemType_MulDrop = 4,
        ItemType_Gem = 5,
        ItemType_God = 6,
        ItemType_Other = 7,
    }
}
