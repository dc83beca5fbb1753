/// <summary>
/// Bag ids the way the server numbers them (see EBagSection).
/// </summary>
public enum Bag
{
    Equipment = 8,
}
