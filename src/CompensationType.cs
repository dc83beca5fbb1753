/// <summary>
/// Kinds of rows in the compensate table (its activity_id column): the gift-code row is the one
/// GiftCodeItemCell shows.
/// </summary>
public enum CompensationType
{
    Code = 0,
}
