/// <summary>
/// Small formulas shared by the game's rules.
/// </summary>
public class GemFormula
{
    /// <summary>
    /// The flag of bit n (0 = lowest).
    /// </summary>
    public static int Bit(int n)
    {
        return 1 << n;
    }

    /// <summary>
    /// The bits of flag that are set in value; 0 when none is.
    /// </summary>
    public static int CheckBitFlag(int flag, int value)
    {
        return flag & value;
    }

    /// <summary>
    /// Value held within [min, max].
    /// </summary>
    public static float FixValue(float value, float min, float max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }
}
