using System;

/// <summary>
/// An int kept in memory only XOR-ed with a key of its own, so that the plain number of a combat
/// stat cannot be found by scanning memory; it reads back the value it was given. A default
/// (never assigned) SafeInteger has key 0 and reads 0.
/// </summary>
public struct SafeInteger
{
    private static readonly Random s_KeySource = new Random();

    private int m_Key;
    private int m_Guarded;

    public SafeInteger(int value)
    {
        lock (s_KeySource)
        {
            m_Key = s_KeySource.Next(1, int.MaxValue);
        }
        m_Guarded = value ^ m_Key;
    }

    public int Value
    {
        get { return m_Guarded ^ m_Key; }
    }

    public static implicit operator SafeInteger(int value)
    {
        return new SafeInteger(value);
    }

    public static implicit operator int(SafeInteger value)
    {
        return value.Value;
    }

    /// <summary>FairyActiveSkillUI keeps a skill level in a byte.</summary>
    public static implicit operator byte(SafeInteger value)
    {
        return (byte)value.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
