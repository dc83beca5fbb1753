/// <summary>
/// What a GiftItemCell shows: a gift, a recharge activity item or the bank.
/// </summary>
public enum GiftType
{
    GIFT = 0,
    CRASH = 1,
    Bank = 2,
}
