/// <summary>
/// Kinds of NPC shop.
/// </summary>
public enum ShopTypes
{
    ST_Equip = 1,
    ST_Diamond = 2,
    ST_Map = 3,
}
