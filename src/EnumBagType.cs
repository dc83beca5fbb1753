/// <summary>
/// Bag ids the way the server numbers them (EBagSection: 8 hero equipment, 16 to 23 sprite equipment).
/// </summary>
public enum EnumBagType
{
    BAG_HUMAN_EQUIP = 8,
    BAG_FAIRY1_RIDE = 16,
    BAG_FAIRY4_RIDE = 19,
}
