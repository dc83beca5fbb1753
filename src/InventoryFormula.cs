/// <summary>
/// Packs bag and position as bag &lt;&lt; 12 | position and unpacks them. FixStack maps -1 to
/// int.MaxValue and 0 to 1.
/// </summary>
public class InventoryFormula
{
	public static int MakeSlot(int bag, int bagSlot)
	{
		return (bag << 12) | bagSlot;
	}

	public static int GetBag(int slot)
	{
		return slot >> 12;
	}

	public static int GetBagSlot(int slot)
	{
		return slot & 0xFFF;
	}

	public static int FixStack(int stack)
	{
		if (stack == -1)
		{
			return int.MaxValue;
		}
		if (stack == 0)
		{
			return 1;
		}
		return stack;
	}
}
