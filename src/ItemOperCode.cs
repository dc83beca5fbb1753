/// <summary>
/// Item operation codes, the order numbers of the item operation table.
/// </summary>
public enum ItemOperCode
{
    /// <summary>
    /// Values run without gaps from 0 to 26. A new code keeps that order only if it takes 27.
    /// </summary>
    E_IOC_CANCEL = 0,
    E_IOC_Sale = 1,
    E_IOC_Equip = 2,
    E_IOC_UnEquip = 3,
    E_IOC_Open = 4,
    E_IOC_Use = 5,
    E_IOC_SKILLCOMPOSE = 6,
    E_IOC_PowerEquip = 7,
    E_IOC_PowerSell = 8,
    E_IOC_PowerUnLoad = 9,
    E_IOC_FairyFeed = 10,
    E_IOC_GemLayIn = 11,
    E_IOC_GemCompose = 12,
    E_IOC_GemUnLoad = 13,
    E_IOC_EquipLayIn = 14,
    E_IOC_RuneEquipLayIn = 15,
    E_IOC_RuneXilian_Bag = 16,
    E_IOC_RuneHeritage = 17,
    E_IOC_RuneXilian_Eqip = 18,
    E_IOC_RuneUnLoad = 19,
    E_IOC_EQUIPBUY = 20,
    E_IOC_GEMBUY = 21,
    E_IOC_MapChange = 22,
    E_IOC_CONTRIBUTEBUY = 23,
    E_IOC_LimitMarket = 24,
    E_IOC_SendPresent = 25,
    /// <summary>
    /// This is the highest code. The values are positions in the item operation table, so
    /// reordering members changes their meaning.
    /// </summary>
    E_IOC_Desert = 26,
}
