/// <summary>
/// Where the rune being refined sits; sent to the server as a number.
/// </summary>
public enum Enum_XiLianType
{
    Enum_XiLian_Equip = 1,
    Enum_XiLian_Bag = 2,
}
